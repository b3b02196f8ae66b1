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
            var right = ImuContactsTests.WalkingFoot(0.5);
            right.Model3D.Model3DPart = Ralralin.B3D.Model3DParts.RightFoot;
            doc.WirelessSensors.Add(left);
            doc.WirelessSensors.Add(right);
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(doc);

                Item(documentForm.MainMenuStrip, "gaitFromImuMenuItem").PerformClick();

                Assert.Single(Hosted<GaitSpatioTemporalIMUUserControl>(moviaForm));
                DataGridView supports = SupportsGrid(moviaForm);
                Assert.Equal(6, supports.Rows.Count);
                Assert.Equal("1.000", supports.Rows[0].Cells["Stride"].Value);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void GaitFromTimeEventsIsShownAndSavedWithTheTest()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            int testId;
            using (var db = new EFcBioModel())
            {
                Test stored = Test.Create(1, new DateTime(2026, 1, 2), 12f, 100f, 0, 25f, new TestType("Walk"), null, new Patient("Ada", "Lovelace"));
                db.NewTest(stored);
                testId = stored.TestId;
            }
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                Test test;
                using (var db = new EFcBioModel())
                    test = db.Test.Find(testId);
                test.UpdateDoc();
                test.Document.TestDoc = test;
                AddGaitTimeEvents(test.Document);
                DocumentForm documentForm = moviaForm.OpenDocument(test.Document);

                Item(documentForm.MainMenuStrip, "gaitFromTimeEventsMenuItem").PerformClick();
                DataGridView supports = SupportsGrid(moviaForm);
                Assert.Equal(6, supports.Rows.Count);
                Assert.Equal("0.500", supports.Rows[0].Cells["Stance"].Value);
                // the 6 m walk lasts 3.5 s: a stride of 1.2 s is 2.057 m long
                Assert.Equal("2.057", supports.Rows[0].Cells["StrideLength"].Value);

                Item(documentForm.MainMenuStrip, "saveTestMenuItem").PerformClick();
                using (var db = new EFcBioModel())
                {
                    Test saved = db.GetTestFrom(testId, EFcBioModel.DocPartsToLoad.all);
                    Assert.Equal(6, saved.FootSupports.Count);
                    Assert.Equal(2, saved.SpatioTempParams.Count);
                    Assert.Equal(3, saved.GlobalGaitParams.Single(g => g.Side == Side.Left).StepsCount);
                }
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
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
                TestsMngrUserControl manager = Field<TestsMngrUserControl>(moviaForm, "testsManager");
                manager.Init();
                TabControl tabs = Field<TabControl>(moviaForm, "tabControl");
                tabs.SelectedTab = Field<TabPage>(moviaForm, "testsPage");
                Button view = Field<Button>(manager, "btnViewTest");

                // opened without stored results: no report
                view.PerformClick();
                Assert.Empty(Hosted<GaitReportUserControl>(moviaForm));
                DocumentForm documentForm = (DocumentForm)moviaForm.GetFrontIDocumentForm();
                AddGaitTimeEvents(documentForm.Document);
                Item(documentForm.MainMenuStrip, "gaitFromTimeEventsMenuItem").PerformClick();
                Item(documentForm.MainMenuStrip, "saveTestMenuItem").PerformClick();
                documentForm.Close();
                Hosted<GaitReportUserControl>(moviaForm).Single().Dispose();

                tabs.SelectedTab = Field<TabPage>(moviaForm, "testsPage");
                view.PerformClick();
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

        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
    }
}
