using System;
using System.Linq;
using System.Windows.Forms;
using Ralralin.CaptureUserControls;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class NewTestTests
    {
        static CaptureWizardUserControl OpenCaptureSetup(MoviaForm moviaForm, DocumentForm documentForm)
        {
            Item(documentForm.MainMenuStrip, "captureSetupMenuItem").PerformClick();
            return moviaForm.OwnedForms.Where(f => f.Visible).SelectMany(f => Hosted<CaptureWizardUserControl>(f)).Last();
        }

        [Fact]
        public void ACaptureForTheChosenPatientIsSavedByTheSequencerAndListedWithItsSetupKept()
        {
            string exported = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".txt");
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                db.NewPatient(new Patient("Ada", "Lovelace"));
            MoviaForm moviaForm = StartMainWindow();
            try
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
                var walk = new CDocument("walk") { Comment = "first walk" };
                WirelessSensor.WlSensor left = Gait.ImuContactsTests.WalkingFoot(), right = Gait.ImuContactsTests.WalkingFoot(0.5);
                (left.Model3D.Model3DPart, right.Model3D.Model3DPart) = (B3D.Model3DParts.LeftFoot, B3D.Model3DParts.RightFoot);
                (left.Tag, right.Tag) = (WirelessSensor.WlSensorTags.LowerBody | WirelessSensor.WlSensorTags.Left, WirelessSensor.WlSensorTags.LowerBody | WirelessSensor.WlSensorTags.Right);
                walk.WirelessSensors.Add(left);
                walk.WirelessSensors.Add(right);
                DocumentForm documentForm = moviaForm.OpenDocument(walk);
                Start.Dialogs.Answering(exported, Field<Button>(moviaForm.CaptureSequencer, "btSetup").PerformClick);
                CaptureWizardUserControl wizard = OpenCaptureSetup(moviaForm, documentForm);
                // the wizard's buttons stand clear of its other controls, so each can be clicked
                foreach (Button button in new[] { "configureBtn", "prepareBtn", "stopBtn", "closeBtn" }.Select(b => Field<Button>(wizard, b)))
                    Assert.DoesNotContain(wizard.Controls.Cast<Control>(), c => c != button && c.Bounds.IntersectsWith(button.Bounds));
                wizard.dsFramerateNumericUpDown.Value = 50;
                Field<Button>(wizard, "configureBtn").PerformClick();
                // the capture starts, then stops: the sequencer numbers, computes, analyses, saves and exports its test
                Field<Button>(wizard, "prepareBtn").PerformClick();
                Field<Button>(wizard, "prepareBtn").PerformClick();
                Assert.Equal("1", documentForm.TestNumText);
                Assert.Equal(6, Hosted<DataGridView>(Hosted<GaitReportUserControl>(moviaForm).Single()).First().Rows.Count);
                // the variables exported are those of the poses computed
                Assert.Equal("TIME\tLF\tLT\tRF\tRT\tLg\tLt", System.IO.File.ReadLines(exported).First());

                // back to the tests list, the test is there
                Item(moviaForm.MainMenuStrip, "testsMenuItem").PerformClick();
                Field<Button>(manager, "btnRefresh").PerformClick();
                DataGridViewRow row = Assert.Single(Field<DataGridView>(manager, "dgvTests").Rows.Cast<DataGridViewRow>());
                Assert.Equal("first walk", row.Cells["Comment"].Value);
                Assert.Equal("Lovelace", row.Cells["PatientName"].Value);

                // a second capture records a second test, on which the steps run; the first stays as saved
                int first = documentForm.Document.TestDoc.TestId;
                System.IO.File.Delete(exported);
                Field<Button>(wizard, "prepareBtn").PerformClick();
                Field<Button>(wizard, "prepareBtn").PerformClick();
                Assert.Equal("2", documentForm.TestNumText);
                Assert.True(System.IO.File.Exists(exported));
                Item(moviaForm.MainMenuStrip, "testsMenuItem").PerformClick();
                Field<Button>(manager, "btnRefresh").PerformClick();
                Assert.Equal(2, Field<DataGridView>(manager, "dgvTests").Rows.Count);
                using (var db = new EFcBioModel())
                    Assert.Equal(new[] { first, documentForm.Document.TestDoc.TestId }, db.DocRecords.OrderBy(d => d.TestId).Select(d => d.TestId).ToArray());

                wizard = OpenCaptureSetup(moviaForm, documentForm);
                Assert.Equal(50, wizard.dsFramerateNumericUpDown.Value);
                Form window = wizard.FindForm();
                Field<Button>(wizard, "closeBtn").PerformClick();
                Assert.False(window.Visible);
            }
            finally
            {
                Document_Forms.AcquisitionForms.CaptureSequencer.Sequencer.DocActions.ForEach(a => { a.Enabled = false; a.BooleanOptions.ForEach(o => o.On = false); });
                moviaForm.Close();
                moviaForm.Dispose();
                System.IO.File.Delete(exported);
            }
        }
    }
}
