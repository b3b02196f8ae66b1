/*
 * Holds a named item's TableLayoutPanel cell and spans; a default instance spans 0 columns and 0
 * rows.
 */
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public struct MediaPlacement
    {
        public string Name;
        public TableLayoutPanelCellPosition Position;
        public int ColumnSpan, RowSpan;
    }
}
