/*
 * Drives the person editor control on a shown form against a fresh SQLite database, filling its
 * private fields and clicking its buttons as a user would. Each test then checks the outcome in a
 * new context: a new patient is stored, a patient without a last name is refused by both the
 * control and the database, an edit updates the existing record, and a portrait comes from the
 * stored bytes or from a dropped image file.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class PersonDefUserControlTests
    {
        /// <summary>
        /// Reads a private instance field by name through reflection; if no field has that name,
        /// GetField returns null and the call fails with a null reference.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Seeds a profession so the profession box has an item to select, then starts a new person
        /// with every field filled but the last name, which each caller sets or leaves empty.
        /// </summary>
        static PersonDefUserControl NewPersonOnScreen(Form form)
        {
            using (var db = new EFcBioModel())
            {
                db.Professions.Add(new Profession("Nurse"));
                db.SaveChanges();
            }
            var control = new PersonDefUserControl();
            form.Controls.Add(control);
            form.Show();
            using (var db = new EFcBioModel())
                control.SetHelpers(db);
            control.NewPerson();
            Field<TextBox>(control, "firstNameTextBox").Text = "Ada";
            Field<DateTimePicker>(control, "birthDatePicker").Value = new DateTime(1815, 12, 10);
            Field<TextBox>(control, "mrnTextBox").Text = "MRN-7";
            // Selecting works only because the seeded profession is among the box's items; a value
            // that isn't listed leaves nothing selected.
            Field<ComboBox>(control, "professionComboBox").SelectedItem = "Nurse";
            Field<RadioButton>(control, "femaleRadioButton").Checked = true;
            return control;
        }

        [Fact]
        public void SavingANewPersonStoresThePatient()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var form = new Form())
            {
                PersonDefUserControl control = NewPersonOnScreen(form);
                Field<TextBox>(control, "lastNameTextBox").Text = "Lovelace";
                // Stays null if EditingEnded is never raised, and the assertion below then fails
                // on the null.
                EditingEndedEventArgs ended = null;
                control.EditingEnded += (s, e) => ended = e;
                Field<Button>(control, "saveButton").PerformClick();
                Assert.True(ended.NewPerson);
            }
            using (var db = new EFcBioModel())
            {
                Patient stored = db.GetPatientFrom("Ada", "Lovelace", new DateTime(1815, 12, 10));
                Assert.Equal("MRN-7", stored.MRN);
                Assert.Equal(Gender.female, stored.Gender);
                // The profession's id holds its name, so the stored patient is linked to the
                // seeded row.
                Assert.Equal("Nurse", db.Patients.Select(p => p.Profession.ProfessionId).Single());
            }
        }

        [Fact]
        public void APersonWithoutALastNameIsRefused()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var form = new Form())
            {
                PersonDefUserControl control = NewPersonOnScreen(form);
                bool ended = false;
                control.EditingEnded += (s, e) => ended = true;
                string message = null;
                // A Windows Forms timer ticks on the UI thread, and the modal message box runs its
                // own message loop, so ticks arrive while the save click is still blocked on the
                // box.
                var closer = new Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    // Takes the newest modal form other than the host; until the box is open there
                    // is none and the tick does nothing.
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form && f.Modal);
                    if (box == null) return;
                    // Keeps the box's title so the test can check which message was shown.
                    message = box.Text;
                    box.Close();
                };
                closer.Start();
                Field<Button>(control, "saveButton").PerformClick();
                // Stopped once the click returns, so no later tick closes some other dialog.
                closer.Stop();
                Assert.False(ended);
                Assert.Equal("Missing/incorrect entry, more information is needed.", message);
                Assert.False(control.IsInEdit);
            }
            using (var db = new EFcBioModel())
            {
                Assert.Empty(db.Patients);
                // the database refuses it too
                Assert.Throws<Microsoft.EntityFrameworkCore.DbUpdateException>(() => db.NewPatient(new Patient("Ada", null)));
            }
        }

        [Fact]
        public void EditingAStoredPatientUpdatesItsRecord()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            var birth = new DateTime(1815, 12, 10);
            using (var db = new EFcBioModel())
                db.NewPatient(new Patient("Ada", "Byron") { BirthDate = birth, Profession = new Profession("Nurse") });
            using (var form = new Form())
            {
                var control = new PersonDefUserControl();
                form.Controls.Add(control);
                form.Show();
                using (var db = new EFcBioModel())
                {
                    control.SetHelpers(db);
                    control.EditPerson(db.GetPatientFrom(db.GetPatientId("Ada", "Byron")));
                }
                Field<TextBox>(control, "lastNameTextBox").Text = "Lovelace";
                Field<Button>(control, "saveButton").PerformClick();
            }
            using (var db = new EFcBioModel())
            {
                // The old name is no longer found, so the save changed the existing record instead
                // of adding a second one.
                Assert.Null(db.GetPatientFrom("Ada", "Byron"));
                Assert.Equal(birth, db.GetPatientFrom("Ada", "Lovelace").BirthDate);
            }
        }

        [Fact]
        public void AStoredPatientIsShownWithItsPortrait()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            // A 3 by 2 PNG image is stored as the patient's portrait bytes.
            var portrait = new System.IO.MemoryStream();
            using (var bitmap = new System.Drawing.Bitmap(3, 2))
                bitmap.Save(portrait, System.Drawing.Imaging.ImageFormat.Png);
            using (var db = new EFcBioModel())
                db.NewPatient(new Patient("Ada", "Byron") { BirthDate = new DateTime(1815, 12, 10), Portrait = portrait.ToArray() });
            using (var form = new Form())
            {
                var control = new PersonDefUserControl();
                form.Controls.Add(control);
                form.Show();
                using (var db = new EFcBioModel())
                {
                    control.SetHelpers(db);
                    control.EditPerson(db.GetPatientFrom(db.GetPatientId("Ada", "Byron")));
                }
                // The null-conditional access makes a missing image fail the comparison instead of
                // throwing.
                Assert.Equal(new System.Drawing.Size(3, 2), Field<PictureBox>(control, "portraitPictureBox").Image?.Size);
            }
        }

        [Fact]
        public void AnImageFileDraggedOntoThePortraitIsAcceptedAndShown()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            string path = System.IO.Path.ChangeExtension(System.IO.Path.GetTempFileName(), ".png");
            using (var bitmap = new System.Drawing.Bitmap(3, 2))
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            using (var form = new Form())
            {
                PersonDefUserControl control = NewPersonOnScreen(form);
                PictureBox portrait = Field<PictureBox>(control, "portraitPictureBox");
                // the portrait's drag events, as a file dragged from a file manager raises them
                var drag = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
                foreach (string raise in new[] { "OnDragEnter", "OnDragOver" })
                    typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(portrait, new object[] { drag });
                // The control accepts the file as a copy, not a move.
                Assert.Equal(DragDropEffects.Copy, drag.Effect);
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(portrait, new object[] { drag });
                Assert.Equal(new System.Drawing.Size(3, 2), portrait.Image?.Size);
            }
            System.IO.File.Delete(path);
        }
    }
}
