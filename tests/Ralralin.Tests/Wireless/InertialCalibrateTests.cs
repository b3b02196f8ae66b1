using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Ralralin.WirelessSensor;
using Xunit;
using static Ralralin.Tests.Forms.VariablesDefinitionTests;
using static Ralralin.Tests.Start.Dialogs;
using static Ralralin.Tests.Start.MainWindowTests;
using static Ralralin.Tests.Wireless.WitSensorTests;

namespace Ralralin.Tests.Wireless
{
    public class InertialCalibrateTests
    {
        /// <summary>
        /// A Wit sensor that lies still on a pty pair: while playing, it streams the gravity and the Earth's field it
        /// sees (sensor counts: 2048 a g); once cut, it stops inside a frame, before its field.
        /// </summary>
        static void Still(PtyPair pty, short[] gravity, short[] field, Func<bool> playing, Func<bool> cut = null) => new Thread(() =>
        {
            try
            {
                while (playing())
                {
                    pty.Send(Packet(0x51, gravity[0], gravity[1], gravity[2], 2500));
                    pty.Send(Packet(0x52, 0, 0, 0, 0));
                    if (cut?.Invoke() == true)
                        return;
                    pty.Send(Packet(0x54, field[0], field[1], field[2], 0));
                    Thread.Sleep(10);
                }
            }
            catch (Exception)
            {
                // the pair closed while the sensor wrote
            }
        }) { IsBackground = true }.Start();

        /// <summary>
        /// The wireless setup's sensor at an index, placed where a user types it in the property grid: its tag, and
        /// the body part in its Model3D row, opened.
        /// </summary>
        internal static void Place(WirelessSensorSetupForm setup, int index, string tag, string part = null)
        {
            setup.Controls.OfType<ListBox>().Single().SelectedIndex = index;
            GridItem sensor = setup.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<PropertyGrid>()).Single().SelectedGridItem.Parent;
            sensor.GridItems["Model3D"].Expanded = true;
            foreach (var (item, typed) in new[] { (sensor.GridItems["Tag"], new object[] { tag, null }), (sensor.GridItems["Model3D"].GridItems["Model3DPart"], new object[] { part, null }) })
                Assert.True(typed[0] == null || (bool)item.GetType().GetMethod("SetValue").Invoke(item, typed), (string)typed[1]);
        }

        [Fact]
        public void WitSensorsPlacedInTheSetupWindowAndRecordedTakeTheirFiledCalibrationAndComputeTheirPoses()
        {
            var filed = new WlInertialSensorSettings
            {
                GyroCalibrated = true, GyroBias = new[] { 0.5, -0.25, 0.0 },
                AcceleroBias = new double[3], MagnetoBias = new double[3], MagnetoScale = new[] { 1.0, 1.0, 1.0 },
            };
            WlInertialSensorSettings.WlInertialSensorSettingsList.Add(filed);
            InertialCalibEventArgs calibrated = null;
            EventHandler<InertialCalibEventArgs> onCalibrated = (s, e) => calibrated = e;
            InertialSensorsSettingsForm.InertialCalibrated += onCalibrated;
            bool playing = true, recording = false;
            int recorded = 0;
            MoviaForm moviaForm = StartMainWindow();
            using (var leftPty = new PtyPair(115200))
            using (var rightPty = new PtyPair(115200))
            try
            {
                // the left sensor is tilted 30 degrees about its X axis, the right one lies flat; the field dips 60 degrees
                Still(leftPty, new short[] { 0, 1024, 1774 }, new short[] { 500, -433, -750 }, () => playing);
                // the right one stops inside its 30th frame recorded: its field holds a record less than the rest
                Still(rightPty, new short[] { 0, 0, 2048 }, new short[] { 500, 0, -866 }, () => playing, () => recording && ++recorded == 30);
                DocumentForm documentForm = OpenTextDocument(moviaForm);
                CDocument document = documentForm.Document;
                Item(documentForm.MainMenuStrip, "wirelessSensorsMenuItem").PerformClick();
                WirelessSensorSetupForm setup = documentForm.WirelessSensorsSetupForm;
                foreach (PtyPair pty in new[] { leftPty, rightPty })
                {
                    Find<ComboBox>(setup, "witPortComboBox").Text = pty.ProgramSide;
                    Find<Button>(setup, "scanButton").PerformClick();
                }
                (filed.Sid, filed.Number) = (document.WirelessSensors[0].SID, document.WirelessSensors[0].Number);
                // the left sensor is placed before the recording, the right one not yet: the calibration says so
                Place(setup, 0, "Left, LowerBody");
                Find<NumericUpDown>(setup, "durationUpDown").Value = 0.5m;
                recording = true;
                Find<Button>(setup, "recordButton").PerformClick();
                playing = false;
                // the recording holds what the sensors sent while it lasted, at 100 Hz: not what they sent since Scan
                Assert.All(document.WirelessSensors, s => Assert.InRange(s.AccelerometerData.NRecs, 25, 75));
                Assert.Equal(document.WirelessSensors[1].AccelerometerData.NRecs - 1, document.WirelessSensors[1].MagnetometerData.NRecs);
                Item(documentForm.MainMenuStrip, "inertialSettingsMenuItem").PerformClick();
                Button calibrate = Find<Button>(documentForm.InertialSensorsSettingsForm, "calibrateButton");
                Assert.Equal("No wireless sensor is placed on the right side of the lower body.", MessageShownBy(calibrate.PerformClick));
                Assert.Null(calibrated);
                Place(setup, 1, "Right, LowerBody");
                calibrate.PerformClick();

                WlSensor left = document.WirelessSensors[0], right = document.WirelessSensors[1];
                Assert.Equal(new[] { 0.5, -0.25, 0.0 }, left.wlCalibration.GyroBias);
                Assert.Same(PosesComputationsSettings.Settings, calibrated.args);
                // still, the sensors stay where they are, and their poses are about the tilt apart
                foreach (WlSensor sensor in document.WirelessSensors)
                    for (int i = 0; i < sensor.Positions.NRecs; i++)
                        Assert.All(sensor.Positions.Record(i), p => Assert.InRange(p, -0.01, 0.01));
                VELDENOR.QuaternionD a = left.CurrentPose.Q, b = right.CurrentPose.Q;
                Assert.InRange(2 * Math.Acos(Math.Abs(a.W * b.W + a.X * b.X + a.Y * b.Y + a.Z * b.Z)) * 180 / Math.PI, 28.0, 32.0);
                Assert.Contains("LF", document.Variables.Cast<DocClasses.Variable_Classes.CVariable>().Select(v => v.VarName));

                // the curves then open on the document's variables, the left sensor's holding the gravity it sent
                Item(documentForm.MainMenuStrip, "curvesMenuItem").PerformClick();
                double Sent(int channel) => Hosted<CurvesUserControl>(moviaForm).Single().Curve.List.Single(v => v.VarName == left.Name + "_" + left[channel].Name).Calvar(0, out double g) ? g : double.NaN;
                Assert.Equal((0.0, 0.5, 0.866), (Sent(0), Sent(1), Math.Round(Sent(2), 3)));
            }
            finally
            {
                playing = false;
                InertialSensorsSettingsForm.InertialCalibrated -= onCalibrated;
                WlInertialSensorSettings.WlInertialSensorSettingsList.Remove(filed);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
