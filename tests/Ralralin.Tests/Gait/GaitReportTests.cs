using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Gait;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class GaitReportTests
    {
        // Contacts of 0.7 s every 1.2 s per foot, 1.4 m apart, in the units the supports are computed in (s, m).
        static List<FootContactWindow> Contacts(double firstStart, float firstX)
        {
            var list = new List<FootContactWindow>();
            for (int i = 0; i < 3; i++)
            {
                var c = new FootContactWindow(firstStart + 1.2 * i, firstStart + 1.2 * i + 0.7, null);
                c.StartPosition = c.EndPosition = c.PositionAtMidTime = new SPoint3D(firstX + 1.4f * i, 0f, 0f);
                list.Add(c);
            }
            return list;
        }

        static List<DataGridView> Grids(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => c is DataGridView g ? new List<DataGridView> { g } : Grids(c)).ToList();

        [Fact]
        public void ReportShowsEverySupportAndTheAveragesInDisplayUnits()
        {
            var gait = GaitSpatioTemporalEventArgs.Create(Contacts(0, 0f), Contacts(0.6, 0.7f), 0);
            using (var form = new Form())
            {
                var report = new GaitReportUserControl { Dock = DockStyle.Fill };
                form.Controls.Add(report);
                form.Show();
                report.ShowGaitReport(gait);
                form.Refresh();
                Application.DoEvents();

                var grids = Grids(report);
                DataGridView supports = grids[0], averages = grids[1];
                Assert.Equal(6, supports.Rows.Count);
                Assert.Equal("0.700", supports.Rows[0].Cells["Stance"].Value);
                Assert.Equal("1.200", supports.Rows[0].Cells["Stride"].Value);
                Assert.Equal("1.400", supports.Rows[0].Cells["StrideLength"].Value);
                // the last left support has no following one: no stride
                Assert.Equal("-", supports.Rows[4].Cells["Stride"].Value);
                // averages of each side, then their global parameters under their own headings (travel in m, duration in s, speed in m/s)
                Assert.Equal(5, averages.Rows.Count);
                Assert.StartsWith("1.200", (string)averages.Rows[0].Cells["Stride"].Value);
                var headings = averages.Rows[2].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToList();
                Assert.Equal(new[] { "3", "2.800", "2.400", "1.167", "100.0" },
                    new[] { "Steps", "Distance", "Duration", "Speed", "Cadence" }.Select(h => averages.Rows[3].Cells[headings.IndexOf(h)].Value));
            }
        }

        [Fact]
        public void SavedUnitsAreLoadedBack()
        {
            var saved = GaitReportUserControl.LengthUnit;
            try
            {
                GaitReportUserControl.LengthUnit = GaitReportUserControl.LengthUnits.cm;
                var xml = new System.Text.StringBuilder();
                using (var writer = System.Xml.XmlWriter.Create(xml))
                    GaitReportUserControl.SaveSettings(writer);
                GaitReportUserControl.LengthUnit = GaitReportUserControl.LengthUnits.m;

                using (var reader = System.Xml.XmlReader.Create(new System.IO.StringReader(xml.ToString())))
                    GaitReportUserControl.LoadSettings(reader);

                Assert.Equal("140.0", GaitReportUserControl.FormatLengthGaitParam("0.0", 1.4));
            }
            finally
            {
                GaitReportUserControl.LengthUnit = saved;
            }
        }
    }
}
