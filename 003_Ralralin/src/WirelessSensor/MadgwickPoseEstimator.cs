/*
 * Orientation filter that advances the base class's current estimate Qest by one accelerometer,
 * gyroscope and magnetometer sample. With no acceleration it returns identity. With no
 * magnetometer reading, or when the static DontUseMagneto flag is set, it falls back to the base
 * class's gyro-only update. Otherwise it converts the gyro rates to radians, builds a unit
 * correction direction from measured and estimated vectors, and subtracts that direction, scaled
 * by GainMarg, from the gyro quaternion rate. It then integrates over one interval derived from
 * the sensor's sample rate and renormalises. The gains and the flag are static, so every instance
 * shares them.
 */
using System;

using VELDENOR;

namespace Ralralin.WirelessSensor
{
    public class MadgwickPoseEstimator : PoseEstimator
    {
        static double GainImu_ = 0.033;
        static double GainMarg_ = 0.041;
        static bool DontUseMagneto_ = false;
        /// <summary>
        /// Static properties write straight to the shared fields, so a change reaches every
        /// instance at once.
        /// </summary>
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
        /// Expects three-element arrays: acceleration, gyro rates in degrees per second, and
        /// magnetometer. Qest must already hold the previous estimate; ComputePose sets it from a
        /// static orientation on the first sample.
        /// </summary>
        protected override QuaternionD ComputeOrientation(double[] accelero, double[] gyro, double[] magneto)
        {
            QuaternionD q;
            // A null acceleration resets the result to identity rather than keeping the previous
            // estimate.
            if (accelero == null)
            {
                return q = QuaternionD.Identity;
            }
            if (magneto == null || accelero == null || DontUseMagneto_)
            {
                // The base two-argument update builds its rotation from the gyro values and
                // SamplePeriod alone.
                q = ComputeOrientation(accelero, gyro);
                return q;
            }
            // Gyro rates arrive in degrees per second; for example, 90 °/s becomes about 1.571
            // rad/s.
            float gx = (float)(gyro[0] * Math.PI / 180);
            float gy = (float)(gyro[1] * Math.PI / 180);
            float gz = (float)(gyro[2] * Math.PI / 180);
            // The step length in seconds is the inverse of the sensor's rate; for example, 12.5 Hz
            // gives 0.08 s.
            var sampleInterval = 1.0 / Sensor.SampleRate;
            float normAccel =  (float)Math.Sqrt((accelero[0] * accelero[0]) + (accelero[1] * accelero[1]) + (accelero[2] * accelero[2]));
            // A zero-length acceleration would make the normalisations below divide by zero, so
            // the previous estimate is returned unchanged.
            if (normAccel == 0)
            {
                return Qest;
            }

            // These float-cast products of the previous estimate's components feed the centralDell
            // term.
            float q0q0 = (float)(Qest.W * Qest.W);
            float q0q1 = (float)(Qest.W * Qest.X);
            float q0q2 = (float)(Qest.W * Qest.Y);
            float q0q3 = (float)(Qest.W * Qest.Z);

            float q1q1 = (float)(Qest.X * Qest.X);
            float q1q2 = (float)(Qest.X * Qest.Y);
            float q1q3 = (float)(Qest.X * Qest.Z);

            float q2q2 = (float)(Qest.Y * Qest.Y);
            float q2q3 = (float)(Qest.Y * Qest.Z);
            float q3q3 = (float)(Qest.Z * Qest.Z);

            double q0 = Qest.W; double q1 = Qest.X; double q2 = Qest.Y; double q3 = Qest.Z;

            // Acceleration is rotated back by the current estimate and scaled to unit length; a
            // zero reading has already returned above.
            VectorD measAccelNorm = new VectorD(accelero).RotateInverse(Qest).Normalized;
            
            // The magnetometer reading is normalised in the sensor frame as read, without being
            // rotated by Qest.
            VectorD measMagnNorm = new VectorD(magneto[0], magneto[1], magneto[2]).Normalized;
            
            // et is the rotated gravity direction plus the unit Z axis; it is zero only when the
            // rotated acceleration points exactly along -Z.
            VectorD et = measAccelNorm + VectorD.Zaxis;


            VectorD hRotNorm = new VectorD(measMagnNorm.X * et.X + measMagnNorm.Y * et.Y - measMagnNorm.Z * et.Z
             , measMagnNorm.X * et.Y - measMagnNorm.Y * et.X
             , measMagnNorm.X * et.X + measMagnNorm.Y * et.Y + measMagnNorm.Z * et.Z);

            // centralDell is scaled to length 2*GainMarg_, which is 0.082 with the default 0.041.
            // estAccelNorm below divides that factor back out to get a unit vector.
            VectorD centralDell = new VectorD(q2q3 + q0q1, q0q0 + q3q3 - 0.5, q2q2 - q0q2 - q0q1 - 0.5).Normalized * (2 * GainMarg_);

            // Each dell vector is a weight built from the previous components and et. Each one is
            // multiplied by a single scalar error term in orPrio1 or orPrio2.
            VectorD dell1Ds = new VectorD(-2 * q2 * et.X, 2 * q3 * et.Y, -2 * q0 * et.Z + 2 * q1 * et.X);
            VectorD dell2Ds = new VectorD(2 * q1 * et.Y, 2 * q0 * et.X + 2 * q3 * et.Z, 2 * q2 * et.Z);
            VectorD dell3Ds = new VectorD(2 * q0 * et.Y - 4 * q1 * et.Z, 2 * q3 * et.X - 4 * q2 * et.Z, 2 * q0 * et.X + 2 * q3 * et.Y);

            VectorD dell4Ds = new VectorD(-2 * q3 * et.X + 2 * q1 * et.Z, 2 * q2 * et.X - 4 * q1 * et.Y + 2 * q0 * et.Z, centralDell.Y);

            VectorD dell1Tb = new VectorD(-2 * q0 * et.X + 2 * q2 * et.Z - 4 * q1 * et.Y, 2 * q1 * et.Z - 4 * q1 * et.X, centralDell.Y);
            VectorD dell2Tb = new VectorD(2 * q1 * et.X + 2 * q3 * et.Z - 4 * q2 * et.Y, 2 * q0 * et.Z - 4 * q2 * et.X, 2 * q1 * et.Z - 4 * q2 * et.Y);

            VectorD dell3Tb = new VectorD(2 * q2 * et.X, 2 * q2 * et.Z - 4 * q3 * et.Y, 2 * q1 * et.X - 4 * q3 * et.Z);
            VectorD dell4Tb = new VectorD(2 * q3 * et.X + 4 * q0 * et.Y, 2 * q0 * et.X - 4 * q0 * et.Z, 2 * q3 * et.X - 4 * q0 * et.Y);

            VectorD dell1OfdCt = new VectorD(2 * q0 * et.Y - 4 * q1 * et.X - 2 * q3 * et.X, -2 * q1 * et.Z - 4 * q2 * et.X - 2 * q3 * et.Y - 4 * et.Y, -2 * q0 * et.X - 4 * q3 * et.Z + 2 * q1 * et.X);

            VectorD dell2OfdTb = new VectorD(2 * q0 * et.X - 4 * q2 * et.X + 2 * q1 * et.Z, 2 * q1 * et.X - 4 * q3 * et.X + 2 * q3 * et.Z - 4 * et.Z, -4 * q2 * et.Y - 4 * q0 * et.X - 4 * q3 * et.Z);

            VectorD dell3OfdCt = new VectorD(2 * q1 * et.X + 2 * q2 * et.Z - 4 * q3 * et.X + 2 * q2 * et.Z - 4 * q3 * et.Y, 2 * q0 * et.Z - 4 * q0 * et.X + 2 * q3 * et.Z - 4 * q0 * et.Y, 2 * q1 * et.Z - 4 * q0 * et.X - 4 * q3 * et.X + 2 * q3 * et.Y - 4 * q0 * et.Y);
            VectorD dell4OfdTb = new VectorD(-2 * q2 * et.Z + 2 * q1 * et.X + 4 * q0 * et.Y - 4 * q0 * et.X + 2 * q3 * et.X + 2 * q1 * et.Z - 4 * q0 * et.Z, 2 * q0 * et.Y + 4 * q1 * et.X - 4 * q0 * et.X - 4 * q2 * et.X + 2 * q2 * et.Z - 4 * q0 * et.Y - 4 * q2 * et.Z, 2 * q0 * et.X - 4 * q1 * et.Y + 2 * q2 * et.Y);



            // The raw, unrotated acceleration is normalised again here; its differences from
            // estAccelNorm are the scalar errors that weight the dell vectors.
            VectorD measAccel = new VectorD(accelero[0], accelero[1], accelero[2]);
            double normAccel2 = measAccel.Magnitude;
            VectorD measAccelNorm2 = measAccel / normAccel2;
            VectorD estAccelNorm = centralDell* (1 / (2 * GainMarg_));
           

            // The gyro-only quaternion rate is half the product of the previous estimate and the
            // pure quaternion (0, gx, gy, gz).
            double qDot1 = 0.5 * (-q1 * gx - q2 * gy - q3 * gz);
            double qDot2 = 0.5 * (q0 * gx - q3 * gy + q2 * gz);
            double qDot3 = 0.5 * (q3 * gx + q0 * gy - q1 * gz);
            double qDot4 = 0.5 * (-q2 * gx + q1 * gy + q0 * gz);

            
            VectorD orPrio1 = (dell1Ds * hRotNorm.Z + dell2Ds * hRotNorm.X + dell3Ds * (measAccelNorm2.X - estAccelNorm.X) + dell4Ds * (measAccelNorm2.Y - estAccelNorm.Y) + centralDell *  measMagnNorm.Z +dell1Tb*measAccelNorm2.X + dell2Tb*measAccelNorm2.Y
                            +dell3Tb*measMagnNorm.X +dell4Tb*measMagnNorm.Y);

            VectorD orPrio2 = (dell1OfdCt *( measAccelNorm2.Z -estAccelNorm.Z) +dell2OfdTb *  (measAccelNorm2.Z - estAccelNorm.Z) + dell3OfdCt * (measAccelNorm2.X - estAccelNorm.X) + dell4OfdTb* (measAccelNorm2.Y - estAccelNorm.Y) +centralDell* (measAccelNorm2.Z - estAccelNorm.Z)); 
            // The two vector sums make the vector part of a quaternion, which is then scaled to unit
            // length; if all four components are zero the division yields NaN.
            QuaternionD orD = new QuaternionD(0.0, orPrio1 + orPrio2);
           
            orD *= 1.0 / Math.Sqrt(Math.Pow(orD.W, 2) + Math.Pow(orD.X, 2) + Math.Pow(orD.Y, 2) + Math.Pow(orD.Z, 2));
            


             // Because orD was built with W = 0, qDot1 gets no correction. The other three rates
             // step against the unit direction by GainMarg_ per second, whatever the size of the
             // error.
             qDot1 -= GainMarg_ * orD.W;
             qDot2 -= GainMarg_ * orD.X;
             qDot3 -= GainMarg_ * orD.Y;
             qDot4 -= GainMarg_ * orD.Z;



            // This is a single Euler step; for example, W 1, qDot1 0.2 and an interval of 0.08
            // give 1.016 before normalising.
            q0 = Qest.W + qDot1 * sampleInterval;
            q1 = Qest.X + qDot2 * sampleInterval;
            q2 = Qest.Y + qDot3 * sampleInterval;
            q3 = Qest.Z + qDot4 * sampleInterval;
            
            // The Euler step drifts off unit length, so all four components are rescaled; the 1.0f
            // literal is widened to double.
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
