using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.Application_Forms;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.VarDefForms;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class VariablesDefinitionTests
    {
        internal static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// File > Open of a tab text file: Knee and Hip over five rows.
        /// </summary>
        internal static DocumentForm OpenTextDocument(MoviaForm moviaForm)
        {
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".txt");
            File.WriteAllText(path, "TIME\tKnee\tHip\n0\t10\t1\n0.01\t20\t2\n0.02\t30\t3\n0.03\t40\t4\n0.04\t50\t5\n");
            try { return moviaForm.ImportDocFile(path); }
            finally { File.Delete(path); }
        }

        /// <summary>
        /// Definitions > Variables..., New of a kind, then its editor named, filled by fill, and applied.
        /// </summary>
        internal static CVariable NewVariable(DocumentForm documentForm, VariableTypes kind, string name, Action<VariableEditor> fill)
        {
            Item(documentForm.MainMenuStrip, "variablesMenuItem").PerformClick();
            VariablesDefinition window = documentForm.VarDefForm;
            Find<ComboBox>(window, "kindComboBox").SelectedItem = kind;
            Find<Button>(window, "newButton").PerformClick();
            Find<TextBox>(window, "varNameTextBox").Text = name;
            fill(window.Editor);
            Find<Button>(window, "applyButton").PerformClick();
            return documentForm.Document.Variables[documentForm.Document.Variables.Count - 1];
        }

        [Fact]
        public void ANewAngleToAnAxisOfTwoMarkersOfAC3DFileTakesItsValuesFromTheirPositions()
        {
            MoviaForm moviaForm = StartMainWindow();
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            try
            {
                File.WriteAllBytes(path, C3DReaderTests.WriteC3D(false));
                DocumentForm documentForm = moviaForm.ImportDocFile(path);
                CVariable angle = NewVariable(documentForm, VariableTypes.kANGAXE, "foot", editor =>
                {
                    Find<ComboBox>(editor, "Marker1ComboBox").SelectedIndex = 0;
                    Find<ComboBox>(editor, "Marker2ComboBox").SelectedIndex = 1;
                    Find<ComboBox>(editor, "axisComboBox").SelectedItem = "X";
                });

                // HEEL (1, 2, 3) to TOE (100, 200, 300) at the first image: acos(1 / sqrt(14)) from X.
                Assert.IsType<CAngAxeVar>(angle);
                Assert.True(angle.Calvar(0, out double value));
                Assert.Equal(Math.Acos(1 / Math.Sqrt(14)) * 180 / Math.PI, value, 4);
                // TOE is not seen at the second image.
                Assert.False(angle.Calvar(1, out _));
            }
            finally
            {
                File.Delete(path);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void TheAngleOfTwoSegmentsShowsItsMarkersAndUnitAndTakesTheirChanges()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                var document = Document.DocumentFixture.Build();
                document.RegisterOrReplaceVariable(new CAng2vVar { VarName = "a", Marker1Name = "M1", Marker2Name = "M2", Marker3Name = "M3", Marker4Name = "M1" });
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "variablesMenuItem").PerformClick();
                VariablesDefinition window = documentForm.VarDefForm;
                Find<ListBox>(window, "varListBox").SelectedIndex = 0;
                Assert.Equal("M3", Find<ComboBox>(window.Editor, "Marker3ComboBox").Text);
                Assert.Equal("°", Find<ComboBox>(window.Editor, "UnitComboBox").Text);

                // M1 -> M2 (3, 4, 0) against M3 -> M4 (0, 5, 0), in radians.
                Find<ComboBox>(window.Editor, "Marker4ComboBox").SelectedIndex = 3;
                Find<ComboBox>(window.Editor, "UnitComboBox").Text = "rad";
                Find<Button>(window, "applyButton").PerformClick();
                CVariable angle = document.Variables.GetVarByName("a");
                Assert.Equal("M4", ((CAng2vVar)angle).Marker4Name);
                Assert.True(angle.Calvar(2, out double value));
                Assert.Equal(Math.Acos(0.8), value, 6);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void ANewAnalogVariableTakesTheNameAndValuesOfItsChannelOrAUnitOfItsOwn()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                var document = new DocClasses.CDocument("emg");
                document.ChanelTab.AddUpTo(2, "EMG");
                document.ChanelTab[1].Buffer = new short[] { 100, 200, 300 };
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                CVariable analog = NewVariable(documentForm, VariableTypes.kANALOG, "a", editor =>
                {
                    Find<ComboBox>(editor, "ChannelComboBox").SelectedIndex = 1;
                    Find<CheckBox>(editor, "SameUnitAsChannelCheckBox").Checked = false;
                    Find<TextBox>(editor, "unitTextBox").Text = "mV";
                });

                Assert.Equal("EMG.2", analog.VarName);
                Assert.Equal(1, ((CAnalogVar)analog).ChannelNumber);
                Assert.Equal("mV", ((CAnalogVar)analog).Unit);
                Assert.True(analog.Calvar(1, out double value));
                Assert.Equal(200.0, value);

                // Selected again, its editor shows the channel and the unit.
                Find<ListBox>(documentForm.VarDefForm, "varListBox").SelectedIndex = 0;
                Assert.Equal("EMG.2", Find<ComboBox>(documentForm.VarDefForm.Editor, "ChannelComboBox").Text);
                Assert.Equal("mV", Find<TextBox>(documentForm.VarDefForm.Editor, "unitTextBox").Text);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void EachKindWithAnEditorIsOfferedAndItsNewVariableComputesFromTheMarkersAndPlate()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                var document = Document.DocumentFixture.Build();
                // Camera 1 sees M2 (its image point numbered 1: from 0) at (10 i, 20 i) at frame i.
                var camera = DocClasses.VoieVideo3D.CreateVideo3D(document, true);
                camera.NbTrames = Document.DocumentFixture.Frames;
                document.Voies.Add(camera);
                // Plate 1 on the channels 0 to 5: Fx, Fy, Fz, Mx, My, Mz = 10, -20, 800, 40, -80, 5, each + i at frame i.
                document.ChanelTab.AddUpTo(6, "Ch");
                foreach (DocClasses.AD_Classes.CADChannel channel in document.ChanelTab)
                    channel.nbIm = Document.DocumentFixture.Frames;
                document.ChanelTab.ReserveRequiredSize();
                short[] values = { 10, -20, 800, 40, -80, 5 };
                for (int i = 0; i < Document.DocumentFixture.Frames; i++)
                {
                    camera.Data2D.GetImage(i).Points[0] = new DocClasses.DataAccess.SPoint2D(10 * i, 20 * i, 1, 1);
                    for (int k = 0; k < 6; k++)
                        document.ChanelTab[k].Buffer[i] = (short)(values[k] + i);
                }
                document.ForcePlates.Add(new DocClasses.AD_Classes.CForcePlate(document, 1) { firstChanel = 0 });
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "variablesMenuItem").PerformClick();
                Assert.Equal(new[] { VariableTypes.kCOOR3D, VariableTypes.kANG2V, VariableTypes.kANG1P, VariableTypes.kCOOR2D, VariableTypes.kANALOG,
                    VariableTypes.kFORCE, VariableTypes.kMOMENT, VariableTypes.kAPPLIC, VariableTypes.kEULER, VariableTypes.kANGP2, VariableTypes.kANGAXE,
                    VariableTypes.kEULERPARAM, VariableTypes.kEULERSPEED, VariableTypes.kTWOVARCOMBI, VariableTypes.kIMPORTEDVAR, VariableTypes.kEventVar,
                    VariableTypes.kInheritedVar }, Find<ComboBox>(documentForm.VarDefForm, "kindComboBox").Items.Cast<VariableTypes>().ToArray());

                void Markers(VariableEditor editor, params int[] indices)
                {
                    for (int m = 0; m < indices.Length; m++)
                        Find<ComboBox>(editor, indices.Length == 1 ? "MarkerComboBox" : "Marker" + (m + 1) + "ComboBox").SelectedIndex = indices[m];
                }
                double At2(CVariable variable)
                {
                    Assert.True(variable.Calvar(2, out double value), variable.VarName);
                    return value;
                }
                CVariable x = NewVariable(documentForm, VariableTypes.kCOOR3D, "M2x", editor =>
                {
                    Markers(editor, 1);
                    Find<ComboBox>(editor, "axisComboBox").SelectedItem = "X";
                });
                CVariable y2D = NewVariable(documentForm, VariableTypes.kCOOR2D, "M2 camera y", editor =>
                {
                    Markers(editor, 1);
                    Find<ComboBox>(editor, "axisComboBox").SelectedItem = "Y";
                    Find<ComboBox>(editor, "cameraComboBox").SelectedIndex = 0;
                });
                CVariable fz = NewVariable(documentForm, VariableTypes.kFORCE, "Fz", editor => Find<ComboBox>(editor, "ForceTypeComboBox").SelectedItem = "Z");
                CVariable mx = NewVariable(documentForm, VariableTypes.kMOMENT, "Mx", editor => Find<ComboBox>(editor, "MomentTypeComboBox").SelectedItem = "X");
                CVariable copX = NewVariable(documentForm, VariableTypes.kAPPLIC, "CoPx", editor => Find<RadioButton>(editor, "XRadioButton").Checked = true);
                CVariable e1 = NewVariable(documentForm, VariableTypes.kEULERPARAM, "e1", editor =>
                {
                    Markers(editor, 0, 1, 2);
                    Find<ComboBox>(editor, "ParameterSetComboBox").SelectedIndex = 1;
                });
                CVariable speed = NewVariable(documentForm, VariableTypes.kEULERSPEED, "wx", editor => Markers(editor, 0, 1, 2));
                CVariable inherited = NewVariable(documentForm, VariableTypes.kInheritedVar, "M2x again", editor =>
                {
                    ComboBox bases = Find<ComboBox>(editor, "VarComboBox");
                    bases.SelectedItem = bases.Items.Cast<Utility_classes.BindingSourceItem<CVariable>>().Single(i => i.Item == x);
                });

                // M2 (5, 4, 0) at frame 2, seen at (20, 40) by camera 1; the plate's channels at 802, 42, -78.
                Assert.Equal(new[] { 5, 40, 802, 42, 78.0 / 802 }, new[] { x, y2D, fz, mx, copX }.Select(At2));
                // The segment's axes: x along M1 -> M2 (0.6, 0.8, 0), z across it and M1 -> M3 (0.8, -0.6, 0), y up.
                Assert.Equal(Math.Sqrt(0.4), At2(e1), 6);
                // The segment translates: it does not turn.
                Assert.Equal(0, At2(speed), 6);
                Assert.Equal(5, At2(inherited));

                // Selected again, the coordinate's editor shows its marker and axis.
                Find<ListBox>(documentForm.VarDefForm, "varListBox").SelectedIndex = 0;
                Assert.Equal(new[] { "M2", "X" }, new[] { Find<ComboBox>(documentForm.VarDefForm.Editor, "MarkerComboBox").Text, Find<ComboBox>(documentForm.VarDefForm.Editor, "axisComboBox").Text });
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void ACombinedVariableOfATextFileComputesFromItsTwoVariables()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = OpenTextDocument(moviaForm);
                CVariable combined = NewVariable(documentForm, VariableTypes.kTWOVARCOMBI, "Knee-Hip", editor =>
                {
                    ComboBox first = Find<ComboBox>(editor, "FirstVariableComboBox");
                    first.SelectedItem = first.Items.Cast<CVariable>().Single(v => v.VarName == "Knee");
                    ComboBox second = Find<ComboBox>(editor, "SecondVariableComboBox");
                    second.SelectedItem = second.Items.Cast<CVariable>().Single(v => v.VarName == "Hip");
                    Find<ComboBox>(editor, "OperatorComboBox").SelectedItem = "Diff";
                });

                Assert.True(combined.Calvar(3, out double value));
                Assert.Equal(36.0, value);
                // Its copy, which the window's editor edits, keeps the operands and operator.
                Assert.True(combined.Copy().Calvar(4, out value));
                Assert.Equal(45.0, value);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
