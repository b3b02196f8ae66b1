using System;
using System.Linq;
using Ralralin.DocClasses;
using VELDENOR;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// Poses of one sensor, record by record: the orientation from the sensor's pose estimator, the position from
    /// a Kalman filter per axis (state: position and velocity, driven by the linear acceleration) which a rest of
    /// the sensor corrects (velocity back to zero). Each step sets the sensor's current pose, adds the position to
    /// its positions and the estimated error to GraphError; the position stays put once the error passes the
    /// limit given (none when 0).
    /// </summary>
    public class PositionOrientationKalmanFilter
    {
        /// <summary>Gyroscope rate (same units as the data) under which, with |acc| near G, the sensor is at rest.</summary>
        public const double RestGyroRate = 5.0;
        /// <summary>Relative gap of |acc| from G under which the sensor may be at rest.</summary>
        public const double RestAccelerationGap = 0.05;

        private readonly WlSensor sensor;
        private readonly ValueSeriesWithTimeCursor acc, gyro, magneto;
        private readonly WlSetting setting;
        private readonly WlCalibration calibration;
        private readonly double errorMax;
        private readonly PoseEstimator estimator;
        private readonly double[] p = new double[3], v = new double[3];
        private readonly double[][] cov = new double[3][];
        private double lastTime = double.NaN;
        private bool stopped;

        /// <summary>Estimated error of the last sensor computed.</summary>
        public static GraphPositionError GraphError { get; private set; } = new GraphPositionError();

        public PositionOrientationKalmanFilter(WlSensor sensor, ValueSeriesWithTimeCursor accelerometerData, ValueSeriesWithTimeCursor gyroscopeData,
            ValueSeriesWithTimeCursor magnetometerData, WlSetting setting, WlCalibration calibration, CDocument doc, double estimatedErrorMax)
        {
            this.sensor = sensor;
            acc = accelerometerData;
            gyro = gyroscopeData;
            magneto = magnetometerData != null && magnetometerData.NRecs > 0 ? magnetometerData : null;
            this.setting = setting;
            this.calibration = calibration;
            errorMax = estimatedErrorMax;
            for (int k = 0; k < 3; k++)
                cov[k] = new double[4];

            double duration = acc.NRecs > 1 ? acc.XValue(acc.NRecs - 1) - acc.XValue(0) : 0.0;
            float rate = duration > 0 ? (float)((acc.NRecs - 1) / duration) : sensor.DataFrequency;
            estimator = new MadgwickPoseEstimator(rate, PoseEstimator.AxisSystem) { Sensor = sensor };
            sensor.Positions = new ValueSeriesWithTimeCursor(3);
            GraphError = new GraphPositionError();
        }

        /// <summary>Whether rests may correct the positions: only with gyroscope data to tell them.</summary>
        public bool AcceptsRest() => gyro.NRecs > 0 && setting.PositionNoise > 0;

        public void Step(int n)
        {
            double time = acc.XValue(n);
            // The sensors give their accelerations in g: the poses take them in m/s2, the unit of the gravity they remove.
            double[] a = Corrected(acc.Record(n).Select(v => v * sensor.G).ToArray(), calibration.AccBias, calibration.Gravity);
            double[] g = Corrected(gyro.Record(n), calibration.GyroBias, null);
            // a recording that stopped inside a frame holds a record less of the field: its last one stands for it
            WlPose pose = magneto != null
                ? estimator.ComputePose(a, g, magneto.Record(Math.Min(n, magneto.NRecs - 1)), true, false)
                : estimator.ComputePose(a, g, true, false);

            double dt = double.IsNaN(lastTime) ? 0.0 : time - lastTime;
            lastTime = time;
            bool atRest = AcceptsRest() && IsAtRest(a, g);
            double q = setting.AccelerationNoise * setting.AccelerationNoise;
            double r = setting.PositionNoise * setting.PositionNoise;
            var error = new VectorD(0.0, 0.0, 0.0);

            for (int k = 0; k < 3; k++)
            {
                double[] P = cov[k];
                if (!stopped)
                {
                    double lin = pose.LinAccAccelero[k];
                    // predict
                    p[k] += v[k] * dt + 0.5 * lin * dt * dt;
                    v[k] += lin * dt;
                    double p00 = P[0] + dt * (P[1] + P[2]) + dt * dt * P[3] + q * dt * dt * dt * dt / 4;
                    double p01 = P[1] + dt * P[3] + q * dt * dt * dt / 2;
                    double p10 = P[2] + dt * P[3] + q * dt * dt * dt / 2;
                    double p11 = P[3] + q * dt * dt;
                    // correct with a zero velocity when at rest
                    if (atRest)
                    {
                        double s = p11 + r;
                        double k0 = p01 / s, k1 = p11 / s;
                        double innovation = -v[k];
                        p[k] += k0 * innovation;
                        v[k] += k1 * innovation;
                        P[0] = p00 - k0 * p10; P[1] = p01 - k0 * p11;
                        P[2] = p10 - k1 * p10; P[3] = p11 - k1 * p11;
                    }
                    else
                    {
                        P[0] = p00; P[1] = p01; P[2] = p10; P[3] = p11;
                    }
                }
                error[k] = Math.Sqrt(Math.Max(P[0], 0.0));
                pose.Position[k] = p[k];
            }

            if (errorMax > 0 && Math.Max(error[0], Math.Max(error[1], error[2])) > errorMax)
                stopped = true;

            pose.X = (float)p[0]; pose.Y = (float)p[1]; pose.Z = (float)p[2];
            sensor.CurrentPose = pose;
            sensor.Positions.Add(time, p[0], p[1], p[2]);
            GraphError.Add(time, error);
        }

        private bool IsAtRest(double[] a, double[] g)
        {
            double norm = Math.Sqrt(a[0] * a[0] + a[1] * a[1] + a[2] * a[2]);
            return Math.Abs(norm - sensor.G) < RestAccelerationGap * sensor.G
                && Math.Abs(g[0]) < RestGyroRate && Math.Abs(g[1]) < RestGyroRate && Math.Abs(g[2]) < RestGyroRate;
        }

        private static double[] Corrected(double[] values, double[] bias, double[] gravity)
        {
            var c = (double[])values.Clone();
            for (int k = 0; k < 3; k++)
                c[k] -= (bias != null && bias.Length > k ? bias[k] : 0.0) + (gravity != null ? gravity[k] : 0.0);
            return c;
        }
    }
}
