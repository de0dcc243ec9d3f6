using Core.Networking;

namespace Core.Controls;

/// <summary>
/// A link that opens the web site, Constants.WebUrl, in the browser.
/// </summary>
public class WebLinkLabel : LinkLabel
{
    protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
    {
        base.OnLinkClicked(e);
        new WebRequestor().LaunchBrowser();
    }
}
