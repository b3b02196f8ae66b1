/*
 * Drives the Variables definition window of the main application to create and edit variables of
 * several kinds. Their computed values are checked against hand-worked geometry or arithmetic.
 * Other test classes reuse the shared helpers: Find locates one named control, OpenTextDocument
 * imports a small tab-separated file, and NewVariable runs the whole New, fill, name, Apply
 * sequence and returns the variable appended last. Every test starts the main window and closes
 * and disposes it in finally, along with any temporary file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.Application_Forms;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.VarDefForms;
using Ralralin.WirelessSensor;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class VariablesDefinitionTests
    {
        /// <summary>
        /// Searches child controls at any depth. Single throws if the name matches no control or
        /// several, and the cast throws if the control is of another type.
        /// </summary>
        internal static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// File > Open of a tab text file: Knee and Hip over five rows.
        /// </summary>
        internal static DocumentForm OpenTextDocument(MoviaForm moviaForm)
        {
            // Knee runs 10 to 50 and Hip 1 to 5 at 0.01 s steps; the combined-variable test and
            // the curves tests rely on these values.
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".txt");
            File.WriteAllText(path, "TIME\tKnee\tHip\n0\t10\t1\n0.01\t20\t2\n0.02\t30\t3\n0.03\t40\t4\n0.04\t50\t5\n");
            // The file is deleted in finally as soon as the import returns or throws, so the
            // document must not read it again later.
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
            // The kind is chosen before New, so the editor that fill receives through
            // window.Editor is the one for that kind.
            Find<ComboBox>(window, "kindComboBox").SelectedItem = kind;
            Find<Button>(window, "newButton").PerformClick();
            fill(window.Editor);
            // named after the choices, which some editors name the variable from
            Find<TextBox>(window, "varNameTextBox").Text = name;
            Find<Button>(window, "applyButton").PerformClick();
            // Returns the document's last variable, counting on Apply to have appended the new one
            // at the end.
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
                // Marker 1 is the file's first marker and Marker 2 its second; the angle is
                // measured from the line between them to the X axis.
                CVariable angle = NewVariable(documentForm, VariableTypes.kANGAXE, "foot", editor =>
                {
                    Find<ComboBox>(editor, "Marker1ComboBox").SelectedIndex = 0;
                    Find<ComboBox>(editor, "Marker2ComboBox").SelectedIndex = 1;
                    Find<ComboBox>(editor, "axisComboBox").SelectedItem = "X";
                });

                // HEEL (1, 2, 3) to TOE (100, 200, 300) at the first image: acos(1 / sqrt(14)) from X.
                Assert.IsType<CAngAxeVar>(angle);
                Assert.True(angle.Calvar(0, out double value));
                // TOE - HEEL = (99, 198, 297) = 99 * (1, 2, 3), of length 99 * sqrt(14), so its
                // cosine with X is 1 / sqrt(14). The angle is about 74.50 degrees, compared to 4
                // decimals.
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
                // The fourth marker starts as M1; the edit below moves it to M4.
                document.RegisterOrReplaceVariable(new CAng2vVar { VarName = "a", Marker1Name = "M1", Marker2Name = "M2", Marker3Name = "M3", Marker4Name = "M1" });
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "variablesMenuItem").PerformClick();
                VariablesDefinition window = documentForm.VarDefForm;
                Find<ListBox>(window, "varListBox").SelectedIndex = 0;
                Assert.Equal("M3", Find<ComboBox>(window.Editor, "Marker3ComboBox").Text);
                Assert.Equal("°", Find<ComboBox>(window.Editor, "UnitComboBox").Text);

                // M1 -> M2 (3, 4, 0) against M3 -> M4 (0, 5, 0), in radians.
                Find<ComboBox>(window.Editor, "Marker4ComboBox").SelectedIndex = 3;
                // Index 3 of the marker list is M4. With rad the angle comes out in radians:
                // (3,4,0)·(0,5,0) = 20 over 5 * 5 gives cos 0.8, so acos(0.8) is about 0.6435.
                Find<ComboBox>(window.Editor, "UnitComboBox").Text = "rad";
                Find<Button>(window, "applyButton").PerformClick();
                CVariable angle = document.Variables.GetVarByName("a");
                // Apply writes the editor's changes into the registered variable, which is then
                // fetched by name.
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
                // Channel 1, the second of the two, holds 100, 200 and 300, so sample 1 reads 200.
                document.ChanelTab[1].Buffer = new short[] { 100, 200, 300 };
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                CVariable analog = NewVariable(documentForm, VariableTypes.kANALOG, "a", editor =>
                {
                    Find<ComboBox>(editor, "ChannelComboBox").SelectedIndex = 1;
                    Find<CheckBox>(editor, "SameUnitAsChannelCheckBox").Checked = false;
                    Find<TextBox>(editor, "unitTextBox").Text = "mV";
                });

                // Although "a" was typed as the name, the analog variable carries its channel's
                // name, EMG.2 for channel index 1.
                Assert.Equal("EMG.2", analog.VarName);
                Assert.Equal(1, ((CAnalogVar)analog).ChannelNumber);
                // The unit is the one typed, not the channel's, because SameUnitAsChannel was
                // cleared.
                Assert.Equal("mV", ((CAnalogVar)analog).Unit);
                Assert.True(analog.Calvar(1, out double value));
                Assert.Equal(200.0, value);

                // Selected again, its editor shows the channel and the unit.
                Find<ListBox>(documentForm.VarDefForm, "varListBox").SelectedIndex = 0;
                // The editor reloads the channel, shown by its name, and the variable's own unit.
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
        public void EachKindWithAnEditorIsOfferedAndANewCoordinateItsInheritedVariableAndAnEulerParameterComputeFromAC3DFile()
        {
            MoviaForm moviaForm = StartMainWindow();
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            try
            {
                // The file made with mid: true holds a third marker, MID, which the Euler
                // parameter below uses as Marker2.
                File.WriteAllBytes(path, C3DReaderTests.WriteC3D(false, mid: true));
                DocumentForm documentForm = moviaForm.ImportDocFile(path);
                CVariable y = NewVariable(documentForm, VariableTypes.kCOOR3D, "toe y", editor =>
                {
                    Find<ComboBox>(editor, "MarkerComboBox").SelectedIndex = 1;
                    Find<ComboBox>(editor, "axisComboBox").SelectedItem = "Y";
                });
                // The kind list is compared in full and in order, so adding, removing or
                // reordering an editor kind breaks this assertion.
                Assert.Equal(new[] { VariableTypes.kCOOR3D, VariableTypes.kANG2V, VariableTypes.kANG1P, VariableTypes.kCOOR2D, VariableTypes.kANALOG,
                    VariableTypes.kFORCE, VariableTypes.kMOMENT, VariableTypes.kAPPLIC, VariableTypes.kEULER, VariableTypes.kV_ROT_A, VariableTypes.kANGP2, VariableTypes.kANGAXE,
                    VariableTypes.kEULERPARAM, VariableTypes.kEULERSPEED, VariableTypes.kTWOVARCOMBI, VariableTypes.kIMPORTEDVAR, VariableTypes.kEventVar,
                    VariableTypes.kWlChannel, VariableTypes.kWlInertial, VariableTypes.kInheritedVar, VariableTypes.kWlInterSensorOrVar, VariableTypes.kWlInter3DPartOrVar,
                    VariableTypes.kWl3DPartDataVar }, Find<ComboBox>(documentForm.VarDefForm, "kindComboBox").Items.Cast<VariableTypes>().ToArray());
                CVariable inherited = NewVariable(documentForm, VariableTypes.kInheritedVar, "toe y again", editor =>
                {
                    ComboBox bases = Find<ComboBox>(editor, "VarComboBox");
                    // The base list wraps variables in BindingSourceItem, so the test selects the
                    // item whose Item is the toe y variable itself, compared by reference.
                    bases.SelectedItem = bases.Items.Cast<Utility_classes.BindingSourceItem<CVariable>>().Single(i => i.Item == y);
                });
                CVariable e1 = NewVariable(documentForm, VariableTypes.kEULERPARAM, "foot e1", editor =>
                {
                    foreach ((string combo, int marker) in new[] { ("Marker1ComboBox", 0), ("Marker2ComboBox", 2), ("Marker3ComboBox", 1) })
                        Find<ComboBox>(editor, combo).SelectedIndex = marker;
                    // HEEL, MID and TOE go to Marker1 to Marker3 by their list indices 0, 2 and 1,
                    // and the parameter set is the second entry of CParameterSet.EulerParams.
                    Find<ComboBox>(editor, "ParameterSetComboBox").SelectedItem = CParameterSet.EulerParams[1];
                });

                // TOE at (100, 202, 300) at the third image
                Assert.Equal(new[] { 202.0, 202.0 }, new[] { y, inherited }.Select(v => v.Calvar(2, out double value) ? value : double.NaN));
                // At the first image HEEL (1, 2, 3) to MID (50, 2, 3) is the X axis, and TOE (100, 200, 300) turns the
                // segment's plane about X from the laboratory's XY plane by atan(297 / 198): e1 is the sine of its half.
                Assert.True(e1.Calvar(0, out double e));
                // atan2(297, 198) is about 56.31 degrees, so e1 = sin(28.15 degrees), about
                // 0.4719, compared to 6 decimals.
                Assert.Equal(Math.Sin(Math.Atan2(297, 198) / 2), e, 6);
                // Selected again, the coordinate's editor shows its marker and axis.
                Find<ListBox>(documentForm.VarDefForm, "varListBox").SelectedIndex = 0;
                Assert.Equal(new[] { "TOE", "Y" }, new[] { Find<ComboBox>(documentForm.VarDefForm.Editor, "MarkerComboBox").Text, Find<ComboBox>(documentForm.VarDefForm.Editor, "axisComboBox").Text });
            }
            finally
            {
                File.Delete(path);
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
                // Diff at row 3: Knee 40 - Hip 4 = 36.
                Assert.Equal(36.0, value);
                // Its copy, which the window's editor edits, keeps the operands and operator.
                Assert.True(combined.Copy().Calvar(4, out value));
                // The copy computes row 4 on its own, 50 - 5 = 45, which needs both operands and
                // the operator to have been copied.
                Assert.Equal(45.0, value);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void ANewWirelessInertialVariableAppliedWithoutASensorGivesNoValues()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = OpenTextDocument(moviaForm);
                // no sensor to choose, and none chosen
                CVariable inertial = NewVariable(documentForm, VariableTypes.kWlInertial, "no sensor",
                    editor => Assert.Empty(Find<ComboBox>(Assert.IsType<WlInertialVarEditor>(editor), "sensorComboBox").Items));

                Assert.IsType<CWlInertialVar>(inertial);
                // With no sensor chosen, the variable is still created and applied, but Calvar
                // reports no value.
                Assert.False(inertial.Calvar(0, out _));
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void TheNameTypedForAWirelessInertialVariableStaysWhenItsDataItemChanges()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = OpenTextDocument(moviaForm);
                // One sensor, S5, gives the sensor list an entry; index 1 is picked, not index 0.
                documentForm.Document.WlSensors.Add(new WlSensor(WlSensorModels.Unknown, 5) { Name = "S5", wlMeasurementMode = WlSensor.MeasurementMode.HIGH_ACCURACY_QUARTERNION });
                CVariable inertial = NewVariable(documentForm, VariableTypes.kWlInertial, "trunk", editor =>
                {
                    Find<ComboBox>(editor, "sensorComboBox").SelectedIndex = 1;
                    Find<ComboBox>(editor, "DataItemComboBox").SelectedIndex = 1;
                });
                // reopened, its item changed twice
                Find<ListBox>(documentForm.VarDefForm, "varListBox").SelectedIndex = documentForm.Document.Variables.Count - 1;
                ComboBox item = Find<ComboBox>(documentForm.VarDefForm.Editor, "DataItemComboBox");
                // The item changes twice in a row, and the typed name must survive both changes,
                // not only the first.
                item.SelectedIndex = 2;
                item.SelectedIndex = 3;
                Assert.Equal("trunk", Find<TextBox>(documentForm.VarDefForm, "varNameTextBox").Text);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
