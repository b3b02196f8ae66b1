using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Ralralin.DB;
using Ralralin.DB.Forms;
using Ralralin.Document_Forms;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class GaitReferenceBuilderTests : IClassFixture<PostgresServer>
    {
        /// <summary>
        /// A walk of a patient, a stride every stride (s), analysed by Gait > From time events and saved from its
        /// document window.
        /// </summary>
        static void SaveWalk(MoviaForm moviaForm, string lastName, float stride)
        {
            Test test = Test.Create(1, new DateTime(2026, 1, 2), 12f, 100f, 0, 25f, new TestType("Walk"), null, new Patient("Ada", lastName));
            test.UpdateDoc();
            test.Document.TestDoc = test;
            Gait.GaitCommandsTests.AddGaitTimeEvents(test.Document, stride);
            DocumentForm documentForm = moviaForm.OpenDocument(test.Document);
            test.DocumentContainer = documentForm;
            Item(documentForm.MainMenuStrip, "gaitFromTimeEventsMenuItem").PerformClick();
            Item(documentForm.MainMenuStrip, "saveTestMenuItem").PerformClick();
            documentForm.Close();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AReferenceIsBuiltFromTheGaitResultsOfTheChosenTestsStoredAndListed(bool postgres)
        {
            UseNewDatabase(postgres, DatabaseSetup.NewFolder());
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                SaveWalk(moviaForm, "Lovelace", 1.0f);
                SaveWalk(moviaForm, "Byron", 1.2f);
                SaveWalk(moviaForm, "Turing", 1.6f);
                Answer<GaitRefBuilderForm>(() => Item(moviaForm.MainMenuStrip, "gaitRefMenuItem").PerformClick(), form =>
                {
                    DataGridView tests = Field<DataGridView>(form, "dataGridView1");
                    tests.ClearSelection();
                    foreach (DataGridViewRow row in tests.Rows)
                        row.Selected = (string)row.Cells["Name"].Value != "Turing";
                    Field<TextBox>(form, "textBox1").Text = "Adults";
                    Field<Button>(form, "initButton").PerformClick();
                    Assert.Equal(new[] { "Adults" }, Field<DataGridView>(form, "dataGridView4").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value));
                });
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
            using (var db = new EFcBioModel())
            {
                GaitReference reference = db.GetGaitReference("Adults");
                Assert.Equal(2, reference.TestCount);
                // the 6 m walks last 3 s and 3.5 s; their left strides, 1 s and 1.2 s
                Assert.Equal((6 / 3.0 + 6 / 3.5) / 2, reference.Speed.Value, 5);
                Assert.Equal((6 / 3.0 - 6 / 3.5) / 2, reference.Speed_SD.Value, 5);
                Assert.Equal(1.1, (double)reference.SpatioTempParamRefs.Single(s => s.Side == Side.Left).Parameters.Single(p => p.ParameterName == "Stride").Data0, 5);
                Assert.Equal(2, db.GaitRefTests.Count(g => g.GaitReference_Id == reference.GaitReferenceId));
            }
        }
    }
}
