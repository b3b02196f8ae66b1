/*
 * Copies what a DataGridView displays into a DataTable, so other code can work on the grid's
 * contents as plain data.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public static class DataGridViewExtensions
    {
        /// <summary>
        /// The visible columns and the rows of the grid as shown, in a table.
        /// </summary>
        public static DataTable ToDataTable(this DataGridView dataGridView)
        {
            // Hidden columns are dropped and the rest follow their on-screen order rather than
            // their index.
            DataGridViewColumn[] columns = dataGridView.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToArray();
            DataTable table = new DataTable();
            foreach (DataGridViewColumn column in columns)
                table.Columns.Add(column.Name, Nullable.GetUnderlyingType(column.ValueType ?? typeof(object)) ?? column.ValueType ?? typeof(object));
            foreach (DataGridViewRow row in dataGridView.Rows)
                if (!row.IsNewRow)
                    table.Rows.Add(columns.Select(c => row.Cells[c.Index].Value ?? DBNull.Value).ToArray());
            return table;
        }
    }
}
