/*
 * Reads comma-separated text line by line and splits each line on commas outside double quotes.
 * Enclosing quotes are stripped, and each row's values go to a callback until it returns false.
 * The first non-blank line can instead be kept as Headers, which GetHeaderIndex searches by name.
 */
namespace Core.IO
{
    public class CsvFileReader
    {
        /// <summary>
        /// Matches a comma only when an even number of quote characters follows it to the end of
        /// the line. For example, a,"b,c",d splits into a, "b,c" and d.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex Parser = new(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
        public string[] Headers { get; private set; }

        public void Parse(string fileName, bool firstLineContainsHeaders, System.Func<string[], bool> callback, System.Func<string, string> preParseEntireLineCallback = null)
        {
            // Passes leaveStreamOpen as false, so the file handle is closed when reading ends or
            // the callback stops it.
            Parse(System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite), firstLineContainsHeaders, callback, false, preParseEntireLineCallback);
        }

        public void Parse(System.IO.Stream stream, bool firstLineContainsHeaders, System.Func<string[], bool> callback, bool leaveStreamOpen = true, System.Func<string, string> preParseEntireLineCallback = null)
        {
            using var streamReader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8, detectEncodingFromByteOrderMarks: true, 1024, leaveStreamOpen);
            
            string line;
            while ((line = streamReader.ReadLine()) != null) 
            {
                if (preParseEntireLineCallback != null)
                {
                    line = preParseEntireLineCallback(line);
                }

                // This check runs after the pre-parse callback, so that callback can blank a line
                // to have it skipped.
                if (!string.IsNullOrWhiteSpace(line))
                {
                    var values = Parser.Split(line);

					for (var index = 0; index < values.Length; index++)
					{
						string s = values[index];
                        if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"')
                        {
                            continue;
                        }

                        values[index] = s.Substring(1, s.Length - 2);
                        if (string.IsNullOrEmpty(values[index]))
                        {
                            // A quoted empty field such as "" becomes null, while an unquoted
                            // empty field between two commas stays an empty string.
                            values[index] = null;
                        }
                    }

                    // Headers are taken only while still null, so a later Parse on the same
                    // instance treats its first line as data.
                    if (firstLineContainsHeaders && Headers == null)
                    {
                        Headers = values;
                        firstLineContainsHeaders = false;
                    }
                    else if (!callback(values))
					{
						return;
					}
				}
			}
		}

		public int GetHeaderIndex(string name, System.StringComparison comparison = System.StringComparison.OrdinalIgnoreCase)
		{
            var index = -1;

            if (Headers == null)
			{
				return index;
			}

            for (var i = 0; i < Headers.Length; i++)
			{
				if (!string.Equals(Headers[i], name, comparison))
				{
					continue;
				}

				index = i;
                break;
			}

			return index;
		}
	}
}
