namespace CrashDraw.Models;

public class ImportedDrawingObjectModel : DrawingObjectModel
{
    /// <summary>
    /// The picture as base64 PNG.
    /// </summary>
    public string Content { get; set; } = null!;
}
