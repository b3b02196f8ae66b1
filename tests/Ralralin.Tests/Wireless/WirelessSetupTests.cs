using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Wit;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;
using static Ralralin.Tests.Wireless.WitSensorTests;

namespace Ralralin.Tests.Wireless
{
    public class WirelessSetupTests
    {
        static double[] Values(CDocument document, string name)
        {
            CVariable variable = document.Variables.Cast<CVariable>().Single(v => v.VarName == name);
            var values = new List<double>();
            for (int i = 0; variable.Calvar(i, out double value); i++)
                values.Add(value);
            return values.ToArray();
        }

        [Fact]
        public void AWitSensorFoundByTheScanStreamsAndRecordsIntoTheDocumentsVariables()
        {
            MoviaForm moviaForm = StartMainWindow();
            var status = new List<string>();
            EventHandler ignoreError = (s, e) =>
            {
                if (Application.OpenForms.OfType<WlSensorStatusForm>().FirstOrDefault(f => f.Modal) is WlSensorStatusForm form)
                {
                    status.AddRange(form.Controls.OfType<ListBox>().Single().Items.Cast<string>());
                    form.Controls.OfType<Button>().Single(b => b.Name == "button1").PerformClick();
                }
            };
            Application.Idle += ignoreError;
            bool playing = true;
            using (var pty = new PtyPair(115200))
            try
            {
                var document = new CDocument("walk");
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "wirelessSensorsMenuItem").PerformClick();
                WirelessSensorSetupForm setup = documentForm.WirelessSensorsSetupForm;
                Control Find(string name) => setup.Controls.Find(name, true).Single();

                // the sensor is still off: the scan finds nothing and tells what each family missed
                Find("witPortComboBox").Text = pty.ProgramSide;
                ((Button)Find("scanButton")).PerformClick();
                Assert.Contains("Wit: no sensor streams on " + pty.ProgramSide, status);
                Assert.Contains("Delsys: no base station", status);
                Assert.Empty(document.WirelessSensors);

                // switched on, it streams its packets: acceleration X goes up by 0.25 g a sample
                var player = new Thread(() =>
                {
                    try
                    {
                        for (short k = 0; playing; k = (short)((k + 1) % 64))
                        {
                            pty.Send(Packet(0x51, (short)(512 * k), 0, 2048, 2500));
                            pty.Send(Packet(0x52, 1638, 0, 0, 0));
                            pty.Send(Packet(0x53, 16384, 0, 0, 0));
                            pty.Send(Packet(0x59, 32767, 0, 0, 0));
                            Thread.Sleep(5);
                        }
                    }
                    catch (Exception)
                    {
                        // the pair closed while the sensor wrote
                    }
                });
                player.Start();
                ((Button)Find("scanButton")).PerformClick();
                WlWitSensor sensor = Assert.IsType<WlWitSensor>(Assert.Single(document.WirelessSensors));
                Assert.True(sensor.IsFound);

                ((NumericUpDown)Find("durationUpDown")).Value = 0.5m;
                ((Button)Find("recordButton")).PerformClick();
                playing = false;

                double[] accX = Values(document, sensor.Name + "_" + sensor[0].Name);
                Assert.True(accX.Length > 10);
                Assert.All(accX.Zip(accX.Skip(1), (a, b) => b - a), d => Assert.Contains(d, new[] { 0.25, -15.75 }));
                Assert.All(Values(document, sensor.Name + "_" + sensor[2].Name), v => Assert.Equal(1.0, v));
                Assert.All(Values(document, sensor.Name + "_" + sensor[3].Name), v => Assert.Equal(1638 / 32768.0 * 2000, v, 3));
                Assert.Same(sensor[0], document.Variables.OfType<CWlChannelVar>().First().Channel);

                // the document's sensor setup is saved and comes back
                string file = System.IO.Path.GetTempFileName();
                setup.SaveSetup(file);
                document.WirelessSensors.Clear();
                setup.LoadSetup(file);
                System.IO.File.Delete(file);
                WlWitSensor back = Assert.IsType<WlWitSensor>(Assert.Single(document.WirelessSensors));
                Assert.Equal((sensor.Name, sensor.PortName, sensor.Count, sensor[0].Name), (back.Name, back.PortName, back.Count, back[0].Name));
            }
            finally
            {
                playing = false;
                Application.Idle -= ignoreError;
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void AMovellaDotInReachIsFoundByTheScanAndRecordedWithTheDocument()
        {
            var dot = new MovellaDotPcSdk.XsPortInfo("D4:22:CD:00:36:04");
            MovellaDotPcSdk.XsDotConnectionManager.Available.Add(dot);
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                var document = new CDocument("walk");
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "wirelessSensorsMenuItem").PerformClick();
                WirelessSensorSetupForm setup = documentForm.WirelessSensorsSetupForm;
                ((Button)setup.Controls.Find("scanButton", true).Single()).PerformClick();

                var sensor = Assert.IsType<WirelessSensor.XsDot.WlXsDotSensor>(Assert.Single(document.WirelessSensors));
                Assert.Equal(("DOT D4:22:CD:00:36:04", WlSensorManufacturers.Movella, 16), (sensor.Name, sensor.Manufacturer, sensor.Count));
                ((NumericUpDown)setup.Controls.Find("durationUpDown", true).Single()).Value = 0.2m;
                ((Button)setup.Controls.Find("recordButton", true).Single()).PerformClick();
                Assert.Equal(16, document.Variables.OfType<CWlChannelVar>().Count(v => v.Channel.OwnerSensor == document.WirelessSensors[0]));
            }
            finally
            {
                MovellaDotPcSdk.XsDotConnectionManager.Available.Remove(dot);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void TheSensorsTheScanFoundAreRecordedWithTheCaptureOfANewTest()
        {
            Database.DatabaseSetup.UseSqlite(Database.DatabaseSetup.NewFolder());
            using (var db = new DB.EFcBioModel())
                db.NewPatient(new DB.Patient("Ada", "Lovelace"));
            var dot = new MovellaDotPcSdk.XsPortInfo("D4:22:CD:00:36:05");
            MovellaDotPcSdk.XsDotConnectionManager.Available.Add(dot);
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                // the new test is for the patient chosen in the tests list
                Database.DatabaseWindows.ShowTests(moviaForm, "Ada Lovelace");

                var document = new CDocument("walk");
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "wirelessSensorsMenuItem").PerformClick();
                ((Button)documentForm.WirelessSensorsSetupForm.Controls.Find("scanButton", true).Single()).PerformClick();
                Assert.Empty(document.Variables.OfType<CWlChannelVar>());

                // the capture starts the sensors with the new test, and its stop takes what they recorded
                Item(documentForm.MainMenuStrip, "captureSetupMenuItem").PerformClick();
                var wizard = moviaForm.OwnedForms.Where(f => f.Visible).SelectMany(f => Hosted<CaptureUserControls.CaptureWizardUserControl>(f)).Last();
                Button prepare = Database.DatabaseWindows.Field<Button>(wizard, "prepareBtn");
                prepare.PerformClick();
                Assert.NotNull(document.TestDoc);
                Thread.Sleep(100);
                prepare.PerformClick();
                Assert.Equal(16, document.Variables.OfType<CWlChannelVar>().Count(v => v.Channel.OwnerSensor == document.WirelessSensors[0]));
            }
            finally
            {
                MovellaDotPcSdk.XsDotConnectionManager.Available.Remove(dot);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
