using System;
using System.IO;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// Reads description files made of tagged lines ("#Tag:value"), one expected tag after the other.
    /// </summary>
    public class ZaldezoStreamReader : StreamReader
    {
        private string currentValue = "";

        public ZaldezoStreamReader(string path) : base(path) { }

        public ZaldezoStreamReader(Stream stream) : base(stream) { }

        /// <summary>
        /// Reads the next line that is not empty, checks that it starts with the tag and returns what follows it;
        /// throws when the file ends or the line has another tag.
        /// </summary>
        public string CheckNextLine(string tag)
        {
            string line;
            do
            {
                line = ReadLine();
                if (line == null)
                    throw new InvalidDataException("Unexpected end of file, " + tag + " expected");
                line = line.Trim();
            }
            while (line.Length == 0);

            if (!line.StartsWith(tag, StringComparison.Ordinal))
                throw new InvalidDataException(tag + " expected, " + line + " found");
            currentValue = line.Substring(tag.Length).Trim();
            return currentValue;
        }

        /// <summary>
        /// The value of the line last checked.
        /// </summary>
        public string GetLine() => currentValue;
    }
}
