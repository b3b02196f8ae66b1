/*
 * Drives the main window end to end: gait time events in a document are turned into a gait report
 * through the document window's menu, and the values shown in the report's grids are checked. The
 * same window is then shown to refuse an empty document and a marker document without foot
 * contacts, each time through the message that the menu click shows. Dialogs opened by a click are
 * answered by Application.Idle handlers, which run while the modal dialog pumps messages. Each
 * handler is removed before the next step so that it cannot answer a later dialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Start.Dialogs;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Gait
{
    public class GaitFromTimeEventsTests
    {
        [Fact]
        public void OverlappingStancesGiveTheCadenceAndTheTestsTravelGivesTheStrideLength()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                // stances of 0.62 s every 1.1 s, the right ones half a stride later: both feet are down 0.07 s
                var document = new CDocument("walk");
                // Left stances start at 0, 1.1 and 2.2 s and right ones 0.55 s later; each stance
                // is a start event and an end event whose names end in the side.
                foreach (var (side, first) in new[] { ("Left", 0f), ("Right", 0.55f) })
                    for (int i = 0; i < 3; i++)
                    {
                        document.TimeEvents.Add(new TimeEvent("GaitTimeZoneStart" + side, "S", first + 1.1f * i, "Gait"));
                        document.TimeEvents.Add(new TimeEvent("GaitTimeZoneEnd" + side, "E", first + 1.1f * i + 0.62f, "Gait"));
                    }
                // the test's stored gait results travelled 6.74 m, from 0 to 3.37 s: 2 m/s
                document.GlobalGaitParams = new System.Collections.Generic.List<DB.GlobalGaitParam> { DB.GlobalGaitParam.Create(DB.Side.Left, 3, null) };
                // The test's stances span 0 to 3.37 s, so 6.74 m gives 2 m/s, and 2 m/s over a 1.1
                // s stride is the 2.200 m expected below.
                document.GlobalGaitParams[0].Traveling = 6.74;
                DocumentForm documentForm = moviaForm.OpenDocument(document);

                Item(documentForm.MainMenuStrip, "gaitFromTimeEventsMenuItem").PerformClick();
                GaitReportUserControl report = Hosted<GaitReportUserControl>(moviaForm).Single();
                DataGridView supports = Hosted<DataGridView>(report).First(), summary = Hosted<DataGridView>(report).ElementAt(1);
                // Grid cells hold formatted strings with three decimals, so they are compared as
                // text.
                Assert.Equal("0.620", supports.Rows[0].Cells["Stance"].Value);
                Assert.Equal("2.200", supports.Rows[0].Cells["StrideLength"].Value);
                // Row 2 holds the label and row 3 the value: two steps in every 1.1 s stride give
                // 120 / 1.1 = 109.09 steps a minute, shown as 109.1.
                Assert.Equal(("Cadence", "109.1"), (summary.Rows[2].Cells[5].Value, summary.Rows[3].Cells[5].Value));

                // without events, or without heel markers, the window says why
                DocumentForm empty = moviaForm.OpenDocument(new CDocument("empty"));
                Assert.Equal("The document has no gait time events.", MessageShownBy(Item(empty.MainMenuStrip, "gaitFromTimeEventsMenuItem").PerformClick));
                // Accepts the markers dialog as it opens, with no marker chosen; the null check
                // covers idle passes that come before the dialog exists.
                EventHandler ok = (s, e) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Gait markers")?.AcceptButton.PerformClick();
                Application.Idle += ok;
                Assert.Equal("No heel marker was chosen.", MessageShownBy(Item(empty.MainMenuStrip, "gaitFromMarkersMenuItem").PerformClick));
                Application.Idle -= ok;
                // a heel marker whose three images hold no foot contact
                string path = System.IO.Path.ChangeExtension(System.IO.Path.GetTempFileName(), ".c3d");
                // Writes the reader tests' C3D content to a temporary file with a .c3d extension
                // and imports it as a new document window; the file is deleted once imported.
                System.IO.File.WriteAllBytes(path, Forms.C3DReaderTests.WriteC3D(false));
                DocumentForm markers = moviaForm.ImportDocFile(path);
                System.IO.File.Delete(path);
                // Unlike the handler above, this one picks HEEL as the left marker before
                // accepting, so the gait run goes on to search the trajectories.
                EventHandler heel = (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Gait markers");
                    if (dialog == null)
                        return;
                    Hosted<GaitProcessUserControl>(dialog).Single().LeftMarkerName = "HEEL";
                    dialog.AcceptButton.PerformClick();
                };
                Application.Idle += heel;
                Assert.Equal("No foot contact was found in the trajectories of the markers chosen.", MessageShownBy(Item(markers.MainMenuStrip, "gaitFromMarkersMenuItem").PerformClick));
                Application.Idle -= heel;
                // Neither refused run added a report, so the report built from the time events is
                // still the only one.
                Assert.Single(Hosted<GaitReportUserControl>(moviaForm));
            }
            finally
            {
                // Runs in finally so that a failing assertion does not leave the main window open
                // for the next test.
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
