/*
 * Drives the main window end to end for wireless sensors: a new document's setup form scans,
 * streams, records, gauges and saves sensors. A background thread plays a sensor or dongle on a
 * PtyPair pseudo-terminal, or a device is added to XsDotConnectionManager.Available. Values reads
 * a document variable through Calvar, and the assertions compare those samples with numbers traced
 * from the bytes sent. WithYostDongle and Stream are internal so other test classes can reach
 * them. Each test restores the static state it touches in a finally block: Idle handlers,
 * YostPort.Baudrate, open ports, VarDefinitions._Vars and the available device list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Wit;
using Ralralin.WirelessSensor.Yost;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;
using static Ralralin.Tests.Wireless.WitSensorTests;
using static Ralralin.Tests.Wireless.YostSensorTests;

namespace Ralralin.Tests.Wireless
{
    public class WirelessSetupTests
    {
        /// <summary>
        /// Single throws unless exactly one variable has this name; the loop collects Calvar(i) for
        /// i = 0, 1, … and stops at the first index Calvar refuses, so a gap ends the array there.
        /// </summary>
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
            // A modal WlSensorStatusForm runs its own message loop, which still raises
            // Application.Idle; the handler copies the form's list lines into status and clicks
            // button1 to close it, so the click that opened it can return.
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
            // Raw Z value the player thread sends: 2048 reads as 1.0 g because the channel scales
            // 32768 to 16 g, and the later 4096 and 6144 read as 2.0 and 3.0 g.
            short accZ = 2048;
            // Declared outside the try so the finally can remove the gauged variable; it is still
            // null if the test fails before the gauge opens, hence gauged?.VarName.
            CWlChannelVar gauged = null;
            // The finally below runs before the using disposes the pair, so playing is already
            // false when the pty closes.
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
                        // k cycles 0..63, so the first value 512·k rises by 512/32768·16 = 0.25 g
                        // a sample and falls back by 63·0.25 = 15.75 g when it wraps; the loop
                        // runs until the finally clears playing.
                        for (short k = 0; playing; k = (short)((k + 1) % 64))
                        {
                            // Each round sends one packet of each of the four types; only the
                            // first packet changes, and 0x52's fixed 1638 reads as 1638/32768·2000
                            // on the channel checked below.
                            pty.Send(Packet(0x51, (short)(512 * k), 0, accZ, 2500));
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
                // The player starts before the second scan, so the sensor is already streaming
                // when that scan listens on the port.
                player.Start();
                ((Button)Find("scanButton")).PerformClick();
                WlWitSensor sensor = Assert.IsType<WlWitSensor>(Assert.Single(document.WirelessSensors));
                Assert.True(sensor.IsFound);

                ((NumericUpDown)Find("durationUpDown")).Value = 0.5m;
                ((Button)Find("recordButton")).PerformClick();

                double[] accX = Values(document, sensor.Name + "_" + sensor[0].Name);
                Assert.True(accX.Length > 10);
                // Consecutive X samples must differ by 0.25, or by −15.75 where k wrapped from 63
                // to 0; a lost packet would give 0.5 and a repeated one 0.
                Assert.All(accX.Zip(accX.Skip(1), (a, b) => b - a), d => Assert.Contains(d, new[] { 0.25, -15.75 }));
                Assert.All(Values(document, sensor.Name + "_" + sensor[2].Name), v => Assert.Equal(1.0, v));
                Assert.All(Values(document, sensor.Name + "_" + sensor[3].Name), v => Assert.Equal(1638 / 32768.0 * 2000, v, 3));
                // The first channel variable wraps channel 0 of the found sensor, the same object.
                Assert.Same(sensor[0], document.Variables.OfType<CWlChannelVar>().First().Channel);

                // a gauge opened on the recording shows the next Record's samples while it lasts: the sensor lies 2 g deep
                CWlChannelVar AccZ() => document.Variables.OfType<CWlChannelVar>().Single(v => v.VarName == sensor[2].GetDisplayStr());
                gauged = AccZ();
                ViewMenuItem(documentForm, "gaugeMenuItem", gauged.VarName).PerformClick();
                GaugeControl gauge = Hosted<GaugeControl>(moviaForm).Single();
                // Before accZ changes, the gauge shows the recorded 1.0 g.
                Assert.Equal(1.0, gauge.Value);
                accZ = 4096;
                bool shownWhileRecording = false;
                // The timer ticks every 10 ms on the UI thread while the record click runs, and a
                // tick counts only when stop is enabled, i.e. during recording, and the gauge
                // already shows the new 2.0 g.
                using (var watch = new System.Windows.Forms.Timer { Interval = 10, Enabled = true })
                {
                    watch.Tick += (s, e) => shownWhileRecording |= Find("stopButton").Enabled && gauge.Value == 2.0;
                    ((Button)Find("recordButton")).PerformClick();
                }
                Assert.True(shownWhileRecording);

                // a gauge opened while streaming shows each stream from its first sample, after a new Scan too
                ((Button)Find("streamButton")).PerformClick();
                ViewMenuItem(documentForm, "gaugeMenuItem", gauged.VarName).PerformClick();
                gauge = Hosted<GaugeControl>(moviaForm).Last();
                // Polling with DoEvents lets the gauge update on the UI thread; the wait needs at
                // least 100 streamed samples and the 2.0 g value.
                Assert.True(PtyPair.WaitFor(() => { Application.DoEvents(); return AccZ().Channel.DataCount >= 100 && gauge.Value == 2.0; }));
                ((Button)Find("stopButton")).PerformClick();
                // first is the sample count streamed before the rescan; after the rescan accZ
                // moves to 6144, which is 3.0 g.
                int first = AccZ().Channel.DataCount;
                ((Button)Find("scanButton")).PerformClick();
                accZ = 6144;
                ((Button)Find("streamButton")).PerformClick();
                Assert.True(PtyPair.WaitFor(() => { Application.DoEvents(); return gauge.Value == 3.0; }));
                // The count after the rescan lies between 1 and first − 1, so the new stream
                // restarted the channel at its first sample instead of appending.
                Assert.InRange(AccZ().Channel.DataCount, 1, first - 1);
                ((Button)Find("stopButton")).PerformClick();

                // the document's sensor setup is saved and comes back
                string file = System.IO.Path.GetTempFileName();
                // The sensor list is cleared between save and load, so the sensor checked
                // afterwards can only come from the file.
                setup.SaveSetup(file);
                document.WirelessSensors.Clear();
                setup.LoadSetup(file);
                System.IO.File.Delete(file);
                WlWitSensor back = Assert.IsType<WlWitSensor>(Assert.Single(document.WirelessSensors));
                Assert.Equal((sensor.Name, sensor.PortName, sensor.Count, sensor[0].Name), (back.Name, back.PortName, back.Count, back[0].Name));
                // Every channel variable must now point at the reloaded sensor, so loading the
                // setup rebinds the existing variables.
                Assert.All(document.Variables.OfType<CWlChannelVar>(), v => Assert.Same(back, v.Channel.OwnerSensor));
            }
            finally
            {
                playing = false;
                // VarDefinitions._Vars is static and outlives the form, so the gauged variable is
                // removed from it by name.
                VarDefinitions._Vars.Remove(VarDefinitions._Vars.FindExact(gauged?.VarName));
                Application.Idle -= ignoreError;
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        /// <summary>Sample k of the sensor at a logical id: its quaternion, Euler angles, gyroscope, accelerometer and compass.</summary>
        static float[] YostValues(int id, int k) => id == 0
            ? new[] { 0f, 0f, 0.7071f, 0.7071f, 0f, 0f, 0f, 0.01f * k, 0f, 0f, 0f, 0f, -0.5f, 1f, 0f, 0f }
            : new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0f, 0f, 0f, -0.02f * k, 0f, 0f, 0f, 0f, -0.5f, 1f, 0f, 0f };

        /// <summary>
        /// Opens the wireless sensors setup of a new document on a Yost dongle played on a pseudo-terminal: at each
        /// scan it tells its serial number and those of its sensors 5001 and 5002, at logical ids 0 and 1.
        /// </summary>
        internal static void WithYostDongle(Action<MoviaForm, DocumentForm, PtyPair> test)
        {
            MoviaForm moviaForm = StartMainWindow();
            // YostPort.Baudrate is static; it is set to the pty's 115200 for the test and restored
            // in the finally.
            int baudrate = YostPort.Baudrate;
            YostPort.Baudrate = 115200;
            bool playing = true;
            using (var pty = new PtyPair(115200))
            try
            {
                // Answers each scan: it waits for command 0xED and replies 4242, then answers two
                // 0xD0 queries with 5001 plus the one-byte logical id, so id 0 gives 5001 and id 1
                // gives 5002.
                new Thread(() =>
                {
                    // Await throws after 5 s without the command; the catch only restarts the
                    // loop, so every rescan still gets answered.
                    while (playing)
                        try
                        {
                            Await(pty, 0xED, 0);
                            pty.Send(Reply(0xED, BitConverter.GetBytes(4242)));
                            for (int k = 0; k < 2; k++)
                                pty.Send(Reply(0xD0, BitConverter.GetBytes(5001 + Await(pty, 0xD0, 1)[0])));
                        }
                        catch (Exception)
                        {
                            // nothing asked for a while, or the pair closed
                        }
                }) { IsBackground = true }.Start();
                DocumentForm documentForm = moviaForm.OpenDocument(new CDocument("walk"));
                Item(documentForm.MainMenuStrip, "wirelessSensorsMenuItem").PerformClick();
                // Only the dongle port is chosen here; the test action presses the buttons itself.
                documentForm.WirelessSensorsSetupForm.Controls.Find("donglePortComboBox", true).Single().Text = pty.ProgramSide;
                test(moviaForm, documentForm, pty);
            }
            finally
            {
                playing = false;
                // YostPort.YostPorts is static, so any port the program opened on the pty is
                // closed here.
                YostPort.YostPorts.Where(p => p.PortName == pty.ProgramSide).ToList().ForEach(p => p.Close());
                YostPort.Baudrate = baudrate;
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        /// <summary>The samples k from..to of both sensors (values of a logical id and k), as the dongle streams them.</summary>
        internal static void Stream(PtyPair pty, int from, int to, Func<int, int, float[]> values = null)
        {
            // For each k, sends id 0 and then id 1 with timestamp 1000·k + id, e.g. k = 3 gives
            // 3000 and 3001; values defaults to YostValues.
            for (int k = from; k <= to; k++)
                for (int id = 0; id < 2; id++)
                    pty.Send(Sample(id, (uint)(1000 * k + id), (values ?? YostValues)(id, k)));
        }

        [Fact]
        public void YostSensorsFoundByARescanStreamLiveIntoTheDocumentsVariablesAndStopCleanly() => WithYostDongle((moviaForm, documentForm, pty) =>
        {
            CDocument document = documentForm.Document;
            Control Find(string name) => documentForm.WirelessSensorsSetupForm.Controls.Find(name, true).Single();
            ((NumericUpDown)Find("durationUpDown")).Value = 2;
            ((Button)Find("scanButton")).PerformClick();
            ((Button)Find("scanButton")).PerformClick();
            // Two scans in a row must still give one sensor per logical id, SID 5001 and 5002,
            // both found.
            var sensors = document.WirelessSensors.Cast<WlYostSensor>().ToList();
            Assert.Equal(new[] { (5001UL, true), (5002UL, true) }, sensors.Select(s => (s.SID, s.IsFound)));

            // streamed samples show in the variables as they come, and a gauge follows them
            CWlChannelVar Variable(int sensor, int channel) => document.Variables.OfType<CWlChannelVar>().Single(v => v.VarName == sensors[sensor][channel].GetDisplayStr());
            ((Button)Find("streamButton")).PerformClick();
            Stream(pty, 1, 20);
            // Waits for id 1's sample 20 at index 19 on channel 8: −0.02·20·250 = −10.
            Assert.True(PtyPair.WaitFor(() => Variable(1, 8).Calvar(19, out double last) && last == -0.02f * 20 * 250));
            // Index i holds sample k = i + 1, e.g. index 0 is 0.01·250 = 2.5 and −0.02·250 = −5;
            // channels 3 and 4 keep the fixed 0.7071 pair, and the non-short-circuit & runs both
            // Calvar calls.
            void AssertStreamed(int count)
            {
                for (int i = 0; i < count; i++)
                {
                    Assert.True(Variable(0, 8).Calvar(i, out double gyro0) & Variable(1, 8).Calvar(i, out double gyro1));
                    Assert.Equal((0.01f * (i + 1) * 250, -0.02f * (i + 1) * 250), (gyro0, gyro1));
                }
                Assert.True(Variable(0, 3).Calvar(count - 1, out double z) & Variable(0, 4).Calvar(count - 1, out double w));
                Assert.Equal((0.7071f, 0.7071f), ((float)z, (float)w));
            }
            AssertStreamed(20);
            ViewMenuItem(documentForm, "gaugeMenuItem", Variable(0, 8).VarName).PerformClick();
            GaugeControl gauge = Hosted<GaugeControl>(moviaForm).Single();
            Stream(pty, 21, 22);
            // The gauge must reach sample 22's value, 0.01·22·250 = 55.
            Assert.True(PtyPair.WaitFor(() => { Application.DoEvents(); return gauge.Value == 0.01f * 22 * 250; }));
            // The gauged variable is taken out of the static VarDefinitions list before the window
            // closes.
            VarDefinitions._Vars.Remove(Variable(0, 8));

            // the stop ends the recording: the samples stay
            ((Button)Find("stopButton")).PerformClick();
            // After stop the record button is enabled again, and all 22 samples are still there.
            Assert.True(Find("recordButton").Enabled);
            AssertStreamed(22);
        });

        [Fact]
        public void YostSensorsRecordedIntoTheDocumentAreCalibratedIntoPoses() => WithYostDongle((moviaForm, documentForm, pty) =>
        {
            CDocument document = documentForm.Document;
            Control Find(string name) => documentForm.WirelessSensorsSetupForm.Controls.Find(name, true).Single();
            ((Button)Find("scanButton")).PerformClick();
            // once the recording streams, the dongle sends 48 of the 50 samples it holds: the last two are lost
            Control stop = Find("stopButton");
            // The thread polls stop.Enabled, which turns on once recording has started, and only
            // then streams samples 1..48.
            new Thread(() =>
            {
                try
                {
                    while (!stop.Enabled)
                        Thread.Sleep(1);
                    Stream(pty, 1, 48);
                }
                catch (Exception)
                {
                    // the pair closed while the dongle wrote
                }
            }) { IsBackground = true }.Start();
            ((NumericUpDown)Find("durationUpDown")).Value = 0.5m;
            ((Button)Find("recordButton")).PerformClick();
            // each channel variable counts the samples recorded
            Assert.All(document.Variables.OfType<CWlChannelVar>(), v => Assert.Equal(50, Enumerable.Range(0, 100).Count(i => v.Calvar(i, out double _))));

            // Before calibration, one sensor is tagged as left lower body and the other as right
            // lower body.
            document.WirelessSensors[0].Tag = WlSensorTags.LowerBody | WlSensorTags.Left;
            document.WirelessSensors[1].Tag = WlSensorTags.LowerBody | WlSensorTags.Right;
            InertialCalibEventArgs calibrated = null;
            EventHandler<InertialCalibEventArgs> onCalibrated = (s, e) => calibrated = e;
            // InertialCalibrated is static, so the handler is detached in the finally even if a
            // click throws.
            InertialSensorsSettingsForm.InertialCalibrated += onCalibrated;
            try
            {
                Item(documentForm.MainMenuStrip, "inertialSettingsMenuItem").PerformClick();
                ((Button)documentForm.InertialSensorsSettingsForm.Controls.Find("calibrateButton", true).Single()).PerformClick();
            }
            finally
            {
                InertialSensorsSettingsForm.InertialCalibrated -= onCalibrated;
            }
            Assert.NotNull(calibrated);
            // Index 49 of channel 8 was never received and reads as NaN.
            Assert.True(double.IsNaN(document.WirelessSensors[0][8][49]));
            // the poses come from the samples received, at their times
            Assert.All(document.WirelessSensors, s => Assert.Equal((48, 0.47), (s.Positions.NRecs, Math.Round(s.Positions.XValue(47), 2))));
            // No value in the 48 pose records, nor CurrentPose.Q.W, may be NaN.
            Assert.All(document.WirelessSensors.SelectMany(s => Enumerable.Range(0, 48).SelectMany(s.Positions.Record).Concat(new[] { s.CurrentPose.Q.W })), p => Assert.False(double.IsNaN(p)));
        });

        [Fact]
        public void AMovellaDotInReachIsFoundByTheScanAndRecordedWithTheDocument()
        {
            // The port is added to the static XsDotConnectionManager.Available list so the scan
            // finds it; the finally removes it.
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
                // The sensor is named "DOT " followed by the port string and has 16 channels.
                Assert.Equal(("DOT D4:22:CD:00:36:04", WlSensorManufacturers.Movella, 16), (sensor.Name, sensor.Manufacturer, sensor.Count));
                ((NumericUpDown)setup.Controls.Find("durationUpDown", true).Single()).Value = 0.2m;
                ((Button)setup.Controls.Find("recordButton", true).Single()).PerformClick();
                // A 0.2 s recording creates one channel variable per channel, 16 in all, owned by
                // this sensor.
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
            // A new SQLite folder holds the database, and one patient is created for the new test.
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
                // The scan alone creates no channel variables; they appear only when the capture
                // stops.
                Assert.Empty(document.Variables.OfType<CWlChannelVar>());

                // the capture starts the sensors with the new test, and its stop takes what they recorded
                Item(documentForm.MainMenuStrip, "captureSetupMenuItem").PerformClick();
                // The wizard is the CaptureWizardUserControl hosted by the last visible owned
                // form.
                var wizard = moviaForm.OwnedForms.Where(f => f.Visible).SelectMany(f => Hosted<CaptureUserControls.CaptureWizardUserControl>(f)).Last();
                Button prepare = Database.DatabaseWindows.Field<Button>(wizard, "prepareBtn");
                // The first click starts the capture and creates document.TestDoc; after 100 ms
                // the second click stops it.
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
