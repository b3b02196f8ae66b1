/*
 * Checks that the gait reference builder turns the gait results of the chosen tests into a stored,
 * listed reference, and that its window survives a copy key press with nothing chosen. The theory
 * seeds three patients with one walk test each, saves a gait result per test through the main
 * window, then picks all but one test in the builder. It then reads the reference back from a
 * fresh context to check its averages, spreads and links to the chosen tests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Ralralin.DB;
using Ralralin.DB.Forms;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Database
{
    /// <summary>
    /// The shared collection keeps these tests from running in parallel with other database tests
    /// that switch the database in use.
    /// </summary>
    [Collection("Database")]
    public class GaitReferenceBuilderTests : IClassFixture<PostgresServer>
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AReferenceIsBuiltFromTheGaitResultsOfTheChosenTestsStoredAndListed(bool postgres)
        {
            // Runs once per flag value, false then true, each time on a new folder so results from
            // the other run don't mix in.
            UseNewDatabase(postgres, DatabaseSetup.NewFolder());
            var strides = new[] { ("Lovelace", 1.0f), ("Byron", 1.2f), ("Turing", 1.6f) };
            using (var db = new EFcBioModel())
                foreach (var (lastName, _) in strides)
                    db.NewTest(Test.Create(1, new DateTime(2026, 1, 2), 12f, 100f, 0, 25f, new TestType("Walk"), null, new Patient("Ada", lastName)));
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                foreach (var (lastName, stride) in strides)
                    Gait.GaitCommandsTests.SaveGaitOfTest(moviaForm, "Ada " + lastName, stride);
                Answer<GaitRefBuilderForm>(() => Item(moviaForm.MainMenuStrip, "gaitRefMenuItem").PerformClick(), form =>
                {
                    DataGridView tests = Field<DataGridView>(form, "dataGridView1");
                    tests.ClearSelection();
                    // Selects every row but the one named Turing, so the reference is built from
                    // two tests and the 1.6 stride is left out.
                    foreach (DataGridViewRow row in tests.Rows)
                        row.Selected = (string)row.Cells["Name"].Value != "Turing";
                    Field<TextBox>(form, "textBox1").Text = "Adults";
                    Field<Button>(form, "initButton").PerformClick();
                    Assert.Equal(new[] { "Adults" }, Field<DataGridView>(form, "dataGridView4").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value));
                });
            }
            finally
            {
                // Closed and disposed in finally so a failed assertion doesn't leave the main
                // window open for later tests.
                moviaForm.Close();
                moviaForm.Dispose();
            }
            using (var db = new EFcBioModel())
            {
                GaitReference reference = db.GetGaitReference("Adults");
                Assert.Equal(2, reference.TestCount);
                // the 6 m walks last 3 s and 3.5 s; their left strides, 1 s and 1.2 s
                Assert.Equal((6 / 3.0 + 6 / 3.5) / 2, reference.Speed.Value, 5);
                // Half the difference of two values is their population standard deviation: (2 −
                // 1.714)/2 ≈ 0.143.
                Assert.Equal((6 / 3.0 - 6 / 3.5) / 2, reference.Speed_SD.Value, 5);
                // The mean of the two chosen strides, (1.0 + 1.2)/2 = 1.1.
                Assert.Equal(1.1, (double)reference.SpatioTempParamRefs.Single(s => s.Side == Side.Left).Parameters.Single(p => p.ParameterName == "Stride").Data0, 5);
                Assert.Equal(2, db.GaitRefTests.Count(g => g.GaitReference_Id == reference.GaitReferenceId));
            }
        }

        [Fact]
        public void CtrlCWithNoTestChosenCopiesNothing()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var form = new GaitRefBuilderForm())
            {
                form.Show();
                Assert.Empty(Field<DataGridView>(form, "dataGridView1").Rows);
                // Passes when raising the protected key handler on an empty grid throws nothing.
                PatientsListTests.Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
            }
        }
    }
}
