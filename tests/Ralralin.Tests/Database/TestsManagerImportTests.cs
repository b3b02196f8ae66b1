using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class TestsManagerImportTests
    {
        [Fact]
        public void ARecordFileOfTheTempFolderImportedAloneBecomesATestOfTheChosenPatient()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                db.NewPatient(new Patient("Ada", "Lovelace"));
            string record = Path.Combine(Path.GetTempPath(), "walk-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(record, "<FileRecord><Name>walk 1</Name><ImageRateBase>100</ImageRateBase><ImageCount>250</ImageCount></FileRecord>");
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                TestsMngrUserControl manager = ShowTests(moviaForm, "Ada Lovelace");

                Answer(() => Field<Button>(manager, "btnImport").PerformClick(), f => f.Modal, dialog => ChooseFile(dialog, record));
                Application.DoEvents();

                Test test = Assert.Single(Field<DataGridView>(manager, "dgvTests").Rows.Cast<DataGridViewRow>().Select(r => (Test)r.DataBoundItem));
                Assert.Equal(new object[] { "walk 1", "Lovelace", 2.5f }, new object[] { test.Reference, test.PatientName, test.Duration });
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                File.Delete(record);
            }
        }
    }
}
