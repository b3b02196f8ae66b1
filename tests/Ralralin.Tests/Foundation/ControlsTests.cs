using System.Windows.Forms;
using Ralralin.UserControls;
using Ralralin.Utility_classes;
using Xunit;

namespace Ralralin.Tests.Foundation
{
    public class ControlsTests
    {
        [Fact]
        public void NumericUpDownColumnCellsHoldTheirValues()
        {
            using (var form = new Form())
            {
                var grid = new DataGridView { Dock = DockStyle.Fill };
                var column = new DataGridViewNumericUpDownColumn { Name = "n" };
                form.Controls.Add(grid);
                grid.Columns.Add(column);
                column.Maximum = 10m;
                column.Minimum = 2m;
                form.Show();

                int row = grid.Rows.Add();
                grid.Rows[row].Cells[0].Value = 7m;

                var cell = (DataGridViewNumericUpDownCell)grid.Rows[row].Cells[0];
                Assert.Equal(7m, cell.Value);
                Assert.Equal(typeof(decimal), cell.ValueType);
                Assert.Equal(2m, cell.Minimum);
                Assert.Equal(10m, cell.Maximum);
            }
        }

        [Fact]
        public void EditingANumericCellCommitsTheValueWithinItsLimits()
        {
            using (var form = new Form())
            {
                var grid = new DataGridView { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                grid.Columns.Add(new DataGridViewNumericUpDownColumn { Name = "n", Minimum = 0m, Maximum = 20m });
                form.Show();
                grid.Rows[grid.Rows.Add()].Cells[0].Value = 3m;

                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.True(grid.BeginEdit(false));
                var editor = (NumericUpDownEditingControl)grid.EditingControl;
                Assert.Equal(3m, editor.Value);
                Assert.Equal(20m, editor.Maximum);
                editor.Value = 12m;
                Assert.True(grid.EndEdit());

                Assert.Equal(12m, grid.Rows[0].Cells[0].Value);
            }
        }

        [Fact]
        public void IPAddressControlKeepsTheAddress()
        {
            using (var form = new Form())
            {
                var ip = new IPAddressUsrCtrl();
                form.Controls.Add(ip);
                form.Show();
                FieldChangedEventArgs last = null;
                ip.FieldChangedEvent += (s, e) => last = e;

                ip.Text = "192.168.1.20";

                Assert.Equal(3, last.FieldIndex);
                Assert.Equal((byte)20, last.NewValue);

                Assert.Equal("192.168.1.20", ip.Text);
                Assert.Equal(new byte[] { 192, 168, 1, 20 }, ip.IPAddress.GetAddressBytes());
                ip.Clear();
                Assert.Equal("...", ip.Text);
            }
        }
    }
}
