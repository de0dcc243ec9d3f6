/*
 * Converts JSON doubles, reading either numbers or numeric strings and writing 0 in place of any
 * value DoubleExtension.IsValid rejects.
 */
namespace Core.IO
{
    public class DoubleConverter : System.Text.Json.Serialization.JsonConverter<double>
	{
		public override double Read(ref System.Text.Json.Utf8JsonReader reader, System.Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
		{
            // Tokens other than strings or numbers, such as null, read as 0, and so does a string
            // whose parsed value fails IsValid.
            double result = 0;

			if (reader.TokenType == System.Text.Json.JsonTokenType.String)
			{
                var s = Extensions.StringExtension.ToNumber(reader.GetString(), 0.0);
                if (Extensions.DoubleExtension.IsValid(s))
				{
					result = s;
				}
            }
			else if (reader.TokenType == System.Text.Json.JsonTokenType.Number)
			{
				result = reader.GetDouble();
			}

			return result;
		}
		
		public override void Write(System.Text.Json.Utf8JsonWriter writer, double value, System.Text.Json.JsonSerializerOptions options)
		{
			if (Extensions.DoubleExtension.IsValid(value))
			{
				writer.WriteNumberValue(value);
				return;
			}

			writer.WriteNumberValue(0.0);
		}
	}
}
