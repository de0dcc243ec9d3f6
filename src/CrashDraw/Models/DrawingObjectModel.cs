using System.Text.Json.Serialization;
using Core.Models;

namespace CrashDraw.Models;

/// <summary>
/// A placed object. The file names the subclass in "$type", so DrawingObject.Create can tell
/// them apart after loading; library objects and roads carry none.
/// </summary>
[JsonDerivedType(typeof(ImportedDrawingObjectModel), "Imported")]
[JsonDerivedType(typeof(TextAreaModel), "TextArea")]
[JsonDerivedType(typeof(VehicleModel), "Vehicle")]
public class DrawingObjectModel
{
    public LocationModel Location { get; set; } = null!;

    public string? Name { get; set; }

    public ushort Rotation { get; set; }

    public byte Scale { get; set; }
}
