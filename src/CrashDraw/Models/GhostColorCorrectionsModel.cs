namespace CrashDraw.Models;

/// <summary>
/// Each correction is a byte, so it ranges from 0 to 255.
/// </summary>
public class GhostColorCorrectionsModel
{
    public byte Brightness { get; set; }

    public byte Contrast { get; set; }

    public byte Gamma { get; set; }
}
