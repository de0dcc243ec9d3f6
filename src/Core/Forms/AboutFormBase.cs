using System.Reflection;
using Core.Models;
using Core.Networking;

namespace Core.Forms;

/// <summary>
/// Base of a program's About dialog: its title, version and copyright, and the check for a newer
/// version in the web site's list.
/// </summary>
public class AboutFormBase : ModalForm
{
    private CheckBox _includePreRelease = null!;
    private Label _preReleaseLabel = null!;
    private SaveFileDialog _saveFileDialog = null!;

    /// <summary>
    /// Looks for a newer version than the running one, offers to save it, and says what it found.
    /// </summary>
    public void CheckForUpdates()
    {
        var requestor = new WebRequestor();
        SoftwareVersionModels? list = null;
        ShowWaitCursor(() => list = requestor.GetSoftwareVersions());
        if (list is null)
        {
            ShowError($"The list of versions could not be read from the web site. {requestor.Exception?.Message}");
            return;
        }

        var newer = FindNewerVersion(list, GetNumber(AppInfo.Version), _includePreRelease.Checked);
        _preReleaseLabel.Visible = newer?.PreRelease == true;
        if (newer is null)
        {
            ShowMessageBox($"{AppInfo.Title} {AppInfo.Version} is the newest version.");
            return;
        }
        if (ShowMessageBox($"{AppInfo.Title} {ToText(newer.Number)}{(newer.PreRelease ? ", a pre-release," : "")} is available. Do you want to save it?",
                buttons: MessageBoxButtons.YesNo, icon: MessageBoxIcon.Question) != DialogResult.Yes)
        {
            return;
        }

        var download = new WebRequestor(new Uri(WebRequestor.BaseUri, newer.DownloadUrl));
        _saveFileDialog.FileName = Path.GetFileName(download.Uri.LocalPath);
        if (_saveFileDialog.ShowDialog(this) == DialogResult.OK)
        {
            var saved = false;
            ShowWaitCursor(() => saved = download.DownloadFile(_saveFileDialog.FileName));
            if (saved)
            {
                ShowMessageBox($"{AppInfo.Title} {ToText(newer.Number)} was saved to {_saveFileDialog.FileName}.");
            }
            else
            {
                ShowError($"The new version could not be saved. {download.Exception?.Message}");
            }
        }
    }

    /// <summary>
    /// The highest-numbered version above runningNumber, pre-releases left out unless
    /// includePreRelease; null when there is none.
    /// </summary>
    public static SoftwareVersionModel? FindNewerVersion(SoftwareVersionModels list, uint runningNumber, bool includePreRelease) =>
        list.Versions?.Where(v => (includePreRelease || !v.PreRelease) && v.Number > runningNumber).OrderByDescending(v => v.Number).FirstOrDefault();

    /// <summary>
    /// A version as the web site's list numbers it: 1.2.3 is 10203.
    /// </summary>
    public static uint GetNumber(Version version) => (uint)(version.Major * 10000 + version.Minor * 100 + Math.Max(0, version.Build));

    /// <summary>
    /// Shows the program's title, version and copyright, and makes updateButton check for a newer
    /// version.
    /// </summary>
    protected void InitializeAbout(Label titleAndVersion, Label copyright, Button updateButton, CheckBox includePreRelease, Label preReleaseLabel, SaveFileDialog saveFileDialog)
    {
        titleAndVersion.Text = $"{AppInfo.Title} {AppInfo.Version}";
        copyright.Text = Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? copyright.Text;
        _includePreRelease = includePreRelease;
        _preReleaseLabel = preReleaseLabel;
        _saveFileDialog = saveFileDialog;
        updateButton.Click += (sender, e) => CheckForUpdates();
    }

    private static string ToText(uint number) => $"{number / 10000}.{number / 100 % 100}.{number % 100}";
}
