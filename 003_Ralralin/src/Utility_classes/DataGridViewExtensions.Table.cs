using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    public static partial class DataGridViewExtensions
    {
        /// <summary>
        /// The grid's content as a table: one column a grid column (named by its header), one row a grid
        /// row; the new-row placeholder is left out.
        /// </summary>
        public static DataTable ToDataTable(this DataGridView dataGridView)
        {
            DataTable table = new DataTable(dataGridView.Name);
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                string name = string.IsNullOrEmpty(column.HeaderText) ? column.Name : column.HeaderText;
                while (table.Columns.Contains(name))
                    name += "_";
                table.Columns.Add(name, column.ValueType ?? typeof(object));
            }
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if (row.IsNewRow)
                    continue;
                object[] values = new object[dataGridView.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = row.Cells[i].Value ?? DBNull.Value;
                table.Rows.Add(values);
            }
            return table;
        }

        /// <summary>
        /// Adds a row holding the given items, one a cell in column order, and returns its index.
        /// </summary>
        public static int AlreadyAddedRow(this DataGridView dataGridView, IList items)
        {
            int index = dataGridView.Rows.Add();
            DataGridViewRow row = dataGridView.Rows[index];
            for (int i = 0; i < items.Count && i < row.Cells.Count; i++)
                row.Cells[i].Value = items[i];
            return index;
        }
    }
}
