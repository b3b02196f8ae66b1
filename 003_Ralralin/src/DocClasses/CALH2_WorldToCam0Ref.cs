/*
 * Keeps the pose of the world reference relative to camera 0 as a Rodrigues rotation vector Ta and
 * a translation Toffset. It reads and writes both, Ta first, through a raw binary stream or a
 * CSagaFile, and combines them into a 3x4 [R | R·Toffset] matrix.
 */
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
            return (CALH2_WorldToCam0Ref)MemberwiseClone();
        }
        //-------------------------------------------------
        public void GetFrom(BinaryReader reader)
        {
            // Reads in the same order PutTo writes, Ta then Toffset; swapping either side would
            // mix up rotation and translation in stored data.
            Ta = VectorD.CreateFrom(reader);
            Toffset = VectorD.CreateFrom(reader);
        }
        public void GetFrom(CSagaFile file)
        {
            Ta = VectorD.CreateFrom(file.Reader);
            Toffset = VectorD.CreateFrom(file.Reader);
        }
        //-------------------------------------------------
        public void PutTo(BinaryWriter writer)
        {
            Ta.PutTo(writer);
            Toffset.PutTo(writer);
        }
        public void PutTo(CSagaFile file)
        {
            Ta.PutTo(file.Writer);
            Toffset.PutTo(file.Writer);
        }
        //-------------------------------------------------
        public MatrixD GetCam0ToGlobalAxisMatrix()
        {
            var R = MatrixD.Rodrigues(Ta);
            // Since T = R·Toffset, the matrix maps X to R(X + Toffset), so the offset is added
            // before the rotation, not after it.
            var T = R * Toffset;
            var m = new MatrixD(3, 4);
            // Only the top-left 3x3 block of the Rodrigues result goes into columns 0 to 2, and T
            // fills column 3.
            m.PutSubMatrix(R.GetSubMatrix(0, 0, 3, 3), 0, 0);
            m.PutSubMatrix(MatrixD.From(T, 3, 1), 0, 3);
            return m;
        }
        //-------------------------------------------------
    }
}
