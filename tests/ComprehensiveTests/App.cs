using System.Reflection;
using Core;
using CrashDraw;
using CrashDraw.Collections;
using CrashDraw.Forms;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program started as Main starts it, with no saved settings, and ways to use it as a user
/// does: menu items, canvas mouse and keys, and answers to the dialogs it opens.
/// </summary>
internal sealed class App : IDisposable
{
    private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public App(params string[] args) : this(false, args) { }

    /// <summary>
    /// With keepSettings the settings of the run before are read, as on the next start.
    /// </summary>
    public App(bool keepSettings, params string[] args)
    {
        if (!keepSettings)
        {
            File.Delete(Program.ConfigurationFileName);
        }
        // Windows of earlier tests are gone; their handlers must not hear this one's events.
        typeof(Program).GetField(nameof(Program.ActiveDrawingChanged), Members)!.SetValue(null, null);
        typeof(Core.Patterns.ChangedEventBase).GetField("Changed", Members)!.SetValue(ClipboardManager.ChangedEvent, null);
        ClipboardManager.AppData = null;
        typeof(DrawingObjectEditorForm).GetProperty("LastUsedFolder", Members)!.SetValue(null, "Vehicles");
        Window = Program.CreateWindow(args);
        Window.Show();
        // The canvas takes no mouse input for half a second after the drawing changes.
        Wait(600);
    }

    public Form Window { get; }

    public MainForm Main => (MainForm)Window;

    public Drawing Drawing => Program.ActiveDrawing;

    public CrashDraw.Controls.Canvas Canvas => Get<CrashDraw.Controls.Canvas>(Main, "_canvas");

    public List<string> Messages { get; } = new();

    public static T Get<T>(object o, string name) =>
        (T)(o.GetType().GetField(name, Members) ?? o.GetType().BaseType!.GetField(name, Members))!.GetValue(o);

    public static object? Call(object o, string name, params object[] args) =>
        o.GetType().GetMethods(Members).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

    public ToolStripItem Item(string name) => Get<ToolStripItem>(Main, name);

    /// <summary>
    /// Clicks the menu item; each dialog that the click opens is handed, in turn, to the next
    /// answer, which sets its controls and its DialogResult. Message box texts go to Messages.
    /// </summary>
    public void Click(string menuItem, params Action<Form>[] answers) => Answer(() => Item(menuItem).PerformClick(), answers);

    public void Answer(Action action, params Action<Form>[] answers)
    {
        var pending = new Queue<Action<Form>>(answers);
        var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        var answered = new Dictionary<Form, DateTime>();
        var stuck = false;
        using var timer = new Timer { Interval = 20 };
        timer.Tick += (sender, e) =>
        {
            // A dialog that the answer did not close is closed, and the test fails.
            foreach (var open in answered.Where(pair => pair.Key.Visible && DateTime.Now - pair.Value > TimeSpan.FromSeconds(3)).ToList())
            {
                stuck = true;
                answered.Remove(open.Key);
                open.Key.Close();
            }
            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !seen.Contains(f) && f.Visible);
            if (dialog is null)
            {
                return;
            }
            seen.Add(dialog);
            answered[dialog] = DateTime.Now;
            if (dialog.GetType().GetField("msgbox_text", Members)?.GetValue(dialog) is string text)
            {
                Messages.Add(text);
            }
            (pending.Count > 0 ? pending.Dequeue() : Cancel)(dialog);
        };
        timer.Start();
        action();
        Wait(50);
        Assert.False(stuck, "A dialog stayed open.");
        Assert.Empty(pending);
    }

    /// <summary>
    /// A new empty folder for a test's files.
    /// </summary>
    public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CrashDrawTests", Guid.NewGuid().ToString())).FullName;

    public static void Cancel(Form dialog) => dialog.DialogResult = DialogResult.Cancel;

    public static void Ok(Form dialog) => dialog.DialogResult = DialogResult.OK;

    public static Action<Form> Reply(DialogResult result) => dialog => dialog.DialogResult = result;

    /// <summary>
    /// An answer that types the file name into the file dialog and clicks its Open or Save button.
    /// </summary>
    public static Action<Form> ChooseFile(FileDialog dialog, string fileName)
    {
        // Mono's file dialog can lock up while it makes thumbnails of the pictures in the folder it
        // shows, so it opens in an empty one.
        dialog.InitialDirectory = NewFolder();
        return form =>
        {
            Get<ComboBox>(dialog, "fileNameComboBox").Text = fileName;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        };
    }

    public Action<Form> ChooseFile(string dialogField, string fileName) => ChooseFile(Get<FileDialog>(Main, dialogField), fileName);

    public void Mouse(string method, MouseButtons button, Point p, int clicks = 1) =>
        Call(Canvas, method, new MouseEventArgs(button, clicks, p.X, p.Y, 0));

    /// <summary>
    /// Lets the window handle what is queued, for at least the given time.
    /// </summary>
    public static void Wait(int milliseconds = 0)
    {
        var until = DateTime.Now.AddMilliseconds(milliseconds);
        do
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
        while (DateTime.Now < until);
    }

    public void Dispose() => Window.Dispose();
}
