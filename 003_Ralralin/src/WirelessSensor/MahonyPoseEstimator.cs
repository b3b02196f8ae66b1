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
        /// Integral error term; it persists across calls and starts from the VectorD default.
        /// </summary>
        VectorD Eint;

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
            // The accelero null test here can never be true, since the case already returned
            // above.
            if (magneto == null || accelero == null || DontUseMagneto_)
            {
                return ComputeOrientation(accelero, gyro);
            }
            float gx = (float)(gyro[0] * Math.PI / 180);
            float gy = (float)(gyro[1] * Math.PI / 180);
            float gz = (float)(gyro[2] * Math.PI / 180);
            var sampleInterval = 1.0 / Sensor.SampleRate;
            float normAccel = (float)Math.Sqrt((accelero[0] * accelero[0]) + (accelero[1] * accelero[1]) + (accelero[2] * accelero[2]));

            VectorD v = new VectorD(accelero).RotateInverse(Qest).Normalized;

            VectorD measMagn = new VectorD(magneto[0], magneto[1], magneto[2]);
            double normMagn2 = measMagn.Magnitude;
            // A zero magnetic reading makes normMagn2 zero and fills this vector with NaN or
            // infinity.
            VectorD measMagnNorm = new VectorD(magneto[0] / normMagn2, magneto[1] / normMagn2, magneto[2] / normMagn2);
            VectorD hRotNorm;
            hRotNorm = measMagnNorm.RotateInverse(Qest).Normalized;

            // Integral feedback runs only when Ki is positive; setting Ki to 0 leaves Eint
            // untouched and the gyro rates unbiased.
            if (Ki_ > 0.0)
            {
                Eint = Eint + VectorD.Cross(v, -v.GetUnit()) * Ki_ * sampleInterval;

                // The accumulated integral error is added as a bias to the gyro rates used in the
                // rate equations below.
                gx = gx + (float)Eint.X;
                gy = gy + (float)Eint.Y;
                gz = gz + (float)Eint.Z;
            }

            VectorD Gyro2 = new VectorD(gx, gy, gz);
            VectorD b = new VectorD(new QuaternionD(0.0, VectorD.Cross(v, hRotNorm)));

            VectorD cn = new VectorD(2 * Qest.X * Qest.Y + 2 * Qest.W * Qest.Z, 2 * Qest.W * Qest.W - 1 + 2 * Qest.Y * Qest.Y, 2 * Qest.Y * Qest.Z - 2 * Qest.W * Qest.X);
            VectorD c2 = new VectorD(2 * Qest.X * Qest.Z - 2 * Qest.W * Qest.X, 2 * Qest.Y * Qest.Z + 2 * Qest.W * Qest.X, 2 * Qest.W * Qest.W - 1 + 2 * Qest.Z * Qest.Z);

            VectorD circfunct=  Gyro2*(cn*cn+c2*c2)*sampleInterval;

            VectorD gyroD= Gyro2* sampleInterval+circfunct;
            
            VectorD ofsD = v * gyroD + Kp_ * gyroD;
            
            // Drops the proportional correction when the rotated acceleration has zero length.
            if ((v - VectorD.Zero).Magnitude < double.Epsilon)
            {
                ofsD = VectorD.Zero;
            }
            //*** Calcul quaternion
            double q0 = Qest.W; double q1 = Qest.X; double q2 = Qest.Y; double q3 = Qest.Z;

            double qDot1 = 0.5 * (-q1 * gx - q2 * gy - q3 * gz);
            double qDot2 = 0.5 * (q0 * gx + q2 * gz - q3 * gy);
            double qDot3 = 0.5 * (q0 * gy - q1 * gz + q3 * gx);
            double qDot4 = 0.5 * (q0 * gz + q1 * gy - q2 * gx);

            // Only the first three rate components get a correction; ofsD has just three
            // components, so qDot4 stays uncorrected.
            qDot1 += ofsD.X;
            qDot2 += ofsD.Y;
            qDot3 += ofsD.Z;

            q0 += qDot1 * sampleInterval;
            q1 += qDot2 * sampleInterval;
            q2 += qDot3 * sampleInterval;
            q3 += qDot4 * sampleInterval;

            // Renormalising keeps the result a unit quaternion after the integration step.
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
