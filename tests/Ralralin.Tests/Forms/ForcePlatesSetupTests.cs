using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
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
            // one sample of Fx, Fy, Fz (N) then Mx, My, Mz (N.m) on channels 2 to 7
            var document = new CDocument("walk");
            document.ChanelTab.AddUpTo(8, "Ch");
            foreach (CADChannel channel in document.ChanelTab)
                channel.nbIm = 1;
            document.ChanelTab.ReserveRequiredSize();
            short[] values = { 10, -20, 800, 40, -80, 5 };
            for (int i = 0; i < 6; i++)
                document.ChanelTab[2 + i].Buffer[0] = values[i];
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "fpSetupMenuItem").PerformClick();
                Form setup = documentForm.FPSetupForm;
                ComboBox types = Find<ComboBox>(setup, "plate_type_combox");
                Assert.Equal(new[] { "GENERIC", "LOGABEX", "AMTI", "KISTLER", "KISTLER_AA", "Standard FP" }, types.Items.Cast<string>());
                Find<Button>(setup, "plate_button1").PerformClick();
                types.SelectedItem = "AMTI";
                Find<NumericUpDown>(setup, "channel_offset_updown").Value = 2;
                Find<ComboBox>(setup, "unit_combox").Text = "daN";
                Find<TextBox>(setup, "geometry_float_box1").Text = "1";
                Find<TextBox>(setup, "geometry_float_box2").Text = "2";
                Find<Button>(setup, "action_button1").PerformClick();

                CForcePlate plate = Assert.IsType<CFPAmti>(document.ForcePlates.Single());
                Assert.Equal(("Fp1", 1, 2), (plate.Name, plate.GetNumberOfFP(), (int)plate.firstChanel));
                Assert.Equal("daN", document.ChanelTab[2].Unit);
                var fz = new CForcePFVar { VarName = "Fz" };
                var copX = new CPositionPFVar { VarName = "CoPx" };
                foreach (CForcePlateVar variable in new CForcePlateVar[] { fz, copX })
                {
                    document.RegisterOrReplaceVariable(variable);
                    variable.SetNumberOfFP(1);
                    variable.SetInGlocalAxis(true);
                }
                fz.SetAxis(2);
                fz.Calvar(0, out double force);
                copX.Calvar(0, out double x);
                // x = -My / Fz in the plate, moved to its origin
                Assert.Equal((800.0, 1.1), (force, System.Math.Round(x, 6)));

                // the plate moved in the setup: its variables follow
                Item(documentForm.MainMenuStrip, "fpSetupMenuItem").PerformClick();
                setup = documentForm.FPSetupForm;
                Assert.Equal("1", Find<TextBox>(setup, "geometry_float_box1").Text);
                Find<TextBox>(setup, "geometry_float_box1").Text = "1.5";
                Find<Button>(setup, "action_button1").PerformClick();
                copX.Calvar(0, out x);
                Assert.Equal(1.6, System.Math.Round(x, 6));
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
