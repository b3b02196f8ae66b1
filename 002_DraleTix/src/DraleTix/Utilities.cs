/*
 * Helpers that write and read the elements of the settings XML files, and that read or set the
 * time format of a media seeking interface.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DraleTix
{
    /// <summary>
    /// XML helpers of the settings files, and the time format of a media seeking interface.
    /// </summary>
    public static class Utilities
    {
        public static void WriteElement(XmlWriter writer, string elementName, string value)
        {
            // A null string writes no element at all, so a reader must treat a missing element as
            // null. The other overloads always write one.
            if (value != null)
                writer.WriteElementString(elementName, value);
        }

        public static void WriteElement(XmlWriter writer, string elementName, int value)
        {
            writer.WriteStartElement(elementName);
            // XmlWriter.WriteValue uses the XML schema format, so numbers and booleans don't
            // depend on the current culture.
            writer.WriteValue(value);
            writer.WriteEndElement();
        }

        public static void WriteElement(XmlWriter writer, string elementName, float value)
        {
            writer.WriteStartElement(elementName);
            writer.WriteValue(value);
            writer.WriteEndElement();
        }

        public static void WriteElement(XmlWriter writer, string elementName, double value)
        {
            writer.WriteStartElement(elementName);
            writer.WriteValue(value);
            writer.WriteEndElement();
        }

        public static void WriteElement(XmlWriter writer, string elementName, bool value)
        {
            writer.WriteStartElement(elementName);
            writer.WriteValue(value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the values separated by "; ", e.g. "1; 2; 3; 4", the form ReadElementIntTab reads.
        /// </summary>
        public static void WriteElement(XmlWriter writer, string elementName, int[] values)
        {
            writer.WriteStartElement(elementName);
            // A null array writes an empty element, which ReadElementIntTab reads back as an empty
            // array.
            writer.WriteString(string.Join("; ", Array.ConvertAll(values ?? new int[0], v => v.ToString(CultureInfo.InvariantCulture))));
            writer.WriteEndElement();
        }

        public static int[] ReadElementIntTab(XmlReader reader)
        {
            // Reads the text and moves the reader past the element's end tag.
            string content = reader.ReadElementContentAsString();
            var values = new List<int>();
            // Empty parts are dropped and each part is trimmed, so "1;;2" and "1; 2" both give [1,
            // 2]. A part that is not a number makes int.Parse throw.
            foreach (string part in content.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                values.Add(int.Parse(part.Trim(), CultureInfo.InvariantCulture));
            return values.ToArray();
        }

        /// <summary>
        /// Steps past the current element and everything in it.
        /// </summary>
        public static void SkipElement(XmlReader reader) => reader.Skip();

        /// <summary>
        /// The seeking interface's time format; -1 without one.
        /// </summary>
        public static unsafe int GetTimeFormatW(CaptureNative.IMediaSeeking* pMediaSeeking)
            => pMediaSeeking == null ? -1 : pMediaSeeking->timeFormat;

        public static unsafe int SetTimeFormat(TimeFormat format, CaptureNative.IMediaSeeking* pMediaSeeking)
            => pMediaSeeking == null ? ResultCode.E_POINTER : CaptureNative.IMediaSeeking.SetTimeFormat(pMediaSeeking, (int)format);
    }
}
