using VELDENOR;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// Calibration of an inertial sensor: accelerometer and gyroscope biases, magnetometer hard and soft iron
    /// corrections, dip pole and the reference orientations from the inertial to the body frame.
    /// </summary>
    public class WlCalibration
    {
        public WlCalibration() { }

        /// <summary>Takes the gravity of the "Calibration" section of the INI file, when there is one.</summary>
        public WlCalibration(CUIniFile iniFile)
        {
            if (iniFile == null)
                return;
            for (int k = 0; k < 3; k++)
                Gravity[k] = iniFile.GetDouble("Calibration", "Gravity" + "XYZ"[k], Gravity[k]);
        }

        public bool IStoBS_Calibrated { get; set; }
        public double[] AccBias { get; set; } = new double[3];
        public double[] GyroBias { get; set; } = new double[3];
        /// <summary>Inverse soft-iron matrix of the magnetometer.</summary>
        public MatrixD W_1 { get; set; }
        /// <summary>Magnetic dip pole.</summary>
        public VectorD Vhi { get; set; }
        public QuaternionD Qref { get; set; }
        public QuaternionD Qrepcal { get; set; }
        public EulerTransformations Transformation { get; set; }
        public double MagnetometerScaleX { get; set; } = 1.0;
        public double MagnetometerScaleY { get; set; } = 1.0;
        public double MagnetometerScaleZ { get; set; } = 1.0;
        public double MagnetometerBiasX { get; set; }
        public double MagnetometerBiasY { get; set; }
        public double MagnetometerBiasZ { get; set; }
        /// <summary>Gravity the accelerations are corrected of, m/s2.</summary>
        public double[] Gravity { get; set; } = new double[3];

        /// <summary>
        /// Rotation from the sensor axes to the test axes: the reference orientation once calibrated, else the
        /// one that brings the gravity on the vertical axis (identity when no gravity is known).
        /// </summary>
        public QuaternionD ComputeAxesRotation(double jumpForwardDuration)
        {
            if (Qref != null)
                return Qref;
            return Gravity[0] == 0 && Gravity[1] == 0 && Gravity[2] == 0 ? QuaternionD.Identity : PoseEstimator.AccToQ(Gravity);
        }
    }
}
