using System.IO;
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
	public class GenerateVariablesTests
	{
		[Fact]
		public void TheGeneratorMakesTheMarkersCoordinatesAndVelocitiesAndTheAnalogAndForcePlateVariables()
		{
			string c3d = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
			File.WriteAllBytes(c3d, C3DReaderTests.WriteC3D(false, analogs: true));
			MoviaForm moviaForm = StartMainWindow();
			try
			{
				DocumentForm documentForm = moviaForm.ImportDocFile(c3d);
				CDocument document = documentForm.Document;
				// A plate on the file's first six channels: Fx, Fy, Fz, Mx, My, Mz.
				document.ForcePlates.Add(new CForcePlate(document, 0));

				Item(documentForm.MainMenuStrip, "generateVariablesMenuItem").PerformClick();
				Form form = documentForm.VariablesGeneratorForm;
				// X of the markers, position and velocity; the analog channels; the vertical force.
				Find<CheckBox>(form, "checkBox3").Checked = false;
				Find<CheckBox>(form, "checkBox4").Checked = false;
				Find<CheckBox>(form, "checkBox6").Checked = true;
				Find<CheckBox>(form, "checkBox10").Checked = true;
				Find<CheckBox>(form, "checkBox11").Checked = true;
				Find<CheckBox>(form, "checkBox15").Checked = false;
				Find<CheckBox>(form, "checkBox16").Checked = false;
				Find<Button>(form, "button1").PerformClick();

				Assert.Equal(new[] { "HEEL X", "HEEL X v", "TOE X", "TOE X v", "Fx", "Fy", "Fz", "Mx", "My", "Mz", "EMG1", "EMG2", "EMG3", "EMG4", "EMG5", "EMG6", "Forces.Fp0.Lz.Fp0" },
					document.Variables.GetVariablesNames());
				// HEEL's x is 1, 11, 21 over the frames at 100 Hz.
				CVariable x = document.Variables.GetVarByName("HEEL X"), v = document.Variables.GetVarByName("HEEL X v");
				Assert.True(x.Calvar(x.NuEchIm(1), out double position));
				Assert.Equal(11.0, position, 6);
				Assert.True(v.Calvar(v.NuEchIm(1), out double velocity));
				Assert.Equal(1000.0, velocity, 3);
				// at the last image the velocity has no next point: no value, as a curve drawn to the end asks
				Assert.False(v.Calvar(v.NuEchIm(2), out _));
				CVariable fz = document.Variables.GetVarByName("Forces.Fp0.Lz.Fp0");
				Assert.True(fz.Calvar(0, out double force));
				Assert.Equal(15.0, force, 3);
				Assert.Equal("17 variables generated", Find<Label>(form, "label1").Text);

				// Opened again, the generator shows the options chosen.
				Find<Button>(form, "button2").PerformClick();
				Item(documentForm.MainMenuStrip, "generateVariablesMenuItem").PerformClick();
				Assert.True(Find<CheckBox>(documentForm.VariablesGeneratorForm, "checkBox6").Checked);
				Assert.False(Find<CheckBox>(documentForm.VariablesGeneratorForm, "checkBox3").Checked);
			}
			finally
			{
				moviaForm.Close();
				moviaForm.Dispose();
				File.Delete(c3d);
			}
		}
	}
}
