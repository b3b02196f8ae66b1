/*
 * Holds one row of a table layout as a list of cell layouts, each with its own position and spans,
 * plus a row height. Lookups match a column against each entry's span, the count properties derive
 * extents from positions and spans, and the edit methods shift rows, change row spans or insert in
 * column order. LoadFrom and PutTo read and write the row element with its height attribute, and
 * ControlLayout parses and writes each nested cell element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Container of a table layout row with multiple controls
    /// </summary>
    public class ControlsRowLayout : List<ControlLayout>
    {
        /// <summary>
        /// 100 is the default height until a value is assigned. PutTo writes this height and
        /// LoadFrom reads it back.
        /// </summary>
        float xmlAttrib_Height = 100;
        public const string XmlElem_ControlsRowLayout = "ControlsRowLayout";

        /// <summary>
        /// Read-only property
        /// </summary>
        public int ControlCount
        {
            get
            {
                return Count;
            }
        }
        /// <summary>
        /// Read-only property
        /// </summary>
        public int ColumnCount
        {
            get
            {
                // Width of the row in columns: the largest Column + ColumnSpan over all entries. A
                // cell at column 2 spanning 2 gives 4, and an empty row gives 0.
                int maxColumn = 0;
                foreach (ControlLayout controlLayout in this)
                {
                    int column = controlLayout.CellPosition.Column + controlLayout.ColumnSpan;
                    if (maxColumn < column)
                        maxColumn = column;
                }
                return maxColumn;
            }
        }
        /// <summary>
        /// TableLayoutRowHeights
        /// </summary>
        public float Height
        {
            get 
            {
                return xmlAttrib_Height;
            }
            set 
            {
                xmlAttrib_Height = value;
            }
        }

        public override string ToString()
        {
            return XmlElem_ControlsRowLayout;
        }
        public int IndexOf(System.Windows.Forms.Control control)
        {
            // Compares each entry's Control to the argument with Equals and returns the first
            // matching index, or -1 when none matches.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Control.Equals(control))
                    return i;
            }
            return -1;
        }
        public int IndexOf(int column)
        {
            for (int i = 0; i < Count; i++)
            {
                // The column is matched against a window centred on the entry's column, half the
                // span wide and rounded down. Column 3 with ColumnSpan 3 gives dcol 1 and matches
                // 2 to 4. ColumnSpan 2 gives (2-1)/2 = 0 and matches column 3 only.
                int dcol = (this[i].ColumnSpan - 1) / 2;
                if (column >= this[i].CellPosition.Column - dcol
                    && column <= this[i].CellPosition.Column + dcol)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Return the first control layout where column is between the limits of any column span
        /// </summary>
        /// <param name="column"></param>
        /// <param name="columnSpan"></param>
        /// <returns></returns>
        public ControlLayout Find(int column, int columnSpan)
        {
            // Uses the same centred window as IndexOf(int), but returns the entry itself, or null
            // when no window holds the column.
            for (int i = 0; i < Count; i++)
            {
                int columnSpanner = (this[i].ColumnSpan - 1) / 2;
                // test equality of the column in the range of any column span
                if (column >= this[i].CellPosition.Column - columnSpanner
                    && column <= this[i].CellPosition.Column + columnSpanner)
                    return this[i];
            }
            return null;
        }
        /// <summary>
        /// Return true if both ControlRowLayout keep the same ControlLayout
        /// </summary>
        /// <param name="crl"></param>
        /// <returns></returns>
        public bool Equals(ControlsRowLayout crl)
        {
            // Only the columns of crl's entries are looked up in this row. An empty crl returns
            // true, and entries of this row that crl lacks do not change the result.
            foreach (ControlLayout cl in crl)
            {
                int idx = IndexOf(cl.CellPosition.Column);
                if (idx < 0)
                    return false;
            }

            return true;
        }

        public (int count, int height) CheckControlsHeightOnRow(int exceptIdx = -1)
        {
            // count gets the largest bottom edge Row + RowSpan among entries other than exceptIdx
            // (row 2 with span 3 gives 5). height gets Height truncated to int. With no entries,
            // count stays 0.
            int max = 0, min = (int)Height;
            for (int i = 0; i < Count; i++)
            {
                if (i == exceptIdx) continue;
                ControlLayout controlLayout = this[i];

                if (max < (controlLayout.CellPosition.Row + controlLayout.RowSpan))
                    max = controlLayout.CellPosition.Row + controlLayout.RowSpan;
            }
            return (max, min);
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
        #region load the ControlsRowLayout from reader XML XML stream XmlReader
        public virtual void LoadFrom(XmlReader reader)
        {
            if (!reader.IsStartElement(XmlElem_ControlsRowLayout))
                reader.ReadToDescendant(XmlElem_ControlsRowLayout);
            // The height attribute must be read while the reader is still on the row's start tag,
            // before ReadStartElement moves past it. A missing or unparsable value keeps the
            // current height.
            if (float.TryParse(reader.GetAttribute("height"), out float height))
                xmlAttrib_Height = height;
            reader.ReadStartElement(XmlElem_ControlsRowLayout);
            // Each pass leaves the reader on a ControlLayout element so that LoadFrom can read its
            // attributes, then Skip jumps to the next sibling. The loop stops at the first node
            // that is not a ControlLayout start tag, which ReadEndElement expects to be the row's
            // end tag.
            reader.ReadToDescendant(ControlLayout.XmlElem_ControlLayout);

            while (reader.IsStartElement(ControlLayout.XmlElem_ControlLayout))
            {
                ControlLayout controlLayout = new ControlLayout();
                controlLayout.LoadFrom(reader);
                // Elements written without a cell position: image and graph layouts take theirs from
                // Param1 and the name.
                if( (controlLayout.Kind == ControlKind.Image || controlLayout.Kind == ControlKind.Graph) && controlLayout.CellPosition.Row < 0)
                    controlLayout.CellPosition = new TableLayoutPanelCellPosition(controlLayout.Param1, reader.GetAttribute(ControlLayout.XmlAttrib_Name, null).BParse2<int>());
                Add(controlLayout);
                reader.Skip();
            }
            reader.ReadEndElement();
        }
        #endregion load the ControlsRowLayout from reader XML XML stream XmlReader

        #region save the ControlsRowLayout to writer XML XML stream XmlWriter
        public virtual void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_ControlsRowLayout);
                // Height is written with one decimal in the current culture, under the same
                // "height" attribute that LoadFrom parses back.
                writer.WriteAttributeString("height", string.Format("{0:f1}", xmlAttrib_Height));

                foreach (ControlLayout controlLayout in this)
                {
                    controlLayout.PutTo(writer);
                }

            writer.WriteEndElement();
        }
        #endregion save the ControlsRowLayout to writer XML XML stream XmlWriter
        #endregion XML Serialization -------------------------------------------------------

        #region modify the grid layout panel -------------------------------------------------------

        public void Insert(ControlLayout controlLayout)
        {
            // find in the list the place where to insert cell
            int idx = FindIndex(cl => controlLayout.CellPosition.Column <= cl.CellPosition.Column);
            if (idx >= 0)
                Insert(idx, controlLayout);
            else
                Add(controlLayout);
        }

        public void MoveRow(int rowMoveCount)
        {
            foreach (ControlLayout controlLayout in this)
            {
                // CellPosition is a struct, so each entry gets a new position: Row shifted by
                // rowMoveCount, Column unchanged. A negative count moves the row upward.
                controlLayout.CellPosition = new TableLayoutPanelCellPosition( controlLayout.CellPosition.Column, controlLayout.CellPosition.Row + rowMoveCount);
            }
        }

        public void ModifyRowSpan(int deltaRowSpan)
        {
            foreach (ControlLayout controlLayout in this)
            {
                controlLayout.RowSpan += deltaRowSpan;
            }
        }

        /// <summary>
        /// The excluded entry is matched with Equals, which ControlLayout does not override, so
        /// only that same instance keeps its span.
        /// </summary>
        public void ModifyRowSpanExcept(ControlLayout refControlLayout, int deltaRowSpan)
        {
            foreach (ControlLayout controlLayout in this)
            {
                if (controlLayout.Equals(refControlLayout) == false)
                {
                    controlLayout.RowSpan += deltaRowSpan;
                }
            }
        }
        #endregion modify the grid layout panel -------------------------------------------------------
    }
}
