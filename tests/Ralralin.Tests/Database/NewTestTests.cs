using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralralin.CaptureUserControls;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Ralralin.WirelessSensor;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Start.MainWindowTests;
using static Ralralin.Tests.Wireless.WirelessSetupTests;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class NewTestTests
    {
        internal static CaptureWizardUserControl OpenCaptureSetup(MoviaForm moviaForm, DocumentForm documentForm)
        {
            Item(documentForm.MainMenuStrip, "captureSetupMenuItem").PerformClick();
            return moviaForm.OwnedForms.Where(f => f.Visible).SelectMany(f => Hosted<CaptureWizardUserControl>(f)).Last();
        }

        /// <summary>
        /// Sample k of a foot walking at 100 Hz, as the dongle streams it (quaternion, pitch yaw roll, gyroscope, accelerometer,
        /// compass): swinging 0.4 s a second from 0.3 s, the right foot 0.5 s after the left, then standing; pitched by
        /// pitch rad a sample.
        /// </summary>
        static float[] Walk(int id, int k, float pitch)
        {
            double t = (k - 1) * 0.01, inCycle = (t - 0.3 - 0.5 * id) % 1.0;
            float swing = t >= 0.3 + 0.5 * id && t < 3.7 + 0.5 * id && inCycle < 0.4 ? (float)(5.0 * Math.Sin(Math.PI * inCycle / 0.4)) : 0.01f;
            return new[] { 0f, 0f, 0f, 1f, pitch * k, 0f, 0f, swing, swing, swing, 0f, 0f, 1f, 1f, 0f, 0f };
        }

        /// <summary>The samples a channel variable reads, as many as its channel recorded.</summary>
        static double[] Values(CDocument document, string name)
        {
            var variable = document.Variables.OfType<CWlChannelVar>().Single(v => v.VarName == name);
            return Enumerable.Range(0, variable.Channel.DataCount).Select(i => variable.Calvar(i, out double value) ? value : double.NaN).ToArray();
        }

        /// <summary>The figures of a gait report's supports, row by row.</summary>
        static string[] Supports(GaitReportUserControl report) =>
            Hosted<DataGridView>(report).First().Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value?.ToString())).ToArray();

        /// <summary>The document window's info reads the test's number, date and time.</summary>
        static void ShowsTest(DocumentForm form, int number, DateTime time) =>
            Assert.Matches($"Test: {number} .*\\s+Date: {time:dd/MM/yyyy}    Time: {time:HH:mm:ss}", Field<Label>(form, "infoLabel").Text);

        [Fact]
        public void CapturesOfYostSensorsForTheChosenPatientAreSavedByTheSequencerAndViewedAgainWithTheirOwnSamplesAndTime()
        {
            string exported = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".txt");
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                db.NewPatient(new Patient("Ada", "Lovelace"));
            try
            {
                WithYostDongle((moviaForm, documentForm, pty) =>
                {
                    TestsMngrUserControl manager = ShowTests(moviaForm, "Ada Lovelace");

                    // every step of the sequencer, on a walk of two foot sensors, its variables exported to the file set up
                    Item(moviaForm.MainMenuStrip, "captureSequencerMenuItem").PerformClick();
                    string[] boxes = { "chkIncrementTestNum", "chkComputeSensorPositions", "chkDoGaitAnalysis", "chkSaveTest", "chkExportVar", "chkSaveAsCSV" };
                    foreach (string step in boxes)
                        Field<CheckBox>(moviaForm.CaptureSequencer, step).Checked = true;
                    // closed and opened again, the window shows the steps on
                    moviaForm.CaptureSequencer.Close();
                    Item(moviaForm.MainMenuStrip, "captureSequencerMenuItem").PerformClick();
                    Assert.All(boxes, step => Assert.True(Field<CheckBox>(moviaForm.CaptureSequencer, step).Checked, step));

                    // the dongle's two sensors, found by the scan, are placed on the feet in the window's editor
                    CDocument walk = documentForm.Document;
                    walk.Comment = "first walk";
                    Control Find(string name) => documentForm.WirelessSensorsSetupForm.Controls.Find(name, true).Single();
                    ((NumericUpDown)Find("durationUpDown")).Value = 4;
                    ((Button)Find("scanButton")).PerformClick();
                    WlSensor left = walk.WirelessSensors[0];
                    Wireless.InertialCalibrateTests.Place(documentForm.WirelessSensorsSetupForm, 0, "Left, LowerBody", "LeftFoot");
                    Wireless.InertialCalibrateTests.Place(documentForm.WirelessSensorsSetupForm, 1, "Right, LowerBody", "RightFoot");
                    Start.Dialogs.Answering(exported, Field<Button>(moviaForm.CaptureSequencer, "btSetup").PerformClick);
                    CaptureWizardUserControl wizard = OpenCaptureSetup(moviaForm, documentForm);
                    // the wizard's buttons stand clear of its other controls, so each can be clicked
                    foreach (Button button in new[] { "configureBtn", "prepareBtn", "stopBtn", "closeBtn" }.Select(b => Field<Button>(wizard, b)))
                        Assert.DoesNotContain(wizard.Controls.Cast<Control>(), c => c != button && c.Bounds.IntersectsWith(button.Bounds));
                    wizard.dsFramerateNumericUpDown.Value = 50;
                    Field<Button>(wizard, "configureBtn").PerformClick();

                    // a capture starts, the feet walk 4 s, Stop ends it: the sequencer numbers, computes, analyses, saves and
                    // exports its test, stamped with the time the capture started
                    string pitch = left[5].GetDisplayStr();
                    var captured = new List<(int TestId, DateTime Start, double[] Pitch, string[] Gait)>();
                    void Capture(float pitchRate)
                    {
                        System.Threading.Thread.Sleep(1000);
                        DateTime start = DateTime.Now;
                        Field<Button>(wizard, "prepareBtn").PerformClick();
                        // at the pace of the dongle, which the program reads as it comes
                        for (int k = 1; k <= 400; k += 5)
                        {
                            Stream(pty, k, k + 4, (id, n) => Walk(id, n, pitchRate));
                            System.Threading.Thread.Sleep(10);
                        }
                        System.Threading.Thread.Sleep(500);
                        Field<Button>(wizard, "stopBtn").PerformClick();
                        captured.Add((walk.TestDoc.TestId, start, Values(walk, pitch), Supports(Hosted<GaitReportUserControl>(moviaForm).Last())));
                        Assert.Equal(400, captured.Last().Pitch.Length);
                    }
                    Capture(0f);
                    ShowsTest(documentForm, 1, walk.TestDoc.DateTimeCreation);
                    Assert.Equal(6, Hosted<DataGridView>(Hosted<GaitReportUserControl>(moviaForm).Last()).First().Rows.Count);
                    Assert.Contains(captured[0].Gait, v => !string.IsNullOrEmpty(v));
                    // the variables exported are those of the poses computed and of the sensors' channels
                    string header = System.IO.File.ReadLines(exported).First();
                    Assert.StartsWith("TIME\tLF\tLT\tRF\tRT\tYost 5001_Pitch\t", header);
                    Assert.EndsWith("\tYost 5002_kTimestamp\tYost 5001Lg\tYost 5001Lt\tYost 5002Lg\tYost 5002Lt", header);

                    // back to the tests list, the test is there
                    Item(moviaForm.MainMenuStrip, "testsMenuItem").PerformClick();
                    Field<Button>(manager, "btnRefresh").PerformClick();
                    DataGridViewRow row = Assert.Single(Field<DataGridView>(manager, "dgvTests").Rows.Cast<DataGridViewRow>());
                    Assert.Equal("first walk", row.Cells["Comment"].Value);
                    Assert.Equal("Lovelace", row.Cells["PatientName"].Value);

                    // a second capture, the left foot pitching, records a second test, on which the steps run; the first stays as saved
                    System.IO.File.Delete(exported);
                    // the wireless window closed and opened again keeps the sensors scanned, which the capture records anew
                    documentForm.WirelessSensorsSetupForm.Close();
                    Item(documentForm.MainMenuStrip, "wirelessSensorsMenuItem").PerformClick();
                    Assert.True(Find("streamButton").Enabled && Find("recordButton").Enabled);
                    Capture(0.001f);
                    ShowsTest(documentForm, 2, walk.TestDoc.DateTimeCreation);
                    Assert.True(System.IO.File.Exists(exported));
                    Assert.NotEqual(captured[0].Pitch, captured[1].Pitch);
                    Item(moviaForm.MainMenuStrip, "testsMenuItem").PerformClick();
                    Field<Button>(manager, "btnRefresh").PerformClick();
                    Assert.Equal(2, Field<DataGridView>(manager, "dgvTests").Rows.Count);
                    using (var db = new EFcBioModel())
                        Assert.Equal(captured.Select(c => c.TestId), db.DocRecords.OrderBy(d => d.TestId).Select(d => d.TestId).ToArray());

                    wizard = OpenCaptureSetup(moviaForm, documentForm);
                    Assert.Equal(50, wizard.dsFramerateNumericUpDown.Value);
                    Form window = wizard.FindForm();
                    Field<Button>(wizard, "closeBtn").PerformClick();
                    Assert.False(window.Visible);

                    // after a restart, each test viewed from the list shows its own recording, its gait and its time
                    moviaForm.Close();
                    MoviaForm restarted = StartMainWindow();
                    try
                    {
                        manager = ShowTests(restarted, "Ada Lovelace");
                        DataGridView tests = Field<DataGridView>(manager, "dgvTests");
                        for (int i = 0; i < 2; i++)
                        {
                            Item(restarted.MainMenuStrip, "testsMenuItem").PerformClick();
                            tests.CurrentCell = tests.Rows.Cast<DataGridViewRow>().Single(r => (int)r.Cells["TestId"].Value == captured[i].TestId).Cells["Comment"];
                            Field<Button>(manager, "btnViewTest").PerformClick();
                            CDocument viewed = restarted.FrontDoc;
                            Assert.Equal(captured[i].TestId, viewed.TestDoc.TestId);
                            Assert.Equal(captured[i].Pitch, Values(viewed, pitch));
                            Assert.InRange(viewed.TestDoc.DateTimeCreation, captured[i].Start.AddSeconds(-1), captured[i].Start.AddSeconds(1));
                            ShowsTest((DocumentForm)viewed.DocumentContainer, captured[i].TestId, viewed.TestDoc.DateTimeCreation);
                            var reports = Hosted<GaitReportUserControl>(restarted).ToList();
                            Assert.Equal(captured[i].Gait, Supports(reports.Last()));
                            // and its gait from its inertial sensors again
                            Item(((DocumentForm)viewed.DocumentContainer).MainMenuStrip, "gaitFromImuMenuItem").PerformClick();
                            GaitReportUserControl again = Hosted<GaitReportUserControl>(restarted).Except(reports).Single();
                            Assert.Equal(captured[i].Gait, Supports(again));
                            // each side's Sensor: box lists the document's sensors and shows the one it reads; the left one chosen
                            // on the right side, where no other hosted control hides it, that side steps with it in the same report
                            ComboBox[] sensorBoxes = Hosted<GaitContactIMUUserControl>(restarted).Where(p => p.Sensors == viewed.WirelessSensors).Select(p => Field<ComboBox>(p, "cbxImuSensor")).ToArray();
                            Assert.Equal(new[] { "Yost 5001", "Yost 5002" }, sensorBoxes[1].Items.Cast<string>());
                            Assert.Equal(new[] { "Yost 5001", "Yost 5002" }, sensorBoxes.Select(b => b.SelectedItem));
                            Control panel = Hosted<GaitSpatioTemporalIMUUserControl>(restarted).Last(), workspace = panel.Parent;
                            Assert.Same(panel, workspace.GetChildAtPoint(workspace.PointToClient(sensorBoxes[1].PointToScreen(new System.Drawing.Point(5, 5)))));
                            reports = Hosted<GaitReportUserControl>(restarted).ToList();
                            sensorBoxes[1].SelectedItem = "Yost 5001";
                            Assert.Equal(reports, Hosted<GaitReportUserControl>(restarted));
                            DataGridView supports = Hosted<DataGridView>(again).First();
                            Assert.Equal(new[] { "0.500", "0.500", "1.500", "1.500", "2.500", "2.500" }, supports.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Start"].Value));
                        }
                    }
                    finally
                    {
                        restarted.Close();
                        restarted.Dispose();
                    }
                });
            }
            finally
            {
                Document_Forms.AcquisitionForms.CaptureSequencer.Sequencer.DocActions.ForEach(a => { a.Enabled = false; a.BooleanOptions.ForEach(o => o.On = false); });
                System.IO.File.Delete(exported);
            }
        }
    }
}
