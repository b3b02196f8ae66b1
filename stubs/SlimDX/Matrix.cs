// Stands in for SlimDX.Matrix and SlimDX.Quaternion: the members the program calls, computed for real
// on top of System.Numerics (row vectors, as Direct3D).
using SN = System.Numerics;

namespace SlimDX
{
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        /// <summary>A rotation/scale matrix from its 3x3 part, given row by row.</summary>
        public Matrix(float m11, float m12, float m13, float m21, float m22, float m23, float m31, float m32, float m33)
            : this()
        {
            M11 = m11; M12 = m12; M13 = m13;
            M21 = m21; M22 = m22; M23 = m23;
            M31 = m31; M32 = m32; M33 = m33;
            M44 = 1f;
        }

        public static Matrix Identity => SN.Matrix4x4.Identity;

        public static Matrix RotationX(float angle) => SN.Matrix4x4.CreateRotationX(angle);
        public static Matrix RotationQuaternion(Quaternion q) => SN.Matrix4x4.CreateFromQuaternion(q);
        public static Matrix Transpose(Matrix m) => SN.Matrix4x4.Transpose(m);
        public static Matrix Scaling(float x, float y, float z) => SN.Matrix4x4.CreateScale(x, y, z);
        public static Matrix Translation(Vector3 v) => SN.Matrix4x4.CreateTranslation(v);
        public static Matrix operator *(Matrix a, Matrix b) => SN.Matrix4x4.Multiply(a, b);


        public static implicit operator SN.Matrix4x4(Matrix m) => new SN.Matrix4x4(
            m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24,
            m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44);

        public static implicit operator Matrix(SN.Matrix4x4 m) => new Matrix
        {
            M11 = m.M11, M12 = m.M12, M13 = m.M13, M14 = m.M14,
            M21 = m.M21, M22 = m.M22, M23 = m.M23, M24 = m.M24,
            M31 = m.M31, M32 = m.M32, M33 = m.M33, M34 = m.M34,
            M41 = m.M41, M42 = m.M42, M43 = m.M43, M44 = m.M44,
        };
    }

    public struct Quaternion
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        /// <summary>The rotation held by a rotation matrix.</summary>
        public Quaternion(Matrix rotation) : this() { this = SN.Quaternion.CreateFromRotationMatrix(rotation); }


        public static Quaternion Normalize(Quaternion q) => SN.Quaternion.Normalize(q);


        public override string ToString() => $"X:{X} Y:{Y} Z:{Z} W:{W}";

        public static implicit operator SN.Quaternion(Quaternion q) => new SN.Quaternion(q.X, q.Y, q.Z, q.W);
        public static implicit operator Quaternion(SN.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    }
}
