namespace CrashDraw.Models;

/// <summary>
/// The settings file's content.
/// </summary>
public class ConfigurationModel
{
    public bool CanvasBorder { get; set; }

    public string? CanvasFileName { get; set; }

    /// <summary>
    /// A DrawingOrientations name.
    /// </summary>
    public string DrawingOrientation { get; set; } = null!;

    public byte DrawingScale { get; set; }

    public GhostColorCorrectionsModel? GhostColorCorrections { get; set; }

    /// <summary>
    /// ARGB value.
    /// </summary>
    public int RoadColor { get; set; }
}
