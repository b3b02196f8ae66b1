using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Ralralin.DB;
using Ralralin.DB.Forms;
using GaitDoc = Ralralin.DocClasses.Gait;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class GaitReferenceBuilderTests : IClassFixture<PostgresServer>
    {
        static Test WalkWithGaitResults(string lastName, double speed, decimal cycle)
        {
            Test test = Test.Create(1, new DateTime(2026, 1, 2), 12f, 100f, 0, 25f, new TestType("Walk"), null, new Patient("Ada", lastName));
            FootSupport.RecordFootSupports(test, new List<GaitDoc.FootSupport> { new GaitDoc.FootSupport(new GaitDoc.FootContactWindow(1.0, 1.6, "L1") { Side = GaitDoc.Side.Left }) });
            GlobalGaitParam.RecordGlobalGaitParameters(test, null, new GaitDoc.GlobalGaitParam { Side = GaitDoc.Side.Right, StepsCount = 12, Speed = speed });
            new SpatioTempParam(Side.Left, 20, test).Parameters.Add(new RealData4 { Column = 0, ParameterName = "GaitCycle", Data0 = cycle });
            return test;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AReferenceIsBuiltFromTheGaitResultsOfTheChosenTestsStoredAndListed(bool postgres)
        {
            UseNewDatabase(postgres, DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
            {
                db.NewTest(WalkWithGaitResults("Lovelace", 1.0, 1.0m));
                db.NewTest(WalkWithGaitResults("Byron", 1.4, 1.2m));
                db.NewTest(WalkWithGaitResults("Turing", 2.0, 0.9m));
            }
            MoviaForm moviaForm = StartMainWindow();
            try
            {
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
                Assert.Equal(1.2, reference.Speed.Value, 6);
                Assert.Equal(0.2, reference.Speed_SD.Value, 6);
                Assert.Equal(1.1m, reference.SpatioTempParamRefs.Single(s => s.Side == Side.Left).Parameters.Single().Data0);
                Assert.Equal(2, db.GaitRefTests.Count(g => g.GaitReference_Id == reference.GaitReferenceId));
            }
        }
    }
}
