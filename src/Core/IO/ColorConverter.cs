/*
 * Converts a Color to and from a JSON string of four comma-separated numbers in alpha, red, green,
 * blue order. For example, "255,0,128,255" is alpha 255, red 0, green 128 and blue 255.
 */
using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;
using Core.Extensions;

namespace Core.IO;

public class ColorConverter : JsonConverter<Color>
{
	public override Color Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		var argb = reader.GetString().Split(',');

		return Color.FromArgb(argb[0].ToNumber(0), argb[1].ToNumber(0), argb[2].ToNumber(0), argb[3].ToNumber(0));
	}

	public override void Write(Utf8JsonWriter writer, Color value, JsonSerializerOptions options)
	{
		writer.WriteStringValue($"{value.A},{value.R},{value.G},{value.B}");
	}
}
