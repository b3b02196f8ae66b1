using Ralralin.Document_Forms;
using Ralralin.Utility_classes;
using VELDENOR;
using System;
using System.IO;
using System.Linq;

namespace Ralralin.DocClasses
{
    /// <summary>
    /// Class which stocks all the calibration parameters of the camera except the relative position of the camera. These parameters are the image centers coordinates (u0,v0) , the focale distance scaling ratio, the skew factor
    /// </summary>
    public class CameraInternalParam
    {
		#region PROPERTIES
		//-------------------------------------------------
		public double scaleRatio = 1.0;
		/// <summary>
		/// Defaults used until a file read overwrites them.
		/// </summary>
		public double u0 = 320;
		public double v0 = 240;
		public double focale = 1.0;
		public double skew = 0;
		public double residue = 0; // de la calibration

        private int _nbDistParams;
        /// <summary>
        /// Distorsion parameters in this order: k1 ,k2 ,k3 ,p1 ,p2 ,k4
        /// </summary>
        private VectorD _distorsionParams = new VectorD(6);

        /// <summary>
        /// Function which return the DistorsionType corresponding to the caracteristics of the camera distorsion model
        /// </summary>
        private DistorsionTypes _distorsionType = DistorsionTypes.Std;
        public DistorsionTypes DistorsionType
        {
            get
            { return _distorsionType; }
            set
            { _distorsionType = value; }
        }

        /// <summary>
        /// Function which indicates if the distorsion model contain a tangential element
        /// </summary>
        public bool TangentialDistorsion
        {
            get
            {
                // True for every type except NoDist and Radial_Order2.
                return  (_distorsionType == DistorsionTypes.Tangential )|| 
                        (_distorsionType == DistorsionTypes.Radial_Quadra) ||
                        (_distorsionType == DistorsionTypes.Std) ||
                        (_distorsionType == DistorsionTypes.Exp_1 ) ||
                        (_distorsionType == DistorsionTypes.Exp_2 ) ||
                        (_distorsionType == DistorsionTypes.Exp_3 );
            }
        }
        /// <summary>
        /// Function which returns the order of the radial distorsion (2 or 6)
        /// </summary>
        public int RadDistOrder
        {
            get
            {
                // Radial_Order2 gives 2; Radial_Quadra, Std and the Exp types give 6; NoDist and
                // Tangential give 0.
                return  (_distorsionType == DistorsionTypes.Radial_Order2)?  2:
                        ((_distorsionType == DistorsionTypes.Radial_Quadra)|| 
                        (_distorsionType == DistorsionTypes.Std) ||
                        (_distorsionType == DistorsionTypes.Exp_1 ) ||
                        (_distorsionType == DistorsionTypes.Exp_2 ) ||
                        (_distorsionType == DistorsionTypes.Exp_3)? 6: 0);
                        }
        }
        /// <summary>
        /// Function which returns the eventually 6 elements vector storing the radial and tangential distorsion parameters in this order: k1 ,k2 ,k3 ,tangential : p1 ,p2, and the skew factor
        /// </summary>
        public VectorD DistorsionModel
        {
            get
            {
                // Number of values by type: NoDist gives 0, Radial_Order2 and Tangential give 2,
                // Radial_Quadra gives 4, and every other type gives 6.
                int nValues = (_distorsionType == DistorsionTypes.NoDist) ? 0 :
                                   (_distorsionType == DistorsionTypes.Radial_Order2) ? 2 :
                                    (_distorsionType == DistorsionTypes.Radial_Quadra) ? 4 :
                                      (_distorsionType == DistorsionTypes.Tangential) ? 2 :
                                         6;
                var v = new VectorD(nValues);
                if (nValues >= 2)
                {
                    v[0] = _distorsionParams[_distorsionType == DistorsionTypes.Tangential ? 3 : 0];
                    v[1] = _distorsionParams[_distorsionType == DistorsionTypes.Tangential ? 4 : 1];
                }
                // With 4 values the layout is k1, k2, p1, p2, so k3 is skipped. For example,
                // stored (k1,k2,k3,p1,p2) = (a,b,c,d,e) gives (a,b,d,e).
                if (nValues == 4)
                {
                    v[2] = _distorsionParams[3];
                    v[3] = _distorsionParams[4];
                }
                // With 6 values the layout is k1, k2, k3, p1, p2, followed by a zero in the sixth
                // slot.
                if (nValues == 6)
                {
                    v[2] = _distorsionParams[2];
                    v[3] = _distorsionParams[3];
                    v[4] = _distorsionParams[4];
                    v[5] = 0;
                }
                return v;
            }
            set
            {
                // Only the type is taken from the assigned vector, by its length (0, 2, 4 or 6
                // values). Its coefficient values are ignored, and a null assignment changes
                // nothing.
                if (value != null)
                {
                    DistorsionType = value.Dim == 0 ? DistorsionTypes.NoDist :
                                     value.Dim == 2 ? DistorsionTypes.Radial_Order2 :
                                     value.Dim == 4 ? DistorsionTypes.Radial_Quadra : DistorsionTypes.Std;
                }
            }
        }
        #endregion
        ///---------------------------------------------------------------------------
        /// <summary>
        /// Function which returns a copy of this class
        /// </summary>
        /// <returns></returns>
        public CameraInternalParam Copy()
        {
            // Shallow copy: the copy shares the _distorsionParams vector with this instance.
            return (CameraInternalParam)MemberwiseClone();
        }
        ///---------------------------------------------------------------------------
        /// <summary>
        /// Function which retrieves the camera internal parameters from a binary or xml file
        /// </summary>
        /// <param name="reader">The binary or xml reader</param>
        /// <param name="version">The file version</param>
        public void GetFrom(BinaryReader reader, int version)
        {
            scaleRatio = reader.ReadDouble();
            u0 = reader.ReadDouble();
            v0 = reader.ReadDouble();
            focale = reader.ReadDouble();
            skew = reader.ReadDouble();
            // The layout depends on the file version. Residue is present from 0x1010E. From
            // 0x10204 only an int type follows; older files hold five coefficients, and the type
            // is inferred from them.
            if (version >= 0x1010E)
                residue = reader.ReadDouble();
            if (version >= 0x10204)
                _distorsionType = (DistorsionTypes)reader.ReadInt32();
            else
            {
                double k1 = reader.ReadDouble();
                double k2 = reader.ReadDouble();
                double k3 = reader.ReadDouble();
                double p1 = reader.ReadDouble();
                double p2 = reader.ReadDouble();
                var v = new VectorD(6);
                v[0] = k1;
                v[1] = k2;
                v[2] = k3;
                v[3] = p1;
                v[4] = p2;
                v[5] = 0;
                _distorsionParams = v;
                // If all five coefficients are below 1e-7 in magnitude, the camera is treated as
                // having no distortion.
                if(Math.Abs(k1) < 0.0000001 && Math.Abs(k2) < 0.0000001 && Math.Abs(k3) < 0.0000001 &&
                    Math.Abs(p1) < 0.0000001 && Math.Abs(p2) < 0.0000001)
                {
                    _distorsionType = DistorsionTypes.NoDist;
                }
                else
                {
                    _distorsionType = CalcDistorsionType(v);
                }
            }
        }
        /// <summary>
        /// Same layout and version rules as the BinaryReader overload; the version comes from the
        /// file itself.
        /// </summary>
        public void GetFrom(CSagaFile file)
        {
            scaleRatio = file.ReadDouble();
            u0 = file.ReadDouble();
            v0 = file.ReadDouble();
            focale = file.ReadDouble();
            skew = file.ReadDouble();
            if (file.Version >= 0x1010E)
                residue = file.ReadDouble();
            if (file.Version >= 0x10204)
                _distorsionType = (DistorsionTypes)file.ReadInt32();
            else
            {
                double k1 = file.ReadDouble();
                double k2 = file.ReadDouble();
                double k3 = file.ReadDouble();
                double p1 = file.ReadDouble();
                double p2 = file.ReadDouble();
                var v = new VectorD(6);
                v[0] = k1;
                v[1] = k2;
                v[2] = k3;
                v[3] = p1;
                v[4] = p2;
                v[5] = 0;
                _distorsionParams = v;
                // If all five coefficients are below 1e-7 in magnitude, the camera is treated as
                // having no distortion.
                if (Math.Abs(k1) < 0.0000001 && Math.Abs(k2) < 0.0000001 && Math.Abs(k3) < 0.0000001 &&
                    Math.Abs(p1) < 0.0000001 && Math.Abs(p2) < 0.0000001)
                {
                    _distorsionType = DistorsionTypes.NoDist;
                }
                else
                {
                    _distorsionType = CalcDistorsionType(v);
                }
            }
        }

        /// <summary>
        /// The model the coefficients (k1, k2, k3, p1, p2) need: radial of order 2 (k1 only), of
        /// order 4 (k1, k2), tangential only (p1, p2), or the full model.
        /// </summary>
        static DistorsionTypes CalcDistorsionType(VectorD v)
        {
            const double eps = 0.0000001;
            bool k2 = Math.Abs(v[1]) >= eps, k3 = Math.Abs(v[2]) >= eps;
            bool p = Math.Abs(v[3]) >= eps || Math.Abs(v[4]) >= eps;
            bool k1 = Math.Abs(v[0]) >= eps;
            if (!p)
                return k3 ? DistorsionTypes.Std : k2 ? DistorsionTypes.Radial_Quadra : DistorsionTypes.Radial_Order2;
            return (k1 || k2 || k3) ? DistorsionTypes.Std : DistorsionTypes.Tangential;
        }

        ///---------------------------------------------------------------------------
        /// <summary>
        /// Function which stores the camera internal parameters to a binary or xml file
        /// </summary>
        /// <param name="writer">The binary or xml writer</param>
        public void PutTo(BinaryWriter writer)
        {
            // Always writes the newest layout (residue, then int type), so reading it back needs a
            // version of at least 0x10204.
            writer.Write(scaleRatio);
            writer.Write(u0);
            writer.Write(v0);
            writer.Write(focale);
            writer.Write(skew);
            writer.Write(residue);
            writer.Write((int)_distorsionType);
        }
        /// <summary>
        /// Same layout as the BinaryWriter overload.
        /// </summary>
        public void PutTo(CSagaFile file)
        {
            file.Write(scaleRatio);
            file.Write(u0);
            file.Write(v0);
            file.Write(focale);
            file.Write(skew);
            file.Write(residue);
            file.Write((int)_distorsionType);
        }
        //-------------------------------------------------
        /// <summary>
        /// Function which makes the camera internal parameters matrix from the camera internal parameter's class
        /// </summary>
        /// <returns></returns>
        public MatrixD ToMatrixD()
        {
            var k = new MatrixD(3, 3);
            // The horizontal focal length is scaled by scaleRatio; for example, focale 1000 with
            // ratio 1.01 gives 1010. Skew is not placed in the matrix.
            k[0, 0] = scaleRatio * focale;
            k[0, 2] = u0;
            k[1, 1] = focale;
            k[1, 2] = v0;
            k[2, 2] = 1;
            return k;
        }
        #region --------------- Preview functions -----------------
        //---------------------------------------------------------
        public override string ToString()
        {
            string str = "[Intrinsic param: u0=" + u0 + ", v0=" + v0 + ", f=" + focale * scaleRatio +
                         ", ratio=" + skew;
            // The text differs only by type; NoDist skips the coefficient list.
            if (_distorsionType == DistorsionTypes.NoDist)
            {
                str += " No distorsion";
            }
            else 
            {
                var dm = string.Join(" ", (double[])DistorsionModel);
                str += " Distorsion("+DistorsionType+"): "+dm;
            }
            return str+"] residue= " + residue +" (Mean distance of reprojection error in mm)";
        }
        #endregion
    }
}
