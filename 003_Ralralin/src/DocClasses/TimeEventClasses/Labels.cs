using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// A library of time event categories, kept in a file next to a document.
    /// </summary>
    public class Labels
    {
        public List<TimeEventCategory> Categories { get; } = new List<TimeEventCategory>();

        /// <summary>
        /// The library file of a document: its file name with the ".labels.xml" extension.
        /// </summary>
        public static string FullPathOf(IDocument doc)
        {
            return string.IsNullOrEmpty(doc?.FileName) ? null : Path.ChangeExtension(doc.FileName, ".labels.xml");
        }

        /// <summary>
        /// Reads the categories of a library file; a missing file leaves the library empty.
        /// </summary>
        public void LoadFrom(string fileName)
        {
            Categories.Clear();
            if (fileName == null || !File.Exists(fileName))
                return;
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                reader.MoveToContent();
                reader.ReadStartElement();
                while (reader.IsStartElement(TimeEventCategory.XmlElementName))
                    Categories.Add(TimeEventCategory.GetFrom(reader));
            }
        }

        /// <summary>
        /// The categories that hold events of the given type; all of them for no type.
        /// </summary>
        public List<TimeEventCategory> GetTimeEventCategories(string type)
        {
            return Categories.Where(c => type == null || c.TimeEventTypes.Count == 0 || c.TimeEventTypes.Contains(type)).ToList();
        }
    }

    /// <summary>
    /// A document of drawings; its labels are read from its own file.
    /// </summary>
    public class DrawingData : CDocument
    {
        public DrawingData(string name) : base(name)
        {
        }
    }
}
