/*
 * Works on the patients on a new SQLite database through the main window. It filters the tests
 * list and the patients list by typed text, and edits a patient opened by double-click. It then
 * deletes patients with the Delete key, answering each confirmation with OK, and checks what the
 * database keeps.
 */
using System;
using System.Linq;
using System.Reflection;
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
    public class PatientsListTests
    {
        /// <summary>
        /// Each named cell is cast to string, so a column holding any other type fails here.
        /// </summary>
        static string[] Names(DataGridView grid, string column) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[column].Value).ToArray();

        /// <summary>
        /// The protected On* handler is found by name and by the exact runtime type of the
        /// argument, which lets the grid be driven without mouse or keyboard input; a missing
        /// method throws NullReferenceException.
        /// </summary>
        internal static void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        [Fact]
        public void TheSearchFollowsTheTypedTextAndAPatientIsEditedAndDeletedFromTheList()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                foreach (var patient in new[] { new Patient("Ada", "Byron"), new Patient("Alan", "Turing") })
                {
                    patient.BirthDate = new DateTime(1900, 1, 1);
                    patient.Profession = new Profession("Nurse");
                    // Each patient is stored through a walk test that carries that patient.
                    db.NewTest(Test.Create(1, new DateTime(2026, 1, 2), 12f, 100f, 0, 25f, new TestType("Walk"), null, patient));
                }
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                // The tests list keeps the tests of the patient whose name is typed.
                TestsMngrUserControl manager = ShowTests(moviaForm, "Tur");
                Assert.Equal(new[] { "Turing" }, Names(Field<DataGridView>(manager, "dgvTests"), "PatientName"));

                Item(moviaForm.MainMenuStrip, "patientsMenuItem").PerformClick();
                DbMainEntitiesViewerUserControl viewer = moviaForm.OwnedForms.SelectMany(f => Hosted<DbMainEntitiesViewerUserControl>(f)).Single();
                DataGridView grid = Field<DataGridView>(viewer, "referentDataGridView");
                // The filter gives Turing for lowercase "tur", so matching ignores case.
                Field<IxlaLix.AutoCompleteTextBox>(viewer, "searchTextBox").Text = "tur";
                Assert.Equal(new[] { "Turing" }, Names(grid, "Name"));
                // Clearing the search shows both patients again before the edit.
                Field<IxlaLix.AutoCompleteTextBox>(viewer, "searchTextBox").Text = "";

                // A double-click opens the patient, whose changes are saved and listed.
                int ada = Names(grid, "FirstName").ToList().IndexOf("Ada");
                // Ada's row is found by first name rather than by a fixed index.
                Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, ada));
                PersonDefUserControl person = moviaForm.OwnedForms.SelectMany(f => Hosted<PersonDefUserControl>(f)).Single();
                Assert.Equal("Byron", Field<TextBox>(person, "lastNameTextBox").Text);
                Field<TextBox>(person, "lastNameTextBox").Text = "Lovelace";
                Field<Button>(person, "saveButton").PerformClick();
                // After the rename, the list shows Lovelace before Turing, so row 1 selected below
                // is Turing.
                Assert.Equal(new[] { "Lovelace", "Turing" }, Names(grid, "Name"));

                // Delete, once agreed, removes the selected patient with their tests.
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                // Delete asks for confirmation, and Press clicks OK on the modal box.
                Answer(() => Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete)), f => f.Modal, box => Press(box, "OK"));
                Assert.Equal(new[] { "Lovelace" }, Names(grid, "Name"));
                using (var db = new EFcBioModel())
                {
                    // The rename kept the birth date, and only the remaining patient's test is
                    // left after Turing's deletion.
                    Assert.Equal(new DateTime(1900, 1, 1), db.GetPatientFrom("Ada", "Lovelace").BirthDate);
                    Assert.Equal("Lovelace", db.Tests.Select(t => t.Patient.Person.LastName).Single());
                }

                // The last one, clicked, goes too and leaves the list empty.
                grid.CurrentCell = grid.Rows[0].Cells["Name"];
                // This time the row is chosen through CurrentCell rather than by selecting it, and
                // Delete still acts on it.
                Answer(() => Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete)), f => f.Modal, box => Press(box, "OK"));
                Assert.Empty(grid.Rows);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
