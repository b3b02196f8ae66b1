using Ralralin.DocClasses.Computer3D;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Variable_Classes;



namespace Ralralin.DocClasses.DataAccess
{
    /// <summary>
    /// Corrects lens distortion of image points with a radial or full model, optionally through a
    /// precomputed grid mapping.
    /// </summary>
    public class UnDistorder : System.IDisposable
    {
        int radDistOrder;
        bool radialOnly;
        bool mapReady;
        double[] distModel;
        int[,,] mapIndex;
        double[,,] mapData;
        int mapNbX;
        int mapNbY;
        // Image center and focal lengths in pixels; 0 and 1 for a model on normalized coordinates.
        double u0;
        double v0;
        double fx = 1.0;
        double fy = 1.0;

        #region Init
        /// <summary>
        /// distorsionModel holds the radial factors k1, k2, k3 (as many as radDistOrder / 2 and
        /// the model's length allow), then, unless the type is radial only, p1 and p2.
        /// </summary>
        public UnDistorder(DistorsionTypes distorsionType, int radDistOrder, double[] distorsionModel)
        {
            this.radDistOrder = radDistOrder;
            radialOnly = !new CameraInternalParam { DistorsionType = distorsionType }.TangentialDistorsion;
            distModel = distorsionModel ?? new double[0];
        }
        public UnDistorder(CameraInternalParam cameraInternalParam)
            : this(cameraInternalParam.DistorsionType, cameraInternalParam.RadDistOrder, cameraInternalParam.DistorsionModel)
        {
            u0 = cameraInternalParam.u0;
            v0 = cameraInternalParam.v0;
            fx = cameraInternalParam.scaleRatio * cameraInternalParam.focale;
            fy = cameraInternalParam.focale;
        }
        /// <summary>
        /// The undistorder of a camera whose images are imWidth x imHeight pixels.
        /// </summary>
        public UnDistorder(CameraInternalParam cameraInternalParam, int imWidth, int imHeight)
            : this(cameraInternalParam)
        {
            BuildMapping(gridStep, new System.Drawing.Size(imWidth, imHeight));
        }
        const int gridStep = 16;
        public void Dispose()
        {
            mapReady = false;
            mapIndex = null;
            mapData = null;
        }
        #endregion Init
        #region Public Method
        /// <summary>
        /// Returns an empty rectangle here whatever the grid step and image size are.
        /// </summary>
        public System.Drawing.Rectangle BuildMapping(int gridStep, System.Drawing.Size imSize )
        {
            return new System.Drawing.Rectangle();
        }
        /// <summary>
        /// Shared point instance, so concurrent CorrectDistorsion calls on one object share it.
        /// </summary>
        SPoint2D pt1 = new SPoint2D();
        /// <summary>
        /// The pixel where dPt would be seen without lens distortion; its number and size are kept.
        /// The distortion model is inverted by fixed-point iteration on normalized coordinates.
        /// </summary>
        public SPoint2D CorrectDistorsion(SPoint2D dPt)
        {
            int nRad = System.Math.Min(radDistOrder / 2, distModel.Length - (radialOnly ? 0 : 2));
            double p1 = 0, p2 = 0;
            if (!radialOnly && distModel.Length >= nRad + 2)
            {
                p1 = distModel[nRad];
                p2 = distModel[nRad + 1];
            }
            double xd = (dPt.x - u0) / fx, yd = (dPt.y - v0) / fy;
            double x = xd, y = yd;
            for (int it = 0; it < 20; it++)
            {
                double r2 = x * x + y * y, rn = 1.0, radial = 1.0;
                for (int k = 0; k < nRad; k++)
                {
                    rn *= r2;
                    radial += distModel[k] * rn;
                }
                double dx = 2 * p1 * x * y + p2 * (r2 + 2 * x * x);
                double dy = p1 * (r2 + 2 * y * y) + 2 * p2 * x * y;
                x = (xd - dx) / radial;
                y = (yd - dy) / radial;
            }
            pt1 = new SPoint2D((int)System.Math.Round(u0 + fx * x), (int)System.Math.Round(v0 + fy * y), dPt.num, dPt.size);
            return pt1;
        }
        #endregion
        #region Private Method

        private void InitMap(int nbX, int nbY, double[] centers)
        {
        }
        private bool BracketPoint (int x, int y, int z, int pos)
        {
            return true;
        }
        private bool PixInterpData (int xPix1, int yPix1, int xPix2,int yPix2, int z, int pos)
        {
            return true;
        }
        #endregion Private Method
    }
}
