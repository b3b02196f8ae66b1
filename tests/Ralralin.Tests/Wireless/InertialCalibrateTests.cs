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

namespace Ralralin.Tests.Wireless
{
    public class InertialCalibrateTests
    {
        /// <summary>A document whose left and right foot sensors recorded a second of walking.</summary>
        static CDocument Walk()
        {
            var document = new CDocument("walk");
            foreach (WlSensorTags side in new[] { WlSensorTags.Left, WlSensorTags.Right })
            {
                var sensor = WlWitSensor.CreateFrom("foot" + side);
                sensor.Tag = WlSensorTags.LowerBody | side;
                sensor.PrepareToRecord(1.0);
                for (int k = 0; k < 100; k++)
                    for (int c = 0; c < sensor.Count; c++)
                        ((WlWitChannel)sensor[c]).PushData(new[] { 0.3 * Math.Sin(k / 10.0), 0.1, 1.0, 0, 0, side == WlSensorTags.Left ? 20 : -20, 30, 0, -40, 0, 0, 0, 1, 0, 0, 0 }[c]);
                document.WirelessSensors.Add(sensor);
            }
            return document;
        }

        [Fact]
        public void CalibratingTheSensorsGivesThemTheirFiledCalibrationAndThePosesTheyCompute()
        {
            CDocument document = Walk(), computed = Walk();
            var test = DB.Test.CreateTestUnsafe();
            test.Document = computed;
            WlSensorList.ComputePoses(test);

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
                for (int s = 0; s < 2; s++)
                {
                    var poses = document.WirelessSensors[s].Positions;
                    var expected = computed.WirelessSensors[s].Positions;
                    Assert.Equal(expected.NRecs, poses.NRecs);
                    for (int i = 0; i < poses.NRecs; i += 10)
                        Assert.Equal(expected.Record(i), poses.Record(i));
                }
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
