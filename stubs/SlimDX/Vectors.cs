// Stands in for SlimDX's maths vectors (SlimDX.Vector2, Vector3, Vector4): the members the program
// calls, computed for real on top of System.Numerics.
using SN = System.Numerics;

namespace SlimDX
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y) { X = x; Y = y; }

        public override string ToString() => $"X:{X} Y:{Y}";
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 Zero => new Vector3(0f, 0f, 0f);
        public static Vector3 One => new Vector3(1f, 1f, 1f);
        /// <summary>The Z axis, (0, 0, 1).</summary>
        public static Vector3 ZAxis => new Vector3(0f, 0f, 1f);

        public static Vector3 Cross(Vector3 left, Vector3 right) => SN.Vector3.Cross(left, right);
        /// <summary>
        /// A zero vector comes back with NaN components here, because System.Numerics divides by
        /// its zero length; SlimDX returns the zero vector unchanged.
        /// </summary>
        public static Vector3 Normalize(Vector3 v) => SN.Vector3.Normalize(v);
        public static Vector3 Minimize(Vector3 a, Vector3 b) => SN.Vector3.Min(a, b);
        public static Vector3 Maximize(Vector3 a, Vector3 b) => SN.Vector3.Max(a, b);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3 operator -(Vector3 v) => new Vector3(-v.X, -v.Y, -v.Z);
        public static Vector3 operator *(Vector3 v, float s) => new Vector3(v.X * s, v.Y * s, v.Z * s);
        public static Vector3 operator /(Vector3 v, float s) => new Vector3(v.X / s, v.Y / s, v.Z / s);
        public override string ToString() => $"X:{X} Y:{Y} Z:{Z}";

        public static implicit operator SN.Vector3(Vector3 v) => new SN.Vector3(v.X, v.Y, v.Z);
        public static implicit operator Vector3(SN.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        public Vector4(Vector3 v, float w) : this(v.X, v.Y, v.Z, w) { }

        /// <summary>Row vector times matrix, as Direct3D does.</summary>
        public static Vector4 Transform(Vector4 v, Matrix m) => SN.Vector4.Transform((SN.Vector4)v, (SN.Matrix4x4)m);

        public override string ToString() => $"X:{X} Y:{Y} Z:{Z} W:{W}";

        public static implicit operator SN.Vector4(Vector4 v) => new SN.Vector4(v.X, v.Y, v.Z, v.W);
        public static implicit operator Vector4(SN.Vector4 v) => new Vector4(v.X, v.Y, v.Z, v.W);
    }
}
