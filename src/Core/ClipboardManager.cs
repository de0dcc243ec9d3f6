using Core.Extensions;
using Core.Patterns;

namespace Core;

/// <summary>
/// The system clipboard, plus the program's own data that goes with what it copied there.
/// </summary>
public static class ClipboardManager
{
    private static object? _appData;

    private static Image? _image;

    /// <summary>
    /// What the clipboard read as right after the program's own copy; what another program puts
    /// there reads otherwise.
    /// </summary>
    private static string? _ownContent;

    private static string? _content;

    static ClipboardManager()
    {
        // No event tells of another program's copy, so the clipboard is read twice a second.
        var watch = new System.Windows.Forms.Timer { Interval = 500 };
        watch.Tick += (sender, e) =>
        {
            if (Utility.SetValue(ref _content, ReadContent()))
            {
                ChangedEvent.FireChanged();
            }
        };
        watch.Start();
    }

    /// <summary>
    /// Set after Copy; it counts only while the clipboard still holds that copy.
    /// </summary>
    public static object? AppData
    {
        get => HoldsOwnCopy ? _appData : null;
        set
        {
            _appData = value;
            ChangedEvent.FireChanged();
        }
    }

    public static ChangedEventBase ChangedEvent { get; } = new();

    /// <summary>
    /// Puts a copy of the image on the clipboard, so the caller may dispose its own.
    /// </summary>
    public static bool Copy(Image? image)
    {
        if (image is null)
        {
            return false;
        }
        var copy = image.Copy();
        var error = Utility.Try(() => Clipboard.SetImage(copy), false);
        Utility.SetValue(ref _image, copy, previous => previous.Dispose());
        _appData = null;
        _ownContent = error is null ? ReadContent() : null;
        ChangedEvent.FireChanged();
        return error is null;
    }

    /// <summary>
    /// The clipboard's picture, which the caller disposes; null when it holds none that can be
    /// read. Mono's clipboard can't hand back a picture, not even the program's own, so the last
    /// picture copied here stands in while the clipboard still holds it.
    /// </summary>
    public static Image GetImage() => HoldsOwnCopy ? _image?.Copy()! : Read(Clipboard.GetImage)!;

    public static string? GetText() => Read(Clipboard.GetText) is { Length: > 0 } text ? text : null;

    public static bool HasData => AppData is not null || HasImage || HasText;

    public static bool HasImage
    {
        get
        {
            using var image = GetImage();
            return image is not null;
        }
    }

    public static bool HasText => GetText() is not null;

    private static bool HoldsOwnCopy => _ownContent is not null && _ownContent == ReadContent();

    /// <summary>
    /// The clipboard's formats and text, or why they can't be read: Mono throws on a picture that
    /// another program copied.
    /// </summary>
    private static string ReadContent()
    {
        string? content = null;
        var error = Utility.Try(() => content = string.Join(",", Clipboard.GetDataObject()?.GetFormats() ?? []) + "\n" + Clipboard.GetText(), false);
        return content ?? error!.Message;
    }

    private static T? Read<T>(Func<T> read) where T : class
    {
        T? result = null;
        Utility.Try(() => result = read(), false);
        return result;
    }
}
