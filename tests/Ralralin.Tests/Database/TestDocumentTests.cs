/*
 * Checks, through a new EFcBioModel context after each step, what a test's document leaves in the
 * database when saved from its window, and drives the tests manager's grid and buttons through
 * Field. SaveThroughWindow is the shared path: it links a test and its document both ways, wraps
 * the document in a DocumentForm and saves through it, the same way for new and reopened tests.
 * The manager test answers its confirmation dialogs as they appear and runs once for each value of
 * the postgres flag.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;

namespace Ralralin.Tests.Database
{
    /// <summary>
    /// A test's document saved through its window and read back, and the tests manager's list.
    /// </summary>
    [Collection("Database")]
    public class TestDocumentTests : IClassFixture<PostgresServer>
    {
        /// <summary>
        /// Reads a private instance field of the owner's runtime type; an unknown name makes
        /// GetValue run on null and throw.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Every test here uses the same figures and type; only the patient and the creation date
        /// differ.
        /// </summary>
        static Test NewTest(Patient patient, DateTime date) =>
            Test.Create(1, date, 12f, 100f, 0, 25f, new TestType("Walk"), null, patient);

        /// <summary>
        /// Saves the document as its window does for the test it belongs to.
        /// </summary>
        static void SaveThroughWindow(Test test, CDocument document)
        {
            document.TestDoc = test;
            test.Document = document;
            // The form is set as the test's container before SaveTest and disposed once the save
            // returns.
            using (var form = new DocumentForm(document))
            {
                test.DocumentContainer = form;
                form.SaveTest();
            }
        }

        [Fact]
        public void ADocumentSavedFromItsWindowComesBackWithItsThumbnailVideoAndAddedDocument()
        {
            string folder = DatabaseSetup.NewFolder();
            DatabaseSetup.UseSqlite(folder);
            // Blobs are kept in the database, so the video is looked for in the BinFile table
            // below.
            Ralralin.Properties.Settings.Default.DatabaseBlobsStorageMethod = DatabaseBlobsStorageMethods.InDatabase;
            Patient patient;
            using (var db = new EFcBioModel())
            {
                db.NewPatient(new Patient("Ada", "Lovelace"));
                patient = db.GetPatientFrom("Ada", "Lovelace");
            }
            string video = Path.Combine(folder, "cam0.avi");
            // The video's bytes are compared exactly after the save.
            File.WriteAllBytes(video, new byte[] { 1, 2, 3, 4 });
            string notes = Path.Combine(folder, "notes.txt");
            File.WriteAllText(notes, "left knee");

            Test test = NewTest(patient, new DateTime(2026, 1, 2, 3, 4, 5));
            var document = new CDocument("walk") { Comment = "first walk", Frequency = 100f, Thumbnail = new Bitmap(8, 8) };
            document.SetVideoCaptureFileNames(new StringCollection { video });
            document.AddedDocuments.Add(AddedDocument.CreateFromFile(notes, test));
            SaveThroughWindow(test, document);

            // A nonzero TestId shows that the save inserted the test.
            Assert.NotEqual(0, test.TestId);
            // The save empties the document's added-documents list; the file then lives on only in
            // the record.
            Assert.Empty(document.AddedDocuments);
            using (var db = new EFcBioModel())
            {
                Test loaded = db.GetTestFrom(test.TestId, EFcBioModel.DocPartsToLoad.all);
                // UpdateDoc builds the Document from the loaded record, and the next assertions
                // read it.
                loaded.UpdateDoc();
                Assert.Equal("first walk", loaded.Document.Comment);
                Assert.Equal("Ada", loaded.Document.Patient.FirstName);
                Assert.NotNull(loaded.Document.Thumbnail);
                DocData added = Assert.Single(loaded.DocRecord.DocDataSet, d => d.DataType == DataTypes.AddedDocument);
                // The stored added document keeps the file's name without its folder.
                Assert.Equal("notes.txt", AddedDocument.CreateFrom(added.Data).Name);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, Assert.Single(db.BinFile.Where(b => b.TestId == test.TestId)).Video);
                // Exactly one thumbnail row is tied to the record.
                Assert.Single(db.ThumbnailsStorage.Where(t => t.DocRecordId == loaded.DocRecord.DocRecordId));
            }
        }

        [Fact]
        public void AReopenedTestSavedAgainKeepsItsPatientAndRecord()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            int testId;
            using (var db = new EFcBioModel())
            {
                Test test = NewTest(new Patient("Ada", "Lovelace"), new DateTime(2026, 1, 2));
                // A record is attached so the later check can see it survive the second save.
                test.DocRecord = DocRecord.Create(new byte[0]);
                db.NewTest(test);
                testId = test.TestId;
            }
            Test reopened;
            using (var db = new EFcBioModel())
                reopened = db.Test.Find(testId);
            reopened.UpdateDoc();
            reopened.Document.Comment = "second look";
            SaveThroughWindow(reopened, reopened.Document);

            using (var db = new EFcBioModel())
            {
                Test stored = db.GetTestFrom(testId, EFcBioModel.DocPartsToLoad.all);
                // The document's comment is stored as the test's Comment.
                Assert.Equal("second look", stored.Comment);
                Assert.Equal("Ada", stored.Patient.FirstName);
                // Saving again keeps the patient link and the record.
                Assert.NotNull(stored.DocRecord);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheTestsManagerListsTheTestsKeepsThoseOfTheChosenPatientOpensEditsAndDeletesOne(bool postgres)
        {
            UseNewDatabase(postgres, DatabaseSetup.NewFolder());
            Patient ada;
            using (var db = new EFcBioModel())
            {
                // Two tests for two different patients, stored directly.
                db.NewTest(NewTest(new Patient("Ada", "Lovelace"), new DateTime(2026, 1, 1)));
                db.NewTest(NewTest(new Patient("Alan", "Turing"), new DateTime(2026, 1, 2)));
                ada = db.GetPatientFrom("Ada", "Lovelace");
            }
            // The third is a capture of four markers at 100 Hz, saved from its window.
            CDocument captured = Document.DocumentFixture.Build();
            captured.DateTimeCreation = new DateTime(2026, 1, 3);
            // The third belongs to the patient of the first test, and takes the document's
            // creation time as its own.
            SaveThroughWindow(NewTest(ada, captured.DateTimeCreation), captured);
            using (var form = new Form())
            {
                var manager = new TestsMngrUserControl { Dock = DockStyle.Fill };
                form.Controls.Add(manager);
                form.Show();
                Test opened = null;
                manager.OpenTest += (s, e) => opened = e.TestTargeted;
                manager.Init();
                // Init followed by UpdateContents fills the grid with all three tests.
                manager.UpdateContents();
                DataGridView grid = Field<DataGridView>(manager, "dgvTests");
                Assert.Equal(3, grid.Rows.Count);

                using (var db = new EFcBioModel())
                    manager.SelectPatient(db.GetPatientFrom("Ada", "Lovelace"));
                // After SelectPatient only that patient's two tests remain in the grid.
                Assert.Equal(new[] { "Ada", "Ada" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["PatientFirstName"].Value));

                Field<Button>(manager, "btnViewTest").PerformClick();
                // View raised OpenTest for the captured test, recognised by its creation time.
                Assert.Equal(new DateTime(2026, 1, 3), opened.DateTimeCreation);

                // Edit shows the test in its window with its recording's figures; Save stores the changed comment and
                // date once the user agrees, and closes it.
                Field<Button>(manager, "btnEditTest").PerformClick();
                var editor = Field<TestDefUserControl>(manager, "EditTestUC");
                Form window = editor.FindForm();
                var date = Field<DateTimePickerPictButUserControl>(editor, "dtpTestDate");
                Assert.Equal(new DateTime(2026, 1, 3), date.DateTime);
                // The editor's labels show the frequency and marker count of the captured
                // document.
                Assert.Equal(new[] { "Frequency: 100", "Markers: 4" }, new[] { "label12", "label14" }.Select(l => Field<Label>(editor, l).Text));
                Field<RichTextBox>(editor, "richTextBox1").Text = "limping";
                // The clock button opens the date editor over the window; the day picked there is the test's.
                var clock = Field<PictureBox>(date, "pictureBox1");
                foreach (string press in new[] { "OnMouseDown", "OnMouseUp" })
                    PatientsListTests.Raise(clock, press, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.Same(window, date.FrontControl.Parent);
                var day = Field<DateTimePicker>(date.FrontControl, "dateTimePicker2");
                day.Value = new DateTime(2026, 1, 4);
                // Validating the picker hands the picked day back to the date control.
                PatientsListTests.Raise(day, "OnValidated", EventArgs.Empty);
                // Save asks for confirmation; answering Yes stores the changes and disposes the
                // window.
                Answer(() => Field<Button>(editor, "button1").PerformClick(), f => f.Modal, box => Press(box, "Yes"));
                Assert.True(window.IsDisposed);
                using (var db = new EFcBioModel())
                {
                    Test stored = db.Test.Single(t => t.DateTimeCreation == new DateTime(2026, 1, 4));
                    // The stored test is found by its new creation time, and the tuple checks
                    // comment, frequency and marker count in one assertion.
                    Assert.Equal(("limping", 100f, (int?)4), (stored.Comment, stored.Frequency, stored.Marker3DCount));
                }

                // Delete asks first; the answer here is OK.
                var answer = new Timer { Interval = 100 };
                // The WinForms timer ticks during the confirmation's modal loop, and setting
                // DialogResult on a modal form closes it with that result.
                answer.Tick += (s, e) => { Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form && f.Modal); if (box != null) box.DialogResult = DialogResult.OK; };
                answer.Start();
                Field<Button>(manager, "btnDeleteTest").PerformClick();
                answer.Stop();
                using (var db = new EFcBioModel())
                    Assert.DoesNotContain(db.Test.ToList(), t => t.DateTimeCreation == new DateTime(2026, 1, 4));
                // One row remains, the patient's other test, since the grid still shows only the
                // chosen patient.
                Assert.Single(grid.Rows);
                form.Close();
            }
        }
    }
}
