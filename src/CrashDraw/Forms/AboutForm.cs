namespace CrashDraw.Forms;

public class AboutForm : Core.Forms.AboutFormBase
{
    private System.ComponentModel.IContainer? components;
    private System.Windows.Forms.Label _copyright;
    private System.Windows.Forms.Label _appTitleAndVersion;
    private System.Windows.Forms.PictureBox _logo;
    private System.Windows.Forms.Label _preReleaseLabel;
    private System.Windows.Forms.CheckBox _includePreRelease;
    private System.Windows.Forms.SaveFileDialog _saveFileDialog;

    public AboutForm()
    {
        InitializeComponent();
        // The update button is found by its Name in the form's own Controls, which works because
        // it is added directly to the form rather than to logoPanel. Moving it into the panel
        // would stop this lookup from finding it.
        InitializeAbout(_appTitleAndVersion, _copyright, (System.Windows.Forms.Button)Controls["_updateButton"], _includePreRelease, _preReleaseLabel, _saveFileDialog);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
        this._copyright = new System.Windows.Forms.Label();
        this._appTitleAndVersion = new System.Windows.Forms.Label();
        this._logo = new System.Windows.Forms.PictureBox();
        this._preReleaseLabel = new System.Windows.Forms.Label();
        this._includePreRelease = new System.Windows.Forms.CheckBox();
        this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        var logoPanel = new System.Windows.Forms.Panel();
        var allRightsReserved = new System.Windows.Forms.Label();
        var webLinkLabel = new Core.Controls.WebLinkLabel();
        var updateButton = new System.Windows.Forms.Button();
        logoPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize) (this._logo)).BeginInit();
        this.SuspendLayout();
        // 
        // logoPanel
        // 
        resources.ApplyResources(logoPanel, "logoPanel");
        logoPanel.BackColor = System.Drawing.Color.White;
        logoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        logoPanel.CausesValidation = false;
        logoPanel.Controls.Add(allRightsReserved);
        logoPanel.Controls.Add(this._copyright);
        logoPanel.Controls.Add(this._appTitleAndVersion);
        logoPanel.Controls.Add(this._logo);
        logoPanel.Name = "logoPanel";
        // 
        // _allRightsReserved
        // 
        allRightsReserved.BackColor = System.Drawing.Color.Transparent;
        allRightsReserved.CausesValidation = false;
        resources.ApplyResources(allRightsReserved, "_allRightsReserved");
        allRightsReserved.Name = "_allRightsReserved";
        // 
        // _copyright
        // 
        this._copyright.BackColor = System.Drawing.Color.Transparent;
        resources.ApplyResources(this._copyright, "_copyright");
        this._copyright.Name = "_copyright";
        // 
        // _appTitleAndVersion
        // 
        this._appTitleAndVersion.BackColor = System.Drawing.Color.Transparent;
        resources.ApplyResources(this._appTitleAndVersion, "_appTitleAndVersion");
        this._appTitleAndVersion.Name = "_appTitleAndVersion";
        // 
        // _logo
        // 
        this._logo.Image = global::CrashDraw.Properties.Resources.MainIcon;
        resources.ApplyResources(this._logo, "_logo");
        this._logo.Name = "_logo";
        this._logo.TabStop = false;
        // 
        // webLinkLabel
        // 
        resources.ApplyResources(webLinkLabel, "webLinkLabel");
        webLinkLabel.BackColor = System.Drawing.Color.Transparent;
        webLinkLabel.Name = "webLinkLabel";
        webLinkLabel.TabStop = true;
        // 
        // _updateButton
        // 
        resources.ApplyResources(updateButton, "_updateButton");
        updateButton.Name = "_updateButton";
        // 
        // _preReleaseLabel
        // 
        this._preReleaseLabel.BackColor = System.Drawing.Color.Transparent;
        resources.ApplyResources(this._preReleaseLabel, "_preReleaseLabel");
        this._preReleaseLabel.ForeColor = System.Drawing.Color.Red;
        this._preReleaseLabel.Name = "_preReleaseLabel";
        // 
        // _includePreRelease
        // 
        resources.ApplyResources(this._includePreRelease, "_includePreRelease");
        this._includePreRelease.BackColor = System.Drawing.Color.Transparent;
        this._includePreRelease.Name = "_includePreRelease";
        this._includePreRelease.UseVisualStyleBackColor = false;
        // 
        // _saveFileDialog
        // 
        this._saveFileDialog.DefaultExt = "exe";
        resources.ApplyResources(this._saveFileDialog, "_saveFileDialog");
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this._includePreRelease);
        this.Controls.Add(updateButton);
        this.Controls.Add(this._preReleaseLabel);
        this.Controls.Add(webLinkLabel);
        this.Controls.Add(logoPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "AboutForm";
        this.ShowCancelButton = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        logoPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize) (this._logo)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
