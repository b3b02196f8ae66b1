/*
 * Names a group of time events, flags whether it is the selected group and can carry a keyboard
 * shortcut. A category either lists its own events or, when Owner is set, reads the matching
 * events of that CTimeEventArray afresh each time it is enumerated, in time order, recording each
 * event's type as a column name along the way. It is stored as a small XML element holding the
 * name and the selected flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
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
        /// The array whose events of this category the category enumerates; none for a library category.
        /// </summary>
        public CTimeEventArray Owner { get; set; }

        /// <summary>
        /// The events of the category as last read from its array.
        /// </summary>
        public List<TimeEvent> TimeEvents { get; } = new List<TimeEvent>();

        /// <summary>
        /// The event types of the category, one a column of a row of events; an event with no type
        /// is of the category's own name.
        /// </summary>
        public List<string> TimeEventTypes { get; } = new List<string>();

        /// <summary>
        /// Keys.None means no shortcut, which ShortcutKeyDisplayString shows as an empty string.
        /// </summary>
        public Keys ShortcutKeys { get; set; }

        public string ShortcutKeyDisplayString => ShortcutKeys == Keys.None ? "" : ShortcutKeys.ToString();

        /// <summary>
        /// An event with a null or empty Type counts as the category's own name.
        /// </summary>
        public string TypeOf(TimeEvent te) => string.IsNullOrEmpty(te.Type) ? Name : te.Type;

        /// <summary>
        /// Reads the category's events from its array again, in time order, with their types.
        /// </summary>
        public IEnumerator<TimeEvent> GetEnumerator()
        {
            // With an Owner, matching is case-insensitive on Category and the events come sorted
            // by Time; without one, a copy of TimeEvents is enumerated so the list can change
            // meanwhile.
            IEnumerable<TimeEvent> events = Owner == null ? TimeEvents.ToList()
                : Owner.Where(te => string.Equals(te.Category, Name, StringComparison.OrdinalIgnoreCase)).OrderBy(te => te.Time).ToList();
            foreach (TimeEvent te in events)
            {
                // Types are only added, never removed, so TimeEventTypes grows over repeated
                // enumerations and keeps first-seen order.
                if (!TimeEventTypes.Contains(TypeOf(te)))
                    TimeEventTypes.Add(TypeOf(te));
                yield return te;
            }
        }

        /// <summary>
        /// Check if name are same even with case differences
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Equals(string name)
        {
            // An overload taking a string, not an override of object.Equals; a null Name only
            // equals a null name.
            return string.Equals(Name, name, StringComparison.OrdinalIgnoreCase);
        }


        public static string XmlElementName => nameof(TimeEventCategory);
        const string XmlElem_Name = nameof(Name);
        const string XmlElem_Selected = nameof(Selected);

        /// <summary>
        /// Reads the child elements of one category element in any order, taking Name and Selected
        /// and stepping over other elements; a missing Name leaves it null, which LoadFromXml then
        /// skips.
        /// </summary>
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
                        // Only "TRUE" in any case, with surrounding spaces trimmed, counts as
                        // selected.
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
            // Written as "TRUE" or "FALSE", which GetFrom reads back.
            writer.WriteElementString(XmlElem_Selected, Selected.ToString().ToUpper());
            writer.WriteEndElement();
        }
    }
}
