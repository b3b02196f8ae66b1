using System;
using Ralralin.DocClasses.Gait;
using Ralralin.WirelessSensor;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class ImuContactsTests
    {
        const double Dt = 0.01;

        /// <summary>
        /// A foot sensor at 100 Hz: standing, then three steps (swings of 0.4 s, a hump of the pitch rate on Y),
        /// the foot flat from 0.7 to 1.3 s, 1.7 to 2.3 s and 2.7 to 3.3 s, then standing; with an impact on the
        /// accelerometer 0.05 s before each foot-flat; all of it later by shift seconds, with sideways (m/s², on X) throughout.
        /// </summary>
        internal static WlSensor WalkingFoot(double shift = 0, double sideways = 0)
        {
            var sensor = new WlSensor();
            var gyro = new WlSCaptureableChannel(sensor, WlChannelTypes.Gyro, 3);
            var acc = new WlSCaptureableChannel(sensor, WlChannelTypes.Accelero, 3);
            sensor.AddChannel(gyro);
            sensor.AddChannel(acc);
            for (int i = 0; i < 400; i++)
            {
                double t = i * Dt, inCycle = (t - 0.3 - shift) % 1.0;
                bool swing = t >= 0.3 + shift && t < 3.7 + shift && inCycle < 0.4;
                gyro.Time.Add(t, 0.02, swing ? 5.0 * Math.Sin(Math.PI * inCycle / 0.4) : 0.01, 0.0);
                bool impact = t > 0.3 + shift && Math.Abs(inCycle - 0.35) < Dt / 2;
                acc.Time.Add(t, sideways, 0.0, impact ? 30.0 : 9.81);
            }
            return sensor;
        }

        [Fact]
        public void StillnessOfTheGyroscopeGivesTheKnownContacts()
        {
            var contacts = GaitSpatioTemporalAnalysis.getFootContactWindowList(WalkingFoot(), GaitSpatioTemporalAnalysis.IMU_MARKER_IDX_Y,
                GaitContactType.GyrZeroVelocityContactTBBC, Dt, false)[0];

            Assert.Equal(3, contacts.Count);
            double[] starts = { 0.7, 1.7, 2.7 };
            for (int k = 0; k < 3; k++)
            {
                Assert.InRange(contacts[k].start, starts[k] - 0.03, starts[k] + 0.03);
                Assert.InRange(contacts[k].end, starts[k] + 0.57, starts[k] + 0.63);
            }
            Assert.Same(contacts[1], contacts[0].Next);
        }
    }
}
