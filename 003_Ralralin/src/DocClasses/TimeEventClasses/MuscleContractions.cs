using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// A classe commenting Emg contraction time events
    /// </summary>
    public class MuscleContractions

    {
        private string muscle;
        private string comment;
        /// <summary>
        /// Each pair is the start and end of one contraction period.
        /// </summary>
        private List<(float, float)> contractions;
        /// <summary>
        /// the muscle of the emg contraction time events collection
        /// </summary>
        public string Muscle
        {
            get => this.muscle;
            set => this.muscle = value;
        }
        /// <summary>
        /// the comment of the emg contraction time events collection
        /// </summary>
        public string Comment
        {
            get => this.comment;
            set => this.comment = value;
        }
        /// <summary>
        /// the list of Contractions of the emg contraction time events collection
        /// </summary>
        public List<(float start, float end)> Contractions
        {
            get => contractions;
            set => contractions = value;
        }


        /// <summary>
        /// the default name to address the xml setting
        /// </summary>
        public const string XmlElem_MuscleContractions = "MuscleContractions";

        /// <summary>
        /// write the element content into a writer
        /// </summary>
        /// <param name="writer">xml writer</param>
        public void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_MuscleContractions);
            writer.WriteAttributeString("Muscle", Muscle);
            writer.WriteAttributeString("Comment", Comment);
            // Throws when Contractions is null. GetFrom always sets a list, but a hand-built
            // instance may not.
            foreach (var contraction in Contractions)
            {
                writer.WriteStartElement("Contraction");
                // Uses the current culture's format, matching TryParse with the current culture on
                // read.
                writer.WriteAttributeString("Start", contraction.start.ToString());
                writer.WriteAttributeString("End", contraction.end.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// build an inst from the contents of a xml reader
        /// </summary>
        /// <param name="reader">xml reader</param>
        public static MuscleContractions GetFrom(XmlReader reader)
        {
            // A null result means the reader has not moved. The caller must skip the element.
            if (reader.Name != XmlElem_MuscleContractions)
                return null;
            var muscleContraction = new MuscleContractions();
            muscleContraction.Muscle = reader.GetAttribute("Muscle");
            muscleContraction.Comment = reader.GetAttribute("Comment");
            
            List<(float start, float end)> contractions = new List<(float , float)>();
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                // Stops at the first non-Contraction element. ReadEndElement then throws if one
                // sits before the closing tag.
                while (reader.MoveToContent() == XmlNodeType.Element && reader.Name == "Contraction")
                {
                    (float start, float end) contraction = (0, 0);
                    // A missing or unparsable value becomes 0 rather than failing the whole load.
                    Single.TryParse(reader.GetAttribute("Start"), out contraction.start);
                    Single.TryParse(reader.GetAttribute("End"), out contraction.end);
                    contractions.Add(contraction);
                    // Skip consumes the Contraction element, including any children, and moves to
                    // the next sibling.
                    reader.Skip();
                }
                reader.ReadEndElement();
            }
            muscleContraction.Contractions = contractions;
            return muscleContraction;
        }
    }
}
