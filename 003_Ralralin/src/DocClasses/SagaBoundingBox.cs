/*
 * Describes an axis-aligned box by a minimum corner, a maximum corner and an enabled flag, and
 * tests whether a 3D point lies inside it; a disabled box accepts every point. Binary reading and
 * writing use the same layout through a BinaryReader/Writer or a CSagaFile: flag, minimum corner,
 * maximum corner. A default box is disabled, and both of its corners are newly constructed
 * SPoint3D values.
 */
using Ralralin.DocClasses.DataAccess;
using Ralralin.Utility_classes;
using System.IO;

namespace Ralralin.DocClasses
{
    /// <summary>
    /// Class wich defines the cube enclosing the calibration space
    /// </summary>
    public class SagaBoundingBox
    {
        /// <summary>
        /// Off by default, so IsInside accepts every point until the box is enabled; the
        /// corners-only constructors and the float array constructor leave it off.
        /// </summary>
        private bool _enabled = false;
        private SPoint3D _mini = new SPoint3D();
        private SPoint3D _maxi = new SPoint3D();

        //------------------------------------------------------
        public SagaBoundingBox()
        {
        }
        //------------------------------------------------------
        public SagaBoundingBox(bool enabled)
        {
            _enabled = enabled;
        }
        //------------------------------------------------------
        public SagaBoundingBox(SPoint3D mini, SPoint3D maxi)
        {
            _mini = mini;
            _maxi = maxi;
        }
        //------------------------------------------------------
        // corners is a float[8, 3] array
        public SagaBoundingBox(float[,] corners)
        {
            // Each row is a corner; the box holds the smallest and largest of each coordinate.
            _mini = new SPoint3D(float.MaxValue, float.MaxValue, float.MaxValue);
            // Starting from the extreme float values lets the first corner set both bounds. With
            // zero rows the minimum stays float.MaxValue and the maximum stays float.MinValue, so
            // that box, once enabled, holds no point.
            _maxi = new SPoint3D(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < corners.GetLength(0); i++)
            {
                // Each coordinate is tracked on its own, so corners (1,5,0) and (3,2,4) give mini
                // (1,2,0) and maxi (3,5,4).
                _mini = new SPoint3D(System.Math.Min(_mini.x, corners[i, 0]), System.Math.Min(_mini.y, corners[i, 1]), System.Math.Min(_mini.z, corners[i, 2]));
                _maxi = new SPoint3D(System.Math.Max(_maxi.x, corners[i, 0]), System.Math.Max(_maxi.y, corners[i, 1]), System.Math.Max(_maxi.z, corners[i, 2]));
            }
        }
        //------------------------------------------------------
        public SagaBoundingBox(SPoint3D mini, SPoint3D maxi, bool enabled)
        {
            _mini = mini;
            _maxi = maxi;
            _enabled = enabled;
        }
        //------------------------------------------------------
        public SagaBoundingBox Copy()
        {
            var copy = new SagaBoundingBox();
            copy._enabled = _enabled;
            copy._mini = _mini;
            copy._maxi = _maxi;
            return copy;
        }
        #region PROPERTIES
        //------------------------------------------------------
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        //------------------------------------------------------
        public SPoint3D Mini
        {
            get { return _mini; }
            set { _mini = value; }
        }
        //------------------------------------------------------
        public SPoint3D Maxi
        {
            get { return _maxi; }
            set { _maxi = value; }
        }
        #endregion
        //------------------------------------------------------
        public bool IsInside(SPoint3D p3d)
        {
            // A disabled box does not filter: every point counts as inside.
            if (_enabled == false) return true;

            // Bounds are inclusive on all six faces, so a point exactly on a face counts as
            // inside; if a minimum exceeds its maximum, no point passes on that axis.
            return p3d.x >= _mini.x && p3d.x <= _maxi.x &&
                   p3d.y >= _mini.y && p3d.y <= _maxi.y &&
                   p3d.z >= _mini.z && p3d.z <= _maxi.z;
        }
        //------------------------------------------------------
        public static SagaBoundingBox CreateFrom(BinaryReader reader)
        {
            var box = new SagaBoundingBox();
            box.GetFrom(reader);
            return box;
        }
        //------------------------------------------------------
        public void GetFrom(BinaryReader reader)
        {
            // Fields are read in the order PuTo writes them: flag, minimum, maximum. The corners
            // are filled in place rather than replaced.
            _enabled = reader.ReadBoolean();
            _mini.GetFrom(reader);
            _maxi.GetFrom(reader);
        }
        //------------------------------------------------------
        public static SagaBoundingBox  CreateFrom(CSagaFile file)
        {
            var box = new SagaBoundingBox();
            box.GetFrom(file);
            return box;
        }
        //------------------------------------------------------
        public void GetFrom(CSagaFile file)
        {
            _enabled = file.ReadBoolean();
            _mini.GetFrom(file);
            _maxi.GetFrom(file);
        }
        //------------------------------------------------------
        public void PuTo(BinaryWriter writer)
        {
            writer.Write(_enabled);
            _mini.PutTo(writer);
            _maxi.PutTo(writer);
        }
        public void PuTo(CSagaFile file)
        {
            file.Write(_enabled);
            _mini.PutTo(file);
            _maxi.PutTo(file);
        }
    }
}
