using System;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Wit;
using Xunit;
using static Ralralin.Tests.Start.Dialogs;
using static Ralralin.Tests.Start.MainWindowTests;
using static Ralralin.Tests.Wireless.WitSensorTests;

namespace Ralralin.Tests.Wireless
{
    public class InertialCalibrateTests
    {
        /// <summary>
        /// A Wit sensor, placed on a side of the lower body, that lies still for a second: it streams the gravity and
        /// the Earth's field it sees (sensor counts: 2048 a g) on a pty pair.
        /// </summary>
        static WlWitSensor Still(PtyPair pty, WlSensorTags side, short[] gravity, short[] field)
        {
            var sensor = WlWitSensor.CreateFrom(pty.ProgramSide);
            sensor.Tag = WlSensorTags.LowerBody | side;
            sensor.PrepareToRecord(1.0);
            sensor.OpenPort();
            sensor.Listening = true;
            for (int k = 0; k < 100; k++)
            {
                pty.Send(Packet(0x51, gravity[0], gravity[1], gravity[2], 2500));
                pty.Send(Packet(0x52, 0, 0, 0, 0));
                pty.Send(Packet(0x54, field[0], field[1], field[2], 0));
            }
            Assert.True(PtyPair.WaitFor(() => sensor[6].DataCount == 100));
            sensor.DisposePort();
            return sensor;
        }

        [Fact]
        public void CalibratingTheSensorsGivesThemTheirFiledCalibrationAndThePosesTheyCompute()
        {
            // the left sensor is tilted 30 degrees about its X axis, the right one lies flat; the field dips 60 degrees
            var document = new CDocument("still");
            using (var leftPty = new PtyPair(115200))
            using (var rightPty = new PtyPair(115200))
            {
                document.WirelessSensors.Add(Still(leftPty, WlSensorTags.Left, new short[] { 0, 1024, 1774 }, new short[] { 500, -433, -750 }));
                document.WirelessSensors.Add(Still(rightPty, WlSensorTags.Right, new short[] { 0, 0, 2048 }, new short[] { 500, 0, -866 }));
            }

            WlSensor left = document.WirelessSensors[0];
            var filed = new WlInertialSensorSettings
            {
                Sid = left.SID, Number = left.Number, GyroCalibrated = true, GyroBias = new[] { 0.5, -0.25, 0.0 },
                AcceleroBias = new double[3], MagnetoBias = new double[3], MagnetoScale = new[] { 1.0, 1.0, 1.0 },
            };
            WlInertialSensorSettings.WlInertialSensorSettingsList.Add(filed);
            InertialCalibEventArgs calibrated = null;
            EventHandler<InertialCalibEventArgs> onCalibrated = (s, e) => calibrated = e;
            InertialSensorsSettingsForm.InertialCalibrated += onCalibrated;
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "inertialSettingsMenuItem").PerformClick();
                Assert.False(left.PositionsComputed);
                Button calibrate = (Button)documentForm.InertialSensorsSettingsForm.Controls.Find("calibrateButton", true).Single();
                // a right sensor not yet placed on the lower body: the window says so
                document.WirelessSensors[1].Tag = WlSensorTags.None;
                Assert.Equal("No wireless sensor is placed on the right side of the lower body.", MessageShownBy(calibrate.PerformClick));
                Assert.Null(calibrated);
                document.WirelessSensors[1].Tag = WlSensorTags.LowerBody | WlSensorTags.Right;
                calibrate.PerformClick();

                Assert.Equal(new[] { 0.5, -0.25, 0.0 }, left.wlCalibration.GyroBias);
                Assert.Same(PosesComputationsSettings.Settings, calibrated.args);
                // still, the sensors stay where they are, and their poses are the tilt apart
                foreach (WlSensor sensor in document.WirelessSensors)
                    for (int i = 0; i < sensor.Positions.NRecs; i++)
                        Assert.All(sensor.Positions.Record(i), p => Assert.InRange(p, -0.01, 0.01));
                VELDENOR.QuaternionD a = left.CurrentPose.Q, b = document.WirelessSensors[1].CurrentPose.Q;
                Assert.InRange(2 * Math.Acos(Math.Abs(a.W * b.W + a.X * b.X + a.Y * b.Y + a.Z * b.Z)) * 180 / Math.PI, 29.0, 31.0);
                Assert.Contains("LF", document.Variables.Cast<DocClasses.Variable_Classes.CVariable>().Select(v => v.VarName));
            }
            finally
            {
                InertialSensorsSettingsForm.InertialCalibrated -= onCalibrated;
                WlInertialSensorSettings.WlInertialSensorSettingsList.Remove(filed);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
