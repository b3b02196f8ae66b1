/*
 * Feeds a Wit sensor's quaternion channels with one orientation up to sample 1100 and another
 * after it. Then it computes the angles around a left and a right foot support. Each support gets
 * 1280 samples of pitch, yaw and roll, which the assertions use to locate its window and check the
 * axis mapping.
 */
using System.Collections.Generic;
using System.Linq;
using Ralralin.DocClasses.Gait;
using Ralralin.WirelessSensor.Wit;
using VELDENOR;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class GaitAnalyserIMUTests
    {
        [Fact]
        public void AnglesAroundEachSupportComeFromTheSensorOrientation()
        {
            // the foot sensor holds roll 10, pitch 20, yaw 30 (about X, Y, Z) up to sample 1100, then -5, 15, 40
            var sensor = WlWitSensor.CreateFrom("ttyUSB4");
            // Recording is prepared before any sample is pushed into the channels.
            sensor.PrepareToRecord(20.0);
            QuaternionD before = QuaternionD.FromEulerDg(10, 20, 30), during = QuaternionD.FromEulerDg(-5, 15, 40);
            for (int i = 0; i < 1400; i++)
                foreach (var channel in sensor.OfType<WlWitQuaternionChannel>())
                    channel.PushData((i < 1100 ? before : during)[(int)channel.QuaternionComponent]);
            // Samples 1100 to 1300 match 11 to 13 s, i.e. 100 samples a second.
            var left = new FootContactWindow(1100, 1300, 11.0, 13.0) { Side = Side.Left };
            var right = new FootContactWindow(1200, 1390, 12.0, 13.9) { Side = Side.Right };
            var analyser = new GaitAnalyserIMU(new List<List<FootContactWindow>> { new List<FootContactWindow> { left } },
                                               new List<List<FootContactWindow>> { new List<FootContactWindow> { right } });
            var supports = new List<List<FootSupport>> { new List<FootSupport> { left, right } };

            // walking along Y: the roll is about Y, the pitch about X
            analyser.ComputeAngles(sensor, supports, 1);

            FootSupport l = supports[0][0], r = supports[0][1];
            Assert.Equal(new[] { 1280, 1280, 1280 }, new[] { l.Pitch.Length, l.Yaw.Length, l.Roll.Length });
            // Index 1023 still holds the first orientation and index 1024 the second, so each
            // array starts 1024 samples before its contact: 1100 − 1024 = 76. Pitch carries the X
            // angle and roll the Y angle.
            Assert.Equal(new[] { 10.0, 30.0, 20.0 }, new[] { l.Pitch[1023], l.Yaw[1023], l.Roll[1023] }, new Near());
            Assert.Equal(new[] { -5.0, 40.0, 15.0 }, new[] { l.Pitch[1024], l.Yaw[1024], l.Roll[1279] }, new Near());
            Assert.Equal(new[] { 10.0, -5.0 }, new[] { r.Pitch[0], r.Pitch[1024] }, new Near());
            // The right array starts at 1200 − 1024 = 176, so index 1279 is sample 1455.
            Assert.True(double.IsNaN(r.Roll[1279]));   // sample 1455 is past the recording
        }

        /// <summary>
        /// Treats values within 1e-3 as equal. The constant hash code sends every comparison to
        /// Equals.
        /// </summary>
        class Near : IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => System.Math.Abs(a - b) < 1e-3;
            public int GetHashCode(double a) => 0;
        }
    }
}
