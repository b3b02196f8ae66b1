/*
 * Exercises the SQLite side of the database layer, each test on its own new folder. The setup
 * dialog test creates and switches databases through the form, then overwrites the in-memory
 * settings so that LoadSettings must bring back what the dialog saved. The other tests store,
 * find, change and delete patients, referents and tests through fresh contexts, so each check
 * reads what was saved. The last tests read what the entities viewer shows and how patient search
 * keywords filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Ralralin.DB;
using Xunit;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class SqliteDatabaseTests
    {
        /// <summary>
        /// Same reflection helper as in the other form tests; a wrong name fails on a null field.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        [Fact]
        public void SetupDialogCreatesAndSelectsDatabasesAndItsSettingsComeBackAtTheNextStart()
        {
            string folder = DatabaseSetup.NewFolder();
            // Points the settings file into the test folder, which the next assertion confirms, so
            // the real user settings are never written.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            Assert.StartsWith(folder, DBSetupForm.DBSettingsFilename);
            DBSetupForm.LoadSettings();
            DBSetup settings = DBSetupForm.DBSettings;
            // Any engine still open from an earlier test is closed and cleared so the dialog
            // starts without one.
            settings.SqlEngine?.Close();
            settings.SqlEngine = null;
            settings.DataBasesRootFolder = folder;
            settings.DatabaseBlobsFolder = Path.Combine(folder, "DBbLobs");
            using (var form = new DBSetupForm())
            {
                form.Show();
                Field<RadioButton>(form, "radioButtonSqlite").Checked = true;
                Field<TextBox>(form, "textBoxDatabaseName").Text = "clinic";
                // a SQLite file takes no password: the connection test says why it fails
                Field<TextBox>(form, "textBoxPassword").Text = "wrong";
                Field<Button>(form, "buttonTestConnection").PerformClick();
                Assert.StartsWith("Connection failed", Field<ToolStripStatusLabel>(form, "toolStripStatusLabelInfo").Text);
                Field<TextBox>(form, "textBoxPassword").Text = "";
                Field<Button>(form, "buttonCreateDatabase").PerformClick();
                // The status text is passed as the failure message, so a failed create shows the
                // dialog's own reason.
                Assert.True(settings.SqlEngine?.IsOpen, Field<ToolStripStatusLabel>(form, "toolStripStatusLabelInfo").Text);
                Field<TextBox>(form, "textBoxDatabaseName").Text = "annex";
                // Creating a second database also makes it the one in use.
                Field<Button>(form, "buttonCreateDatabase").PerformClick();
                Assert.Equal("annex", settings.SqlEngine.DatabaseName);
                // Picking a database from the list switches the engine back to it.
                Field<ComboBox>(form, "comboBoxDatabases").SelectedItem = "clinic";
                Assert.Equal("clinic", settings.SqlEngine.DatabaseName);
                form.Close();
            }
            // The database's file is named after it, in the databases root folder.
            Assert.True(File.Exists(Path.Combine(folder, "clinic.db")));

            // The in-memory settings are set to other values so the assertions below can only pass
            // if LoadSettings reads them back from the file.
            settings.SqlEngine.Close();
            settings.SqlEngine = null;
            settings.EngineType = SQLengineTypes.PostgreSQL;
            settings.DatabaseName = "other";
            settings.DataBasesRootFolder = "";
            string currentDirectory = Environment.CurrentDirectory;
            DBSetupForm.LoadSettings();
            // LoadSettings makes the databases folder the current one; other tests read relative paths.
            Environment.CurrentDirectory = currentDirectory;

            // The engine, database and folder are the ones the dialog left in use when it closed.
            Assert.Equal(SQLengineTypes.SQLite, settings.EngineType);
            Assert.Equal("clinic", settings.DatabaseName);
            Assert.Equal(folder, settings.DataBasesRootFolder);
            Assert.True(DBSetupForm.CheckDatabaseSetup());
            Assert.Equal("clinic", DBSetupForm.GetAppDbContext().DatabaseInfo.Name);
        }

        [Fact]
        public void PatientsAreStoredFoundChangedAndDeleted()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            var birth = new DateTime(1815, 12, 10);
            using (var db = new EFcBioModel())
            {
                Assert.True(db.NewPatient(new Patient("Ada", "Lovelace") { BirthDate = birth, Size = 1.65f, Gender = Gender.female }));
                // A second patient with the same name and birth date is refused.
                Assert.False(db.NewPatient(new Patient("Ada", "Lovelace") { BirthDate = birth }));
            }
            using (var db = new EFcBioModel())
            {
                Patient found = db.GetPatientFrom("Ada", "Lovelace", birth);
                Assert.Equal(1.65f, found.Size);
                found.Weight = 60f;
                // The update finds the record by first and last name and writes the changed
                // weight.
                db.UpdatePatient("Ada", "Lovelace", found);
            }
            using (var db = new EFcBioModel())
            {
                int id = db.GetPatientId("Ada", "Lovelace");
                Assert.Equal(60f, db.GetPatientFrom(id).Weight);
                // A lowercase keyword finds the stored name, so the search ignores case.
                Assert.Equal(new[] { id }, db.FindPatientIdsBy(new List<string> { "lovelace" }));
                db.DeletePatient("Ada", "Lovelace", false);
                Assert.Null(db.GetPatientFrom("Ada", "Lovelace"));
                // Deleting the patient also removes its person row.
                Assert.Empty(db.Persons);
            }
        }

        [Fact]
        public void ReferentsAreStoredWithTheirProfessionFoundChangedAndDeleted()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
            {
                Assert.True(db.NewReferent(NewReferent("Jane", "Doe", "Physiotherapist")));
                Assert.True(db.NewReferent(NewReferent("John", "Roe", "Physiotherapist")));
                // The same first and last name is refused even with a different profession.
                Assert.False(db.NewReferent(NewReferent("Jane", "Doe", null)));
            }
            using (var db = new EFcBioModel())
            {
                // Two referents share one profession, which is listed once.
                Assert.Equal(new[] { "Physiotherapist" }, db.GetProfessions());
                Referent jane = db.GetReferentFrom("Jane", "Doe", "Physiotherapist");
                jane.Mail = "jane@example.org";
                db.UpdateReferent("Jane", "Doe", jane);
            }
            using (var db = new EFcBioModel())
            {
                // A fragment of the stored mail is enough to find the referent.
                Assert.Equal(new[] { db.GetReferentIdFrom("Jane", "Doe") }, db.FindReferentIdsBy(new List<string> { "jane@example" }));
                db.DeleteReferent("Jane", "Doe");
                // Only the remaining referent is listed, as first name and last name.
                Assert.Equal(new[] { "John Roe" }, db.GetReferentsNames());
            }
        }

        static Referent NewReferent(string firstName, string lastName, string profession)
        {
            Referent referent = Referent.CreateReferentUnsafe();
            referent.Person = new Person();
            referent.FirstName = firstName;
            referent.LastName = lastName;
            // A null profession leaves the referent without one, not with an empty profession.
            referent.Profession = profession == null ? null : new Profession(profession);
            return referent;
        }

        static Test NewTest(Patient patient, string testType = "Walk")
        {
            return Test.Create(1, new DateTime(2024, 5, 2, 10, 0, 0), 12f, 100f, 1, 25f, new TestType(testType), null, patient);
        }

        [Fact]
        public void TestsKeepTheirDocumentsAndThumbnailAndAreChangedAndDeleted()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            int testId;
            using (var db = new EFcBioModel())
            {
                Test test = NewTest(new Patient("Ada", "Lovelace"));
                test.Image = new byte[] { 1, 2, 3 };
                test.DocRecord = DocRecord.Create(new byte[] { 9 });
                // Two data parts of different types are attached to one record, so the lookup
                // below must choose by type.
                test.DocRecord.DocDataSet.Add(DocData.Create(DataTypes.Analog, new byte[] { 4, 5 }, test.DocRecord));
                test.DocRecord.DocDataSet.Add(DocData.Create(DataTypes.AddedDocument, new byte[] { 6 }, test.DocRecord));
                db.NewTest(test);
                testId = test.TestId;
            }
            using (var db = new EFcBioModel())
            {
                Test test = db.GetTestFrom(testId, EFcBioModel.DocPartsToLoad.all);
                Assert.Equal(new byte[] { 1, 2, 3 }, test.Image);
                Assert.Equal(new byte[] { 4, 5 }, db.GetDocData(test.DocRecord, DataTypes.Analog).Data);
                Assert.Equal(new[] { testId }, db.FindTestIdsBy(new List<string> { "lovelace" }));
                test.Reference = "R2";
                // CheckTest is given the changed test, and the next context reads the new
                // reference back.
                db.CheckTest(testId, test);
            }
            using (var db = new EFcBioModel())
            {
                Assert.Equal("R2", db.GetTestFrom(testId).Reference);
                db.DeleteTest(testId);
                Assert.Empty(db.Tests);
                // Deleting the test removes its data parts as well, while its patient stays
                // stored.
                Assert.Empty(db.DocDatas);
                Assert.NotNull(db.GetPatientFrom("Ada", "Lovelace"));
            }
        }

        [Fact]
        public void TheEntitiesViewerListsThePatientsOfTheDatabaseInUse()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
            {
                db.NewPatient(new Patient("Ada", "Lovelace") { BirthDate = new DateTime(1815, 12, 10) });
                db.NewPatient(new Patient("Charles", "Babbage") { BirthDate = new DateTime(1791, 12, 26) });
            }
            using (var form = new Form())
            {
                var viewer = new Ralralin.DB.Forms.DbMainEntitiesViewerUserControl(Ralralin.DB.Forms.MainEntitiesTypes.Patient) { Dock = DockStyle.Fill };
                form.Controls.Add(viewer);
                form.Show();
                viewer.UpdateContents();
                int[] ids;
                using (var db = new EFcBioModel())
                    ids = new[] { db.GetPatientId("Charles", "Babbage"), db.GetPatientId("Ada", "Lovelace") };
                // The patient added second comes first, so the viewer doesn't list patients in
                // insertion order.
                Assert.Equal(ids, viewer.GetDisplayedPatients());
            }
        }

        [Fact]
        public void TheEntitiesViewerListsTheTestsWhenItsTestButtonIsFirstClicked()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                db.NewTest(Test.Create(1, new DateTime(2026, 1, 2), 12f, 100f, 0, 25f, new TestType("Walk"), null, new Patient("Ada", "Lovelace")));
            using (var form = new Form())
            {
                var viewer = new Ralralin.DB.Forms.DbMainEntitiesViewerUserControl(Ralralin.DB.Forms.MainEntitiesTypes.Test_Acquisition) { Dock = DockStyle.Fill };
                form.Controls.Add(viewer);
                form.Show();
                // The test list is filled on the first click of this button; the grid it reads is
                // the one named referentDataGridView.
                Field<Button>(viewer, "testCancelButton").PerformClick();
                Assert.Single(Field<DataGridView>(viewer, "referentDataGridView").Rows);
            }
        }

        [Fact]
        public void PatientSearchKeywordsSelectBySexAndBirthDate()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
            {
                db.NewPatient(new Patient("Ada", "Lovelace") { BirthDate = new DateTime(1815, 12, 10), Gender = Gender.female });
                db.NewPatient(new Patient("Charles", "Babbage") { BirthDate = new DateTime(1791, 12, 26), Gender = Gender.male });
                int ada = db.GetPatientId("Ada", "Lovelace");
                // The keywords are taken from the public list by index; the second is followed by
                // a colon and a value.
                string female = EFcBioModel.PatientSearchKeywords[6], bornAfter = EFcBioModel.PatientSearchKeywords[0];
                Assert.Equal(new[] { ada }, db.FindPatientIdsBy(new List<string> { female }));
                Assert.Equal(new[] { ada }, db.FindPatientIdsBy(new List<string> { bornAfter + ":1800-01-01" }));
                // An empty keyword list selects every patient, both of them here.
                Assert.Equal(2, db.FindPatientIdsBy(new List<string>()).Count);
            }
        }
    }
}
