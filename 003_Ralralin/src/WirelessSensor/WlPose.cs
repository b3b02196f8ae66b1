/*
 * Carries one sample of a wireless sensor's motion: position, speed, raw and filtered
 * accelerations with their variances, roll/pitch/yaw and an orientation quaternion, plus a
 * PoseLost flag for samples that never arrived. Per-axis accessors return values by index or by
 * component. The quaternion is turned into SlimDX rotation matrices, optionally corrected by a
 * reference and an offset quaternion. PutTo and GetFrom write and read the same binary layout,
 * chosen by a pose format number that both sides must agree on.
 */
using Ralralin.DocClasses;
using VELDENOR;
using System;
using System.IO;
using System.Linq;

using SD = System.Drawing;
using Sdx = SlimDX;

namespace Ralralin.WirelessSensor
{
    public partial class WlPose
    {
        // Angles are from SDK MVN, X is pointing to the North, Y to the West, Z upwards.
        public float roll;   // along x 
        public float pitch;  // along y
        public float yaw;    // along z

        public float X;   // m
        public float Y;   // m
        public float Z;   // m

        public float VX;  // m/s
        public float VY;  // m/s
        public float VZ;  // m/s

        public double AccX; // m/s2
        public double AccY; // m/s2
        public double AccZ; // m/s2
        public double ACC;

        public double FilAccX; // m/s2
        public double FilAccY; // m/s2
        public double FilAccZ; // m/s2
        public double FilACC;

        public double AccXVar;
        public double AccYVar;
        public double AccZVar;
        public double AccVar;


        // Flag to indicate that the pose wasn't received / no lost data. Used by Interpolation algorithm.
        public bool PoseLost;

        /// <summary>
        /// GetMatrixDX sets this to true; reading MatrixDX does not.
        /// </summary>
        private bool _MatrixDXAvailable;
        public bool MatrixDXAvailable { get => _MatrixDXAvailable; private set => _MatrixDXAvailable = value; }

        /// <summary>
        /// QuaternionD is a reference type. The QW..QZ setters change this object in place, and the
        /// QuaternionD constructor and SetOrientation(QuaternionD) keep the caller's instance
        /// rather than a copy, so an edit through either reference affects both.
        /// </summary>
        private QuaternionD _Q = new QuaternionD();

        public WlPose() { }
        public WlPose(bool poseLost) { PoseLost = poseLost; }
        public WlPose(QuaternionD q)
        {
            _Q = q;

        }
        /// <summary>
        /// Afterwards FilteredAccOn returns the raw accelerations.
        /// </summary>
        public void CopyRawAccToFilteredAcc()
        {
            FilAccX = AccX;
            FilAccY = AccY;
            FilAccZ = AccZ;
            FilACC = ACC;
        }
        /// <summary>
        /// Only position and angle components are handled; any other component, such as a speed or
        /// a quaternion part, returns 0.
        /// </summary>
        public float GetValue(WlPoseComponents component)
        {
            switch (component)
            {
                case WlPoseComponents.Pitch:
                    return (pitch);

                case WlPoseComponents.Roll:
                    return (roll);

                case WlPoseComponents.Yaw:
                    return (yaw);

                case WlPoseComponents.Y:
                    return (Y);

                case WlPoseComponents.X:
                    return (X);

                case WlPoseComponents.Z:
                    return (Z);
            }
            return 0;
        }

        /// <summary>
        /// Axes 0, 1 and 2 map to X, Y and Z; any other index returns 0 instead of throwing, and
        /// FilteredAccOn behaves the same way.
        /// </summary>
        public float XYZ(int axis)
        {
            switch (axis)
            {
                case 0:
                    return (X);

                case 1:
                    return (Y);

                case 2:
                    return (Z);
            }
            return 0;
        }

        public double FilteredAccOn(int axis)
        {
            switch (axis)
            {
                case 0:
                    return (FilAccX);

                case 1:
                    return (FilAccY);

                case 2:
                    return (FilAccZ);
            }
            return 0;
        }

        public VectorD Coordinates
        {
            get { return new VectorD(X, Y, Z); }
            // The setter narrows each double to float, so precision beyond float is dropped.
            set { X = (float)value.X; Y = (float)value.Y; Z = (float)value.Z; }
        }

        public DocClasses.DataAccess.SPoint3D CoordinatesToSPoint3D
        {
            get { return new DocClasses.DataAccess.SPoint3D(X, Y, Z); }
        }



        /// <summary>
        /// SlimDX takes components in X, Y, Z, W order, so W is passed last here.
        /// </summary>
        private Sdx.Quaternion QsdxMovella { get => new Sdx.Quaternion((float)QX, (float)QY, (float)QZ, (float)QW); }

        private Sdx.Quaternion QsdxAj { get => Sdx.Quaternion.Normalize(QsdxMovella); }

        public QuaternionD Q { get => _Q; private set => _Q = value; }
        public double QW { get => _Q.W; set { _Q.W = value; } }
        public double QX { get => _Q.X; set { _Q.X = value; } }
        public double QY { get => _Q.Y; set { _Q.Y = value; } }
        public double QZ { get => _Q.Z; set { _Q.Z = value; } }

        public void SetOrientation(double qw, double qx, double qy, double qz)
        {
            QW = qw;
            QX = qx;
            QY = qy;
            QZ = qz;
        }
        public void SetOrientation(QuaternionD q)
        {
            Q = q;
        }
        public void NormalizeQ()
        {
            Q.SetNormalized();
        }

        public Sdx.Matrix MatrixDX
        {
            get { return GetSDXMatrixFromQ(Q); }
        }

        /// <summary>
        /// Components are narrowed to float; with rowMajor true the rotation matrix is transposed
        /// before it is returned.
        /// </summary>
        Sdx.Matrix GetSDXMatrixFromQ(QuaternionD q, bool rowMajor = false)
        {
            Sdx.Matrix m = Sdx.Matrix.RotationQuaternion(new Sdx.Quaternion((float)q.X, (float)q.Y, (float)q.Z, (float)q.W));
            return rowMajor ? Sdx.Matrix.Transpose(m) : m;
        }


        /// <param name="QrefC">Reference attitude quaternion</param>
        /// <param name="QoffsetC">Correction quaternion</param>
        public Sdx.Matrix GetMatrixDX(QuaternionD QrefC, QuaternionD QoffsetC, bool forceToCompute = false, QuaternionD qrD = null)
        {
            QuaternionD q = Q;
            // A non-null qrD is used in place of the pose's own quaternion, which is left
            // unchanged.
            if (qrD != null) q = qrD;

            // First removes the reference attitude (q times the ConjugateWZ of QrefC), then
            // applies the ConjugateWZ of the offset on the left; quaternion products do not
            // commute, so swapping either order changes the result.
            QuaternionD qio = q * QrefC.ConjugateWZ();

            QuaternionD qfio = QoffsetC.ConjugateWZ() * qio;

            MatrixDXAvailable = true;
            return GetSDXMatrixFromQ(qfio, false);
        }



        /// <summary>
        /// Horizontal distance only; Z is ignored. Example: poses at (0,0) and (3,4) give 5.
        /// </summary>
        public static double DistanceXY(WlPose pose1, WlPose pose2)
        {
            double d = Math.Sqrt(Math.Pow(pose1.X - pose2.X, 2) + Math.Pow(pose1.Y - pose2.Y, 2));
            return d;
        }

        /// <summary>
        /// Layout: X, Y, Z as floats, twelve acceleration doubles, then roll/pitch/yaw as floats,
        /// 120 bytes in all. poseFormat 1 adds three float speeds (132 bytes), poseFormat 2 adds
        /// four quaternion doubles in W, X, Y, Z order (152 bytes), and any other value adds
        /// nothing. PoseLost is not written.
        /// </summary>
        public void PutTo(BinaryWriter writer, int poseFormat)
        {
            writer.Write(X);
            writer.Write(Y);
            writer.Write(Z);
            writer.Write(AccX);
            writer.Write(AccY);
            writer.Write(AccZ);
            writer.Write(ACC);
            writer.Write(FilAccX);
            writer.Write(FilAccY);
            writer.Write(FilAccZ);
            writer.Write(FilACC);
            writer.Write(AccXVar);
            writer.Write(AccYVar);
            writer.Write(AccZVar);
            writer.Write(AccVar);

            writer.Write(roll);
            writer.Write(pitch);
            writer.Write(yaw);

            if (poseFormat == 1)
            {
                writer.Write(VX);
                writer.Write(VY);
                writer.Write(VZ);
            }
            else if (poseFormat == 2)
            {
                writer.Write(QW);
                writer.Write(QX);
                writer.Write(QY);
                writer.Write(QZ);
            }

        }

        /// <summary>
        /// Must get the same poseFormat the data was written with, because the stream holds no
        /// marker for it; a mismatch misaligns every following pose. Poses read here start with
        /// PoseLost false.
        /// </summary>
        public static WlPose GetFrom(BinaryReader reader, int version, int poseFormat)
        {
            WlPose p = new WlPose();
            p.X = reader.ReadSingle();
            p.Y = reader.ReadSingle();
            p.Z = reader.ReadSingle();
            p.AccX = reader.ReadDouble();
            p.AccY = reader.ReadDouble();
            p.AccZ = reader.ReadDouble();
            p.ACC = reader.ReadDouble();
            p.FilAccX = reader.ReadDouble();
            p.FilAccY = reader.ReadDouble();
            p.FilAccZ = reader.ReadDouble();
            p.FilACC = reader.ReadDouble();
            p.AccXVar = reader.ReadDouble();
            p.AccYVar = reader.ReadDouble();
            p.AccZVar = reader.ReadDouble();
            p.AccVar = reader.ReadDouble();

            p.roll = reader.ReadSingle();
            p.pitch = reader.ReadSingle();
            p.yaw = reader.ReadSingle();


            if (poseFormat == 1)
            {
                p.VX = reader.ReadSingle();
                p.VY = reader.ReadSingle();
                p.VZ = reader.ReadSingle();
            }
            else if (poseFormat == 2)
            {
                p.QW = reader.ReadDouble();
                p.QX = reader.ReadDouble();
                p.QY = reader.ReadDouble();
                p.QZ = reader.ReadDouble();
            }
            return p;
        }
    }
}
