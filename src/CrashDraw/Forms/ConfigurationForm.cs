/*
 * Modal editor for the shared Program.Configuration. The constructor copies the current settings
 * into the controls. Edits stay only in the controls until the dialog closes with OK. OnClosing
 * then writes them back in one SuspendChangeWhile block. Ghost image settings come from a separate
 * child dialog, created on first use. They are copied back only if that dialog was ever confirmed.
 */
namespace CrashDraw.Forms;

public class ConfigurationForm : Core.Forms.ModalForm
{
    private System.ComponentModel.IContainer? components;
    private System.Windows.Forms.TrackBar _scale;
    private Core.Controls.SmallLabel _canvas;
    private Core.Controls.LargeLabel _scaleLabel;
    private System.Windows.Forms.OpenFileDialog _canvasFileDialog;
    private System.Windows.Forms.Button _ghostButton;
    private System.Windows.Forms.RadioButton _none;
    private System.Windows.Forms.RadioButton _west;
    private System.Windows.Forms.RadioButton _east;
    private System.Windows.Forms.RadioButton _south;
    private System.Windows.Forms.RadioButton _north;
    private System.Windows.Forms.CheckBox _canvasBorder;
    private System.Windows.Forms.Label _roadColor;
    private System.Windows.Forms.ColorDialog _roadColorDialog;
    private System.Windows.Forms.PictureBox _arrow;

    public ConfigurationForm()
    {
        InitializeComponent();

        // Outside run mode the controls keep their designer values, and Program.Configuration is
        // not read.
        if (Core.Constants.IsRunMode)
        {
            var c = Program.Configuration;

            // Image filters are placed before the designer's "All Files" entry, so PNG becomes the
            // first filter offered.
            _canvasFileDialog.Filter = "PNG Image|*.png|JPG Image|*.jpg|JPEG Image|*.jpeg|BMP Images|*.bmp|" + _canvasFileDialog.Filter;

            _canvasBorder.Checked = c.CanvasBorder;
            _roadColor.BackColor = c.RoadColor;

            // The range must be set before Value is assigned, because a TrackBar throws when given
            // a value outside Minimum..Maximum. A stored scale outside 25..200 would therefore
            // fail here.
            _scale.Minimum = 25;
            _scale.Maximum = 200;

            _canvas.Text = c.CanvasFileName;
            _scale.Value = c.DrawingScale.Value;
            // The handler is attached after the initial Value is set, so the explicit call below
            // fills the label the first time.
            _scale.ValueChanged += (sender, e) => SetScaleLabel();
            SetScaleLabel();

            // Checking a radio button raises CheckedChanged, which also shows the matching arrow.
            // Any unlisted value falls back to None.
            switch (c.DrawingOrientation)
            {
                case DrawingOrientations.North:
                    _north.Checked = true;
                    break;

                case DrawingOrientations.South:
                    _south.Checked = true;
                    break;

                case DrawingOrientations.East:
                    _east.Checked = true;
                    break;

                case DrawingOrientations.West:
                    _west.Checked = true;
                    break;

                case DrawingOrientations.None:
                default:
                    _none.Checked = true;
                    break;
            }
        }
    }

    private void ChooseCanvasImage(object sender, EventArgs e)
    {
        // With an existing name, the dialog opens in that file's folder with only the file name
        // preselected. With none, it starts on the "*.png" pattern.
        var fileName = GetText(_canvas, true);
        if (fileName is not null)
        {
            Core.Utility.Try(() =>
            {
                _canvasFileDialog.InitialDirectory = Path.GetDirectoryName(fileName);
                fileName = Path.GetFileName(fileName);
            }, false);
        }
        _canvasFileDialog.FileName = fileName ?? "*.png";
        if (_canvasFileDialog.ShowDialog(this) == DialogResult.OK)
        {
            // A null result means the file is accepted. Otherwise the result goes to ShowError and
            // the label keeps its previous path.
            var fileCheck = Domain.Configuration.TestCanvasImageFile(_canvasFileDialog.FileName);
            if (fileCheck is null)
            {
                _canvas.Text = _canvasFileDialog.FileName;
            }
            else
            {
                ShowError(fileCheck);
            }
        }
    }

    private void ChooseRoadColor(object sender, EventArgs e)
    {
        // The swatch's BackColor is the working value, and cancelling the dialog leaves it
        // untouched.
        _roadColorDialog.Color = _roadColor.BackColor;
        if (_roadColorDialog.ShowDialog(this) == DialogResult.OK)
        {
            _roadColor.BackColor = _roadColorDialog.Color;
        }
    }

    private void ConfigureGhostSettings(object sender, EventArgs e)
    {
        // The child form is reused, so its settings persist across openings. Once the flag is set,
        // a later Cancel does not clear it.
        GhostControlsForm ??= new GhostControlsForm();
        if (GhostControlsForm.ShowDialog(this) == DialogResult.OK)
        {
            SaveGhostSettings = true;
        }
    }

    private DrawingOrientations GetOrientation()
    {
        // Returns None when no orientation button is checked.
        var result = DrawingOrientations.None;
        if (_north.Checked) result = DrawingOrientations.North;
        else if (_south.Checked) result = DrawingOrientations.South;
        else if (_east.Checked) result = DrawingOrientations.East;
        else if (_west.Checked) result = DrawingOrientations.West;
        return result;
    }

    private GhostControlsForm? GhostControlsForm
    {
        get;
        set;
    }

    /// <summary>
    /// Invoked when the form is closing
    /// </summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        // Only an OK close writes anything back, so Cancel discards every edit made in the dialog.
        if (DialogResult == DialogResult.OK)
        {
            var c = Program.Configuration;
            c.SuspendChangeWhile(() => {
                c.LoadCanvasImageFile(GetText(_canvas, true));
                c.CanvasBorder = _canvasBorder.Checked;
                c.RoadColor = _roadColor.BackColor;
                // The 25..200 range fits in a byte. The checked cast would throw only if Maximum
                // were raised above 255.
                c.DrawingScale = new(checked((byte)_scale.Value));
                if (SaveGhostSettings)
                {
                    // The flag is set only after the child form exists, so the form is non-null
                    // here.
                    c.GhostColorCorrections = GhostControlsForm!.Corrections;
                }
                c.DrawingOrientation = GetOrientation();
            });
        }

        base.OnClosing(e);
    }

    private void OrientationArrowChanged(object sender, EventArgs e)
    {
        var orientation = GetOrientation();
        if (orientation == DrawingOrientations.None)
        {
            _arrow.Visible = false;
        }
        else
        {
            // The image key is the enum name, so North looks up "North".
            _arrow.Image = Program.ImageLibrary.Get(orientation.ToString())!.Image;
            _arrow.Visible = true;
        }
    }

    private bool SaveGhostSettings
    {
        get;
        set;
    }

    private void UseDefaultCanvas(object sender, EventArgs e)
    {
        // Clearing the text selects the default canvas; the empty value is what OnClosing passes
        // on.
        _canvas.Text = null;
    }

    private void UseDefaultRoadColor(object sender, EventArgs e)
    {
        _roadColor.BackColor = Domain.Configuration.DefaultRoadColor;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        if (disposing)
        {
            // The ghost form is not in components, so it must be disposed explicitly.
            GhostControlsForm?.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var configurationGroup = new Core.Controls.GroupPanel();
        var roadColorDefaultButton = new System.Windows.Forms.Button();
        var selectRoadColorButton = new System.Windows.Forms.Button();
        var roadColorLabel = new Core.Controls.LargeLabel();
        var orientationLabel = new Core.Controls.LargeLabel();
        var canvasDefaultButton = new System.Windows.Forms.Button();
        var canvasButton = new System.Windows.Forms.Button();
        var canvasLabel = new Core.Controls.LargeLabel();
        var ghostLabel = new Core.Controls.LargeLabel();
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
        this._arrow = new System.Windows.Forms.PictureBox();
        this._roadColor = new System.Windows.Forms.Label();
        this._canvasBorder = new System.Windows.Forms.CheckBox();
        this._none = new System.Windows.Forms.RadioButton();
        this._west = new System.Windows.Forms.RadioButton();
        this._east = new System.Windows.Forms.RadioButton();
        this._south = new System.Windows.Forms.RadioButton();
        this._north = new System.Windows.Forms.RadioButton();
        this._canvas = new Core.Controls.SmallLabel();
        this._ghostButton = new System.Windows.Forms.Button();
        this._scaleLabel = new Core.Controls.LargeLabel();
        this._scale = new System.Windows.Forms.TrackBar();
        this._canvasFileDialog = new System.Windows.Forms.OpenFileDialog();
        this._roadColorDialog = new System.Windows.Forms.ColorDialog();
        configurationGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize) (this._arrow)).BeginInit();
        ((System.ComponentModel.ISupportInitialize) (this._scale)).BeginInit();
        this.SuspendLayout();
        // 
        // configurationGroup
        // 
        configurationGroup.BackColor = System.Drawing.Color.White;
        configurationGroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        configurationGroup.CausesValidation = false;
        configurationGroup.Controls.Add(this._arrow);
        configurationGroup.Controls.Add(roadColorDefaultButton);
        configurationGroup.Controls.Add(selectRoadColorButton);
        configurationGroup.Controls.Add(this._roadColor);
        configurationGroup.Controls.Add(roadColorLabel);
        configurationGroup.Controls.Add(this._canvasBorder);
        configurationGroup.Controls.Add(this._none);
        configurationGroup.Controls.Add(this._west);
        configurationGroup.Controls.Add(this._east);
        configurationGroup.Controls.Add(this._south);
        configurationGroup.Controls.Add(this._north);
        configurationGroup.Controls.Add(orientationLabel);
        configurationGroup.Controls.Add(canvasDefaultButton);
        configurationGroup.Controls.Add(canvasButton);
        configurationGroup.Controls.Add(this._canvas);
        configurationGroup.Controls.Add(canvasLabel);
        configurationGroup.Controls.Add(ghostLabel);
        configurationGroup.Controls.Add(this._ghostButton);
        configurationGroup.Controls.Add(this._scaleLabel);
        configurationGroup.Controls.Add(this._scale);
        configurationGroup.ForeColor = System.Drawing.Color.Black;
        configurationGroup.HeaderText = "Configuration Information";
        configurationGroup.Location = new System.Drawing.Point(12, 12);
        configurationGroup.Name = "configurationGroup";
        configurationGroup.Size = new System.Drawing.Size(562, 444);
        configurationGroup.TabIndex = 0;
        // 
        // _arrow
        // 
        this._arrow.Location = new System.Drawing.Point(12, 356);
        this._arrow.Name = "_arrow";
        this._arrow.Size = new System.Drawing.Size(61, 61);
        this._arrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this._arrow.TabIndex = 17;
        this._arrow.TabStop = false;
        // 
        // roadColorDefaultButton
        // 
        roadColorDefaultButton.CausesValidation = false;
        roadColorDefaultButton.Location = new System.Drawing.Point(451, 257);
        roadColorDefaultButton.Name = "roadColorDefaultButton";
        roadColorDefaultButton.Size = new System.Drawing.Size(96, 25);
        roadColorDefaultButton.TabIndex = 8;
        roadColorDefaultButton.Text = "Use Default";
        roadColorDefaultButton.Click += this.UseDefaultRoadColor;
        // 
        // selectRoadColorButton
        // 
        selectRoadColorButton.CausesValidation = false;
        selectRoadColorButton.Location = new System.Drawing.Point(451, 281);
        selectRoadColorButton.Name = "selectRoadColorButton";
        selectRoadColorButton.Size = new System.Drawing.Size(96, 25);
        selectRoadColorButton.TabIndex = 9;
        selectRoadColorButton.Text = "Select...";
        selectRoadColorButton.UseVisualStyleBackColor = false;
        selectRoadColorButton.Click += this.ChooseRoadColor;
        // 
        // roadColorLabel
        // 
        roadColorLabel.Location = new System.Drawing.Point(12, 257);
        roadColorLabel.Name = "roadColorLabel";
        roadColorLabel.Size = new System.Drawing.Size(433, 25);
        roadColorLabel.TabIndex = 7;
        roadColorLabel.Tag = "";
        roadColorLabel.Text = "Road Fill Color";
        // 
        // _roadColor
        // 
        this._roadColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this._roadColor.CausesValidation = false;
        this._roadColor.Location = new System.Drawing.Point(12, 282);
        this._roadColor.Name = "_roadColor";
        this._roadColor.Size = new System.Drawing.Size(433, 22);
        this._roadColor.TabIndex = 10;
        // 
        // _canvasBorder
        // 
        this._canvasBorder.AutoSize = true;
        this._canvasBorder.BackColor = System.Drawing.Color.Transparent;
        this._canvasBorder.CausesValidation = false;
        this._canvasBorder.Location = new System.Drawing.Point(12, 85);
        this._canvasBorder.Name = "_canvasBorder";
        this._canvasBorder.Size = new System.Drawing.Size(224, 19);
        this._canvasBorder.TabIndex = 2;
        this._canvasBorder.Text = "Include Black Border Around Drawing";
        this._canvasBorder.UseVisualStyleBackColor = false;
        // 
        // _none
        // 
        this._none.AutoSize = true;
        this._none.BackColor = System.Drawing.Color.Transparent;
        this._none.CausesValidation = false;
        this._none.Location = new System.Drawing.Point(251, 386);
        this._none.Name = "_none";
        this._none.Size = new System.Drawing.Size(54, 19);
        this._none.TabIndex = 14;
        this._none.TabStop = true;
        this._none.Text = "None";
        this._none.UseVisualStyleBackColor = false;
        this._none.CheckedChanged += this.OrientationArrowChanged;
        // 
        // _west
        // 
        this._west.AutoSize = true;
        this._west.BackColor = System.Drawing.Color.Transparent;
        this._west.CausesValidation = false;
        this._west.Location = new System.Drawing.Point(172, 386);
        this._west.Name = "_west";
        this._west.Size = new System.Drawing.Size(51, 19);
        this._west.TabIndex = 13;
        this._west.TabStop = true;
        this._west.Text = "West";
        this._west.UseVisualStyleBackColor = false;
        this._west.CheckedChanged += this.OrientationArrowChanged;
        // 
        // _east
        // 
        this._east.AutoSize = true;
        this._east.BackColor = System.Drawing.Color.Transparent;
        this._east.CausesValidation = false;
        this._east.Location = new System.Drawing.Point(335, 386);
        this._east.Name = "_east";
        this._east.Size = new System.Drawing.Size(46, 19);
        this._east.TabIndex = 15;
        this._east.TabStop = true;
        this._east.Text = "East";
        this._east.UseVisualStyleBackColor = false;
        this._east.CheckedChanged += this.OrientationArrowChanged;
        // 
        // _south
        // 
        this._south.AutoSize = true;
        this._south.BackColor = System.Drawing.Color.Transparent;
        this._south.CausesValidation = false;
        this._south.Location = new System.Drawing.Point(251, 412);
        this._south.Name = "_south";
        this._south.Size = new System.Drawing.Size(56, 19);
        this._south.TabIndex = 16;
        this._south.TabStop = true;
        this._south.Text = "South";
        this._south.UseVisualStyleBackColor = false;
        this._south.CheckedChanged += this.OrientationArrowChanged;
        // 
        // _north
        // 
        this._north.AutoSize = true;
        this._north.BackColor = System.Drawing.Color.Transparent;
        this._north.CausesValidation = false;
        this._north.Location = new System.Drawing.Point(251, 360);
        this._north.Name = "_north";
        this._north.Size = new System.Drawing.Size(56, 19);
        this._north.TabIndex = 12;
        this._north.TabStop = true;
        this._north.Text = "North";
        this._north.UseVisualStyleBackColor = false;
        this._north.CheckedChanged += this.OrientationArrowChanged;
        // 
        // orientationLabel
        // 
        orientationLabel.Location = new System.Drawing.Point(12, 322);
        orientationLabel.Name = "orientationLabel";
        orientationLabel.Size = new System.Drawing.Size(535, 25);
        orientationLabel.TabIndex = 11;
        orientationLabel.Tag = "";
        orientationLabel.Text = "Default Drawing Orientation Arrow";
        // 
        // canvasDefaultButton
        // 
        canvasDefaultButton.CausesValidation = false;
        canvasDefaultButton.Location = new System.Drawing.Point(451, 34);
        canvasDefaultButton.Name = "canvasDefaultButton";
        canvasDefaultButton.Size = new System.Drawing.Size(96, 25);
        canvasDefaultButton.TabIndex = 0;
        canvasDefaultButton.Text = "Use Default";
        canvasDefaultButton.Click += this.UseDefaultCanvas;
        // 
        // canvasButton
        // 
        canvasButton.CausesValidation = false;
        canvasButton.Location = new System.Drawing.Point(451, 58);
        canvasButton.Name = "canvasButton";
        canvasButton.Size = new System.Drawing.Size(96, 23);
        canvasButton.TabIndex = 1;
        canvasButton.Text = "Select...";
        canvasButton.Click += this.ChooseCanvasImage;
        // 
        // _canvas
        // 
        this._canvas.Location = new System.Drawing.Point(12, 59);
        this._canvas.Name = "_canvas";
        this._canvas.Size = new System.Drawing.Size(433, 20);
        this._canvas.TabIndex = 10;
        // 
        // canvasLabel
        // 
        canvasLabel.Location = new System.Drawing.Point(12, 34);
        canvasLabel.Name = "canvasLabel";
        canvasLabel.Size = new System.Drawing.Size(433, 25);
        canvasLabel.TabIndex = 11;
        canvasLabel.Tag = "";
        canvasLabel.Text = "Canvas Background Image (Defines Total Image Size)";
        // 
        // ghostLabel
        // 
        ghostLabel.Location = new System.Drawing.Point(12, 192);
        ghostLabel.Name = "ghostLabel";
        ghostLabel.Size = new System.Drawing.Size(535, 25);
        ghostLabel.TabIndex = 5;
        ghostLabel.Tag = "";
        ghostLabel.Text = "Default Ghost Vehicle Images";
        // 
        // _ghostButton
        // 
        this._ghostButton.CausesValidation = false;
        this._ghostButton.Location = new System.Drawing.Point(12, 220);
        this._ghostButton.Name = "_ghostButton";
        this._ghostButton.Size = new System.Drawing.Size(535, 25);
        this._ghostButton.TabIndex = 6;
        this._ghostButton.Text = "Configure Settings...";
        this._ghostButton.Click += this.ConfigureGhostSettings;
        // 
        // _scaleLabel
        // 
        this._scaleLabel.Location = new System.Drawing.Point(12, 127);
        this._scaleLabel.Name = "_scaleLabel";
        this._scaleLabel.Size = new System.Drawing.Size(535, 25);
        this._scaleLabel.TabIndex = 3;
        this._scaleLabel.Tag = "Default Image Scaling ({0}%)";
        this._scaleLabel.Text = "Default Image Scaling ({0}%)";
        // 
        // _scale
        // 
        this._scale.AutoSize = false;
        this._scale.BackColor = System.Drawing.Color.White;
        this._scale.CausesValidation = false;
        this._scale.Location = new System.Drawing.Point(12, 152);
        this._scale.Name = "_scale";
        this._scale.Size = new System.Drawing.Size(535, 20);
        this._scale.TabIndex = 4;
        this._scale.TickFrequency = 5;
        this._scale.TickStyle = System.Windows.Forms.TickStyle.None;
        this._scale.Value = 10;
        // 
        // _canvasFileDialog
        // 
        this._canvasFileDialog.DefaultExt = "png";
        this._canvasFileDialog.Filter = "All Files|*.*";
        this._canvasFileDialog.RestoreDirectory = true;
        this._canvasFileDialog.Title = "Choose Canvas Background Image";
        // 
        // _roadColorDialog
        // 
        this._roadColorDialog.AnyColor = true;
        this._roadColorDialog.FullOpen = true;
        // 
        // ConfigurationForm
        // 
        this.ClientSize = new System.Drawing.Size(586, 512);
        this.Controls.Add(configurationGroup);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
        this.Name = "ConfigurationForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Configuration Editor";
        configurationGroup.ResumeLayout(false);
        configurationGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize) (this._arrow)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this._scale)).EndInit();
        this.ResumeLayout(false);
    }

    private void SetScaleLabel()
    {
        // The Tag holds the format string, so a scale of 125 shows "Default Image Scaling (125%)".
        _scaleLabel.Text = string.Format((string) _scaleLabel.Tag!, _scale.Value);
    }
}
