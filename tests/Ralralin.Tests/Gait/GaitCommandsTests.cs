using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Document_Forms;
using Ralralin.Tests.Database;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Gait
{
    /// <summary>
    /// The document window's gait commands: the report of the walk shows in the main window's workspace.
    /// </summary>
    [Collection("Database")]
    public class GaitCommandsTests
    {
        private static DataGridView SupportsGrid(MoviaForm moviaForm) =>
            Hosted<DataGridView>(Assert.Single(Hosted<GaitReportUserControl>(moviaForm))).First();

        // Three strides at 100 Hz, a stride every 100 frames (1.4 m); on each foot the heel is down for frames 20-60
        // of its stride and the toe for 30-75, 10 cm lower than in swing. The right foot is half a stride later.
        private static CDocument Walk()
        {
            var doc = new CDocument("walk") { VideoFrameRate = 100.0 };
            string[] names = { "LHEE", "LTOE", "RHEE", "RTOE" };
            for (int m = 0; m < 4; m++)
                doc.MarkersDef.Add(new Marker((short)(m + 1), names[m]) { Index = m });
            var data = new CData3DAccess(doc, 300, 4, 0);
            for (int i = 0; i < 300; i++)
                for (int m = 0; m < 4; m++)
                {
                    int f = i - (m < 2 ? 0 : 50), inStride = (f + 100) % 100, from = m % 2 == 0 ? 20 : 30, to = m % 2 == 0 ? 60 : 75;
                    float x = 1.4f * Math.Max(0, f / 100) + (m < 2 ? 0f : 0.7f) + (m % 2 == 0 ? 0f : 0.2f);
                    data.Set3DCoordinatesAtIm(i, m, new SPoint3D(x, 0.1f, inStride >= from && inStride <= to ? 0.02f : 0.12f));
                }
            doc.SetData3D(data, 4, 0);
            return doc;
        }

        /// <summary>
        /// Three contacts of 0.5 s on each foot, one a stride (s), the right ones half a stride after the left ones.
        /// </summary>
        internal static void AddGaitTimeEvents(CDocument document, float stride = 1.2f)
        {
            foreach (var (side, first) in new[] { ("Left", 0f), ("Right", stride / 2) })
                for (int i = 0; i < 3; i++)
                {
                    document.TimeEvents.Add(new TimeEvent("GaitTimeZoneStart" + side, "S", first + stride * i, "Gait"));
                    document.TimeEvents.Add(new TimeEvent("GaitTimeZoneEnd" + side, "E", first + stride * i + 0.5f, "Gait"));
                }
        }

        /// <summary>
        /// The patient's test, opened from the tests list (with no stored gait results, no report), analysed by
        /// Gait > From time events (a stride every stride (s)), saved from its document window, and closed.
        /// </summary>
        internal static void SaveGaitOfTest(MoviaForm moviaForm, string patient, float stride = 1.2f)
        {
            Field<Button>(ShowTests(moviaForm, patient), "btnViewTest").PerformClick();
            Assert.Empty(Hosted<GaitReportUserControl>(moviaForm));
            DocumentForm documentForm = (DocumentForm)moviaForm.GetFrontIDocumentForm();
            AddGaitTimeEvents(documentForm.Document, stride);
            Item(documentForm.MainMenuStrip, "gaitFromTimeEventsMenuItem").PerformClick();
            Item(documentForm.MainMenuStrip, "saveTestMenuItem").PerformClick();
            documentForm.Close();
            Hosted<GaitReportUserControl>(moviaForm).Single().Dispose();
        }

        [Fact]
        public void GaitFromTheChosenMarkersShowsEachWholeSupportInTheWorkspace()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(Walk());
                EventHandler chooseMarkers = (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => Hosted<GaitProcessUserControl>(f).Any());
                    if (dialog == null)
                        return;
                    GaitProcessUserControl parameters = Hosted<GaitProcessUserControl>(dialog).Single();
                    parameters.UseForefootsMarkers = true;
                    parameters.LeftMarkerName = "LHEE";
                    parameters.LeftForefootMarkerName = "LTOE";
                    parameters.RightMarkerName = "RHEE";
                    parameters.RightForefootMarkerName = "RTOE";
                    dialog.DialogResult = DialogResult.OK;
                };
                Application.Idle += chooseMarkers;
                Item(documentForm.MainMenuStrip, "gaitFromMarkersMenuItem").PerformClick();
                Application.Idle -= chooseMarkers;

                // the right foot's last contact is cut by the end of the recording
                DataGridView supports = SupportsGrid(moviaForm);
                Assert.Equal(5, supports.Rows.Count);
                Assert.Equal("0.550", supports.Rows[0].Cells["Stance"].Value);
                Assert.Equal("1.000", supports.Rows[0].Cells["Stride"].Value);
                Assert.Equal("1.400", supports.Rows[0].Cells["StrideLength"].Value);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void GaitFromTheFootSensorsShowsTheReport()
        {
            var doc = new CDocument("walk");
            var left = ImuContactsTests.WalkingFoot();
            left.Model3D.Model3DPart = Ralralin.B3D.Model3DParts.LeftFoot;
            left.Name = "left foot";
            // the right foot tilted 20 degrees sideways, 6.8 degrees at each of its 3 impacts: 19.9 on average
            var right = ImuContactsTests.WalkingFoot(0.5, 9.81 * Math.Tan(20 * Math.PI / 180));
            right.Model3D.Model3DPart = Ralralin.B3D.Model3DParts.RightFoot;
            right.Name = "right foot";
            doc.WirelessSensors.Add(left);
            doc.WirelessSensors.Add(right);
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(doc);

                Item(documentForm.MainMenuStrip, "gaitFromImuMenuItem").PerformClick();

                Assert.Single(Hosted<GaitSpatioTemporalIMUUserControl>(moviaForm));
                // the feet take turns; a contact starts at the impact, 0.05 s before the foot is still
                DataGridView supports = SupportsGrid(moviaForm);
                Assert.Equal(new[] { "LFC", "RFC", "LFC", "RFC", "LFC", "RFC" }, supports.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["SupportName"].Value));
                DataGridViewCellCollection first = supports.Rows[0].Cells;
                Assert.Equal(new object[] { "0.650", "0.660", "0.500", "1.000" }, new[] { first["Start"].Value, first["Stance"].Value, first["Step"].Value, first["Stride"].Value });
                // the left side's global parameters, under their headings: 3 steps at a cadence of 120 a minute
                DataGridViewCellCollection leftGlobal = Hosted<DataGridView>(Hosted<GaitReportUserControl>(moviaForm).Single()).ElementAt(1).Rows[3].Cells;
                Assert.Equal(new object[] { "3", "120.0" }, new[] { leftGlobal[1].Value, leftGlobal[5].Value });
                // with the 3D model, a stance threshold over the contacts' 660 ms leaves none in the same report;
                // with the stance angle, each side shows the tilt of its sensor beside its contacts
                var panel = Hosted<GaitSpatioTemporalIMUUserControl>(moviaForm).Single();
                var leftSide = Field<GroupBox>(Field<GaitContactIMUUserControl>(panel, "gaitContactLeftUserControl"), "groupBox1");
                var rightSide = Field<GroupBox>(Field<GaitContactIMUUserControl>(panel, "gaitContactRightUserControl"), "groupBox1");
                Field<CheckBox>(panel, "render3DModelCheckBox").Checked = true;
                Field<CheckBox>(panel, "PresearchShowSensorStanceAngleCheckBox").Checked = true;
                Field<NumericUpDown>(panel, "stanceThresholdTMsNumeric").Value = 650;
                Assert.Equal(6, SupportsGrid(moviaForm).Rows.Count);
                Assert.Equal(("Contact (3) 0.0°", "Contact (3) 19.9°"), (leftSide.Text, rightSide.Text));
                Field<NumericUpDown>(panel, "stanceThresholdTMsNumeric").Value = 670;
                Assert.Equal(0, SupportsGrid(moviaForm).Rows.Count);
                // the spine: a pelvic marker's angle shows on its side, the tilt of its sensor; the other side shows none
                Field<ComboBox>(panel, "diagramSubjectComboBox").SelectedIndex = 1;
                ListView markers = Field<ListView>(panel, "spinnMarkerListView");
                markers.Items[0].Selected = true;
                Assert.Equal(("Contact (0) 0.0°", "Contact (0)"), (leftSide.Text, rightSide.Text));
                markers.Items[0].Selected = false;
                markers.Items.Cast<ListViewItem>().Single(i => i.Text == "Right Pelvic").Selected = true;
                Assert.Equal(("Contact (0)", "Contact (0) 19.9°"), (leftSide.Text, rightSide.Text));
                // the settings the inertial gait keeps under Measurements are no recording of FSR insoles
                Assert.Equal("The document has no recordings.", Start.Dialogs.MessageShownBy(Item(documentForm.MainMenuStrip, "gaitFromFsrMenuItem").PerformClick));
                Assert.Empty(Hosted<GaitSpatioTemporalFSRUserControl>(moviaForm));
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void GaitFromTheFsrInsolesShowsTheReport()
        {
            // a document file of heel FSR signals at 100 Hz over 3.5 s, loaded (1000) for 0.6 s every second,
            // the left one from 0.2 s, the right one from 0.7 s
            string Heel(int i, double first) => i / 100.0 >= first && (i / 100.0 - first) % 1.0 < 0.6 ? "1000" : "20";
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(file, new[] { "Frame;L Heel;R Heel" }.Concat(Enumerable.Range(0, 350).Select(i => $"{i};{Heel(i, 0.2)};{Heel(i, 0.7)}")));
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.ImportDocFile(file);
                // the signals are a recording's FSR channels, detected on each side by its heel cell
                CDocument doc = documentForm.Document;
                DataNode series = doc.dataRoot.NewChild("Measurements/walk1/" + DocClasses.Gait.GaitFSRMethodsDataContext.FsrSeries);
                int sideIdx = 1;
                foreach (string name in new[] { "L Heel", "R Heel" })
                {
                    series.Add(doc.Variables.GetVarByName(name));
                    new GaitSupportParamFSR { Enabled = true, OneCellOnly = true, InitialContactSignalName = name, InitialContactSignalLevel = 0.5, EndContactSignalLevel = 0.5 }
                        .PutXmlProcessingValues(doc.dataRoot, sideIdx++);
                }

                Item(documentForm.MainMenuStrip, "gaitFromFsrMenuItem").PerformClick();

                Assert.Single(Hosted<GaitSpatioTemporalFSRUserControl>(moviaForm));
                DataGridView supports = SupportsGrid(moviaForm);
                Assert.Equal(new[] { "LFC", "RFC", "LFC", "RFC", "LFC", "RFC" }, supports.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["SupportName"].Value));
                Assert.Equal(new object[] { "0.590", "0.500" }, new[] { supports.Rows[0].Cells["Stance"].Value, supports.Rows[0].Cells["Step"].Value });
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void AClosedFsrPanelNoLongerFollowsItsDocument()
        {
            var document = new CDocument("walk");
            var panel = new GaitSpatioTemporalFSRUserControl(new Test(1) { Document = document });
            panel.Dispose();
            Assert.DoesNotContain(panel, document.DocChangeDlg?.GetInvocationList().Select(d => d.Target) ?? Enumerable.Empty<object>());
        }

        [Fact]
        public void ATestReopenedWithStoredGaitResultsShowsItsReport()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                db.NewTest(Test.Create(1, new DateTime(2026, 1, 2), 12f, 100f, 0, 25f, new TestType("Walk"), null, new Patient("Ada", "Lovelace")));
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                SaveGaitOfTest(moviaForm, "Ada Lovelace");

                Field<Button>(ShowTests(moviaForm), "btnViewTest").PerformClick();
                DataGridView supports = SupportsGrid(moviaForm);
                Assert.Equal(6, supports.Rows.Count);
                Assert.Equal("2.057", supports.Rows[0].Cells["StrideLength"].Value);
                // each side's averages, then the headings of the global parameters and each side's (steps, speed, cadence)
                DataGridView averages = Hosted<DataGridView>(Hosted<GaitReportUserControl>(moviaForm).Single()).ElementAt(1);
                Assert.Equal(5, averages.Rows.Count);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
