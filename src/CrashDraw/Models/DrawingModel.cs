namespace CrashDraw.Models;

/// <summary>
/// The content of a *.crashDrawing file.
/// </summary>
public class DrawingModel
{
    public DrawingObjectModel[] DrawingObjects { get; set; } = null!;
}
