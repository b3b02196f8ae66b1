using SlimDX;
using SlimDX.Direct3D9;

namespace Ralralin.B3D
{
    /// <summary>
    /// The shared rendering objects of the 3D view.
    /// </summary>
    public static class B3Engine
    {
        /// <summary>
        /// Effect drawing textured, lit triangles; the meshes draw each of its passes.
        /// </summary>
        public static Effect EffectTexSimple { get; set; } = new Effect();
    }

    /// <summary>
    /// Vertex of the Direct3D meshes: position, normal and texture coordinate.
    /// </summary>
    public struct Vertex
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 TextureCoordinate;
    }

    /// <summary>
    /// Vertex of the .obj meshes: position, normal, texture coordinate and colour.
    /// </summary>
    public struct B3Vertex
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 TextureCoordinate;
        public Vector4 Color;

        public B3Vertex(Vector3 position, Vector3 normal, Vector2 textureCoordinate, Vector4 color)
        {
            Position = position;
            Normal = normal;
            TextureCoordinate = textureCoordinate;
            Color = color;
        }

        /// <summary>
        /// Size of one vertex in bytes.
        /// </summary>
        public const int Stride = (3 + 3 + 2 + 4) * sizeof(float);
    }

    public static class Vector4Extensions
    {
        /// <summary>
        /// The x, y, z part of a homogeneous point.
        /// </summary>
        public static Vector3 XYZ(this Vector4 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }
    }
}
