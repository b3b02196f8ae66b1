/*
 * Writes and reads a typed array through one XML element: values are formatted with
 * ToString(InvariantCulture) and parsed back with Convert.ChangeType in the same culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// Arrays written as one element holding the values separated by spaces, in invariant culture.
    /// </summary>
    public static class XmlArrayExtensions
    {
        public static void WriteElementArrayOf<T>(this XmlWriter writer, string name, T[] values) where T : IConvertible
        {
            // A null array is written as an empty element.
            writer.WriteElementString(name, string.Join(" ", (values ?? new T[0]).Select(v => v.ToString(CultureInfo.InvariantCulture))));
        }

        public static T[] ReadElementContentAsArrayOf<T>(this XmlReader reader) where T : IConvertible
        {
            // Any run of spaces, tabs or line breaks separates values, so empty content gives an
            // empty array and "1.5  2\n3" reads as 1.5, 2, 3 for double. A token that does not
            // convert throws.
            return reader.ReadElementContentAsString()
                .Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture))
                .ToArray();
        }
    }
}
