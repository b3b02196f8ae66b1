/*
 * Complementary filter that advances Qest by one accelerometer, gyroscope and magnetometer sample.
 * It compares the measured gravity and field directions with those the previous estimate predicts.
 * It turns the summed cross-product error into proportional (Kp) and integral (Ki) corrections
 * added to the gyro rates. It then integrates the quaternion rate over one interval from the
 * sensor's sample rate and renormalises. Gains and the magnetometer flag are static and shared;
 * the integral term Eint belongs to each instance and carries over between calls.
 */
using System;


using VELDENOR;

namespace Ralralin.WirelessSensor
{
    public class MahonyPoseEstimator : PoseEstimator
    {
        static double Kp_ = 0.5;
        static double Ki_ = 0.3;
        static bool DontUseMagneto_ = false;

        public static double Kp { get => Kp_; set => Kp_ = value; }
        public static double Ki { get => Ki_; set => Ki_ = value; }
        public static bool DontUseMagneto { get => DontUseMagneto_; set => DontUseMagneto_ = value; }
        public override bool UseMagnetometer => true;

        /// <summary>
        /// Integral error term; it persists across calls and starts from zero.
        /// </summary>
        VectorD Eint = new VectorD(3);

        public MahonyPoseEstimator(float sampleRate, AxisSystems axisSystem) : base(sampleRate, axisSystem)
        {
        }

        public override void Init()
        {
            Kp_ = Kp;
            Ki_ = Ki;
            DontUseMagneto_ = DontUseMagneto;
        }

        protected override QuaternionD ComputeOrientation(double[] accelero, double[] gyro, double[] magneto)
        {
            if (accelero == null)
            {
                return QuaternionD.Identity; ;
            }
            // A null magnetometer reading or the static flag sends the update to the base
            // gyro-only rotation, and Eint is not touched on that path.
            if (magneto == null || accelero == null || DontUseMagneto_)
            {
                return ComputeOrientation(accelero, gyro);
            }
            // An all-zero acceleration cannot be normalised, so the previous estimate is kept.
            if (accelero[0] == 0 && accelero[1] == 0 && accelero[2] == 0)
            {
                return Qest;
            }
            // Gyro rates are converted from degrees per second to radians per second before the
            // feedback is added.
            float gx = (float)(gyro[0] * Math.PI / 180);
            float gy = (float)(gyro[1] * Math.PI / 180);
            float gz = (float)(gyro[2] * Math.PI / 180);
            var sampleInterval = 1.0 / Sensor.SampleRate;
            double q0 = Qest.W; double q1 = Qest.X; double q2 = Qest.Y; double q3 = Qest.Z;

            // Normalised accelerometer and magnetometer readings.
            VectorD v = new VectorD(accelero[0], accelero[1], accelero[2]).Normalized;
            VectorD measMagnNorm = new VectorD(magneto[0], magneto[1], magneto[2]).Normalized;

            double q0q0 = q0 * q0, q0q1 = q0 * q1, q0q2 = q0 * q2, q0q3 = q0 * q3;
            double q1q1 = q1 * q1, q1q2 = q1 * q2, q1q3 = q1 * q3;
            double q2q2 = q2 * q2, q2q3 = q2 * q3, q3q3 = q3 * q3;
            double mx = measMagnNorm.X, my = measMagnNorm.Y, mz = measMagnNorm.Z;

            // Reference direction of the Earth's field, its horizontal part on the X axis.
            double hx = 2 * (mx * (0.5 - q2q2 - q3q3) + my * (q1q2 - q0q3) + mz * (q1q3 + q0q2));
            double hy = 2 * (mx * (q1q2 + q0q3) + my * (0.5 - q1q1 - q3q3) + mz * (q2q3 - q0q1));
            // bx is the field's horizontal length; for example, hx 0.3 and hy 0.4 give 0.5.
            // Keeping only bx and bz removes heading from the reference field.
            double bx = Math.Sqrt(hx * hx + hy * hy);
            double bz = 2 * (mx * (q1q3 - q0q2) + my * (q2q3 + q0q1) + mz * (0.5 - q1q1 - q2q2));

            // Gravity and field directions the estimate predicts in the sensor frame.
            VectorD vEst = new VectorD(2 * (q1q3 - q0q2), 2 * (q0q1 + q2q3), q0q0 - q1q1 - q2q2 + q3q3);
            VectorD hRotNorm = new VectorD(2 * bx * (0.5 - q2q2 - q3q3) + 2 * bz * (q1q3 - q0q2),
                                           2 * bx * (q1q2 - q0q3) + 2 * bz * (q0q1 + q2q3),
                                           2 * bx * (q0q2 + q1q3) + 2 * bz * (0.5 - q1q1 - q2q2));

            // Error: cross products of the measured and predicted directions.
            VectorD e = VectorD.Cross(v, vEst) + VectorD.Cross(measMagnNorm, hRotNorm);

            // Integral feedback applies only when Ki_ is positive; with Ki_ at 0, Eint keeps its
            // last value rather than being cleared.
            if (Ki_ > 0.0)
            {
                // Eint grows by e times Ki_ times the interval; for example, e.X 0.1, Ki_ 0.3 and
                // 0.08 s add 0.0024 per sample.
                Eint = Eint + e * (Ki_ * sampleInterval);

                gx = gx + (float)Eint.X;
                gy = gy + (float)Eint.Y;
                gz = gz + (float)Eint.Z;
            }

            // Proportional feedback.
            gx = gx + (float)(Kp_ * e.X);
            gy = gy + (float)(Kp_ * e.Y);
            gz = gz + (float)(Kp_ * e.Z);

            //*** Calcul quaternion
            double qDot1 = 0.5 * (-q1 * gx - q2 * gy - q3 * gz);
            double qDot2 = 0.5 * (q0 * gx + q2 * gz - q3 * gy);
            double qDot3 = 0.5 * (q0 * gy - q1 * gz + q3 * gx);
            double qDot4 = 0.5 * (q0 * gz + q1 * gy - q2 * gx);

            // A single Euler step over the interval; the result is renormalised next because the
            // step drifts off unit length.
            q0 += qDot1 * sampleInterval;
            q1 += qDot2 * sampleInterval;
            q2 += qDot3 * sampleInterval;
            q3 += qDot4 * sampleInterval;

            double norm2 = 1.0f / Math.Sqrt(q0 * q0 + q1 * q1 + q2 * q2 + q3 * q3);
            q0 *= norm2;
            q1 *= norm2;
            q2 *= norm2;
            q3 *= norm2;
           

            QuaternionD q = new QuaternionD(q0, q1, q2, q3);

            return q;
        }


    }
}
