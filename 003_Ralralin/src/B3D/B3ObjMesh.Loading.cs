/*
 * Loads a Wavefront .obj file into this mesh's Direct3D buffers. Load records its arguments,
 * parses the file and turns every face into triangle indices. It sizes managed vertex and index
 * buffers from those counts, then calls FillVertexBuffers and ComputeBarycenter. Last, it shifts
 * each vertex position by the offset that offsetMode picks from Barycenter, Mini or Maxi.
 */
using System.Collections.Generic;
using System.IO;
using ObjLoader.Loaders;
using SlimDX;
using SlimDX.Direct3D9;

namespace Ralralin.B3D
{
    public partial class B3ObjMesh
    {
        /// <summary>
        /// Vertex format of the .obj meshes: position, normal, colour and one texture coordinate.
        /// </summary>
        public static readonly VertexFormat OBJ_FVF = VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1;

        /// <summary>
        /// Size in bytes of one vertex in the vertex buffer.
        /// </summary>
        public static readonly int OBJ_Stride = B3Vertex.Stride;

        private Device device => dev;

        public B3ObjMesh(Device device, string name = null) : base(device, name)
        {
            dev = device;
        }

        /// <summary>
        /// Lit le fichier .obj, remplit les vertex et index buffers et place l'objet selon offsetMode.
        /// </summary>
        public void Load(string filename, OffsetModes offsetMode, VertexTypes vertexType, float angle)
        {
            this.filename = filename;
            this.offsetMode = offsetMode;
            this.vertexType = vertexType;
            this.angle = angle;
            OffsetMode = offsetMode;

            LoadResult loadResult;
            using (FileStream stream = File.OpenRead(filename))
                loadResult = new ObjLoaderFactory().Create().Load(stream);

            // faces with more than three corners are split into a fan of triangles
            List<int> indices = new List<int>();
            foreach (var group in loadResult.Groups)
                foreach (var face in group.Faces)
                    for (int i = 2; i < face.Count; i++)
                    {
                        // .obj vertex numbers start at 1, so 1 is subtracted to get buffer
                        // indices. A four-corner face a b c d gives the triangles (a, b, c) and
                        // (a, c, d).
                        indices.Add(face[0].VertexIndex - 1);
                        indices.Add(face[i - 1].VertexIndex - 1);
                        indices.Add(face[i].VertexIndex - 1);
                    }

            VertexCount = vertexCount = loadResult.Vertices.Count;
            // A face with n corners adds n - 2 triangles; a five-corner face adds 3 triangles,
            // which is 9 indices.
            TriangleCount = triangleCount = indices.Count / 3;

            vbOBJ = new VertexBuffer(device, VertexCount * OBJ_Stride, B3DDevice.VertexBufferUsage, OBJ_FVF, Pool.Managed);
            // Passing false for the 16-bit flag makes the indices 32-bit, which matches the
            // sizeof(int) per index used for the size.
            ibOBJ = new IndexBuffer(device, indices.Count * sizeof(int), B3DDevice.VertexBufferUsage, Pool.Managed, false);

            FillVertexBuffers(loadResult, vertexType);
            ComputeBarycenter();

            Vector3 offset;
            switch (offsetMode)
            {
                case OffsetModes.barycenter: offset = Barycenter; break;
                case OffsetModes.minimum: offset = Mini; break;
                case OffsetModes.maximum: offset = Maxi; break;
                // For example, Mini (0, 0, 0) and Maxi (2, 4, 6) give the offset (1, 2, 3).
                case OffsetModes.center: offset = (Mini + Maxi) / 2; break;
                default: offset = Vector3.Zero; break;
            }
            if (offsetMode != OffsetModes.none)
            {
                // Locking with offset 0 and size 0 maps the whole vertex buffer.
                B3Vertex[] vertices = vbOBJ.Lock<B3Vertex>(0, 0, LockFlags.None);
                for (int i = 0; i < vertices.Length; i++)
                    vertices[i].Position = Transform(vertices[i].Position, offset);
                vbOBJ.Unlock();
            }
            isVisible = true;
        }
    }
}
