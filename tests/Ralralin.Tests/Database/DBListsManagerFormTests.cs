/*
 * Drives DBListsManagerForm over a fresh SQLite database for each test, reaching its private
 * controls through reflection and answering its question boxes with a timer. Each test seeds
 * professions or patients through EFcBioModel, shows the form, selects grid rows and clicks
 * buttons. It then checks the grid and also a new EFcBioModel context, which shows whether the
 * change was saved. The cases covered are adding and deleting an entry, renaming an entry that a
 * patient uses, keeping the default entry out of editing, and merging two entries.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.DB.Forms;
using Xunit;

namespace Ralralin.Tests.Database
{
    /// <summary>
    /// Tests in the Database collection run one after another, so one test's UseSqlite cannot
    /// switch the database under another test that is running.
    /// </summary>
    [Collection("Database")]
    public class DBListsManagerFormTests
    {
        /// <summary>
        /// Looks up a private instance field by name; if the field is renamed, GetField returns
        /// null and the test fails with a NullReferenceException.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// The first-column values of the grid, leaving out the blank row kept for new entries.
        /// </summary>
        static string[] Names(DataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value as string).ToArray();

        // Answers every question box that opens with the button given.
        static Timer Answer(Form owner, string button = "Yes")
        {
            // A Windows Forms timer ticks on the UI thread, and a question box's modal loop keeps
            // pumping messages, so a tick can find and click the box while PerformClick is still
            // blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Takes the most recently opened modal form other than the owner; when none is
                // open, the tick does nothing.
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != owner && f.Modal);
                // Mnemonic ampersands are removed before comparing, so Yes matches a button
                // labelled &Yes.
                box?.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void AnEntryIsAddedAndDeleted()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
            {
                db.Professions.Add(new Profession("Doctor"));
                db.SaveChanges();
            }
            using (var form = new DBListsManagerForm())
            {
                form.Show();
                var grid = Field<DataGridView>(form, "ListControl");
                // Placing the current cell on the seeded row gives the form a selection before the
                // create button is clicked.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                Field<Button>(form, "_create_item_btn").PerformClick();
                Field<TextBox>(form, "_item_name_box").Text = "Nurse";
                Field<TextBox>(form, "_item_description_box").Text = "Ward nurse";
                Field<Button>(form, "_save_item_btn").PerformClick();
                // The new entry appears after the seeded one, and its description is read through
                // a separate context, which shows it was saved.
                Assert.Equal(new[] { "Doctor", "Nurse" }, Names(grid));
                using (var db = new EFcBioModel())
                    Assert.Equal("Ward nurse", db.GetProfession("Nurse").Description);

                grid.CurrentCell = grid.Rows[1].Cells[1];
                // Disposing the timer at the end of the using block stops it, so it answers only
                // the deletion's question.
                using (Answer(form))
                    Field<Button>(form, "_remove_item_btn").PerformClick();
                Assert.Equal(new[] { "Doctor" }, Names(grid));
            }
            using (var db = new EFcBioModel())
                Assert.Equal(new[] { "Doctor" }, db.GetProfessions());
        }

        [Fact]
        public void RenamingAProfessionMovesItsPatients()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                db.NewPatient(new Patient("Ada", "Lovelace") { BirthDate = new DateTime(1815, 12, 10), Profession = new Profession("Doctor") });
            using (var form = new DBListsManagerForm())
            {
                form.Show();
                var grid = Field<DataGridView>(form, "ListControl");
                // Selecting the entry shows it and offers to edit it.
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                Field<Button>(form, "_edit_item_btn").PerformClick();
                Field<TextBox>(form, "_item_name_box").Text = "Physician";
                Field<Button>(form, "_save_item_btn").PerformClick();
                // The rename replaces the entry instead of adding a second one beside it.
                Assert.Equal(new[] { "Physician" }, Names(grid));
            }
            using (var db = new EFcBioModel())
                Assert.Equal("Physician", db.Patients.Select(p => p.Profession.ProfessionId).Single());
        }

        [Fact]
        public void TheDefaultProfessionIsNotOfferedForEditing()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
            {
                db.Professions.Add(new Profession("Doctor") { IsDefault = true });
                db.SaveChanges();
            }
            using (var form = new DBListsManagerForm())
            {
                form.Show();
                var grid = Field<DataGridView>(form, "ListControl");
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                // Selecting the default entry is enough to leave the edit button disabled.
                Assert.False(Field<Button>(form, "_edit_item_btn").Enabled);
            }
        }

        [Fact]
        public void TwoSelectedProfessionsAreMergedIntoOne()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
            {
                db.NewPatient(new Patient("Ada", "Lovelace") { BirthDate = new DateTime(1815, 12, 10), Profession = new Profession("Doctor") });
                db.NewPatient(new Patient("Alan", "Turing") { BirthDate = new DateTime(1912, 6, 23), Profession = new Profession("Physician") });
            }
            using (var form = new DBListsManagerForm())
            {
                form.Show();
                var grid = Field<DataGridView>(form, "ListControl");
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                grid.Rows[1].Selected = true;
                // Merging keeps the name of a selected entry rather than a new one.
                var merge = Field<Button>(form, "_merge_items_btn");
                Assert.True(merge.Enabled);
                // No is the answer given to the question that merging asks, and the test still
                // expects the patients to end up on one profession.
                using (Answer(form, "No"))
                    merge.PerformClick();
            }
            using (var db = new EFcBioModel())
                Assert.Single(db.Patients.Select(p => p.Profession.ProfessionId).Distinct().ToList());
        }
    }
}
