using Ralralin.DocClasses.DataAccess;
using Ralralin.Utility_classes;
using VELDENOR;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralralin.DocClasses
{
    //------------------------------------------------------------------------
    /// <summary>
    /// Class wich stocks all the parameters describing the optical propreties of a camera together wih the coordinates of it's optical center
    /// </summary>
    public class CALH2_Model
    {
        #region PROPERTIES
        /// <summary>
        /// Camera position in meters if SAGA setup had been calibrated or not: (0,0,0) for all the cameras
        /// </summary>
        public VectorD t = new VectorD(3);

        private CameraInternalParam _internalParam = new CameraInternalParam();

        /// <summary>
        /// Position of the optical center of the camera in the SAGA relative referential
        /// </summary>
        public VectorD OpticalCenter = new VectorD(3);

        /// <summary>
        /// The residue of the camera calibration used to define the camera model
        /// </summary>
        public double Residu = 0;
        // for each camera, the index of the camera to use when calculating 3DMarker position
        // if prefered camera is not available, we will use the second and so on
        // default result = -1 no preferences, using first available
        public int PreferedAssociatedCam = -1;

        /// <summary>
        /// It informes if the camera calibration is OK
        /// </summary>
        private bool _modelReady = false;
        /// <summary>
        /// The camera number in the SAGA file
        /// </summary>
        private int _number = 0;

        /// <summary>
        /// The camera number in the SAGA file
        /// </summary>
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        /// The zoom factor applied on the camera ???
        /// </summary>
        public double ScaleRatio { get { return _internalParam.scaleRatio; } }
        /// <summary>
        /// X Coordinate of the optical center of the camera (pixels)
        /// </summary>
        public double U0 { get { return _internalParam.u0; } }
        /// <summary>
        /// Y Coordinate of the optical center of the camera (pixels)
        /// </summary>
        public double V0 { get { return _internalParam.v0; } }
        /// <summary>
        /// Focale of the camera lent
        /// </summary>
        public double Focale { get { return _internalParam.focale; } }
        /// <summary>
        /// The value of the skew factor
        /// </summary>
        public double Skew { get { return _internalParam.skew; } }

        /// <summary>
        /// Factors of the radial distorsion
        /// </summary>
        public double K1
        {
            get
            {
                var d = _internalParam.DistorsionModel;
                return (d == null || d.Dim <= 0 || DistorsionType == DistorsionTypes.Tangential) ? 0 : d[0];
            }
        }
        public double K2
        {
            get
            {
                var d = _internalParam.DistorsionModel;
                return (d == null || d.Dim <= 1 || DistorsionType == DistorsionTypes.Tangential) ? 0 : d[1];
            }
        }
        public double K3
        {
            get
            {
                var d = _internalParam.DistorsionModel;
                return (d == null || d.Dim <= 4) ? 0 : d[2];
            }
        }
        /// <summary>
        /// Factors of the tangential distorsion
        /// </summary>
        public double P1
        {
            get
            {
                var d = _internalParam.DistorsionModel;
                return (d == null || (d.Dim <= 2 && DistorsionType != DistorsionTypes.Tangential)) ? 0 : d[d.Dim == 6 ? 3 : d.Dim - 2];
            }
        }
        public double P2
        {
            get
            {
                var d = _internalParam.DistorsionModel;
                return (d == null || (d.Dim <= 2 && DistorsionType != DistorsionTypes.Tangential)) ? 0 : d[d.Dim == 6 ? 4 : d.Dim - 1];
            }
        }
        /// <summary>
        /// Function which retuns all the camera internal parameters (camera matrix matrix)
        /// </summary>
        public CameraInternalParam InternalParameters
        {
            get { return _internalParam; }
            set { _internalParam = value; }
        }

        /// <summary>
        /// Function which return the DistorsionType corresponding to the caracteristics of the camera distorsion model
        /// </summary>
        public DistorsionTypes DistorsionType
        {
            get
            { return (DistorsionTypes)_internalParam.DistorsionType; }
            set
            { _internalParam.DistorsionType = value; }
        }

        /// <summary>
        /// Function which indicates if the distorsion model contain a tangential element
        /// </summary>
        public bool TangentialDistorsion
        {
            get { return _internalParam.TangentialDistorsion; }
        }
        /// <summary>
        /// Function which returns the order of the radial distorsion (2 or 6)
        /// </summary>
        public int RadDistOrder
        {
            get { return _internalParam.RadDistOrder; }
        }
        /// <summary>
        /// Function which returns the eventually 6 elements vector storing the radial and tangential distorsion parameters in this order: k1 ,k2 ,k3 ,tangential : p1 ,p2, and the skew factor
        /// </summary>
        public VectorD DistorsionModel
        {
            get { return _internalParam.DistorsionModel; }
            set { _internalParam.DistorsionModel = value; }
        }

        /// <summary>
        /// Function which indicates if the camera model is ready
        /// </summary>
        public bool ModelReady
        {
            get { return _modelReady; }
        }
        #endregion
        //---------------------------------

        //------------------------------------------------------------------------
        public static CALH2_Model  CreateFrom(BinaryReader reader,int version)
        {
            var cam = new CALH2_Model();
            cam.GetFrom(reader, version);
            return cam;
        }
        //------------------------------------------------------------------------
        /// <summary>
        /// Load the camera model in binary format from a BinaryReader object openned from a stream
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="version"></param>
        public void GetFrom(BinaryReader reader, int version)
        {
            // Field order: number, internal parameters, t, optical center, ready flag. It must
            // stay in step with PutTo.
            _number = reader.ReadInt32();
            _internalParam.GetFrom(reader, version);
            t.GetFrom(reader);
            OpticalCenter.GetFrom(reader);
            _modelReady = reader.ReadBoolean();
        }
        //------------------------------------------------------------------------
        public static CALH2_Model CreateFrom(CSagaFile file)
        {
            var cam = new CALH2_Model();
            cam.GetFrom(file);
            return cam;
        }
        //------------------------------------------------------------------------
        public void GetFrom(CSagaFile file)
        {
            // Same field order as the BinaryReader overload.
            _number = file.ReadInt32();
            _internalParam.GetFrom(file);
            t.GetFrom(file.Reader);
            OpticalCenter.GetFrom(file.Reader);
            _modelReady = file.ReadBoolean();
        }
        //------------------------------------------------------------------------
        /// <summary>
        /// Store the camera model in binary format from a BinaryWriter object openned from a stream
        /// </summary>
        /// <param name="writer"></param>
        public void PutTo(BinaryWriter writer)
        {
            // Field order must mirror GetFrom.
            writer.Write(_number);
            _internalParam.PutTo(writer);
            t.PutTo(writer);
            OpticalCenter.PutTo(writer);
            writer.Write(_modelReady);
        }
        //------------------------------------------------------------------------
        public void PutTo(CSagaFile file)
        {
            file.Write(_number);
            _internalParam.PutTo(file);
            t.PutTo(file.Writer);
            OpticalCenter.PutTo(file.Writer);
            file.Write(_modelReady);
        }
        //------------------------------------------------------------------------
        /// <summary>
        /// Function which returns a copy of the class
        /// </summary>
        /// <returns></returns>
        public CALH2_Model Copy()
        {
            // Shallow copy: t, OpticalCenter and the internal parameter object are shared with the
            // original.
            return (CALH2_Model)MemberwiseClone();
        }
        //------------------------------------------------------------------------
        #region CALCUL DES PARAMETRES 3D DE CAMERAS
        /// <summary>
        /// Function which builds the camera calibration matrix (u,v,1) = 1/Zc P(X Y Z 1)  
        /// </summary>
        public void MakeCameraCalibMatrix()
        {
            BuildCameraCalibMatrix();
        }
        //-------------------------------------------------
        /// <summary>
        /// Function wich builds the camera calibration matrix in the space relative to the camera reference system
        /// </summary>
        /// <param name="P"></param>
        /// <param name="K">The camera internal parameters matrix</param>
        /// <param name="R">The camera rotation matrix</param>
        /// <param name="t">The camera translation vector</param>
        public static void MakeCameraCalibMatrix(MatrixD P, MatrixD K, MatrixD R, VectorD t)
        {
            // P = K * [R | t], with t appended as the fourth column of R.
            var m4 = MatrixD.From(t, 3, 1); //colonne t
            var rt = R.AddColToRight(m4);
            K.Mult(rt, P);
        }
        //------------------------------------------------------------------------
        /// <summary>
        /// Function which builds the camera calibration matrix (u,v,1) = 1/Zc P(X Y Z 1) in the relative space (after camera settings) as returns it
        /// </summary>
        public MatrixD BuildCameraCalibMatrix()
        {
            // build the camera rotation (no relative rotation)
            var R = MatrixD.Rodrigues(new VectorD(3));
            var P = new MatrixD(3, 4);
            //---
            MakeCameraCalibMatrix(P, _internalParam.ToMatrixD(), R, t);
            return P;
        }
        //------------------------------------------------------------------------
        /// <summary>
        /// Builds the P Camera Matrix from additional WorldToCam0Ref coordinates.	
        /// </summary>
        /// <param name="WorldToCam0RefFrame">The camera matrix with WorldToCam0Ref information in the current approach.</param>
        /// <returns> The CameraModel with additional WorldToCam0Ref information in an arbitrary approach.</returns>
        public MatrixD MakeCamPoseInWorkingSystem(CALH2_WorldToCam0Ref WorldToCam0RefFrame)
        {
            // The rotation columns of the result come from the reference rotation. R below only
            // contributes to the translation column.
            var rCamArbitrary = MatrixD.Rodrigues(WorldToCam0RefFrame.Ta);

            var opticalCenterArbitrary = rCamArbitrary * WorldToCam0RefFrame.Toffset;

            var position = new VectorD(3);
            position.Sub(opticalCenterArbitrary, OpticalCenter);

            var R = MatrixD.Rodrigues(VELDENOR.Transform.LambdaAxis(position, t));
            // Translation column = R * Toffset + t - OpticalCenter.
            var T = R * WorldToCam0RefFrame.Toffset + t - OpticalCenter;

            var camArbitraryCalRT = new MatrixD(3, 4);
            camArbitraryCalRT.PutSubMatrix(rCamArbitrary.GetSubMatrix(0, 0, 3, 3), 0, 0);
            camArbitraryCalRT.PutSubMatrix(MatrixD.From(T, 3, 1), 0, 3);

            var camArbitraryCalMat = new MatrixD(3, 4);
            // Result = K * [rCamArbitrary | T], a 3x4 projection matrix.
            _internalParam.ToMatrixD().Mult(camArbitraryCalRT, camArbitraryCalMat);

            return camArbitraryCalMat;
        }
        #endregion
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// A list of CALH2_Model which parameters' and methods  are defined in the class CALH2_Model
    /// </summary>
    public class CALH2_ModelList: List<CALH2_Model>
    {
        private MatrixD[,] fundMatrixTab;

        public int NbCam => Count;

        public MatrixD GetProjMat(int cam) => this[cam].BuildCameraCalibMatrix();

        /// <summary>
        /// [i, j] maps a point of camera i to its epipolar line in camera j: F = [e_j]x Mj Mi^-1,
        /// with P = [M | p]. Built once, from two cameras on.
        /// </summary>
        public MatrixD[,] FundMatrixTab
        {
            get
            {
                if (fundMatrixTab == null && Count > 1)
                {
                    var tab = new MatrixD[Count, Count];
                    for (int i = 0; i < Count; i++)
                    {
                        MatrixD Pi = GetProjMat(i), Mi_1 = LU.Inverse(Pi.GetSubMatrix(0, 0, 3, 3));
                        for (int j = 0; j < Count; j++)
                        {
                            if (i == j)
                                continue;
                            MatrixD Pj = GetProjMat(j), MjMi_1 = Pj.GetSubMatrix(0, 0, 3, 3) * Mi_1;
                            VectorD ej = Pj.GetColumn(3) - MjMi_1.Mult(MatrixD.From(Pi.GetColumn(3), 3, 1)).GetColumn(0);
                            tab[i, j] = MatrixD.MakeSkewSymetricMatrix(ej) * MjMi_1;
                        }
                    }
                    fundMatrixTab = tab;
                }
                return fundMatrixTab;
            }
        }

        //------------------------------------------------------------------------
        /// <summary>
        /// Function which makes a full copy of the list
        /// </summary>
        /// <returns></returns>
        public CALH2_ModelList Copy()
        {
            // Each element comes from CALH2_Model.Copy, so the vectors and internal parameters
            // stay shared with the source models.
            var cams = new CALH2_ModelList();
            for (int i = 0; i < Count; i++)
            {
                cams.Add(this[i].Copy());
            }
            return cams;
        }
        //------------------------------------------------------------------------
        public void MakeAllCamRelativeCalibMatrix()
        {
            for (int i = 0; i < Count; i++)   // pour chaque caméra
            {
                this[i].MakeCameraCalibMatrix();
            }
        }
        //------------------------------------------------------------------------
        /// <summary>
        /// Function which makes  the calibration matrix corresponding to the cams coordinate system chosen ( WorldToCam0Ref or arbitrary)
        /// </summary>
        /// <param name="WorldToCam0RefFrame">the parameter wich describes which coordinate system is choosen</param>
        public void MakeAllCamWorkingCalibMatrix(CALH2_WorldToCam0Ref WorldToCam0RefFrame)
        {
            for (int i = 0; i < Count; i++)   // pour chaque caméra
            {
                this[i].MakeCamPoseInWorkingSystem(WorldToCam0RefFrame);
            }
        }
    }
}
