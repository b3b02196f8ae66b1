/*
 * Writes a small OBJ file to a temporary path, loads it into a B3ObjMesh, and checks the vertex
 * count, the triangle count, the bounding box and the barycenter; the file is deleted even when an
 * assertion fails.
 */
using System.IO;
using Ralralin.B3D;
using SlimDX;
using SlimDX.Direct3D9;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class ObjMeshTests
    {
        [Fact]
        public void LoadReadsVerticesAndSplitsFacesIntoTriangles()
        {
            string file = Path.GetTempFileName();
            // Five vertices and two faces: the quad uses v/vt/vn triplets and becomes two
            // triangles, and the triangle's -1 is an OBJ relative index meaning the last vertex
            // read, which gives three triangles in all.
            File.WriteAllText(file, "# a square and a triangle\nv 0 0 0\nv 2 0 0\nv 2 4 0\nv 0 4 0\nv 1 1 6\ng square\nf 1/1/1 2/2/1 3/3/1 4/4/1\ng tri\nf -1 1 2\n");
            try
            {
                var mesh = new B3ObjMesh(new Device());
                mesh.Load(file, B3ObjMesh.OffsetModes.none, VertexTypes.VertexPositionNormal, 0);

                Assert.Equal(5, mesh.VertexCount);
                Assert.Equal(3, mesh.TriangleCount);
                // The bounds come from the vertex extremes: x ranges from 0 to 2, y from 0 to 4,
                // and z from 0 to 6, the last coming from the fifth vertex alone.
                Assert.Equal(new[] { 0f, 0f, 0f, 2f, 4f, 6f }, new[] { mesh.Mini.X, mesh.Mini.Y, mesh.Mini.Z, mesh.Maxi.X, mesh.Maxi.Y, mesh.Maxi.Z });
                // This is the mean of the five vertices: x is (0+2+2+0+1)/5 = 1, y is
                // (0+0+4+4+1)/5 = 1.8, and z is 6/5 = 1.2.
                Assert.Equal(new[] { 1f, 1.8f, 1.2f }, new[] { mesh.Barycenter.X, mesh.Barycenter.Y, mesh.Barycenter.Z });
            }
            finally { File.Delete(file); }
        }
    }
}
