using Ralralin.Utility_classes;
using VELDENOR;
using System.IO;

namespace Ralralin.DocClasses
{
    //-------------------------------------------------
    /// <summary>
    /// Class wich stocks the parameters of the world referential of the cam 0 calibration ref
    /// </summary>
    public class CALH2_WorldToCam0Ref
    {
        /// <summary>
        ///  relative rotation (kodrigues rotation vector 3D)
        /// </summary>
        public VectorD Ta = new VectorD();
        /// <summary>
        /// translation vector 3D
        /// </summary>
        public VectorD Toffset = new VectorD();

        //-------------------------------------------------
        public CALH2_WorldToCam0Ref Copy()
        {
            // Shallow copy: the copy shares the same Ta and Toffset vector objects, so editing a
            // vector in place changes both.
            return (CALH2_WorldToCam0Ref)MemberwiseClone();
        }
        //-------------------------------------------------
        public void GetFrom(BinaryReader reader)
        {
            // Reads rotation first, then offset. This order must match PutTo, or the two vectors
            // are swapped on reload.
            Ta = VectorD.CreateFrom(reader);
            Toffset = VectorD.CreateFrom(reader);
        }
        public void GetFrom(CSagaFile file)
        {
            Ta = VectorD.CreateFrom(file);
            Toffset = VectorD.CreateFrom(file);
        }
        //-------------------------------------------------
        public void PutTo(BinaryWriter writer)
        {
            Ta.PutTo(writer);
            Toffset.PutTo(writer);
        }
        public void PutTo(CSagaFile file)
        {
            Ta.PutTo(file);
            Toffset.PutTo(file);
        }
        //-------------------------------------------------
        public MatrixD GetCam0ToGlobalAxisMatrix()
        {
            // Builds [R | R*Toffset]: the three columns of the Rodrigues rotation, then the
            // rotated offset as the fourth column.
            var R = MatrixD.Rodrigues(Ta);
            var T = R * Toffset;
            var m = new MatrixD(3, 4);
            m.SetCol(0, R.GetCol(0));
            m.SetCol(1, R.GetCol(1));
            m.SetCol(2, R.GetCol(2));
            m.SetCol(3, T);
            return m;
        }
        //-------------------------------------------------
    }
}
