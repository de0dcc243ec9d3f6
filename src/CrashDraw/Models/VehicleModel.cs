namespace CrashDraw.Models;

public class VehicleModel : DrawingObjectModel
{
    public bool Ghost { get; set; }

    /// <summary>
    /// Null while the vehicle follows the configured corrections.
    /// </summary>
    public GhostColorCorrectionsModel? GhostColorCorrections { get; set; }

    public VehicleInvolvements Involvement { get; set; }

    public byte Number { get; set; }

    public bool UnderlineNumber { get; set; }
}
