using System;
using System.Linq;
using System.Windows.Forms;
using Ralralin.CaptureUserControls;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.VarDefForms;
using Ralralin.UserControls;
using Ralralin.WirelessSensor;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Forms.VariablesDefinitionTests;
using static Ralralin.Tests.Start.MainWindowTests;
using static Ralralin.Tests.Wireless.WirelessSetupTests;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class WirelessVariablesTests
    {
        /// <summary>
        /// Sample k of the dongle's sensors, each turning about X: the leg's 0.2 degree a sample, the foot's 0.5; the
        /// normalized gyroscope gives (0.01 k + id, 0.2, 0.3), the accelerometer (0.02 k - id, 0, 1).
        /// </summary>
        static float[] Turning(int id, int k)
        {
            double half = (id == 0 ? 0.2 : 0.5) * k * Math.PI / 360;
            return new[] { (float)Math.Sin(half), 0f, 0f, (float)Math.Cos(half), 0f, 0f, 0f, 0.01f * k + id, 0.2f, 0.3f, 0.02f * k - id, 0f, 1f, 1f, 0f, 0f };
        }

        /// <summary>The 50 samples a variable reads, NaN where it gives none.</summary>
        static double[] Values(CDocument document, string name) =>
            Enumerable.Range(0, 50).Select(i => document.Variables.GetVarByName(name).Calvar(i, out double value) ? value : double.NaN).ToArray();

        static void Choose(ComboBox box, string text) =>
            box.SelectedIndex = box.Items.Cast<object>().ToList().FindIndex(item => box.GetItemText(item) == text);

        /// <summary>Selects each variable again in Definitions > Variables and applies its editor unchanged.</summary>
        static void Reapply(DocumentForm documentForm, string[] names)
        {
            Item(documentForm.MainMenuStrip, "variablesMenuItem").PerformClick();
            foreach (string name in names)
            {
                Find<ListBox>(documentForm.VarDefForm, "varListBox").SelectedItem = name;
                Find<Button>(documentForm.VarDefForm, "applyButton").PerformClick();
            }
            Assert.Equal(names, names.Select(n => documentForm.Document.Variables.GetVarByName(n)?.VarName));
        }

        [Fact]
        public void EachWirelessKindMadeInTheVariablesWindowOnACaptureGivesItsValuesAgainWhenTheTestIsViewedAfterARestart()
        {
            DatabaseSetup.UseSqlite(DatabaseSetup.NewFolder());
            using (var db = new EFcBioModel())
                db.NewPatient(new Patient("Ada", "Lovelace"));
            WithYostDongle((moviaForm, documentForm, pty) =>
            {
                ShowTests(moviaForm, "Ada Lovelace");
                // the dongle's two sensors, found by the scan, are worn on the left leg and foot
                WirelessSensorSetupForm setup = documentForm.WirelessSensorsSetupForm;
                Find<NumericUpDown>(setup, "durationUpDown").Value = 0.5m;
                Find<Button>(setup, "scanButton").PerformClick();
                Wireless.InertialCalibrateTests.Place(setup, 0, null, "LeftLeg");
                Wireless.InertialCalibrateTests.Place(setup, 1, null, "LeftFoot");
                // a capture of 50 samples
                CaptureWizardUserControl wizard = NewTestTests.OpenCaptureSetup(moviaForm, documentForm);
                Field<Button>(wizard, "configureBtn").PerformClick();
                Field<Button>(wizard, "prepareBtn").PerformClick();
                for (int k = 1; k <= 50; k += 5)
                {
                    Stream(pty, k, k + 4, Turning);
                    System.Threading.Thread.Sleep(10);
                }
                System.Threading.Thread.Sleep(500);
                Field<Button>(wizard, "prepareBtn").PerformClick();

                CDocument walk = documentForm.Document;
                WlSensor leg = walk.WirelessSensors[0], foot = walk.WirelessSensors[1];
                // each wireless kind, through Definitions > Variables
                Action<VariableEditor> Posed(WlSensor sensor, WlPoseComponents component) => editor =>
                {
                    Choose(Find<ComboBox>(editor, "SensorComboBox"), sensor.Name);
                    Find<ComboBox>(editor, "Component_combo").SelectedItem = component;
                };
                CVariable[] made =
                {
                    NewVariable(documentForm, VariableTypes.kWlChannel, "leg x", editor => Find<ComboBox>(editor, "ChannelComboBox").SelectedItem = leg[1]),
                    NewVariable(documentForm, VariableTypes.kWlInertial, "foot angvel", editor => Choose(Find<ComboBox>(editor, "sensorComboBox"), foot.Name)),
                    NewVariable(documentForm, VariableTypes.kWlInterSensorOrVar, "foot roll", Posed(foot, WlPoseComponents.Roll)),
                    NewVariable(documentForm, VariableTypes.kWlInter3DPartOrVar, "ankle", Posed(leg, WlPoseComponents.Roll)),
                    NewVariable(documentForm, VariableTypes.kWl3DPartDataVar, "foot angle", Posed(foot, WlPoseComponents.Quaternion)),
                    NewVariable(documentForm, VariableTypes.kWlInertial, "leg acc", editor =>
                    {
                        Choose(Find<ComboBox>(editor, "sensorComboBox"), leg.Name);
                        Choose(Find<ComboBox>(editor, "DataItemComboBox"), "acc (01)");
                    }),
                };
                // applied, the channel variable shows in its editor with its own sensor's channel
                Find<ListBox>(documentForm.VarDefForm, "varListBox").SelectedItem = made[0].VarName;
                Assert.Same(leg[1], Find<ComboBox>(documentForm.VarDefForm.Editor, "ChannelComboBox").SelectedItem);
                string[] names = made.Select(v => v.VarName).ToArray();
                Assert.Equal(6, walk.Variables.Cast<CVariable>().Count(v => names.Contains(v.VarName)));
                double[][] values = names.Select(n => Values(walk, n)).ToArray();
                // at the last sample: the leg's X, the foot's angular velocity about X (first data item, of full scale
                // 250 °/s), its roll, the foot's roll from the leg, the foot's rotation (rad), the leg's acceleration along X (2 g)
                double half = 25 * Math.PI / 360;
                Assert.Equal(new[] { Math.Sin(10 * Math.PI / 360), 1.5 * 250, 25, 15, 2 * half, 1.0 * 2 }.Select(e => Math.Round(e, 4)), values.Select(v => Math.Round(v[49], 4)));
                // each selected again and applied unchanged keeps its name and values
                Reapply(documentForm, names);
                Assert.Equal(values, names.Select(n => Values(walk, n)));
                // View > Curves opens on them; the inter-sensor variable's time is its sensor's
                Item(documentForm.MainMenuStrip, "curvesMenuItem").PerformClick();
                Assert.Single(Hosted<CurvesUserControl>(moviaForm));
                Assert.Equal(0.49, made[2].cEchTim(49), 9);

                // saved, then viewed from the tests list after a restart, each gives the same values
                Item(documentForm.MainMenuStrip, "saveTestMenuItem").PerformClick();
                int testId = walk.TestDoc.TestId;
                moviaForm.Close();
                MoviaForm restarted = StartMainWindow();
                try
                {
                    var manager = ShowTests(restarted, "Ada Lovelace");
                    DataGridView tests = Field<DataGridView>(manager, "dgvTests");
                    tests.CurrentCell = tests.Rows.Cast<DataGridViewRow>().Single(r => (int)r.Cells["TestId"].Value == testId).Cells["Comment"];
                    Field<Button>(manager, "btnViewTest").PerformClick();
                    CDocument viewed = restarted.FrontDoc;
                    Assert.Equal(testId, viewed.TestDoc.TestId);
                    Assert.Equal(values, names.Select(n => Values(viewed, n)));
                    Reapply((DocumentForm)viewed.DocumentContainer, names);
                    Assert.Equal(values, names.Select(n => Values(viewed, n)));
                }
                finally
                {
                    restarted.Close();
                    restarted.Dispose();
                }
            });
        }
    }
}
