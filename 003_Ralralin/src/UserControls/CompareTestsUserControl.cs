/*
 * A read-only grid compares tests side by side, with one column per test and one row each for
 * date, type and comment. The tests are copied into a list when the control is built, and the grid
 * is filled once from that list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.Utility_classes;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Shows two or more tests side by side, one column a test, and keeps the page settings used
    /// to print the comparison.
    /// </summary>
    public class CompareTestsUserControl : UserControl
    {
        public readonly PageSettingsHolder pageSettings = new PageSettingsHolder();
        private readonly DataGridView grid;

        public CompareTestsUserControl(IEnumerable<Test> tests)
        {
            Tests = tests.ToList();
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersWidth = 140,
                Name = "grid",
            };
            Controls.Add(grid);
            Fill();
        }

        public List<Test> Tests { get; private set; }

        public DataGridView Grid => grid;

        private void Fill()
        {
            // Columns follow the order of Tests, and every row below lists its values in that same
            // order, so each cell lines up under its test.
            foreach (Test t in Tests)
                grid.Columns.Add("test" + t.TestId, t.TestId.ToString());
            AddRow("Date", Tests.Select(t => (object)t.DateTimeCreation.ToString("g")));
            // A test with no type gives an empty cell.
            AddRow("Type", Tests.Select(t => (object)t.TestType?.TestTypeName));
            AddRow("Comment", Tests.Select(t => (object)t.Comment));
        }

        private void AddRow(string header, IEnumerable<object> values)
        {
            // Rows.Add returns the new row's index, which is used to set its header text.
            int row = grid.Rows.Add(values.ToArray());
            grid.Rows[row].HeaderCell.Value = header;
        }
    }
}
