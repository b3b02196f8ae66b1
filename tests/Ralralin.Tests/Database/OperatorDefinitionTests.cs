/*
 * Runs once on SQLite and once on PostgreSQL. It tries to save a new operator with only a first
 * name, which is refused with a message, then saves the full definition. It finds the operator in
 * the operators list, reopens it by double-click to change the phone, and checks everything
 * stored.
 */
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
    public class OperatorDefinitionTests : IClassFixture<PostgresServer>
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ANewOperatorNeedsANameIsSavedWithItsProfessionAndOrganizationAndListedThenEdited(bool postgres)
        {
            UseNewDatabase(postgres, DatabaseSetup.NewFolder());
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                // The definition opens in a form owned by the main window, and it is found there
                // as the only hosted OperatorDefUserControl.
                Item(moviaForm.MainMenuStrip, "newOperatorMenuItem").PerformClick();
                OperatorDefUserControl definition = moviaForm.OwnedForms.SelectMany(f => Hosted<OperatorDefUserControl>(f)).Single();
                Field<TextBox>(definition, "textBox2").Text = "Grace";
                string refusal = null;
                // Answer runs the click, waits for a modal form and records that form's Text as
                // the refusal.
                Answer(() => Field<Button>(definition, "button1").PerformClick(), f => f.Modal, box => refusal = box.Text);
                Assert.Equal("Missing/incorrect entry, more information is needed.", refusal);

                Field<TextBox>(definition, "textBox1").Text = "Hopper";
                Field<ComboBox>(definition, "comboBox2").Text = "Engineer";
                Field<ComboBox>(definition, "comboBox1").Text = "Navy";
                Field<TextBox>(definition, "textBox10").Text = "Arlington";
                // With a last name added, the save succeeds, and the editor disposes itself as it
                // closes.
                Field<Button>(definition, "button1").PerformClick();
                Assert.True(definition.IsDisposed);

                Item(moviaForm.MainMenuStrip, "operatorsMenuItem").PerformClick();
                DbMainEntitiesViewerUserControl list = moviaForm.OwnedForms.SelectMany(f => Hosted<DbMainEntitiesViewerUserControl>(f)).Single();
                DataGridView grid = Field<DataGridView>(list, "referentDataGridView");
                // The list shows the last name in its Name column.
                Assert.Equal(new[] { "Hopper" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value));

                // A double-click opens the operator, whose changed phone is saved.
                PatientsListTests.Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
                // The double-click opens a new editor, so it is looked up again after the old one
                // was disposed.
                definition = moviaForm.OwnedForms.SelectMany(f => Hosted<OperatorDefUserControl>(f)).Single();
                Field<TextBox>(definition, "textBox3").Text = "555-0100";
                Field<Button>(definition, "button1").PerformClick();
                Assert.True(definition.IsDisposed);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
            using (var db = new EFcBioModel())
            {
                // The stored referent is loaded by first and last name, and its profession,
                // organization address and edited phone are checked.
                Referent stored = db.GetReferentFrom(db.GetReferentIdFrom("Grace", "Hopper"), true);
                Assert.Equal("Engineer", stored.Profession.ProfessionId);
                Assert.Equal("Arlington", stored.Organization.Address.City);
                Assert.Equal("555-0100", stored.Phone);
            }
        }
    }
}
