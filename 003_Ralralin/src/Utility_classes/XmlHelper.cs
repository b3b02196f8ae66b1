using System;
using System.Drawing;
using System.Xml;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// Preferences written as one element per category, a value per attribute.
    /// </summary>
    public static class XmlHelper
    {
        public delegate bool TryParser<T>(string text, out T value);

        /// <summary>Reads the category element when the reader is on it: read gets the reader on its attributes.</summary>
        public static bool Read(XmlReader reader, string category, Func<XmlReader, bool> read)
        {
            if (!reader.IsStartElement(category))
                return false;
            bool done = read(reader);
            reader.Skip();
            return done;
        }

        /// <summary>The attribute's value, or preset when it is missing or does not parse.</summary>
        public static T GetValue<T>(XmlReader reader, TryParser<T> parse, string name, T preset)
        {
            string text = reader.GetAttribute(name);
            return text != null && parse(text, out T value) ? value : preset;
        }

        public static bool TryParseColor(string text, out Color color)
        {
            try
            {
                color = ColorTranslator.FromHtml(text);
                return true;
            }
            catch (Exception)
            {
                color = Color.Empty;
                return false;
            }
        }

        public static void Write(XmlWriter writer, string category, Action write)
        {
            writer.WriteStartElement(category);
            write();
            writer.WriteEndElement();
        }

        public static void WriteValue(XmlWriter writer, string name, object value)
        {
            writer.WriteAttributeString(name, value is Color color ? ColorTranslator.ToHtml(color) : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
