/*
 * Starts the main window on a new database, adds the first profession through the lists form
 * opened from the menu, then creates a patient whose profession combo offers only that entry. It
 * checks that the saved patient is stored with the Nurse profession.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.DB.Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class FirstListEntryTests
    {
        [Fact]
        public void AnEmptyListTakesItsFirstEntryWhichANewPatientThenHas()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                // The professions, the first list, are empty on a new database.
                Answer<DBListsManagerForm>(() => Item(moviaForm.MainMenuStrip, "dbListsMenuItem").PerformClick(), form =>
                {
                    // On an empty list, Create is pressed without selecting a row first.
                    Field<Button>(form, "_create_item_btn").PerformClick();
                    Field<TextBox>(form, "_item_name_box").Text = "Nurse";
                    Field<Button>(form, "_save_item_btn").PerformClick();
                    // The shown value is read from the second column, unlike the first-column
                    // Names helper in DBListsManagerFormTests.
                    Assert.Equal(new object[] { "Nurse" }, Field<DataGridView>(form, "ListControl").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[1].Value));
                });

                Item(moviaForm.MainMenuStrip, "newPatientMenuItem").PerformClick();
                // The patient editor is hosted in a form owned by the main window, and exactly one
                // such editor is expected.
                PersonDefUserControl person = moviaForm.OwnedForms.SelectMany(f => Hosted<PersonDefUserControl>(f)).Single();
                ComboBox professions = Field<ComboBox>(person, "professionComboBox");
                // The combo lists only the entry just created, so the new patient form reads the
                // list after the lists form closes.
                Assert.Equal(new object[] { "Nurse" }, professions.Items.Cast<object>());
                professions.SelectedItem = "Nurse";
                Field<TextBox>(person, "firstNameTextBox").Text = "Ada";
                Field<TextBox>(person, "lastNameTextBox").Text = "Lovelace";
                Field<Button>(person, "saveButton").PerformClick();
            }
            finally
            {
                // The window is closed and disposed even when an assertion fails, so later tests
                // in the collection do not inherit it.
                moviaForm.Close();
                moviaForm.Dispose();
            }
            using (var db = new EFcBioModel())
                Assert.Equal("Nurse", db.Patients.Select(p => p.Profession.ProfessionId).Single());
        }
    }
}
