using VELDENOR;

namespace Ralralin.Document_Forms.Calibration
{
    /// <summary>
    /// Calibration points: a point of the calibration object in the world and where one camera
    /// sees it.
    /// </summary>
    public static class CalibrationPoints
    {
        public class CalibPoint
        {
            public CalibPoint(PointD image, double x, double y, double z)
            {
                Image = image;
                X = x;
                Y = y;
                Z = z;
            }

            /// <summary>Position in the camera image, in pixels.</summary>
            public PointD Image { get; set; }

            /// <summary>Position in the world.</summary>
            public double X { get; set; }
            public double Y { get; set; }
            public double Z { get; set; }
        }
    }
}
