/*
 * Runs the tests manager end to end: it stores two tests in a fresh SQLite database, opens the
 * main window, selects every row of the tests grid, clicks Compare, then checks the workspace. The
 * private controls are reached by reflection through Field, and the hosted comparison control is
 * found with Hosted from MainWindowTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.Tests.Database;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Start
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so tests sharing the database
    /// setup never run in parallel.
    /// </summary>
    [Collection("Database")]
    public class CompareTestsTests
    {
        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, so the
        /// call fails with a NullReferenceException.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        [Fact]
        public void TwoTestsComparedInTheTestsManagerAreShownSideBySideInTheWorkspace()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                foreach (string comment in new[] { "before", "after" })
                    db.NewTest(Test.Create(1, new DateTime(2026, 1, 2), 12f, 100f, 0, 25f, new TestType("Walk"), null, new Patient("Ada", comment)));
            Properties.Settings.Default.SkipStartingQuery = true;
            MoviaForm moviaForm = new MoviaForm();
            try
            {
                Assert.True(moviaForm.Initialize());
                moviaForm.Show();
                TestsMngrUserControl manager = Field<TestsMngrUserControl>(moviaForm, "testsManager");
                manager.Init();
                Field<TabControl>(moviaForm, "tabControl").SelectedTab = Field<TabPage>(moviaForm, "testsPage");
                DataGridView grid = Field<DataGridView>(manager, "dgvTests");
                // Every row is selected so that Compare receives both tests.
                foreach (DataGridViewRow row in grid.Rows)
                    row.Selected = true;

                Field<Button>(manager, "btnCompareTests").PerformClick();

                CompareTestsUserControl comparison = Assert.Single(Hosted<CompareTestsUserControl>(moviaForm));
                Assert.Equal(2, comparison.Grid.Columns.Count);
                Assert.Equal(2, moviaForm.DocList.Count);
                // the first test is the reference of the one it is compared with
                Ralralin.DocClasses.CDocument reference = moviaForm.DocList.Cast<Ralralin.DocClasses.CDocument>().Single(d => d.ComparedDocument != null);
                Assert.Same(reference, reference.ComparedDocument.ReferenceDocument);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
