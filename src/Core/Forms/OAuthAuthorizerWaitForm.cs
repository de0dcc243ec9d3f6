/*
 * Dialog that starts an OAuth authorization in the browser and then blocks inside its own
 * visibility change until the authorizer finishes, ending with OK, Cancel or Abort.
 */
using System;
using System.Runtime.Versioning;
using System.Windows.Forms;
using Core.Networking;

namespace Core.Forms
{
  /// <summary>
  /// A modal popup that displays information about the authorization request via a third-party OAuth2 provider.
  /// Once an auth request is sent to the web browser, it displays instructions for completing the
  /// authorization
  /// </summary>
  [SupportedOSPlatform("windows7.0")]
  public partial class OAuthAuthorizerWaitForm : ModalForm
  {
    public OAuthAuthorizerWaitForm() : base()
    {
      InitializeComponent();
    }

    public OAuthAuthorizerWaitForm(string headerText, OAuthAuthorizer authorizer) : this()
    {
      _instructionsPanel.HeaderText = headerText;
      Authorizer = authorizer;
      // The browser request is sent at construction, before the form is shown.
      Authorizer.RequestAuthorization();
    }

    private OAuthAuthorizer Authorizer { get; }

    private void LaunchBrowser(object sender, EventArgs e)
    {
      Authorizer.RequestAuthorization();
    }

    protected override void OnLoad(EventArgs e)
    {
      EnsureVisible();
      base.OnLoad(e);
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (!Visible) return;

      // Without a registered handler, the wait is never started.
      if (WebHandlerRegistration.RegisterWebHandler())
      {
        try
        {
          Application.DoEvents();
          // The wait runs on the UI thread. DoEvents keeps the form responsive, and the callback
          // returns false once Cancel or Escape has set DialogResult to Cancel.
          Authorizer.WaitForAuthorization(
            () => {
              Application.DoEvents();
              return (DialogResult != DialogResult.Cancel);
            });
          DialogResult = Authorizer.State.IsAuthorized ? DialogResult.OK : DialogResult.Cancel;
        }
        catch
        {
          // Any failure during the wait ends the dialog with Abort.
          DialogResult = DialogResult.Abort;
        }
        return;
      }

      ShowError("Failed to register web protocol handler. Online authorization cannot be completed. You should " +
                "try running this application with administrator rights while importing data.");
      DialogResult = DialogResult.Abort;
    }
  }
}
