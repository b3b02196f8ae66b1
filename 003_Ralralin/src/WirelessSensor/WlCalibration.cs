using VELDENOR;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// Calibration of an inertial sensor: accelerometer and gyroscope biases, magnetometer hard and soft iron
    /// corrections, dip pole and the reference orientations from the inertial to the body frame.
    /// </summary>
    public class WlCalibration
    {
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
    }
}
