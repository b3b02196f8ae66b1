/*
 * Runs WlPosesInterpolator in first-degree quaternion mode on a sensor's pose list. A lost pose
 * between known neighbours is filled with the halfway orientation and counted as a hole. A lost
 * pose at the start, with no earlier neighbour, is counted but left lost.
 */
using System;
using System.Collections.Generic;
using Ralralin.DocClasses;
using Ralralin.WirelessSensor;
using VELDENOR;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class PosesInterpolatorTests
    {
        static QuaternionD AboutZ(double degrees)
        {
            // Half the angle in radians; the quaternion for θ about Z is (cos θ/2, 0, 0, sin θ/2).
            double half = degrees * Math.PI / 360;
            return new QuaternionD(Math.Cos(half), 0, 0, Math.Sin(half));
        }

        [Fact]
        public void LostPoseTakesTheOrientationHalfwayBetweenItsNeighbours()
        {
            var doc = new CDocument("walk");
            var sensor = new WlSensor(WlSensorModels.Unknown, 7);
            doc.WirelessSensors.Add(sensor);
            sensor.Poses = new List<WlPose> { new WlPose(AboutZ(0)), new WlPose(true), new WlPose(AboutZ(40)), new WlPose(AboutZ(60)) };

            var interpolator = new WlPosesInterpolator(doc, sensor) { ComponentType = WlPosesInterpolator.ComponentTypes.Quaternions, Interpolate = true, Degre = 1 };
            interpolator.Process();

            WlPose filled = sensor.Poses[1];
            Assert.False(filled.PoseLost);
            Assert.Equal(1, interpolator.HoleCount);
            // Averaging the 0° and 40° quaternions gives (0.9698, 0, 0, 0.1710), whose length is
            // cos 10° ≈ 0.9848. Normalizing it gives (cos 10°, 0, 0, sin 10°), which is exactly
            // AboutZ(20).
            filled.NormalizeQ();
            QuaternionD expected = AboutZ(20);
            Assert.Equal(expected.W, filled.QW, 6);
            Assert.Equal(expected.Z, filled.QZ, 6);
            Assert.Equal(0, filled.QX, 6);
            Assert.Equal(4, doc.LineVarList.Count);
        }

        [Fact]
        public void HoleAtTheStartIsLeftLost()
        {
            var doc = new CDocument("walk");
            var sensor = new WlSensor(WlSensorModels.Unknown, 3);
            doc.WirelessSensors.Add(sensor);
            sensor.Poses = new List<WlPose> { new WlPose(true), new WlPose(AboutZ(10)), new WlPose(AboutZ(20)) };

            var interpolator = new WlPosesInterpolator(doc, sensor) { ComponentType = WlPosesInterpolator.ComponentTypes.Quaternions, Interpolate = true, Degre = 1 };
            interpolator.Process();

            // With no pose before the hole there is nothing to interpolate from, yet the hole
            // still counts.
            Assert.True(sensor.Poses[0].PoseLost);
            Assert.Equal(1, interpolator.HoleCount);
        }
    }
}
