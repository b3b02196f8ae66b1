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
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                db.NewPatient(new Patient("Ada", "Lovelace"));
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                TestsMngrUserControl manager = ShowTests(moviaForm, "Ada Lovelace");

                Item(moviaForm.MainMenuStrip, "captureSequencerMenuItem").PerformClick();
                Field<CheckBox>(moviaForm.CaptureSequencer, "chkSaveTest").Checked = true;

                DocumentForm documentForm = moviaForm.OpenDocument(new CDocument("walk") { Comment = "first walk" });
                CaptureWizardUserControl wizard = OpenCaptureSetup(moviaForm, documentForm);
                wizard.dsFramerateNumericUpDown.Value = 50;
                Field<Button>(wizard, "configureBtn").PerformClick();
                // the capture starts, then stops: the sequencer saves its test
                Field<Button>(wizard, "prepareBtn").PerformClick();
                Field<Button>(wizard, "prepareBtn").PerformClick();

                Field<Button>(manager, "btnRefresh").PerformClick();
                DataGridViewRow row = Assert.Single(Field<DataGridView>(manager, "dgvTests").Rows.Cast<DataGridViewRow>());
                Assert.Equal("first walk", row.Cells["Comment"].Value);
                Assert.Equal("Lovelace", row.Cells["PatientName"].Value);

                Assert.Equal(50, OpenCaptureSetup(moviaForm, documentForm).dsFramerateNumericUpDown.Value);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
