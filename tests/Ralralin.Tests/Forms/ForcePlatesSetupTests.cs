/*
 * Drives the force plate setup window of a document imported from a generated C3D file. A plate is
 * added, typed, given a channel offset and placed, and its force and centre-of-pressure variables
 * are computed from its channels. Those values are computed again after the plate is moved, and Fz
 * is drawn as a curve. A second test checks that a KISTLER_AA plate's fourth geometry field
 * survives closing and reopening the setup.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.Graph_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Forms.VariablesDefinitionTests;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class ForcePlatesSetupTests
    {
        [Fact]
        public void APlateAddedAndEditedInTheSetupGivesItsVariablesForcesAndCentreOfPressure()
        {
            // a C3D file's channels 1 to 6: Fx, Fy, Fz (N) then Mx, My, Mz (N.m), 5 * (c + 1) * (s + 1) at sample s
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            File.WriteAllBytes(path, C3DReaderTests.WriteC3D(false, analogs: true));
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.ImportDocFile(path);
                CDocument document = documentForm.Document;
                Item(documentForm.MainMenuStrip, "fpSetupMenuItem").PerformClick();
                Form setup = documentForm.FPSetupForm;
                ComboBox types = Find<ComboBox>(setup, "plate_type_combox");
                Assert.Equal(new[] { "GENERIC", "LOGABEX", "AMTI", "KISTLER", "KISTLER_AA", "Standard FP" }, types.Items.Cast<string>());
                Find<Button>(setup, "plate_button1").PerformClick();
                types.SelectedItem = "AMTI";
                Find<NumericUpDown>(setup, "channel_offset_updown").Value = 0;
                Find<ComboBox>(setup, "unit_combox").Text = "daN";
                Find<TextBox>(setup, "geometry_float_box1").Text = "1";
                Find<TextBox>(setup, "geometry_float_box2").Text = "2";
                Find<Button>(setup, "action_button1").PerformClick();

                CForcePlate plate = Assert.IsType<CFPAmti>(document.ForcePlates.Single());
                // Channel offset 0 becomes the plate's first channel. The plate is named Fp1 and
                // counts as plate number 1, the number the variables pass to SetNumberOfFP below.
                Assert.Equal(("Fp1", 1, 0), (plate.Name, plate.GetNumberOfFP(), (int)plate.firstChanel));
                // The unit typed in the setup is written to the plate's first analog channel.
                Assert.Equal("daN", document.ChanelTab[0].Unit);
                var fz = new CForcePFVar { VarName = "Fz" };
                var copX = new CPositionPFVar { VarName = "CoPx" };
                foreach (CForcePlateVar variable in new CForcePlateVar[] { fz, copX })
                {
                    document.RegisterOrReplaceVariable(variable);
                    variable.SetNumberOfFP(1);
                    variable.SetInGlocalAxis(true);
                }
                // Axis 2 selects the Fz channel, channel 3, which holds 5 * 3 * (5 + 1) = 90 at
                // sample 5.
                fz.SetAxis(2);
                fz.Calvar(5, out double force);
                // At sample 5, My = 5 * 5 * 6 = 150 and Fz = 90, so -My / Fz = -1.667 in the
                // plate; the 1 typed in the first geometry field shifts it to -0.667.
                copX.Calvar(5, out double x);
                // at the 6th sample, x = -My / Fz = -150 / 90 in the plate, moved to its origin
                Assert.Equal((90.0, -0.667), (System.Math.Round(force, 3), System.Math.Round(x, 3)));

                // the plate moved in the setup: its variables follow
                Item(documentForm.MainMenuStrip, "fpSetupMenuItem").PerformClick();
                // The setup form is read again after the menu click instead of reusing the
                // reference held from before.
                setup = documentForm.FPSetupForm;
                Assert.Equal("1", Find<TextBox>(setup, "geometry_float_box1").Text);
                Find<TextBox>(setup, "geometry_float_box1").Text = "1.5";
                Find<Button>(setup, "action_button1").PerformClick();
                copX.Calvar(5, out x);
                // Same sample with the first geometry field now at 1.5: -1.667 + 1.5 = -0.167.
                Assert.Equal(-0.167, System.Math.Round(x, 3));

                // the curve of Fz follows its values, 15, 45 then 75 N at the images 0, 1 and 2: from the middle
                // of the first interval to that of the second it rises half its band
                document.Graphs.Add(new CMultiVarGraph(document, new List<CVariable> { fz }, "Fz"));
                Item(documentForm.MainMenuStrip, "curvesMenuItem").PerformClick();
                CurvesUserControl view = Hosted<CurvesUserControl>(moviaForm).Single();
                var graph = (CGraphContainer)view.Controls.Find("MyTheGraph", true)[0];
                CCurve shown = graph.Graph.Curve;
                // Trace heights at 0.005 s and 0.015 s, the middles of the first two intervals,
                // where straight segments between 15, 45 and 75 N sit at 30 and 60 N: half of the
                // 60 N range apart.
                int[] y = new[] { 0.005, 0.015 }.Select(t => CurvesViewTests.TraceAt((Bitmap)graph.BackgroundImage, shown.AbsoluteTimeToPosition(t), shown.DrawingRect.Top, shown.DrawingRect.Bottom)).ToArray();
                document.SetCurrentTime(0.01, null);
                Assert.Equal("45.00", view.Controls.Find("valueLabel0", true)[0].Text);
                // Screen y grows downward, so the earlier, lower point has the larger y. The check
                // accepts a difference of up to 3 pixels less than half the band.
                Assert.InRange(y[0] - y[1], shown.DrawingRect.Height / 2 - 3, shown.DrawingRect.Height / 2);
            }
            finally
            {
                File.Delete(path);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void AKistlerAAPlateKeepsTheC3DOriginDepthTypedInTheSetup()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                // A document made in memory, with no file behind it, is enough for the setup to
                // add a plate.
                DocumentForm documentForm = moviaForm.OpenDocument(new CDocument("walk"));
                Item(documentForm.MainMenuStrip, "fpSetupMenuItem").PerformClick();
                Form setup = documentForm.FPSetupForm;
                Find<Button>(setup, "plate_button1").PerformClick();
                Find<ComboBox>(setup, "plate_type_combox").SelectedItem = "KISTLER_AA";
                Find<TextBox>(setup, "geometry_float_box4").Text = "40";
                Find<Button>(setup, "action_button1").PerformClick();

                Item(documentForm.MainMenuStrip, "fpSetupMenuItem").PerformClick();
                // After reopening, the plate is still a CFPKistlerAA and the fourth field reloads
                // the 40 typed before.
                Assert.IsType<CFPKistlerAA>(documentForm.Document.ForcePlates.Single());
                Assert.Equal("40", Find<TextBox>(documentForm.FPSetupForm, "geometry_float_box4").Text);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
