using System.Diagnostics;
using Core;
using Core.Forms;
using Core.Models;

/// <summary>
/// About and Check for Updates, against the stand-in web site of stubs/update-server on the port
/// that this assembly's WebUrl setting names.
/// </summary>
public class AboutTests
{
    /// <summary>
    /// Serves a copy of the stand-in's folder, its version list named for this run's title letters.
    /// </summary>
    private static Process StartStandIn()
    {
        var stub = Path.Combine(FindRoot(), "stubs", "update-server");
        var site = App.NewFolder();
        Directory.CreateDirectory(Path.Combine(site, "Software"));
        foreach (var file in Directory.GetFiles(Path.Combine(stub, "Software")))
        {
            // The version list is renamed to this run's title letters, the name the program
            // requests under Software/.
            var name = Path.GetFileName(file) == "CrashDraw.json" ? AppInfo.TitleLetters + ".json" : Path.GetFileName(file);
            File.Copy(file, Path.Combine(site, "Software", name));
        }
        // The server listens on the port of the WebUrl setting, so the program's own requests
        // reach it.
        var port = new Uri(Constants.WebUrl).Port.ToString();
        var server = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(stub, "serve.py")}\" {port} \"{site}\"") { UseShellExecute = false })!;
        // Polls until the version list can be read, at most 100 tries 50 ms apart, about 5
        // seconds. After that the server is returned anyway, and the test fails on its asserts.
        for (var tries = 0; tries < 100 && !Answers(); tries++)
        {
            System.Threading.Thread.Sleep(50);
        }
        return server;

        bool Answers() => new Core.Networking.WebRequestor().GetSoftwareVersions() is not null;
    }

    private static string FindRoot()
    {
        var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(folder.FullName, "stubs")))
        {
            folder = folder.Parent!;
        }
        return folder.FullName;
    }

    private static void CheckForUpdates(App app, Form about, bool includePreRelease, params Action<Form>[] answers)
    {
        App.Get<CheckBox>(about, "_includePreRelease").Checked = includePreRelease;
        app.Answer(() => ((Button)about.Controls["_updateButton"]).PerformClick(), answers);
    }

    [Fact]
    public void CheckForUpdatesSavesNewerVersionFromWebSite()
    {
        var target = Path.Combine(App.NewFolder(), "new.exe");
        using var server = StartStandIn();
        try
        {
            using var app = new App();
            app.Click("_menuAbout", about =>
            {
                Assert.Equal($"{AppInfo.Title} {AppInfo.Version}", App.Get<Label>(about, "_appTitleAndVersion").Text);
                CheckForUpdates(app, about, false, App.Reply(DialogResult.Yes), App.ChooseFile(App.Get<SaveFileDialog>(about, "_saveFileDialog"), target), App.Ok);
                App.Ok(about);
            });
            Assert.Equal($"{AppInfo.Title} 1.1.0 is available. Do you want to save it?", app.Messages[0]);
            Assert.Contains("CrashDraw 1.1.0", File.ReadAllText(target));
        }
        finally
        {
            server.Kill();
        }
    }

    [Fact]
    public void PreReleaseIsOfferedOnlyWhenAskedForAndMarked()
    {
        using var server = StartStandIn();
        try
        {
            using var app = new App();
            app.Click("_menuAbout", about =>
            {
                var label = App.Get<Label>(about, "_preReleaseLabel");
                CheckForUpdates(app, about, true, App.Reply(DialogResult.No));
                Assert.True(label.Visible);
                CheckForUpdates(app, about, false, App.Reply(DialogResult.No));
                Assert.False(label.Visible);
                App.Ok(about);
            });
            // The messages keep the order of the checks: the pre-release answer first, then the
            // released one.
            Assert.Equal(new[] { $"{AppInfo.Title} 1.2.0, a pre-release, is available. Do you want to save it?", $"{AppInfo.Title} 1.1.0 is available. Do you want to save it?" }, app.Messages);
        }
        finally
        {
            server.Kill();
        }
    }

    [Fact]
    public void StreamReportsLengthAndTypeOfAnswer()
    {
        using var server = StartStandIn();
        try
        {
            var list = "Software/" + AppInfo.TitleLetters + ".json";
            using var stream = new Core.Networking.WebRequestor(new Uri(Core.Networking.WebRequestor.BaseUri, list)).GetStream(out var length, out var type);
            var served = new FileInfo(Path.Combine(FindRoot(), "stubs", "update-server", "Software", "CrashDraw.json")).Length;
            // The length is compared with the source file, since the renamed copy holds the same
            // bytes.
            Assert.Equal((served, "application/json"), ((long)length, type));
        }
        finally
        {
            server.Kill();
        }
    }

    [Fact]
    public void WebSiteNotAnsweringIsReported()
    {
        // No server is started here, so nothing answers on WebUrl's port.
        using var app = new App();
        app.Click("_menuAbout", about =>
        {
            CheckForUpdates(app, about, false, App.Ok);
            App.Ok(about);
        });
        Assert.StartsWith("The list of versions could not be read from the web site.", Assert.Single(app.Messages));
    }

    private static SoftwareVersionModels List(params (uint Number, bool PreRelease)[] versions) =>
        new() { Versions = versions.Select(v => new SoftwareVersionModel { Number = v.Number, PreRelease = v.PreRelease }).ToArray() };

    [Fact]
    public void NewerVersionIsHighestNumberAboveRunningOne()
    {
        Assert.Equal(10203u, AboutFormBase.GetNumber(new Version(1, 2, 3, 4)));
        var list = List((10000, false), (10300, false), (10100, false), (10400, true));
        // Pre-releases are skipped unless asked for, so 10300 wins over the higher 10400.
        Assert.Equal(10300u, AboutFormBase.FindNewerVersion(list, 10000, false)!.Number);
        Assert.Equal(10400u, AboutFormBase.FindNewerVersion(list, 10000, true)!.Number);
        // A version equal to the running one is not newer.
        Assert.Null(AboutFormBase.FindNewerVersion(list, 10300, false));
        Assert.Null(AboutFormBase.FindNewerVersion(List(), 0, true));
    }
}
