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
    /// Set after Copy; cleared by the next Copy.
    /// </summary>
    public static object? AppData
    {
        get => _appData;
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
        ChangedEvent.FireChanged();
        return error is null;
    }

    /// <summary>
    /// The clipboard's picture, which the caller disposes. Where the system clipboard holds a
    /// picture but can't hand it back, as under Mono, the last picture copied here stands in.
    /// </summary>
    public static Image GetImage() => Clipboard.GetImage() ?? _image?.Copy()!;

    public static string? GetText() => HasText ? Clipboard.GetText() : null;

    public static bool HasData => AppData is not null || HasImage || HasText;

    public static bool HasImage => Clipboard.ContainsImage();

    public static bool HasText => Clipboard.ContainsText();
}
