/*
 * A list of calibration points for one camera that also carries the camera index and the principal
 * point u0, v0 taken from the computed internal parameters.
 */
using Ralralin.DocClasses;
using System.Collections.Generic;

namespace Ralralin.Document_Forms.Calibration
{
    internal class CalibPointsList : List<CalibrationPoints.CalibPoint>
    {
        /// <summary>
        /// A public field set through the object initializer when the form starts a new grab; the
        /// form uses it as the index into its camera parameter array.
        /// </summary>
        public int camIndex;
        private double u0;
        private double v0;
        private CameraInternalParam cameraParam;
        private IntrinsicParameters intrinsicParams;
        private bool isAdjusted;

        public double U0
        {
            get { return u0; }
            set { u0 = value; }
        }

        public double V0
        {
            get { return v0; }
            set { v0 = value; }
        }

        public IntrinsicParameters IntrinsicParams
        {
            get { return intrinsicParams; }
            set { intrinsicParams = value; }
        }

        public CameraInternalParam CameraParam
        {
            get { return cameraParam; }
        }

        public CalibPointsList()
        {
        }
    }
}
