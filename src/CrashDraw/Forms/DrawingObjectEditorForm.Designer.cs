using System.ComponentModel;
using System.Windows.Forms;
using CrashDraw.Controls;

namespace CrashDraw.Forms
{
    // DrawingObjectEditorForm

    partial class DrawingObjectEditorForm
    {
		private IContainer components = null;
		private ComboBox _objectName;
		private SingleObjectCanvas _canvas;
		private ComboBox _folder;
		private RotationAndScalingPanel _rotationAndScalingPanel;
		private Label _objectGroupLabel;
		private Label _objectNameLabel;
		private VehicleOptionsPanel _vehicleOptionsPanel;
		private Button _copyToClipboardButton;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			var editorGroup = new Core.Controls.GroupPanel();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawingObjectEditorForm));
			this._vehicleOptionsPanel = new CrashDraw.Controls.VehicleOptionsPanel();
			this._rotationAndScalingPanel = new CrashDraw.Controls.RotationAndScalingPanel();
			this._objectGroupLabel = new System.Windows.Forms.Label();
			this._folder = new System.Windows.Forms.ComboBox();
			this._objectNameLabel = new System.Windows.Forms.Label();
			this._objectName = new System.Windows.Forms.ComboBox();
			this._copyToClipboardButton = new System.Windows.Forms.Button();
			this._canvas = new CrashDraw.Controls.SingleObjectCanvas();
			editorGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// editorGroup
			// 
			editorGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			editorGroup.BackColor = System.Drawing.Color.White;
			editorGroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			editorGroup.CausesValidation = false;
			editorGroup.Controls.Add(this._vehicleOptionsPanel);
			editorGroup.Controls.Add(this._rotationAndScalingPanel);
			editorGroup.Controls.Add(this._objectGroupLabel);
			editorGroup.Controls.Add(this._folder);
			editorGroup.Controls.Add(this._objectNameLabel);
			editorGroup.Controls.Add(this._objectName);
			editorGroup.ForeColor = System.Drawing.Color.Black;
			editorGroup.HeaderText = "Drawing Object Editor";
			editorGroup.Location = new System.Drawing.Point(12, 12);
			editorGroup.Name = "editorGroup";
			editorGroup.Size = new System.Drawing.Size(660, 198);
			editorGroup.TabIndex = 0;
			// 
			// _vehicleOptionsPanel
			// 
			this._vehicleOptionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._vehicleOptionsPanel.CausesValidation = false;
			this._vehicleOptionsPanel.Location = new System.Drawing.Point(403, 35);
			this._vehicleOptionsPanel.Name = "_vehicleOptionsPanel";
			this._vehicleOptionsPanel.Size = new System.Drawing.Size(245, 148);
			this._vehicleOptionsPanel.TabIndex = 5;
			this._vehicleOptionsPanel.Vehicle = null;
			// 
			// _rotationAndScalingPanel
			// 
			this._rotationAndScalingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._rotationAndScalingPanel.BackColor = System.Drawing.Color.Transparent;
			this._rotationAndScalingPanel.CausesValidation = false;
			this._rotationAndScalingPanel.Location = new System.Drawing.Point(6, 129);
			this._rotationAndScalingPanel.Margin = new System.Windows.Forms.Padding(0);
			this._rotationAndScalingPanel.Name = "_rotationAndScalingPanel";
			this._rotationAndScalingPanel.Size = new System.Drawing.Size(391, 54);
			this._rotationAndScalingPanel.TabIndex = 4;
			// 
			// _objectGroupLabel
			// 
			this._objectGroupLabel.BackColor = System.Drawing.Color.Transparent;
			this._objectGroupLabel.CausesValidation = false;
			this._objectGroupLabel.Location = new System.Drawing.Point(14, 34);
			this._objectGroupLabel.Name = "_objectGroupLabel";
			this._objectGroupLabel.Size = new System.Drawing.Size(116, 24);
			this._objectGroupLabel.TabIndex = 0;
			this._objectGroupLabel.Text = "Object Group:";
			this._objectGroupLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _folder
			// 
			this._folder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._folder.BackColor = System.Drawing.Color.White;
			this._folder.CausesValidation = false;
			this._folder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._folder.ForeColor = System.Drawing.Color.Black;
			this._folder.Location = new System.Drawing.Point(134, 35);
			this._folder.Name = "_folder";
			this._folder.Size = new System.Drawing.Size(263, 23);
			this._folder.TabIndex = 1;
			// 
			// _objectNameLabel
			// 
			this._objectNameLabel.BackColor = System.Drawing.Color.Transparent;
			this._objectNameLabel.CausesValidation = false;
			this._objectNameLabel.Location = new System.Drawing.Point(14, 64);
			this._objectNameLabel.Name = "_objectNameLabel";
			this._objectNameLabel.Size = new System.Drawing.Size(116, 24);
			this._objectNameLabel.TabIndex = 2;
			this._objectNameLabel.Text = "Object Name:";
			this._objectNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _objectName
			// 
			this._objectName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._objectName.BackColor = System.Drawing.Color.White;
			this._objectName.CausesValidation = false;
			this._objectName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._objectName.ForeColor = System.Drawing.Color.Black;
			this._objectName.Location = new System.Drawing.Point(134, 65);
			this._objectName.Name = "_objectName";
			this._objectName.Size = new System.Drawing.Size(263, 23);
			this._objectName.TabIndex = 3;
			// 
			// _copyToClipboardButton
			// 
			this._copyToClipboardButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._copyToClipboardButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this._copyToClipboardButton.CausesValidation = false;
			this._copyToClipboardButton.Location = new System.Drawing.Point(12, 620);
			this._copyToClipboardButton.Name = "_copyToClipboardButton";
			this._copyToClipboardButton.Size = new System.Drawing.Size(426, 28);
			this._copyToClipboardButton.TabIndex = 2;
			this._copyToClipboardButton.Text = "Copy to Windows Clipboard";
			this._copyToClipboardButton.UseVisualStyleBackColor = false;
			this._copyToClipboardButton.Click += new System.EventHandler(this.CopyToClipboard);
			// 
			// _canvas
			// 
			this._canvas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._canvas.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._canvas.CausesValidation = false;
			this._canvas.Location = new System.Drawing.Point(12, 216);
			this._canvas.Name = "_canvas";
			this._canvas.Size = new System.Drawing.Size(660, 392);
			this._canvas.TabIndex = 1;
			// 
			// DrawingObjectEditorForm
			// 
			this.ClientSize = new System.Drawing.Size(682, 660);
			this.Controls.Add(this._copyToClipboardButton);
			this.Controls.Add(this._canvas);
			this.Controls.Add(editorGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DrawingObjectEditorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			editorGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        #endregion
    }
}
