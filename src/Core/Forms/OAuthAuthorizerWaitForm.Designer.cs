using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Core.Controls;

namespace Core.Forms
{
  [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Needed for compatibility")]
  partial class OAuthAuthorizerWaitForm
  {
    private IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      _instructionsPanel              = new GroupPanel();
      instructions                    = new Label();
      var relaunchBrowserButton       = new Button();
      _instructionsPanel.SuspendLayout();
      SuspendLayout();
      // 
      // relaunchBrowserButton
      // 
      relaunchBrowserButton.Anchor                   = AnchorStyles.Top | AnchorStyles.Right;
      relaunchBrowserButton.CausesValidation         = false;
      relaunchBrowserButton.Location                 = new Point(12, 99);
      relaunchBrowserButton.Name                     = "relaunchBrowserButton";
      relaunchBrowserButton.Size                     = new Size(491, 28);
      relaunchBrowserButton.TabIndex                 = 1;
      relaunchBrowserButton.Text                     = "Show Authentication Page in Web Browser";
      relaunchBrowserButton.UseVisualStyleBackColor  = true;
      relaunchBrowserButton.Click                   += LaunchBrowser;
      // 
      // _instructionsPanel
      // 
      _instructionsPanel.BackColor         = Color.White;
      _instructionsPanel.BorderStyle       = BorderStyle.FixedSingle;
      _instructionsPanel.CausesValidation  = false;
      _instructionsPanel.Controls.Add(instructions);
      _instructionsPanel.ForeColor         = Color.Black;
      _instructionsPanel.HeaderText        = "";
      _instructionsPanel.Location          = new Point(12, 12);
      _instructionsPanel.Name              = "_instructionsPanel";
      _instructionsPanel.Size              = new Size(600, 72);
      _instructionsPanel.TabIndex          = 0;
      // 
      // instructions
      // 
      instructions.BackColor         = Color.Transparent;
      instructions.CausesValidation  = false;
      instructions.ForeColor         = Color.Black;
      instructions.Location          = new Point(3, 32);
      instructions.Name              = "instructions";
      instructions.Size              = new Size(586, 34);
      instructions.TabIndex          = 0;
      instructions.Text              = "Your web browser was launched to allow you to authorize this application to access your data. This program will continue once you have completed the authorization request.";
      // 
      // OAuthAuthorizerWaitForm
      // 
      ClientSize           = new Size(624, 139);
      Controls.Add(relaunchBrowserButton);
      Controls.Add(_instructionsPanel);
      Cursor               = Cursors.AppStarting;
      FormBorderStyle      = FormBorderStyle.FixedDialog;
      Name                 = "OAuthAuthorizerWaitForm";
      ShowIcon             = true;
      ShowOkButton         = false;
      Text                 = "Waiting for Authorization";
      _instructionsPanel.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion

    #region Control Variables

    private GroupPanel _instructionsPanel;
    private Label instructions;

    #endregion
  }
}
