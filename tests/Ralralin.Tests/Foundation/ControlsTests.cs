using System;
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
        public void SliderValueBuiltFromDoublesShowsItsValue()
        {
            using (var slider = new SliderValue(Orientation.Horizontal, 0.0, 10.0, 4.0, 1.0, 2))
            {
                slider.CreateControl();
                Assert.Equal(4.0, slider.ScaledValue);
                slider.ScaledValue = 6.5;
                Assert.Equal(6.5, slider.ScaledValue);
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

                ip.Text = "192.168.1.20";

                Assert.Equal("192.168.1.20", ip.Text);
                Assert.Equal(new byte[] { 192, 168, 1, 20 }, ip.IPAddress.GetAddressBytes());
                ip.Clear();
                Assert.Equal("...", ip.Text);
            }
        }

        [Fact]
        public void DatePickerStartsAtTheGivenDate()
        {
            var date = new DateTime(2020, 5, 17, 10, 30, 0);
            using (var picker = new DateTimePickerPictButUserControl(date))
            {
                picker.CreateControl();
                Assert.Equal(date, picker.DateTime);
                Assert.NotNull(picker.FrontControl);
            }
        }
    }
}
