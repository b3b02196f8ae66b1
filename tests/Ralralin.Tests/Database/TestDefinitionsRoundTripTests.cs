/*
 * Saves a test built from a motion capture file through the application's own windows and reopens
 * it from the tests manager in a newly started main window, once for each value of the postgres
 * flag. The document is given imported, analog, marker, force plate and angle variables, a plan, a
 * graph, a stick and a dynamic measure, and the live values of one variable are kept before
 * saving. After the restart every definition and computed value is compared with what was built,
 * and a second save with the plans cleared checks that the stored definition is replaced.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Forms.VariablesDefinitionTests;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class TestDefinitionsRoundTripTests : IClassFixture<PostgresServer>
    {
        /// <summary>
        /// Reads the named variable at images 0, 1 and 2 through Calvar, giving NaN where it
        /// reports no value; Assert.Equal then treats two NaN doubles as equal, because
        /// double.Equals does.
        /// </summary>
        static double[] Values(CDocument document, string name) =>
            Enumerable.Range(0, 3).Select(i => document.Variables.GetVarByName(name).Calvar(i, out double value) ? value : double.NaN).ToArray();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ATestSavedFromItsWindowOpensFromTheTestsManagerWithItsDataVariablesPlansGraphsSticksAndDynamicMeasures(bool postgres)
        {
            // The theory runs twice, and each run hands its flag and a new folder to
            // UseNewDatabase.
            UseNewDatabase(postgres, DatabaseSetup.NewFolder());
            Patient patient;
            using (var db = new EFcBioModel())
            {
                db.NewPatient(new Patient("Ada", "Lovelace"));
                // Read back so the test created below refers to the stored patient.
                patient = db.GetPatientFrom("Ada", "Lovelace");
            }
            string c3d = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            File.WriteAllBytes(c3d, Forms.C3DReaderTests.WriteC3D(false, analogs: true, mid: true));
            string text = Path.ChangeExtension(c3d, ".txt");
            // Tab-separated columns with a time step of 0.01 s; the first three Knee values are
            // the ones compared after reopening.
            File.WriteAllText(text, "TIME\tKnee\n0\t1.5\n0.01\t-2.25\n0.02\t3\n0.03\t0\n");
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                // Importing the file yields the document window on which the document is built.
                DocumentForm documentForm = moviaForm.ImportDocFile(c3d);
                CDocument document = documentForm.Document;
                Answer(() => Item(documentForm.MainMenuStrip, "importVariableMenuItem").PerformClick(), f => f.Modal, dialog => ChooseFile(dialog, text));
                // Registered in this order, these variables follow the imported Knee in the
                // reopened list.
                document.RegisterOrReplaceVariable(new CAnalogVar { VarName = "emg", ChannelNumber = 0 });
                document.RegisterOrReplaceVariable(new CDistanceVar { VarName = "foot", Marker1Name = "HEEL", Marker2Name = "TOE" });
                document.RegisterOrReplaceVariable(new CCoor3DVar { VarName = "heelY", MarkerName = "HEEL", Axis = 1 });
                document.RegisterOrReplaceVariable(new CInheritedVar { VarName = "heel", BaseVarName = "heelY" });
                // a plate on the file's first six channels, and its vertical force
                Item(documentForm.MainMenuStrip, "fpSetupMenuItem").PerformClick();
                Find<Button>(documentForm.FPSetupForm, "plate_button1").PerformClick();
                Find<Button>(documentForm.FPSetupForm, "action_button1").PerformClick();
                // NewVariable fills the editor through the callback; the force needs no further
                // input.
                NewVariable(documentForm, VariableTypes.kFORCE, "Fz", editor => { });
                // the speed of the turn about X of the frame of HEEL, MID and TOE
                NewVariable(documentForm, VariableTypes.kV_ROT_A, "roll speed", editor =>
                {
                    foreach ((string combo, int marker) in new[] { ("Marker1ComboBox", 0), ("Marker2ComboBox", 2), ("Marker3ComboBox", 1) })
                        Find<ComboBox>(editor, combo).SelectedIndex = marker;
                    Find<ComboBox>(editor, "UnitComboBox").SelectedItem = "rad/s";
                    Find<CheckBox>(editor, "ScaleToTreadmillCheckBox").Checked = true;
                });
                // Taken from the live document before saving, so the reopened values can be
                // compared with it exactly.
                double[] rollSpeed = Values(document, "roll speed");
                // teta of the frame of HEEL, TOE and MID, and its speed, chosen in the option box
                foreach ((VariableTypes kind, string name, string unit) in new[] { (VariableTypes.kEULER, "pitch", "rad"), (VariableTypes.kV_ROT_A, "pitch speed", "rad/s") })
                    NewVariable(documentForm, kind, name, editor =>
                    {
                        for (int m = 0; m < 3; m++)
                            Find<ComboBox>(editor, $"Marker{m + 1}ComboBox").SelectedIndex = m;
                        Find<ComboBox>(editor, "UnitComboBox").SelectedItem = unit;
                        Find<ComboBox>(editor, "optionComboBox").SelectedItem = "teta";
                    });
                document.Plans.Add(new CPlan(document) { Name = "sole", Marker1 = 1, Marker2 = 2, Marker3 = 1 });
                // The graph takes every variable registered so far, which is all nine, so its list
                // must equal the reopened variables.
                document.Graphs.CreateMultiVarGraph(document, document.Variables.Cast<CVariable>().ToList(), true, false, "feet");
                document.Batons.Add(new Baton(1, 2, System.Drawing.Color.Blue));
                document.DynMeasures.Add(document, new DynAngle3Pts());
                // The test and the document point at each other, and the window is the test's
                // container, before the menu saves it.
                Test test = Test.Create(1, new DateTime(2026, 1, 2), 12f, 100f, 0, 25f, new TestType("Walk"), null, patient);
                document.TestDoc = test;
                test.Document = document;
                test.DocumentContainer = documentForm;
                Item(documentForm.MainMenuStrip, "saveTestMenuItem").PerformClick();
                documentForm.Close();
                moviaForm.Close();
                // A new main window means the document must come from the database rather than
                // from memory.
                moviaForm = StartMainWindow();

                TestsMngrUserControl manager = Field<TestsMngrUserControl>(moviaForm, "testsManager");
                manager.Init();
                Field<TabControl>(moviaForm, "tabControl").SelectedTab = Field<TabPage>(moviaForm, "testsPage");
                // With the tests page selected, View opens the stored test as the front document.
                Field<Button>(manager, "btnViewTest").PerformClick();

                CDocument reopened = moviaForm.FrontDoc;
                Assert.NotSame(document, reopened);
                Assert.Equal("Ada Lovelace", reopened.PatientDisplayName);
                // The order follows registration: the imported column first, then the variables
                // added in code, then those made in the editor.
                Assert.Equal(new[] { "Knee", "emg", "foot", "heelY", "heel", "Fz", "roll speed", "pitch", "pitch speed" }, reopened.Variables.GetVariablesNames());
                // The imported values, the analog samples and the markers' positions come back.
                Assert.Equal(new[] { 1.5, -2.25, 3 }, Values(reopened, "Knee"));
                Assert.Equal(new[] { 5.0, 10, 15 }, Values(reopened, "emg"));
                // foot is the HEEL to TOE distance: for (99, 198, 297) that is the square root of
                // 137214, about 370.4, and the middle image gives NaN.
                Assert.Equal(new[] { Math.Sqrt(99 * 99 + 198 * 198 + 297 * 297), double.NaN, Math.Sqrt(79 * 79 + 200 * 200 + 297 * 297) }, Values(reopened, "foot"));
                Assert.Equal(new[] { 2.0, 2, 2 }, Values(reopened, "heelY"));
                Assert.Equal(new[] { 2.0, 2, 2 }, Values(reopened, "heel"));
                Assert.Equal("Fp1", Assert.Single(reopened.ForcePlates).Name);
                Assert.Equal(new[] { 15.0, 30, 45 }, Values(reopened, "Fz"));
                // TOE (99, 198, 297) then (79, 200, 297) from HEEL turns the frame about X, between the first and third images 0.02 s apart.
                Assert.Equal(new[] { double.NaN, Math.Round((Math.Atan2(297, 200) - Math.Atan2(297, 198)) / 0.02, 9), double.NaN }, rollSpeed.Select(v => Math.Round(v, 9)));
                // Worked through, atan2(297, 200) is about 0.9781 and atan2(297, 198) about
                // 0.9828, so the middle speed is about -0.0046 / 0.02, or -0.23 rad/s, and the
                // reopened variable must give exactly the kept values.
                Assert.Equal(rollSpeed, Values(reopened, "roll speed"));
                // The treadmill box checked in the editor is kept on the stored variable.
                Assert.True(((CEulerAngSpeedVar)reopened.Variables.GetVarByName("roll speed")).ScaleToTreadmill);
                // The frame's x is HEEL to TOE: teta is minus the asin of its Z part.
                double[] pitch = { -Math.Asin(297 / Math.Sqrt(99 * 99 + 198 * 198 + 297 * 297)), double.NaN, -Math.Asin(297 / Math.Sqrt(79 * 79 + 200 * 200 + 297 * 297)) };
                // For the first image this is minus asin(297 / 370.4), about -0.930 rad; rounding
                // to nine places absorbs floating-point differences between the two computations.
                Assert.Equal(pitch.Select(v => Math.Round(v, 9)), Values(reopened, "pitch").Select(v => Math.Round(v, 9)));
                // Only the middle image has a speed, from the first and third teta over 0.02 s:
                // about (-0.944 + 0.930) / 0.02, or -0.69 rad/s.
                Assert.Equal(new[] { double.NaN, Math.Round((pitch[2] - pitch[0]) / 0.02, 9), double.NaN }, Values(reopened, "pitch speed").Select(v => Math.Round(v, 9)));
                // Reopened, their editors show the angle.
                var reopenedForm = (DocumentForm)reopened.DocumentContainer;
                Item(reopenedForm.MainMenuStrip, "variablesMenuItem").PerformClick();
                // Positions 7 and 8 in the list are pitch and pitch speed, by the order checked
                // above.
                foreach (int i in new[] { 7, 8 })
                {
                    Find<ListBox>(reopenedForm.VarDefForm, "varListBox").SelectedIndex = i;
                    Assert.Equal("teta", Find<ComboBox>(reopenedForm.VarDefForm.Editor, "optionComboBox").Text);
                }
                // The document keeps all four images, while the values above read only the first
                // three.
                Assert.Equal(4, reopened.GetNbImage());
                var foot = Assert.IsType<CDistanceVar>(reopened.Variables.GetVarByName("foot"));
                Assert.Equal(new[] { "HEEL", "TOE" }, new[] { foot.Marker1Name, foot.Marker2Name });
                Assert.Equal(1, ((CCoor3DVar)reopened.Variables.GetVarByName("heelY")).Axis);
                CPlan sole = Assert.Single(reopened.Plans.Cast<CPlan>());
                Assert.Equal(new[] { 1, 2, 1 }, new int[] { sole.Marker1, sole.Marker2, sole.Marker3 });
                var feet = Assert.IsType<CMultiVarGraph>(Assert.Single(reopened.Graphs.Cast<CGraph>()));
                Assert.Equal("feet", feet.Name);
                // The graph's list holds the same variables, in the same order, as the document.
                Assert.Equal(reopened.Variables.Cast<CVariable>(), feet.List);
                Baton shin = Assert.Single(reopened.Batons.Cast<Baton>());
                // Colours are compared as ARGB because Color equality also compares the name, so
                // an equal colour built from its values would not match Color.Blue.
                Assert.Equal(new[] { 1, 2, System.Drawing.Color.Blue.ToArgb() }, new[] { shin.Number1, shin.Number2, shin.Color.ToArgb() });
                Assert.IsType<DynAngle3Pts>(Assert.Single(reopened.DynMeasures));

                // Saved again, the test keeps its plans as they are now.
                reopened.Plans.Clear();
                Item(reopenedForm.MainMenuStrip, "saveTestMenuItem").PerformClick();
                using (var db = new EFcBioModel())
                {
                    // The plans definition is read straight from the stored record and parsed, so
                    // the check does not rely on a document's own copy.
                    var plans = new CPlanArray();
                    // test.TestId still names the record, so the second save updated the same
                    // test.
                    Assert.True(plans.LoadFromXml(db.GetDocDefinition(db.GetTestFrom(test.TestId, EFcBioModel.DocPartsToLoad.all).DocRecord, DefinitionTypes.Plans).Data, reopened));
                    Assert.Empty(plans);
                }
            }
            finally
            {
                // moviaForm is the second main window here; the first was closed before the
                // restart.
                moviaForm.Close();
                moviaForm.Dispose();
                File.Delete(c3d);
                File.Delete(text);
            }
        }
    }
}
