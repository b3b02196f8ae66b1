using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.UserControls
{
    public class ControlsLayout : List<ControlLayout>
    {
        public const string XmlElem_ControlsLayout = "ControlsLayout";

        public ControlLayout Find(Control control)
        {
            return Find(controlLayout => controlLayout.Control == control);
        }
        public ControlLayout Find(string controlName)
        {
            // This throws NullReferenceException if any layout checked before the match has no
            // control.
            return Find(controlLayout => controlLayout.Control.Name == controlName);
        }
        /// <summary>
        /// Remove controlsRowLayout where  cell position control equals to control to be removed.
        /// No entries do not remove anything.
        /// if the control to be removed belongs to a 2 dimension fixed Layout, 
        /// the row and columns indexes are not recovered. 
        /// </summary>
        /// <param name="control"></param>
        public void RemoveControlLayoutsWith(Control control)
        {

            if (null != control)
            {
                try
                {
                    // The exception handler below replaces whatever FindIndex or RemoveAt throws
                    // with an ArgumentException, and the original exception is dropped.
                    int idx = FindIndex(controlLayout => controlLayout.Control == control);
                    // Only the first matching layout is removed, unlike the per-row removal in
                    // ControlsTableLayout.
                    if (idx >= 0)
                        RemoveAt(idx);
                }
                catch(Exception e)
                {
                    throw new ArgumentException("Control is null");
                }
            }
        }

        #region XML Serialization -------------------------------------------------------
        /// <summary>
        /// Not much here : ControlLayout are stored elsewhere. Just return the declaration of strings
        /// for reading and writing.
        /// </summary>
        /// <param name="dictionary"></param>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary is null");
            }
            dictionary.Add(ControlLayout.XmlElem_ControlLayout);
            dictionary.Add(ControlLayout.XmlAttrib_Name);
            ControlLayout.CompleteDictionary(dictionary);
        }
        #region load the ControlsLayout from reader XML XML stream XmlReader
        public virtual void LoadFrom(XmlReader reader)
        {
            if (!reader.IsStartElement(XmlElem_ControlsLayout))
                reader.ReadToDescendant(XmlElem_ControlsLayout);
            reader.ReadStartElement(XmlElem_ControlsLayout);

            // Unlike the row loader, this loader does not read the end tag of ControlsLayout.
            while (reader.IsStartElement(ControlLayout.XmlElem_ControlLayout))
            {
                ControlLayout controlRowLayout = new ControlLayout();
                controlRowLayout.LoadFrom(reader);
                Add(controlRowLayout);
                reader.Skip();
            }
        }
        #endregion load the ControlsLayout from reader XML XML stream XmlReader

        #region save the ControlsLayout to writer XML XML stream XmlWriter
        public virtual void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_ControlsLayout);
            
                foreach (ControlLayout controlRowLayout in this)
                {
                    controlRowLayout.PutTo(writer);
                }

            writer.WriteEndElement();
        }
        #endregion save the ControlsLayout to writer XML XML stream XmlWriter
        #endregion XML Serialization -------------------------------------------------------
    }
}
