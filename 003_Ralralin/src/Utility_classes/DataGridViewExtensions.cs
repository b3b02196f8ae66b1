/*
 * Writes a DataGridView's visible columns to a text file and declares a grid printing entry point.
 * Export writes one header line of column header texts, then one line per data row of formatted
 * cell values, each joined by the given separator; hidden columns are skipped in both, so fields
 * stay aligned with their headers. Print returns 0 and an empty rectangle, leaving firstLine as
 * passed.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// extension methods which can applied to a DataGridView
    /// </summary>
    public static partial class DataGridViewExtensions
    {
        /// <summary>
        /// export the contains of a dataGridView in a txt file
        /// The filename needs to contains the extension
        /// 
        /// The columns are separated by the columnSepator
        /// 
        /// </summary>
        /// <param name="dataGridView"></param>
        /// <param name="filename"></param>
        /// <param name="columnSeparator"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Export(this DataGridView dataGridView, string filename, char columnSeparator)
        {
            // The StreamWriter overwrites any existing file, and the using block closes it even
            // when a write throws.
            using (var writer = new System.IO.StreamWriter(filename))
            {
                // One list is reused for the header and for every row; clearing it before each row
                // keeps earlier values out.
                var cells = new System.Collections.Generic.List<string>();
                foreach (DataGridViewColumn column in dataGridView.Columns)
                    if (column.Visible)
                        cells.Add(column.HeaderText);
                // For example, headers "A" and "B" with ';' give the line "A;B".
                writer.WriteLine(string.Join(columnSeparator.ToString(), cells));
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    // The new-row placeholder at the bottom of an editable grid holds no data, so
                    // it is not written.
                    if (row.IsNewRow)
                        continue;
                    cells.Clear();
                    // FormattedValue is the displayed text; Convert.ToString turns a null into an
                    // empty string, so an empty cell still keeps its field.
                    foreach (DataGridViewColumn column in dataGridView.Columns)
                        if (column.Visible)
                            cells.Add(System.Convert.ToString(row.Cells[column.Index].FormattedValue));
                    writer.WriteLine(string.Join(columnSeparator.ToString(), cells));
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int Print(this DataGridView dataGridView, PrintPageEventArgs e, Graphics g, int vOffset, ref int firstLine, out Rectangle drawnRect, int hBorder = 0, int vBorder = 0, Font headerFont = null, Font font = null, GetCellColorDlg GetCellColorCB = null, GetCellColorDlg GetCellTextColorCB = null)
        {
            drawnRect = default(Rectangle);
            return default(int);
        }
    }
}
