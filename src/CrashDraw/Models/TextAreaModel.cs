namespace CrashDraw.Models;

public class TextAreaModel : DrawingObjectModel
{
    /// <summary>
    /// The null! only silences the nullable warning: the text starts null and must be set before it
    /// is read.
    /// </summary>
    public string Text { get; set; } = null!;
}
