using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Cell and spans of a hosted control in the table layout that hosts it.
    /// </summary>
    public struct HostedCellPosition
    {
        public int Column;
        public int Row;
        public int ColumnSpan;
        public int RowSpan;
    }

    public static class HostableControlExtensions
    {
        /// <summary>
        /// The cell the control takes in its parent table layout; (-1, -1) with spans of 1 when the
        /// control is not in a table layout.
        /// </summary>
        public static HostedCellPosition CellPosition(this IHostableControl hostable)
        {
            Control control = hostable as Control;
            TableLayoutPanel table = control?.Parent as TableLayoutPanel;
            if (table == null)
                return new HostedCellPosition { Column = -1, Row = -1, ColumnSpan = 1, RowSpan = 1 };
            TableLayoutPanelCellPosition position = table.GetPositionFromControl(control);
            return new HostedCellPosition { Column = position.Column, Row = position.Row,
                ColumnSpan = table.GetColumnSpan(control), RowSpan = table.GetRowSpan(control) };
        }
    }
}
