namespace CrashDraw.Controls
{
   using System;
   using System.ComponentModel;
   using System.Drawing;
   using System.Windows.Forms;
   using Core.Controls;
   using CrashDraw.Domain;

   public class GhostControlsPanel : UserControl
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      private SingleObjectCanvas _canvas;

      private TrackBar _brightness;

      private TrackBar _gamma;

      private TrackBar _contrast;

      public GhostControlsPanel()
      {
         InitializeComponent();

         // Assigning null makes the setter load the default vehicle, so the panel has something to
         // show.
         if (Core.Constants.IsRunMode)
            Vehicle = null;
      }

      /// <summary>
      /// Reads through Vehicle, so the canvas object must already be a Vehicle.
      /// </summary>
      public GhostColorCorrections Corrections
      { get { return Vehicle.GhostColorCorrections; } }

      private GhostColorCorrections OriginalCorrections
      { get; set; }

      public DrawingObjects.Vehicle Vehicle
      {
         get { return (DrawingObjects.Vehicle)_canvas.Object; }
         set
         {
            if (value == null)
            {
               value = DrawingObjects.Vehicle.Create(Program.ImageLibrary.GetDefault(ImageLibrarySpecialFolders.Vehicles.ToString()));
            }
            // Assigning the object already shown leaves the track bars and stored originals
            // untouched.
            if (value != _canvas.Object)
            {
               // Taken from the passed vehicle before it is duplicated. Later edits go to the
               // ghost copy held by the canvas.
               OriginalCorrections = value.GhostColorCorrections;
               value = (DrawingObjects.Vehicle)value.Duplicate();
               value.Ghost = true;
               value.Scale = new CrashDraw.Domain.ImageScale();
               _canvas.Object = value;
               InitTrackBars();
            }
         }
      }

      private void InitTrackBars()
      {
         var corrections = this.Corrections;

         // The handlers are detached while the bars are set, so assigning Value does not call
         // AdjustColors. Reattaching afterwards keeps one subscription per bar.
         _brightness.ValueChanged -= AdjustColors;
         _contrast.ValueChanged -= AdjustColors;
         _gamma.ValueChanged -= AdjustColors;

         // Correction values outside 0 to 100 make the Value setters below throw.
         _brightness.Maximum = 100;
         _brightness.Minimum = 0;
         _brightness.Value = corrections.Brightness.Value;

         _contrast.Maximum = 100;
         _contrast.Minimum = 0;
         _contrast.Value = corrections.Contrast.Value;

         _gamma.Maximum = 100;
         _gamma.Minimum = 0;
         _gamma.Value = corrections.Gamma.Value;

         _brightness.ValueChanged += AdjustColors;
         _contrast.ValueChanged += AdjustColors;
         _gamma.ValueChanged += AdjustColors;
      }

      private void AdjustColors(object sender, EventArgs e)
      {
         // The bars stop at 100, so the byte cast never truncates.
         var value = (byte)((TrackBar)sender).Value;
         var corrections = Vehicle.GhostColorCorrections;

         if (sender == _brightness)
            Vehicle.GhostColorCorrections = new GhostColorCorrections(new Percent0(value), corrections.Contrast, corrections.Gamma);
         else if (sender == _contrast)
            Vehicle.GhostColorCorrections = new GhostColorCorrections(corrections.Brightness, new Percent0(value), corrections.Gamma);
         else Vehicle.GhostColorCorrections = new GhostColorCorrections(corrections.Brightness, corrections.Contrast, new Percent0(value));

         _canvas.Refresh();
      }

      void ResetDefaultColors(object sender, EventArgs e)
      { ResetCorrections(GhostColorCorrections.CreateDefault()); }

      void ResetOriginalColors(object sender, EventArgs e)
      { ResetCorrections(new GhostColorCorrections(OriginalCorrections)); }

      void ResetCorrections(GhostColorCorrections corrections)
      {
         Vehicle.GhostColorCorrections = corrections;
         // Reloads the bars from the new corrections without firing AdjustColors.
         InitTrackBars();
         _canvas.Refresh();
      }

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
         this._gamma = new System.Windows.Forms.TrackBar();
         this._contrast = new System.Windows.Forms.TrackBar();
         this._brightness = new System.Windows.Forms.TrackBar();
         this._canvas = new CrashDraw.Controls.SingleObjectCanvas();
         Core.Controls.GroupPanel colorGroup;
         System.Windows.Forms.Button resetOriginalButton;
         System.Windows.Forms.Button resetDefaultButton;
         System.Windows.Forms.Label gammaLabel;
         System.Windows.Forms.Label contrastLabel;
         System.Windows.Forms.Label brightnessLabel;
         colorGroup = new Core.Controls.GroupPanel();
         resetOriginalButton = new System.Windows.Forms.Button();
         resetDefaultButton = new System.Windows.Forms.Button();
         gammaLabel = new System.Windows.Forms.Label();
         contrastLabel = new System.Windows.Forms.Label();
         brightnessLabel = new System.Windows.Forms.Label();

         colorGroup.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._gamma)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._contrast)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._brightness)).BeginInit();
         this.SuspendLayout();
         // 
         // colorGroup
         // 
         colorGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         colorGroup.BackColor = System.Drawing.Color.White;
         colorGroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         colorGroup.CausesValidation = false;
         colorGroup.Controls.Add(resetOriginalButton);
         colorGroup.Controls.Add(resetDefaultButton);
         colorGroup.Controls.Add(this._gamma);
         colorGroup.Controls.Add(gammaLabel);
         colorGroup.Controls.Add(this._contrast);
         colorGroup.Controls.Add(contrastLabel);
         colorGroup.Controls.Add(this._brightness);
         colorGroup.Controls.Add(brightnessLabel);
         colorGroup.ForeColor = System.Drawing.Color.Black;
         colorGroup.HeaderText = "Ghost Vehicle Color Controls";
         colorGroup.Location = new System.Drawing.Point(0, 0);
         colorGroup.Name = "colorGroup";
         colorGroup.Size = new System.Drawing.Size(402, 164);
         colorGroup.TabIndex = 0;
         // 
         // resetOriginalButton
         // 
         resetOriginalButton.CausesValidation = false;
         resetOriginalButton.Location = new System.Drawing.Point(17, 128);
         resetOriginalButton.Name = "resetOriginalButton";
         resetOriginalButton.Size = new System.Drawing.Size(184, 25);
         resetOriginalButton.TabIndex = 6;
         resetOriginalButton.Text = "Reset to Original Values";
         resetOriginalButton.Click += new EventHandler(ResetOriginalColors);
         // 
         // resetDefaultButton
         // 
         resetDefaultButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         resetDefaultButton.CausesValidation = false;
         resetDefaultButton.Location = new System.Drawing.Point(204, 128);
         resetDefaultButton.Name = "resetDefaultButton";
         resetDefaultButton.Size = new System.Drawing.Size(184, 25);
         resetDefaultButton.TabIndex = 7;
         resetDefaultButton.Text = "Reset to Default Values";
         resetDefaultButton.Click += new EventHandler(ResetDefaultColors);
         // 
         // _gamma
         // 
         this._gamma.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this._gamma.AutoSize = false;
         this._gamma.BackColor = System.Drawing.Color.White;
         this._gamma.CausesValidation = false;
         this._gamma.Location = new System.Drawing.Point(136, 96);
         this._gamma.Name = "_gamma";
         this._gamma.Size = new System.Drawing.Size(252, 20);
         this._gamma.TabIndex = 5;
         this._gamma.TickFrequency = 10;
         this._gamma.TickStyle = System.Windows.Forms.TickStyle.None;
         // 
         // gammaLabel
         // 
         gammaLabel.BackColor = System.Drawing.Color.Transparent;
         gammaLabel.CausesValidation = false;
         gammaLabel.Location = new System.Drawing.Point(14, 94);
         gammaLabel.Name = "gammaLabel";
         gammaLabel.Size = new System.Drawing.Size(116, 24);
         gammaLabel.TabIndex = 4;
         gammaLabel.Tag = "";
         gammaLabel.Text = "Gamma Adjust:";
         gammaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _contrast
         // 
         this._contrast.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this._contrast.AutoSize = false;
         this._contrast.BackColor = System.Drawing.Color.White;
         this._contrast.CausesValidation = false;
         this._contrast.Location = new System.Drawing.Point(136, 66);
         this._contrast.Name = "_contrast";
         this._contrast.Size = new System.Drawing.Size(252, 20);
         this._contrast.TabIndex = 3;
         this._contrast.TickFrequency = 10;
         this._contrast.TickStyle = System.Windows.Forms.TickStyle.None;
         // 
         // contrastLabel
         // 
         contrastLabel.BackColor = System.Drawing.Color.Transparent;
         contrastLabel.CausesValidation = false;
         contrastLabel.Location = new System.Drawing.Point(14, 64);
         contrastLabel.Name = "contrastLabel";
         contrastLabel.Size = new System.Drawing.Size(116, 24);
         contrastLabel.TabIndex = 2;
         contrastLabel.Tag = "";
         contrastLabel.Text = "Contrast:";
         contrastLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _brightness
         // 
         this._brightness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this._brightness.AutoSize = false;
         this._brightness.BackColor = System.Drawing.Color.White;
         this._brightness.CausesValidation = false;
         this._brightness.Location = new System.Drawing.Point(136, 36);
         this._brightness.Name = "_brightness";
         this._brightness.Size = new System.Drawing.Size(252, 20);
         this._brightness.TabIndex = 1;
         this._brightness.TickFrequency = 10;
         this._brightness.TickStyle = System.Windows.Forms.TickStyle.None;
         // 
         // brightnessLabel
         // 
         brightnessLabel.BackColor = System.Drawing.Color.Transparent;
         brightnessLabel.CausesValidation = false;
         brightnessLabel.Location = new System.Drawing.Point(14, 34);
         brightnessLabel.Name = "brightnessLabel";
         brightnessLabel.Size = new System.Drawing.Size(116, 24);
         brightnessLabel.TabIndex = 0;
         brightnessLabel.Tag = "";
         brightnessLabel.Text = "Brightness:";
         brightnessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _canvas
         // 
         this._canvas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this._canvas.BackColor = System.Drawing.Color.White;
         this._canvas.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this._canvas.CausesValidation = false;
         this._canvas.Location = new System.Drawing.Point(0, 170);
         this._canvas.Name = "_canvas";
         this._canvas.Size = new System.Drawing.Size(402, 347);
         this._canvas.TabIndex = 1;
         this._canvas.TabStop = false;
         // 
         // GhostControlsPanel
         // 
         this.BackColor = System.Drawing.Color.Transparent;
         this.Controls.Add(this._canvas);
         this.Controls.Add(colorGroup);
         this.Name = "GhostControlsPanel";
         this.Size = new System.Drawing.Size(402, 517);

         colorGroup.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this._gamma)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._contrast)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._brightness)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion
   }
}
