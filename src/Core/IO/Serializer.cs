using System.Text.Json;

namespace Core.IO;

/// <summary>
/// JSON reading and writing with the converters of Core.IO.
/// </summary>
public static class Serializer
{
    /// <summary>
    /// Shared by every read and write, so both use the same converters.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new()
    {
        Converters = { new ColorConverter(), new DoubleConverter() },
        WriteIndented = true
    };

    public static T FromFile<T>(string fileName)
    {
        using var stream = File.OpenRead(fileName);
        return FromStream<T>(stream);
    }

    /// <summary>
    /// A JSON null document still returns null despite the !.
    /// </summary>
    public static T FromStream<T>(Stream stream) => JsonSerializer.Deserialize<T>(stream, Options)!;

    public static void ToFile<T>(T value, string fileName)
    {
        using var stream = File.Create(fileName);
        JsonSerializer.Serialize(stream, value, Options);
    }
}
