using System.Collections.Generic;
using System.Xml;

namespace Ralralin.DocClasses.TimeEventClasses
{
    public static class XmlReaderExtensions
    {
        /// <summary>
        /// An attribute's text as a double (XML number format).
        /// </summary>
        public static double ValueAsDouble(this XmlReader reader, string value) => XmlConvert.ToDouble(value);

        /// <summary>
        /// The strings of a dictionary, in the order they were added.
        /// </summary>
        public static IEnumerable<string> GetStrings(this XmlDictionary dictionary)
        {
            for (int key = 0; dictionary.TryLookup(key, out XmlDictionaryString s); key++)
                yield return s.Value;
        }
    }
}
