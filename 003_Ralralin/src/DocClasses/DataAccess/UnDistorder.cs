using Ralralin.DocClasses.Computer3D;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Variable_Classes;



namespace Ralralin.DocClasses.DataAccess
{
    /// <summary>
    /// Corrects lens distortion of image points with a radial or full model, optionally through a
    /// precomputed grid mapping.
    /// </summary>
    public class UnDistorder
    {
        int radDistOrder;
        bool radialOnly;
        bool mapReady;
        double[] distModel;
        int[,,] mapIndex;
        double[,,] mapData;
        int mapNbX;
        int mapNbY;

        #region Init
        public UnDistorder(DistorsionTypes distorsionType, int radDistOrder, double[] distorsionModel)
        {
        }
        public UnDistorder(CameraInternalParam cameraInternalParam)
        {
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
        /// Returns a new default point, not derived from dPt.
        /// </summary>
        public SPoint2D CorrectDistorsion(SPoint2D dPt)
        {
            return new SPoint2D();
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
