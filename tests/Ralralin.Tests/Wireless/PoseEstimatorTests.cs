/*
 * Tests the pose estimators with sensor readings built from a known orientation. Gravity and a
 * magnetic field dipping 60 degrees are turned into the body frame by InBody. The first test feeds
 * constant readings with zero rotation rate for 20000 steps and checks the estimate settles on the
 * orientation. The second checks that a single all-zero accelerometer sample leaves both
 * estimators' quaternions free of NaN.
 */
using System;
using Ralralin.WirelessSensor;
using VELDENOR;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class PoseEstimatorTests
    {
        // Earth frame: X towards magnetic north (horizontal), Z up; the field dips 60 degrees downwards.
        static readonly double[] Gravity = { 0, 0, 1 };
        /// <summary>
        /// cos 60° = 0.5 and −sin 60° ≈ −0.866, so the field points north and downwards.
        /// </summary>
        static readonly double[] Field = { Math.Cos(Math.PI / 3), 0, -Math.Sin(Math.PI / 3) };

        /// <summary>A vector of the Earth frame seen from a sensor whose body-to-Earth rotation is q.</summary>
        static double[] InBody(double w, double x, double y, double z, double[] v)
        {
            // The rotation matrix of the unit quaternion (w, x, y, z). Its transpose is used
            // below, because the inverse of a rotation is its transpose.
            double[,] r =
            {
                { 1 - 2 * (y * y + z * z), 2 * (x * y - w * z), 2 * (x * z + w * y) },
                { 2 * (x * y + w * z), 1 - 2 * (x * x + z * z), 2 * (y * z - w * x) },
                { 2 * (x * z - w * y), 2 * (y * z + w * x), 1 - 2 * (x * x + y * y) },
            };
            var b = new double[3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    b[i] += r[j, i] * v[j];
            return b;
        }

        [Fact]
        public void MahonyEstimatorSettlesOnTheSensorOrientation()
        {
            // 40 degrees about (1, 2, 3).
            double half = 20 * Math.PI / 180, n = Math.Sqrt(14);
            double w = Math.Cos(half), x = Math.Sin(half) / n, y = 2 * Math.Sin(half) / n, z = 3 * Math.Sin(half) / n;
            double[] acc = InBody(w, x, y, z, Gravity), magneto = InBody(w, x, y, z, Field), gyro = { 0, 0, 0 };

            var estimator = new MahonyPoseEstimator(100f, AxisSystems.ENU);
            estimator.Sensor = new WlSensor { SampleRate = 100f };
            WlPose pose = null;
            // 20000 steps at 100 Hz is 200 s of constant readings. The zero gyro leaves the
            // accelerometer and magnetometer as the only input driving the estimate.
            for (int i = 0; i < 20000; i++)
                pose = estimator.ComputePose(acc, gyro, magneto, computeAcc: false);

            // q and −q are the same rotation, hence the absolute value. |dot| is the cosine of
            // half the angle between the two orientations, so 0.9995 allows about 3.6 degrees.
            double dot = pose.QW * w + pose.QX * x + pose.QY * y + pose.QZ * z;
            Assert.True(Math.Abs(dot) > 0.9995, $"estimated {pose.Q} for W: {w}, X: {x}, Y: {y}, Z: {z}");
        }

        [Fact]
        public void AnAllZeroAccelerometerSampleLeavesTheOrientationFinite()
        {
            // The identity quaternion (1, 0, 0, 0) leaves gravity and the field as in the Earth
            // frame.
            double[] acc = InBody(1, 0, 0, 0, Gravity), magneto = InBody(1, 0, 0, 0, Field), gyro = { 0, 0, 0 }, zero = { 0, 0, 0 };
            foreach (var estimator in new PoseEstimator[] { new MadgwickPoseEstimator(100f, AxisSystems.ENU), new MahonyPoseEstimator(100f, AxisSystems.ENU) })
            {
                estimator.Sensor = new WlSensor { SampleRate = 100f };
                estimator.ComputePose(acc, gyro, magneto, computeAcc: false);
                estimator.ComputePose(zero, gyro, magneto, computeAcc: false);
                WlPose pose = estimator.ComputePose(acc, gyro, magneto, computeAcc: false);
                // The sum is NaN if any component is NaN.
                Assert.False(double.IsNaN(pose.QW + pose.QX + pose.QY + pose.QZ), $"{estimator.GetType().Name} estimated {pose.Q}");
            }
        }
    }
}
