using System.ComponentModel;
using CrashDraw.Controls;
using Core.Controls;

namespace CrashDraw.Forms
{
    // GhostControlsForm

    partial class GhostControlsForm
    {
        private IContainer components = null;
        private GhostControlsPanel _controls;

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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(GhostControlsForm));
            this._controls = new CrashDraw.Controls.GhostControlsPanel();
            this.SuspendLayout();
            // 
            // _controls
            // 
            this._controls.BackColor = System.Drawing.Color.Transparent;
            this._controls.CausesValidation = false;
            this._controls.Location = new System.Drawing.Point(12, 12);
            this._controls.Name = "_controls";
            this._controls.Size = new System.Drawing.Size(402, 517);
            this._controls.TabIndex = 0;
            this._controls.Vehicle = null;
            // 
            // GhostControlsForm
            // 
            this.ClientSize = new System.Drawing.Size(427, 579);
            this.Controls.Add(this._controls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GhostControlsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Global Ghost Vehicle Rendering Options";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
