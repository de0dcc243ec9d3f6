namespace CrashDraw.Controls
{
  using System.ComponentModel;

  partial class RotationAndScalingPanel
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer? components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this._scale = new TrackBar();
      this._scaleButton = new Button();
      this._rotation = new TrackBar();
      this._rotationButton = new Button();
      Label degrees315 = new Label();
      Label degrees270 = new Label();
      Label degrees225 = new Label();
      Label degrees180 = new Label();
      Label degrees0 = new Label();
      Label degrees135 = new Label();
      Label degrees45 = new Label();
      Label degrees90 = new Label();
      ((ISupportInitialize)(this._scale)).BeginInit();
      ((ISupportInitialize)(this._rotation)).BeginInit();
      SuspendLayout();
      // 
      // degrees315
      // 
      degrees315.BackColor = Color.FromArgb(0, 192, 0);
      degrees315.BorderStyle = BorderStyle.FixedSingle;
      degrees315.CausesValidation = false;
      degrees315.Location = new Point(127, 2);
      degrees315.Name = "degrees315";
      degrees315.Size = new Size(8, 8);
      degrees315.TabIndex = 4;
      degrees315.Tag = "315";
      degrees315.Click += DegreeLabelClicked;
      // 
      // degrees270
      // 
      degrees270.BackColor = Color.Yellow;
      degrees270.BorderStyle = BorderStyle.FixedSingle;
      degrees270.CausesValidation = false;
      degrees270.Location = new Point(127, 9);
      degrees270.Name = "degrees270";
      degrees270.Size = new Size(8, 8);
      degrees270.TabIndex = 5;
      degrees270.Tag = "270";
      degrees270.Click += DegreeLabelClicked;
      // 
      // degrees225
      // 
      degrees225.BackColor = Color.FromArgb(0, 192, 0);
      degrees225.BorderStyle = BorderStyle.FixedSingle;
      degrees225.CausesValidation = false;
      degrees225.Location = new Point(127, 16);
      degrees225.Name = "degrees225";
      degrees225.Size = new Size(8, 8);
      degrees225.TabIndex = 6;
      degrees225.Tag = "225";
      degrees225.Click += DegreeLabelClicked;
      // 
      // degrees180
      // 
      degrees180.BackColor = Color.Yellow;
      degrees180.BorderStyle = BorderStyle.FixedSingle;
      degrees180.CausesValidation = false;
      degrees180.Location = new Point(134, 16);
      degrees180.Name = "degrees180";
      degrees180.Size = new Size(8, 8);
      degrees180.TabIndex = 9;
      degrees180.Tag = "180";
      degrees180.Click += DegreeLabelClicked;
      // 
      // degrees0
      // 
      degrees0.BackColor = Color.Yellow;
      degrees0.BorderStyle = BorderStyle.FixedSingle;
      degrees0.CausesValidation = false;
      degrees0.Location = new Point(134, 2);
      degrees0.Name = "degrees0";
      degrees0.Size = new Size(8, 8);
      degrees0.TabIndex = 7;
      degrees0.Tag = "0";
      degrees0.Click += DegreeLabelClicked;
      // 
      // degrees135
      // 
      degrees135.BackColor = Color.FromArgb(0, 192, 0);
      degrees135.BorderStyle = BorderStyle.FixedSingle;
      degrees135.CausesValidation = false;
      degrees135.Location = new Point(141, 16);
      degrees135.Name = "degrees135";
      degrees135.Size = new Size(8, 8);
      degrees135.TabIndex = 11;
      degrees135.Tag = "135";
      degrees135.Click += DegreeLabelClicked;
      // 
      // degrees45
      // 
      degrees45.BackColor = Color.FromArgb(0, 192, 0);
      degrees45.BorderStyle = BorderStyle.FixedSingle;
      degrees45.CausesValidation = false;
      degrees45.Location = new Point(141, 2);
      degrees45.Name = "degrees45";
      degrees45.Size = new Size(8, 8);
      degrees45.TabIndex = 10;
      degrees45.Tag = "45";
      degrees45.Click += DegreeLabelClicked;
      // 
      // degrees90
      // 
      degrees90.BackColor = Color.Yellow;
      degrees90.BorderStyle = BorderStyle.FixedSingle;
      degrees90.CausesValidation = false;
      degrees90.Location = new Point(141, 9);
      degrees90.Name = "degrees90";
      degrees90.Size = new Size(8, 8);
      degrees90.TabIndex = 12;
      degrees90.Tag = "90";
      degrees90.Click += DegreeLabelClicked;
      // 
      // _scale
      // 
      _scale.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
      _scale.AutoSize = false;
      _scale.BackColor = Color.White;
      _scale.CausesValidation = false;
      _scale.Location = new Point(155, 34);
      _scale.Name = "_scale";
      _scale.Size = new Size(212, 20);
      _scale.TabIndex = 3;
      _scale.TickFrequency = 10;
      _scale.TickStyle = TickStyle.TopLeft;
      // 
      // _scaleButton
      // 
      _scaleButton.CausesValidation = false;
      _scaleButton.Location = new Point(0, 30);
      _scaleButton.Name = "_scaleButton";
      _scaleButton.Size = new Size(150, 25);
      _scaleButton.TabIndex = 2;
      _scaleButton.Tag = "Scale ({0}%)";
      _scaleButton.Text = "Scale ({0}%)";
      // 
      // _rotation
      // 
      _rotation.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
      _rotation.AutoSize = false;
      _rotation.BackColor = Color.White;
      _rotation.CausesValidation = false;
      _rotation.LargeChange = 45;
      _rotation.Location = new Point(155, 2);
      _rotation.Name = "_rotation";
      _rotation.Size = new Size(212, 20);
      _rotation.TabIndex = 1;
      _rotation.TickFrequency = 10;
      _rotation.TickStyle = TickStyle.TopLeft;
      // 
      // _rotationButton
      // 
      _rotationButton.CausesValidation = false;
      _rotationButton.Location = new Point(0, 0);
      _rotationButton.Name = "_rotationButton";
      _rotationButton.Size = new Size(123, 25);
      _rotationButton.TabIndex = 0;
      _rotationButton.Tag = "Rotation ({0}°)";
      _rotationButton.Text = "Rotation ({0}°)";
      // 
      // RotationAndScalingPanel
      // 
      BackColor = Color.Transparent;
      Controls.Add(degrees90);
      Controls.Add(degrees135);
      Controls.Add(degrees45);
      Controls.Add(degrees180);
      Controls.Add(degrees0);
      Controls.Add(degrees225);
      Controls.Add(degrees270);
      Controls.Add(degrees315);
      Controls.Add(this._scale);
      Controls.Add(this._scaleButton);
      Controls.Add(this._rotation);
      Controls.Add(this._rotationButton);
      Margin = new Padding(0);
      Name = "RotationAndScalingPanel";
      Size = new Size(367, 55);
      ((ISupportInitialize)(this._scale)).EndInit();
      ((ISupportInitialize)(this._rotation)).EndInit();
      ResumeLayout(false);
    }

    #endregion

    private Button _rotationButton;
    private TrackBar _rotation;
    private Button _scaleButton;
    private TrackBar _scale;
  }
}
