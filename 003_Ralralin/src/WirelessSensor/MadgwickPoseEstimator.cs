using System;

using VELDENOR;

namespace Ralralin.WirelessSensor
{
    public class MadgwickPoseEstimator : PoseEstimator
    {
        /// <summary>
        /// Shared by every instance: changing a gain through the static property affects all
        /// estimators at once.
        /// </summary>
        static double GainImu_ = 0.033;
        static double GainMarg_ = 0.041;
        static bool DontUseMagneto_ = false;
        public static double GainImu { get => GainImu_; set => GainImu_ = value; }
        public static double GainMarg { get => GainMarg_; set => GainMarg_ = value; }
        public static bool DontUseMagneto { get => DontUseMagneto_; set => DontUseMagneto_ = value; }
        public override bool UseMagnetometer => true;

        public MadgwickPoseEstimator(float sampleRate, AxisSystems axisSystem) : base(sampleRate, axisSystem)
        {
        }

        public override void Init()
        {
            GainImu_ = GainImu;
            GainMarg_ = GainMarg;
            DontUseMagneto_ = DontUseMagneto;
        }

        /// <summary>
        /// Returns identity when acceleration is null and falls back to the gyro-only overload when
        /// the magnetometer is missing or disabled.
        /// </summary>
        protected override QuaternionD ComputeOrientation(double[] accelero, double[] gyro, double[] magneto)
        {
            QuaternionD q;
            if (accelero == null)
            {
                return q = QuaternionD.Identity;
            }
            // The accelero null test here can never be true, since the case already returned
            // above.
            if (magneto == null || accelero == null || DontUseMagneto_)
            {
                q = ComputeOrientation(accelero, gyro);
                return q;
            }
            // Gyro readings arrive in degrees per second and are converted to radians per second,
            // e.g. 90 deg/s becomes about 1.571 rad/s.
            float gx = (float)(gyro[0] * Math.PI / 180);
            float gy = (float)(gyro[1] * Math.PI / 180);
            float gz = (float)(gyro[2] * Math.PI / 180);
            // The step uses Sensor.SampleRate, not this estimator's own SampleRate, so Sensor must
            // be set before the first call or this throws.
            var sampleInterval = 1.0 / Sensor.SampleRate;
            double q0 = Qest.W; double q1 = Qest.X; double q2 = Qest.Y; double q3 = Qest.Z;

            // Normalised accelerometer and magnetometer readings.
            VectorD measAccelNorm = new VectorD(accelero[0], accelero[1], accelero[2]).Normalized;
            VectorD measMagnNorm = new VectorD(magneto[0], magneto[1], magneto[2]).Normalized;
            double ax = measAccelNorm.X, ay = measAccelNorm.Y, az = measAccelNorm.Z;
            double mx = measMagnNorm.X, my = measMagnNorm.Y, mz = measMagnNorm.Z;

            double q0q0 = q0 * q0, q0q1 = q0 * q1, q0q2 = q0 * q2, q0q3 = q0 * q3;
            double q1q1 = q1 * q1, q1q2 = q1 * q2, q1q3 = q1 * q3;
            double q2q2 = q2 * q2, q2q3 = q2 * q3, q3q3 = q3 * q3;

            // Reference direction of the Earth's field: the measured field rotated to the Earth frame, with its
            // horizontal part brought onto the X axis.
            double hx = 2 * (mx * (0.5 - q2q2 - q3q3) + my * (q1q2 - q0q3) + mz * (q1q3 + q0q2));
            double hy = 2 * (mx * (q1q2 + q0q3) + my * (0.5 - q1q1 - q3q3) + mz * (q2q3 - q0q1));
            double bx = Math.Sqrt(hx * hx + hy * hy);
            double bz = 2 * (mx * (q1q3 - q0q2) + my * (q2q3 + q0q1) + mz * (0.5 - q1q1 - q2q2));

            // Objective function: the gravity and field directions the estimate predicts minus the measured ones.
            double fgx = 2 * (q1q3 - q0q2) - ax;
            double fgy = 2 * (q0q1 + q2q3) - ay;
            double fgz = 2 * (0.5 - q1q1 - q2q2) - az;
            double fbx = 2 * bx * (0.5 - q2q2 - q3q3) + 2 * bz * (q1q3 - q0q2) - mx;
            double fby = 2 * bx * (q1q2 - q0q3) + 2 * bz * (q0q1 + q2q3) - my;
            double fbz = 2 * bx * (q0q2 + q1q3) + 2 * bz * (0.5 - q1q1 - q2q2) - mz;

            // Gradient: the transposed Jacobian of the objective times the objective.
            double s0 = -2 * q2 * fgx + 2 * q1 * fgy
                        - 2 * bz * q2 * fbx + (-2 * bx * q3 + 2 * bz * q1) * fby + 2 * bx * q2 * fbz;
            double s1 = 2 * q3 * fgx + 2 * q0 * fgy - 4 * q1 * fgz
                        + 2 * bz * q3 * fbx + (2 * bx * q2 + 2 * bz * q0) * fby + (2 * bx * q3 - 4 * bz * q1) * fbz;
            double s2 = -2 * q0 * fgx + 2 * q3 * fgy - 4 * q2 * fgz
                        + (-4 * bx * q2 - 2 * bz * q0) * fbx + (2 * bx * q1 + 2 * bz * q3) * fby + (2 * bx * q0 - 4 * bz * q2) * fbz;
            double s3 = 2 * q1 * fgx + 2 * q2 * fgy
                        + (-4 * bx * q3 + 2 * bz * q1) * fbx + (-2 * bx * q0 + 2 * bz * q2) * fby + 2 * bx * q1 * fbz;

            // Quaternion rate from the gyro alone: qDot = 0.5 * q ⊗ (0, gx, gy, gz).
            double qDot1 = 0.5 * (-q1 * gx - q2 * gy - q3 * gz);
            double qDot2 = 0.5 * (q0 * gx - q3 * gy + q2 * gz);
            double qDot3 = 0.5 * (q3 * gx + q0 * gy - q1 * gz);
            double qDot4 = 0.5 * (-q2 * gx + q1 * gy + q0 * gz);

            
            // The gradient is scaled to unit length; if all four components are zero the division yields NaN.
            QuaternionD orD = new QuaternionD(s0, s1, s2, s3);
           
            orD *= 1.0 / Math.Sqrt(Math.Pow(orD.W, 2) + Math.Pow(orD.X, 2) + Math.Pow(orD.Y, 2) + Math.Pow(orD.Z, 2));
            


             // Correction step: move against the normalised gradient, scaled by the MARG gain.
             qDot1 -= GainMarg_ * orD.W;
             qDot2 -= GainMarg_ * orD.X;
             qDot3 -= GainMarg_ * orD.Y;
             qDot4 -= GainMarg_ * orD.Z;



            // Euler integration over one sample interval, e.g. at 12.5 Hz each step spans 0.08 s.
            q0 = Qest.W + qDot1 * sampleInterval;
            q1 = Qest.X + qDot2 * sampleInterval;
            q2 = Qest.Y + qDot3 * sampleInterval;
            q3 = Qest.Z + qDot4 * sampleInterval;
            
            // Renormalising keeps the result a unit quaternion despite the integration drift.
            double norm = 1.0f / Math.Sqrt(q0 * q0 + q1 * q1 + q2 * q2 + q3 * q3);
            q0 *= norm;
            q1 *= norm;
            q2 *= norm;
            q3 *= norm;
           

            q = new QuaternionD(q0, q1, q2, q3);
            return q;
        }


    }
}
