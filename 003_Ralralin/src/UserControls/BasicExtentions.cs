namespace Ralralin.UserControls
{
    /// <summary>
    /// Row insertion in the hosted-controls table layout: the rows from the insertion row down move
    /// one row lower, and the new row holds the given control layout.
    /// </summary>
    public static class BasicExtentions
    {
        /// <summary>
        /// Makes room at the row of controlLayout and returns the new row holding it; the caller
        /// inserts that row in the table.
        /// </summary>
        public static ControlsRowLayout InsertTableLayoutPanelRowWith(ControlsTableLayout table, ControlLayout controlLayout)
        {
            ShiftRowsDown(table, controlLayout.CellPosition.Row);
            ControlsRowLayout controlsRowLayout = new ControlsRowLayout();
            controlsRowLayout.Insert(controlLayout);
            return controlsRowLayout;
        }

        /// <summary>
        /// Inserts at rowTo a new row holding controlLayout.
        /// </summary>
        public static void InsertTableLayoutPanelRow(this ControlsTableLayout table, int rowTo, ControlLayout controlLayout)
        {
            ShiftRowsDown(table, rowTo);
            ControlsRowLayout controlsRowLayout = new ControlsRowLayout();
            controlsRowLayout.Insert(controlLayout);
            table.Insert(rowTo, controlsRowLayout);
        }

        static void ShiftRowsDown(ControlsTableLayout table, int fromRow)
        {
            for (int i = fromRow; i < table.Count; i++)
                table[i].MoveRow(1);
        }
    }
}
