using System;
using System.Xml;

namespace Ralralin.DocClasses.TimeEventClasses
{
    public class TimeEventCategory
    {
        public string Name { get; set; }
        public bool Selected { get; set; }

        public TimeEventCategory(string name, bool selected)
        {
            Name = name;
            Selected = selected;
        }

        /// <summary>
        /// Check if name are same even with case differences
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Equals(string name)
        {
            return string.Equals(Name, name, StringComparison.OrdinalIgnoreCase);
        }


        public static string XmlElementName => nameof(TimeEventCategory);
        const string XmlElem_Name = nameof(Name);
        const string XmlElem_Selected = nameof(Selected);

        public static TimeEventCategory GetFrom(XmlReader reader)
        {
            TimeEventCategory result = new TimeEventCategory(null, false);
            reader.ReadStartElement(XmlElementName);
            while (reader.IsStartElement())
            {
                bool isEmpty = reader.IsEmptyElement;
                string element = reader.Name;
                reader.ReadStartElement();
                switch (element)
                {
                    case XmlElem_Name:
                        result.Name = reader.ReadString();
                        break;
                    case XmlElem_Selected:
                        result.Selected = reader.ReadString().Trim().ToUpperInvariant() == "TRUE";
                        break;
                }

                if (!isEmpty)
                    reader.ReadEndElement();
            }
            reader.ReadEndElement();

            return result;
        }

        public void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElementName);
            writer.WriteElementString(XmlElem_Name, Name);
            writer.WriteElementString(XmlElem_Selected, Selected.ToString().ToUpper());
            writer.WriteEndElement();
        }
    }
}
