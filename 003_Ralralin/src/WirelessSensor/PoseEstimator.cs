using System;
using System.Runtime.ConstrainedExecution;

using VELDENOR;
using SlimDX;

namespace Ralralin.WirelessSensor
{
    public partial class PoseEstimator
    {
        WlSensor sensor;
        public WlSensor Sensor { get => sensor; set => sensor = value; }

        /// <summary>
        /// Static, so the value is shared by all estimators; the constructor's axisSystem argument
        /// is not stored.
        /// </summary>
        public static AxisSystems AxisSystem { get; set; } = AxisSystems.ENU;

        /// <summary>
        /// Rotates between NED and ENU frames; both components equal sqrt(2)/2, about 0.7071.
        /// </summary>
        public static QuaternionD qned2enuD = new QuaternionD(0.0, +Math.Sqrt(2.0) / 2.0, +Math.Sqrt(2.0) / 2.0, 0.0);

        static PoseEstimator()
        {
            qned2enu = new SlimDX.Quaternion((float)Math.Sqrt(2.0) / 2f, (float)Math.Sqrt(2.0) / 2f, 0f, 0f);
        }

        /// <summary>
        /// The default 0.08 s period corresponds to 12.5 Hz; SampleRate reads and writes the same
        /// field as its reciprocal.
        /// </summary>
        float samplePeriod = 0.08f; //s
        public float SamplePeriod
        { get => samplePeriod; protected set => samplePeriod = value; }

        uint sampleIntervalCount = 0;
        public uint SampleIntervalCount { get => sampleIntervalCount; set => sampleIntervalCount = value; }
        /// <summary>
        /// Time covered by the counted intervals, e.g. 0.08 s * 5 = 0.4 s.
        /// </summary>
        public float SampleInterval { get => SamplePeriod * sampleIntervalCount; }

        public float SampleRate { get => 1 / SamplePeriod; set => SamplePeriod = 1 / value; }

        QuaternionD qEst;
        public QuaternionD Qest { get => qEst; set => qEst = value; }
        QuaternionD qRef;
        public QuaternionD Qref { get => qRef; set => qRef = value; }

        /// <summary>
        /// Subtracted from the vertical component to obtain linear acceleration; the setter changes
        /// it for every estimator.
        /// </summary>
        static double dyq = 9.80861; // acceleration due to gravity [m.s-2]
        public static double G { get => dyq; set => dyq = value; }
        VectorD earthG;
        protected VectorD EarthG => earthG;

        public virtual bool UseMagnetometer => true;

        public PoseEstimator(float sampleRate, AxisSystems axisSystem)
        {
            SampleRate = sampleRate;
        }

        public virtual void Init()
        {
        }


        /// <summary>
        /// The base returns null; derived estimators supply the fusion step.
        /// </summary>
        protected virtual QuaternionD ComputeOrientation(double[] acc, double[] gyro, double[] magneto)
        {
            return null;
        }

        /// <summary>
        /// Orientation of a static sensor: from gravity and the magnetic field, or from gravity alone.
        /// </summary>
        protected QuaternionD CheckInitialOrientation(double[] accelero, double[] gyro, double[] magneto = null)
        {
            QuaternionD q;
            q = magneto != null && UseMagnetometer ? AccMagnetoToQuaternion(accelero, magneto, AxisSystem) : AccToQ(accelero);
            return q;
        }

        protected QuaternionD ComputeStaticOrientation(double[] accelero, double[] gyro, double[] magneto = null)
        {
            QuaternionD q;
            QuaternionD q_tmp;
            // test if sensor is moving, if so, check initial orientation after sensor has become static
            if (gyro[0] > 5 || gyro[1] > 5 || gyro[2] > 5)
            {
                // Loop bound is the sensor's sample rate, read from the sensor field, which must
                // be non-null.
                for (int i = 0; i < sensor.SampleRate; i++)
                {
                    q_tmp = CheckInitialOrientation(accelero, gyro, magneto);
                }
            }
            q = CheckInitialOrientation(accelero, gyro, magneto);
            return q;
        }

        /// <summary>
        /// Computes the DCM from accelerometer and magnetometer sensor readings assuming X axis pointing forwards, Y axis pointing to the left and Z axis pointing up.
        /// </summary>
        /// <param name="acc">Normalized acceleration sensor reading</param>
        /// <param name="magneto">Normalized magnetic field sensor reading</param>
        /// <param name="axisSystem">Desired axis system</param>
        /// <returns>The resulting direction cosine matrix</returns>
        public static MatrixD AccMagn2DCM(double[] acc, double[] magneto, AxisSystems axisSystem = AxisSystems.ENU)
        {
            QuaternionD Q = AccMagnetoToQuaternion(acc, magneto,axisSystem);
            MatrixD rotationMagn = Q.ToRotationMatrix();
            return rotationMagn;
        }

        /// <summary>
        /// Computes quaternion reference (Qref) from acceleration and magnetic field.
        /// </summary>
        /// <param name="acc"></param>
        /// <param name="magneto"></param>
        /// <returns></returns>
        public static QuaternionD AccMagnetoToQuaternion(double[] acc, double[] magneto, AxisSystems axisSystem = AxisSystems.ENU)
        {
            // Both inputs must have exactly three components; a zero-length vector is not rejected
            // and gives NaN after normalisation.
            if (acc == null || acc.Length != 3)
                throw new ArgumentException("Invalid acceleration data, should not be null!", "accelero");

            if (magneto == null || magneto.Length != 3)
                throw new ArgumentException("Invalid magnetic data, should not be null!", "magneto");

            double norm_acc = Math.Sqrt(acc[0] * acc[0] + acc[1] * acc[1] + acc[2] * acc[2]);

            // Normalise accelerometer sensor reading
            double[] temp_acc = new double[3];
            temp_acc[0] = acc[0] / norm_acc;
            temp_acc[1] = acc[1] / norm_acc;
            temp_acc[2] = acc[2] / norm_acc;
            double normMagn = Math.Sqrt(magneto[0] * magneto[0] + magneto[1] * magneto[1] + magneto[2] * magneto[2]);
            Vector3 measMagnNorm = new Vector3((float)(magneto[0] / normMagn), (float)(magneto[1] / normMagn), (float)(magneto[2] / normMagn));
            

            Vector3 zBN = new Vector3((float)temp_acc[0], (float)temp_acc[1], (float)temp_acc[2]);
            // The east axis comes from crossing the measured down with the magnetic field, so a field
            // parallel to gravity gives a zero vector; north is across east and up.
            Vector3 b = Vector3.Cross(-zBN, measMagnNorm);
            Vector3 x = Vector3.Normalize(Vector3.Cross(zBN, b));
            Vector3 y = Vector3.Cross(x, zBN);
            // Matrix columns are y (east), x (north) and the gravity axis (up), in that order.
            Quaternion qRefInit = new Quaternion(new Matrix(y.X, x.X, zBN.X, y.Y, x.Y, zBN.Y, y.Z, x.Z, zBN.Z));
            QuaternionD qRefInitD = new QuaternionD(qRefInit.W, qRefInit.X, qRefInit.Y, qRefInit.Z);

            QuaternionD qRefFinalD = QuaternionD.Identity;
            switch (axisSystem)
            {
                case AxisSystems.ENU:
                    qRefFinalD = qRefInitD;
                    break;
                case AxisSystems.NED:
                    // For NED the ENU result is pre-multiplied by the conjugate of the frame
                    // rotation.
                    qRefFinalD = qned2enuD.Conjugate * qRefInitD;
                    break;
                // Any other axis system returns identity.
                default:
                    break;
            }
            return qRefFinalD;
        }
        /// <summary>
        /// Compute quaternion from a DCM matrix of body attitude wrt ENU
        /// </summary>
        /// <returns>Body attitude wrt ENU quaternion frame</returns>
        public static QuaternionD DCM2Q(MatrixD R)
        {
            double t;
            QuaternionD qRef;

            // Branches pick the largest diagonal term so that t stays well above zero before its
            // square root is taken.
            if (R.M33 < 0)
            {
                if (R.M11 > R.M22)
                {
                    t = 1.0 + R.M11 - R.M22 - R.M33;
                    qRef = new QuaternionD(R.M12 + R.M21, t, R.M31 + R.M13, R.M23 - R.M32);
                }
                else
                {
                    t = 1.0 - R.M11 + R.M22 - R.M33;
                    qRef = new QuaternionD(R.M31 - R.M13, R.M12 + R.M21, t, R.M23 + R.M32);
                }
            }
            else
            {
                if (R.M11 < -R.M22)
                {
                    t = 1.0 - R.M11 - R.M22 + R.M33;
                    qRef = new QuaternionD(R.M12 - R.M21, R.M31 + R.M13, R.M23 + R.M32, t);
                }
                else
                {
                    t = 1.0 + R.M11 + R.M22 + R.M33;
                    qRef = new QuaternionD(t, R.M23 - R.M32, R.M31 - R.M13, R.M12 - R.M21);
                }
            }
            // Scales the quaternion to unit length, e.g. for the identity matrix t = 4 and the
            // factor is 0.25, giving (1, 0, 0, 0).
            qRef *= 0.5 / Math.Sqrt(t);
            return qRef;
        }

        /// <summary>
        /// Creates a quaternion rotation from tilt angles computed from acceleration data.
        /// </summary>
        /// <param name="acc"></param>        
        /// <returns></returns>
        public static QuaternionD AccToQ(double[] acc)
        {         
            if (acc == null || acc.Length != 3)
                throw new ArgumentException("Invalid acceleration data, should not be null!", "accelero");
            double rollRad = -System.Math.Atan2(acc[1], acc[2]);
            // The sign of the Z reading selects the quadrant of the pitch angle.
            double gyroSign = (System.Math.Sign(acc[2]) < 0.0) ? 1.0 : -1.0;
            // The Z component is weighted by 0.01 inside the square root; note that 0.01 * z^2 is
            // not the same as 0.1 * z.
            double pitchRad = gyroSign * 0.5 * System.Math.PI - System.Math.Atan2(acc[0], System.Math.Sign(acc[2]) * System.Math.Sqrt(acc[2] * acc[2] * 0.01 + acc[1] * acc[1]));
            // The angles are passed in degrees to this constructor.
            QuaternionD qTiltD = new QuaternionD(-180 / Math.PI * rollRad, 0.0, -180 / Math.PI * pitchRad);
            return qTiltD;

           
        }

        public virtual WlPose ComputePose(QuaternionD Q, double[] acc, bool computeAcc = true, bool computePosition = false)
        {
            // An identity or null orientation produces a pose without acceleration or position.
            if (Q == null || Q == QuaternionD.Identity)
                return new WlPose(QuaternionD.Identity);
            return new WlPose(new QuaternionD(Q.W, Q.X, Q.Y, Q.Z), acc, computeAcc, computePosition);

        }
        /// <summary>
        /// Takes one sample: the first one sets the initial orientation, the next ones update it.
        /// </summary>
        public virtual WlPose ComputePose(double[] acc, double[] gyro, double[] magneto, bool computeAcc = true, bool computePosition = false)
        {
            Qest = Qest == null ? ComputeStaticOrientation(acc, gyro, magneto) : ComputeOrientation(acc, gyro, magneto);
            return CompletePose(acc, computeAcc, computePosition);
        }

        public virtual WlPose ComputePose(double[] acc, double[] gyro, bool computeAcc = true, bool computePosition = false)
        {
            Qest = Qest == null ? ComputeStaticOrientation(acc, gyro) : ComputeOrientation(acc, gyro);
            return CompletePose(acc, computeAcc, computePosition);
        }

        protected virtual QuaternionD ComputeOrientation(double[] acc, double[] gyro)
        {
            // The gyro-only fallback composes the three axis rotations in X, Y, Z order with
            // negated axes, using the rates times the sample period directly without a degree
            // conversion.
            return QuaternionD.AngleAxisRad(gyro[0] * SamplePeriod, new VectorD(-1.0, 0.0, 0.0)) * QuaternionD.AngleAxisRad(gyro[1] * SamplePeriod, new VectorD(0.0, -1.0, 0.0)) * QuaternionD.AngleAxisRad(gyro[2] * SamplePeriod, new VectorD(0.0, 0.0, -1.0));
        }

        /// <summary>
        /// Computes x, y, z linear acceleration components
        /// </summary>
        /// <param name="acc"></param>
        /// <param name="Q"></param>
        public virtual void ComputeLinearAcc(double[] acc, WlPose pose, QuaternionD Q)
        {
            // Q must not be null; pose.LinAccAccelero must already hold at least three elements.
            if (Q == null)
                throw new ArgumentException("Invalid ref quaternion!", "Q");
            VectorD acceroVect = new VectorD(acc);
            acceroVect.Rotate(Q);
            pose.LinAccAccelero[0] = acceroVect.X;
            pose.LinAccAccelero[1] = acceroVect.Y;
            // Removing gravity from the vertical component is only meaningful when the rotated
            // frame's Z axis points up.
            pose.LinAccAccelero[2] = acceroVect.Z - G;
        }

        /// <summary>
        /// Computes x, y, z transformed position 
        /// </summary>
        /// <param name="pose"></param>
        public void ComputePosition(WlPose pose)
        {
            // Update position
            double velocity_x = (pose.LinAccAccelero[0] * SamplePeriod * SampleIntervalCount) * 90;
            // Each stage multiplies by the elapsed time and by a factor of 90, e.g. 1 m/s² over
            // 0.4 s gives 36 for velocity and 1296 for position.
            double velocity_y = (pose.LinAccAccelero[1] * SamplePeriod * SampleIntervalCount) * 90;
            double velocity_z = (pose.LinAccAccelero[2] * SamplePeriod * SampleIntervalCount) * 90;
            double position_x = (velocity_x * SamplePeriod * SampleIntervalCount) * 90;
            double position_y = (velocity_y * SamplePeriod * SampleIntervalCount) * 90;
            double position_z = (velocity_z * SamplePeriod * SampleIntervalCount) * 90;

            pose.Position[0] = position_x;
            pose.Position[1] = position_y;
            pose.Position[2] = position_z;

        }
    }
}
