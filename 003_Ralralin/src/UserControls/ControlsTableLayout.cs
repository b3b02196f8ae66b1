using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Container of a table layout with multiple rows, each with potentially different number of controls in each row.
    /// </summary>
    public class ControlsTableLayout : List<ControlsRowLayout>
    {
        /// <summary>
        /// Both arrays stay null until a caller assigns them; nothing in this class sizes or fills
        /// them from the rows it holds.
        /// </summary>
        float[] _columnWidths = null;
        float[] _rowHeights = null;

        public const string XmlElem_ControlsTableLayout = "ControlsTableLayout";

        /// <summary>
        /// Read-only property
        /// </summary>
        public int RowCount
        {
            get
            {
                int maxRow = 0;
                foreach (ControlsRowLayout controlsRowLayout in this)
                {
                    // A control's last occupied row is Row + RowSpan - 1, so a control at row 2
                    // spanning 3 rows reaches row 4. An empty row layout counts as row 0.
                    int row = controlsRowLayout.Count > 0 ? controlsRowLayout.Max(cl => cl.CellPosition.Row + cl.RowSpan - 1) : 0;
                    if (maxRow < row)
                        maxRow = row;
                }

                // The largest occupied row index plus one gives the count: last row 4 yields 5. An
                // empty table still reports 1.
                return maxRow + 1;
            }
        }

        /// <summary>
        /// Read-only property
        /// </summary>
        public int ColumnCount
        {
            get
            {
                int maxColumn = 0;
                foreach (ControlsRowLayout controlsRowLayout in this)
                {
                    // Each row layout reports Column + ColumnSpan of its widest control, which is
                    // already a count and not an index, so no +1 is added here.
                    int column = controlsRowLayout.ColumnCount;
                    if (maxColumn < column)
                        maxColumn = column;
                }

                // An empty table, or one whose rows are all empty, reports 0 columns, unlike
                // RowCount which reports at least 1.
                return maxColumn;
            }
        }
        /// <summary>
        /// TableLayoutColumnWidths
        /// </summary>
        public float[] ColumnWidths 
        {
            get 
            {
                return _columnWidths;
            }
            set 
            {
                _columnWidths = value;
            }
        }
        /// <summary>
        /// TableLayoutRowHeights
        /// </summary>
        public float[] RowHeights 
        {
            get 
            {
                return _rowHeights;
            }
            set 
            {
                _rowHeights = value;
            }
        }
        /// <summary>
        /// If at idxRow location we insert a control with iControlLayout.CellPosition.RowSpan
        /// and ColumnSpan, would it fit into this ControlsTableLayout ?
        /// </summary>
        /// <param name="iControlLayout"></param>
        /// <returns></returns>
        public bool FullWidthInsertPossibleAbove(IHostableControl iControlLayout)
        {
            return InsertWidthValid(iControlLayout, true);
        }
        /// <summary>
        /// If at idxRow location we insert a control with iControlLayout.CellPosition.RowSpan
        /// and ColumnSpan, would it fit into this ControlsTableLayout ?
        /// </summary>
        /// <param name="iControlLayout"></param>
        /// <returns></returns>
        public bool FullWidthInsertPossibleBelow(IHostableControl iControlLayout)
        {
            return InsertWidthValid(iControlLayout, false);
        }

        /// <summary>
        /// Both directions use the same test; the above flag does not change the result. The insert
        /// is refused as soon as any row has a control centred near the column of
        /// compControlLayout.
        /// </summary>
        private bool InsertWidthValid(IHostableControl compControlLayout, bool above)
        {
            int column = compControlLayout.CellPosition().Column;
            foreach (ControlsRowLayout controlsRowLayout in this)
            {
                // IndexOf(int) matches on a window of (ColumnSpan - 1) / 2 columns either side of
                // a control's column, so a control at column 3 with span 3 matches columns 2 to 4.
                if (controlsRowLayout.IndexOf(column) >= 0)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// If we insert a control with iControlLayout.CellPosition.ColumnSpan and rowSpan
        /// at column position, a new row is inserted new row to the ControlsTable layout
        /// </summary>
        /// <param name="iControlLayout"></param>
        /// <returns></returns>
        public bool FullHeightInsertPossibleAtLeft(IHostableControl iControlLayout)
        {
            return InsertHeightValid(iControlLayout, true);
        }

        private bool InsertHeightValid(IHostableControl compControlLayout, bool atLeft)
        {
            int rowSpan = compControlLayout.CellPosition().RowSpan;
            int column = compControlLayout.CellPosition().Column;
            // One extra column is allowed, so that a new column placed at the side can still fit.
            int columnCount = ColumnCount+1;
            // This indexes this[0] up to this[rowSpan - 1], so the table must hold at least
            // rowSpan rows or the indexer throws ArgumentOutOfRangeException.
            for (int i = 0; i < rowSpan; i++)
            {
                ControlsRowLayout controlsRowLayout = this[i];
                // The column must be free in every spanned row, and no row may already be wider
                // than the other rows.
                if (controlsRowLayout.Find(column, 1) != null || controlsRowLayout.ColumnCount + 1 > columnCount)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// If we insert a control with iControlLayout.CellPosition.ColumnSpan and rowSpan
        /// at column position, a new row is inserted new row to the ControlsTable layout
        /// </summary>
        /// <param name="iControlLayout"></param>
        /// <returns></returns>
        public bool FullHeightInsertPossibleAtRight(IHostableControl iControlLayout)
        {
            return InsertHeightValid(iControlLayout, false);
        }
        /// <summary>
        /// Create a control layout, without control, in the cell below compControlLayout
        /// with the same spans as the control layout found there.
        /// </summary>
        /// <param name="compControlLayout"></param>
        private ControlLayout ControlLayoutWith(IHostableControl compControlLayout)
        {
            // create a TableLayoutPanelCellPosition with the new row appropriately setup.
            ControlsRowLayout controlsRowLayout = this[compControlLayout.CellPosition().Row];
            // Find returns null when no control covers the column; the next lines then throw
            // NullReferenceException.
            ControlLayout controlLayout = controlsRowLayout.Find(compControlLayout.CellPosition().Column, compControlLayout.CellPosition().ColumnSpan);
            // The new cell sits one row below the reference, at the same column.
            TableLayoutPanelCellPosition cellPosition = new TableLayoutPanelCellPosition(compControlLayout.CellPosition().Column, compControlLayout.CellPosition().Row + 1);
            ControlLayout newControlLayout = new ControlLayout(null, cellPosition, controlLayout.RowSpan, controlLayout.ColumnSpan);
            return newControlLayout;
        }
        /// <summary>
        /// Insert a new row with row span equal to 1
        /// </summary>
        /// <param name="controlLayout"></param>
        public void InsertNewRowWith(ControlLayout controlLayout)
        {
            // create a TableLayoutPanelCellPosition with the new row appropriately setup.
            TableLayoutPanelCellPosition cellPosition = new TableLayoutPanelCellPosition(controlLayout.CellPosition.Column, 0);
            // create a logical ControlLayout
            ControlLayout newControlLayout = new ControlLayout(controlLayout.Control, cellPosition, 1, controlLayout.ColumnSpan);
            // create a ControlsRowLayout with the ControlLayout
            ControlsRowLayout controlsRowLayout = new ControlsRowLayout();
            // This goes through the column-ordered Insert(ControlLayout) of ControlsRowLayout, not
            // the index-based List insert.
            controlsRowLayout.Insert(newControlLayout);
            // update the ControlsTableLayout with the new ControlsRowLayout
            Insert(0, controlsRowLayout);
        }
        /// <summary>
        /// Insert a row in the ControlsTableLayout
        /// </summary>
        /// <param name="controlLayout"></param>
        public void InsertRow(ControlLayout controlLayout)
        {
            // The row is built by an extension helper. It is inserted at the control's own Row
            // index, so that Row must lie between 0 and Count.
            ControlsRowLayout controlsRowLayout = BasicExtentions.InsertTableLayoutPanelRowWith(this, controlLayout);
            // update the ControlsTableLayout with the new ControlsRowLayout
            Insert(controlLayout.CellPosition.Row, controlsRowLayout);
        }
        /// <summary>
        /// Insert the ControlLayout in empty cell
        /// Any IControlLayout that cannot be accommodated in a table exceptionnally applies to an ControlsRowLayout
        /// </summary>
        /// <param name="control"></param>
        /// <param name="refControlLayout"></param>
        /// <param name="addedRowCount"></param>
        public ControlLayout InsertAbove(System.Windows.Forms.Control control, ControlLayout refControlLayout, out int addedRowCount)
        {
            int refRow = refControlLayout.CellPosition.Row;
            int refColumn = refControlLayout.CellPosition.Column;

            // addedRowCount is always left at 0 on both paths, and the reference layout is always
            // returned unchanged.
            addedRowCount = 0;
            // insert 1 or more row if necessary
            if (refControlLayout.Control is IHostableControl hostable && FullWidthInsertPossibleAbove(hostable) == false)
            {
                // control cannot be inserted above refControlLayout.
                // Add a row to the table positioned above refControlLayout.
                int rowTo = this[refRow].FindAll(rcl => rcl.CellPosition.Row < refRow).Count;
                // The new control takes the reference's position and spans, and the row inserted
                // at rowTo pushes the reference down.
                ControlLayout newControlLayout = new ControlLayout(control, new TableLayoutPanelCellPosition(refColumn, refRow), refControlLayout.RowSpan, refControlLayout.ColumnSpan);
                this.InsertTableLayoutPanelRow(rowTo, newControlLayout);

                // by default, we do not increase the control height with the new row.
                // return successfully
                return refControlLayout;
            }
            else
            {
                return refControlLayout;
            }
        }
        /// <summary>
        /// Insert the ControlLayout in empty cell
        /// Any IControlLayout that cannot be accommodated in a table exceptionnally applies to an ControlsRowLayout
        /// </summary>
        /// <param name="control"></param>
        /// <param name="refControlLayout"></param>
        /// <param name="addedRowCount"></param>
        public ControlLayout InsertBelow(System.Windows.Forms.Control control, ControlLayout refControlLayout, out int addedRowCount)
        {
            int refRow = refControlLayout.CellPosition.Row;
            int refColumn = refControlLayout.CellPosition.Column;
            addedRowCount = 0;

            // insert 1 or more row if necessary
            if (refControlLayout.Control is IHostableControl hostable && FullWidthInsertPossibleBelow(hostable) == false)
            {
                // control cannot be inserted below refControlLayout.
                // Add a row to the table positioned under refControlLayout.
                ControlLayout newControlLayout = new ControlLayout(control, new TableLayoutPanelCellPosition(refColumn, refRow), refControlLayout.RowSpan, refControlLayout.ColumnSpan);
                // Rows are inserted at refRow + 1, so the new control lands directly under the
                // reference. Its CellPosition still carries refRow.
                this.InsertTableLayoutPanelRow(refRow + 1, newControlLayout);

                // by default, we do not increase the control height with the new row.
                // return successfully
                return refControlLayout;
            }
            else
            {
                return refControlLayout;
            }
        }
        /// <summary>
        /// This always returns -1. The return value carries no information; callers see only the
        /// side effects on the rows.
        /// </summary>
        public int InsertColumnWith(ControlLayout controlLayout, ControlLayoutSide side )
        {
            for (int i = 0; i < this.Count; i++)
            {
                ControlsRowLayout controlsRowLayout = this[i];
                // identify the bottom most row index
                int rowBottom = controlsRowLayout.Max(cl => cl.CellPosition.Row);
                // get all control layouts which row spans the bottom index
                List<ControlLayout> controlLayouts = controlsRowLayout.FindAll(cl => cl.CellPosition.Row + cl.RowSpan - 1 == rowBottom);
                // addedColumnCount starts at 1 - ColumnSpan, so a span of 3 gives -2 and the loops
                // below run once per spanned column until it passes zero.
                int addedColumnCount = 1 - controlLayout.ColumnSpan;
                switch (side)
                {
                    case ControlLayoutSide.Left:
                    case ControlLayoutSide.Top:
                        foreach (ControlLayout cl in controlLayouts)
                        {
                            ControlsRowLayout list = this[cl.CellPosition.Row];
                            // Filler cells are added only while processing the first row layout.
                            // Later rows just shift their existing cells right.
                            if (i == 0)
                            {
                                while (cl.CellPosition.Column + addedColumnCount >= 0)
                                {
                                    ControlLayout newControlLayout = new ControlLayout(
                                        controlLayout.Kind, controlLayout.Name,
                                        new TableLayoutPanelCellPosition(0, cl.CellPosition.Row),
                                        controlLayout.RowSpan, controlLayout.ColumnSpan, controlLayout.Param1);
                                    newControlLayout.Control = controlLayout.Control;
                                    // Filler cells are always 1 x 1, whatever spans the
                                    // constructor was given.
                                    newControlLayout.RowSpan = 1;
                                    newControlLayout.ColumnSpan = 1;
                                    list.Add(newControlLayout);  
                                    addedColumnCount++;
                                }
                            }
                            // Each pass moves the cell one column right, once per column spanned
                            // by the inserted control.
                            int shiftCount = 1 - controlLayout.ColumnSpan;
                            while (shiftCount <= 0)
                            {
                                cl.CellPosition = new TableLayoutPanelCellPosition(cl.CellPosition.Column + 1, cl.CellPosition.Row);
                                shiftCount++;
                            }
                        }
                        break;
                    case ControlLayoutSide.Right:
                    case ControlLayoutSide.Bottom:
                        foreach(ControlLayout cl in controlLayouts)
                        {
                            ControlsRowLayout list = this[cl.CellPosition.Row];
                            // ColumnCount grows as cells are added to list, so it is read once
                            // before the loop to keep the bound fixed.
                            int columnCount = this.ColumnCount;
                            while( cl.CellPosition.Column + cl.ColumnSpan + addedColumnCount <= columnCount+1)
                            {
                                ControlLayout newControlLayout = new ControlLayout(
                                                controlLayout.Kind, controlLayout.Name,
                                                new TableLayoutPanelCellPosition(list.ColumnCount, cl.CellPosition.Row),
                                                controlLayout.RowSpan, controlLayout.ColumnSpan, controlLayout.Param1);
                                list.Add(newControlLayout);
                                // Only the first filler cell is created while controlLayout still
                                // holds its control; the Control setter runs with null on every
                                // later pass.
                                controlLayout.Control = null;
                                addedColumnCount++;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return -1;
        }
        /// <summary>
        /// Remove the control layouts which control matches control.
        /// No entries do not remove anything.
        /// if the control to be removed belongs to a 2 dimension fixed Layout, 
        /// the row and columns indexes are not recovered. 
        /// </summary>
        /// <param name="control"></param>
        public void RemoveControlLayoutsWith(Control control)
        {
            if (null != control)
            {
                for (int i = 0; i < Count; i++)
                {
                    ControlsRowLayout controlsLayout = this[i];
                    // ControlCount equals Count, and the bound is re-read after each removal.
                    // Because the loop breaks right after a removal, the index never skips an
                    // element.
                    for (int j = 0; j < controlsLayout.ControlCount; j++)
                    {
                        // 1 control maximum by row can be removed mustsatisfy this condition.
                        ControlLayout layout = ((List<ControlLayout>)controlsLayout)[j];
                        // Equals is called on the argument, so a layout whose Control is null does
                        // not throw here.
                        if (control.Equals(layout.Control))
                        {
                            controlsLayout.Remove(layout);
                            break;
                        }
                    }
                    // Any row left empty is dropped, including rows that were already empty before
                    // the call, not just ones emptied here.
                    if (controlsLayout.Count == 0)
                    {
                        // move all remaining rows upward
                        RemoveAt(i);
                        // Stepping back re-examines the row that shifted into index i after
                        // RemoveAt.
                        i--;
                    }
                }
            }
        }

        void ReducePossibleRows()
        {
            foreach(ControlsRowLayout controlsRowLayout in this )
            {
                for(int i=0; i< controlsRowLayout.Count; i++)
                {
                    ControlLayout controlLayout = controlsRowLayout[i];
                    int column = controlLayout.CellPosition.Column;
                    // This walks upward from the row above the control. The control's own Row
                    // value is used as an index into this list, so Row must stay below Count.
                    int rowDownOrLess = controlLayout.CellPosition.Row - 1;
                    while( rowDownOrLess >=0)
                    {
                        ControlsRowLayout crl = this[rowDownOrLess];
                        // jadd stays 0, so the control keeps its column; only its CellPosition
                        // object is rebuilt.
                        int jadd =0;
                        bool breakWhile = false;
                        for (int j = 0; j < crl.Count; j++)
                        {
                            ControlLayout cl = crl[j];
                            if (cl.CellPosition.Column == column)
                            {
                                // The upward walk stops at a wider control in the same column, or
                                // at one whose span covers the column from its left.
                                if (cl.ColumnSpan > controlLayout.ColumnSpan)
                                {
                                    breakWhile = true;
                                }
                                break;
                            }
                            else if (column > cl.CellPosition.Column && column <= cl.CellPosition.Column + cl.ColumnSpan)
                            {
                                breakWhile = true;
                                break;
                            }
                        }
                        TableLayoutPanelCellPosition tlpcp = new TableLayoutPanelCellPosition(column + jadd, controlLayout.CellPosition.Row);
                        controlLayout.CellPosition = tlpcp;
                        if (breakWhile) break;
                        rowDownOrLess--;
                    }
                }
            }
        }

        /// <summary>
        /// Remove all empty ControlsRowLayout 
        /// </summary>
        private void RemoveEmptyControlsRow()
        {
            for (int i = 0; i < Count; i++)
            {
                List<ControlLayout> controlsLayout = this[i];

                if (controlsLayout.Count == 0)
                {
                    this.RemoveAt(i);
                    i--;
                }
            }
        }
        /// <summary>
        /// row starts at 0.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private int FindIdxRowWith(int row)
        {
            // This returns the first row layout holding any control whose span reaches row; it
            // returns -1 when none does, including on an empty table.
            for( int idx=0; idx < Count; idx++)
            {
                ControlsRowLayout rowLayout = this[idx];
                foreach( ControlLayout controlLayout in rowLayout)
                {
                    if (row <= controlLayout.CellPosition.Row + controlLayout.RowSpan - 1)
                        return idx;
                }
            }
            return -1;
        }
        private void UpdateRowCellPosition()
        {
            for(int idx = 0; idx < Count; idx++)
            {
                ControlsRowLayout crl = this[idx];
                foreach(ControlLayout cl in crl)
                {
                    TableLayoutPanelCellPosition cp = cl.CellPosition;
                    // After a reorder, every control's Row is reset to the index of its row
                    // layout, which discards any Row values that differed from the list order.
                    cl.CellPosition = new TableLayoutPanelCellPosition(cp.Column, idx);
                }
            }
        }
        /// <summary>
        /// Moving the selected row upward  by row count 
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="moveCount"></param>
        public void MoveRowsIdx(int idx, int moveCount)
        {
            // when idx can no longer be moved upwards, idx==moveCount
            List<ControlsRowLayout> removedRow = GetRange(0, moveCount);
            RemoveRange(0, moveCount);
            AddRange(removedRow);
            // Positions must be rewritten after the rotation, or cells keep their old Row values.
            UpdateRowCellPosition();
        }

        /// <summary>
        /// Using the control layout (control, rowSpan and columnSpan) Put the control in the table layout at row CellPosition.X column CellPosition.Y
        /// If the position already exists, the control is added before the existing control i.e. to the left.
        /// If no control layout row is at the location, a row layout is inserted.
        /// 
        /// </summary>
        /// <param name="controlLayout"></param>
        public void PutOnTableLayout(ControlLayout controlLayout)
        {
            // identifies where to insert control to respect the row order in the list
            int idxOfRow = FindIdxRowWith(controlLayout.CellPosition.Row);
            // When no row reaches that row index, a whole new row layout is inserted at
            // CellPosition.Row.
            if( idxOfRow < 0) // row no found
            {
                InsertRow(controlLayout);
            }
            else
            {
                ControlsRowLayout rowLayout = this[idxOfRow];
                // control must be inserted on the same rows where controlLayout.RowSpan is more than 1
                // identify if the row where to insert the control already has a control there ...

                // ... the position in the row identified by the column index where the new control should be inserted
                foreach (ControlLayout tlcp in rowLayout)
                {
                    // inserting at an existing position i.e. before this column.
                    if (tlcp.CellPosition.Column >= controlLayout.CellPosition.Column)
                    {
                        // Insert(ControlLayout) places the control before the first cell with an
                        // equal or greater column, which keeps the row sorted by column.
                        rowLayout.Insert(controlLayout);
                        return;
                    }
                }
                // inserting after the last column of an existing row.
                // this happens when no control layout in the row has the same column index.
                // This is the case for example when a row Span equals to 2 ... 
                rowLayout.Add(controlLayout);
            }
        }
        /// <summary>
        /// return the largest row index occupied in the table
        /// </summary>
        /// <returns></returns>
        private int UpdateControlsRowHeight()
        {
            // The result is 0 both for an empty table and for one whose only row is 0.
            int res = 0;
            foreach(ControlsRowLayout controlsRowLayout in this )
            {
                foreach( ControlLayout controlLayout in  controlsRowLayout)
                {
                    if (controlLayout.CellPosition.Row + controlLayout.RowSpan -1 > res)
                        res = controlLayout.CellPosition.Row + controlLayout.RowSpan -1;
                }
            }

            return res;
        }
        /// <summary>
        /// Count the largest column index in the table
        /// </summary>
        /// <returns></returns>
        private int UpdateControlsColumn()
        {
            int res = 0;
            foreach (ControlsRowLayout controlsRowLayout in this)
            {
                foreach (ControlLayout controlLayout in controlsRowLayout)
                {
                    if (controlLayout.CellPosition.Column + controlLayout.ColumnSpan - 1 > res)
                        res = controlLayout.CellPosition.Column + controlLayout.ColumnSpan - 1;
                }
            }

            return res;
        }

        private List<ControlLayout> UpdateControlsAsList(int row)
        {
            List<ControlLayout> res = new List<ControlLayout>();

            foreach( ControlsRowLayout controlsRowLayout in this )
            {
                foreach( ControlLayout controlLayout in controlsRowLayout )
                {
                    // Only controls that start on row are collected; controls that span into it
                    // from above are left out.
                    if( controlLayout.CellPosition.Row == row )
                        res.Add(controlLayout);
                }
            }

            return res;
        }

        public override string ToString()
        {
            return XmlElem_ControlsTableLayout;
        }

        #region XML Serialization -------------------------------------------------------
        /// <summary>
        /// Standard Dictionary with entries with each row
        /// </summary>
        /// <param name="dictionary"></param>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            if (dictionary == null)
            {
                // The message is passed as the parameter name, since ArgumentNullException(string)
                // takes paramName.
                throw new ArgumentNullException("dictionary is null");
            }
            _ = dictionary.Add(XmlElem_ControlsTableLayout);
            ControlsRowLayout.CompleteDictionary(dictionary);
        }

        #region load the ControlsTableLayout from reader XML XML stream XmlReader
        public virtual void LoadFrom(XmlReader reader)
        {
            // When the reader is not on the table element, it moves forward to the first
            // descendant with that name.
            if (!reader.IsStartElement(XmlElem_ControlsTableLayout))
                _ = reader.ReadToDescendant(XmlElem_ControlsTableLayout);
            reader.ReadStartElement(XmlElem_ControlsTableLayout);

            // Row elements are read while they follow one another directly. The table's end tag is
            // not consumed here, so the caller is left positioned on it.
            while (reader.IsStartElement(ControlsRowLayout.XmlElem_ControlsRowLayout))
            {
                ControlsRowLayout controlsRowLayout = new ControlsRowLayout();
                controlsRowLayout.LoadFrom(reader);
                Add(controlsRowLayout);
            }
        }

        #endregion load the ControlsTableLayout from reader XML XML stream XmlReader

        #region save the ControlsTableLayout to writer XML XML stream XmlWriter
        /// <summary>
        /// Create the elements, one per row entries 
        /// </summary>
        /// <param name="writer"></param>
        public virtual void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_ControlsTableLayout);
            foreach (ControlsRowLayout controlsRowLayout in this)
            {
                controlsRowLayout.PutTo(writer);
            }
            writer.WriteEndElement();
        }
        #endregion save the ControlsTableLayout to writer XML XML stream XmlWriter
        #endregion XML Serialization -------------------------------------------------------
    }
}
