/*
 * Shows each axis setting of a CVary_VarxGraph as a row of a two-column grid, and writes each
 * edited value back by reflection into the graph's public field of the same name.
 */
using System;
using System.Windows.Forms;
using Ralralin.DocClasses.Graph_Classes;

namespace Ralralin.Document_Forms.GraphDefForms
{
	/// <summary>
	/// Edits the axis settings of a Y = f(X) graph, one row per setting.
	/// </summary>
	public class CVary_VarxEditor : GraphEditor
	{
		public DataGridView rows = new DataGridView { Dock = DockStyle.Fill, RowHeadersVisible = false };
		/// <summary>
		/// Row i of the grid always shows field names[i], and the change handler finds its field by
		/// row index, so the rows must stay in this order.
		/// </summary>
		readonly string[] names = { nameof(CVary_VarxGraph.YAutomatic), nameof(CVary_VarxGraph.YMinimum), nameof(CVary_VarxGraph.YMaximum), nameof(CVary_VarxGraph.YGraduation),
			nameof(CVary_VarxGraph.XAutomatic), nameof(CVary_VarxGraph.XMinimum), nameof(CVary_VarxGraph.XMaximum), nameof(CVary_VarxGraph.XGraduation) };

		public CVary_VarxEditor(CVary_VarxGraph aGraph)
		{
			SetGraph(aGraph);
			rows.Columns.Add("Setting", "Setting");
			rows.Columns.Add("Value", "Value");
			rows.Columns[0].ReadOnly = true;
			foreach (string name in names)
				rows.Rows.Add(name, typeof(CVary_VarxGraph).GetField(name).GetValue(aGraph));
			rows.CellValueChanged += Rows_CellValueChanged;
			Controls.Add(rows);
		}

		private void Rows_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Only edits to the Value column of a real row go on; header cells report RowIndex -1.
			if (e.RowIndex < 0 || e.ColumnIndex != 1)
				return;
			var field = typeof(CVary_VarxGraph).GetField(names[e.RowIndex]);
			try
			{
				// The cell text is converted to the field's own type, for example "true" for a
				// bool field.
				field.SetValue(graph, Convert.ChangeType(rows[1, e.RowIndex].Value, field.FieldType));
			}
			catch (FormatException)
			{
				// Text that does not parse is replaced by the field's current value. This write
				// raises the event again, and that value converts back unchanged.
				rows[1, e.RowIndex].Value = field.GetValue(graph);
			}
		}
	}
}
