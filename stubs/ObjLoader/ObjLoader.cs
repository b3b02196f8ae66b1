// Stands in for the ObjLoader library (a Wavefront .obj reader): a small reader that parses the
// vertices ("v") and faces ("f") of a file, the parts the 3D view uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ObjLoader.Data.Elements;
using ObjLoader.Data.VertexData;

namespace ObjLoader.Data.VertexData
{
    public struct Vertex
    {
        public Vertex(float x, float y, float z) { X = x; Y = y; Z = z; }

        public float X { get; }
        public float Y { get; }
        public float Z { get; }
    }
}

namespace ObjLoader.Data.Elements
{
    public struct FaceVertex
    {
        public FaceVertex(int vertexIndex) { VertexIndex = vertexIndex; }

        /// <summary>1-based index of the vertex, as in the file.</summary>
        public int VertexIndex { get; }
    }

    public class Face
    {
        readonly List<FaceVertex> vertices = new List<FaceVertex>();

        public void AddVertex(FaceVertex vertex) { vertices.Add(vertex); }
        public FaceVertex this[int i] => vertices[i];
        public int Count => vertices.Count;
    }

    public class Group
    {
        public Group(string name) { Name = name; }

        public string Name { get; }
        public IList<Face> Faces { get; } = new List<Face>();
    }
}

namespace ObjLoader.Loaders
{
    public class LoadResult
    {
        public IList<Vertex> Vertices { get; } = new List<Vertex>();
        public IList<Group> Groups { get; } = new List<Group>();
    }

    public interface IObjLoader
    {
        LoadResult Load(Stream lineStream);
    }

    public class ObjLoaderFactory
    {
        public IObjLoader Create() => new ObjReader();
    }

    class ObjReader : IObjLoader
    {
        public LoadResult Load(Stream lineStream)
        {
            var result = new LoadResult();
            Group group = null;
            var reader = new StreamReader(lineStream);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int hash = line.IndexOf('#');
                if (hash >= 0)
                    line = line.Substring(0, hash);
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    continue;
                // Only v, g, o and f lines are read, so texture coordinates, normals and materials
                // are skipped, where the library also loads them into the result.
                switch (parts[0])
                {
                    case "v":
                        result.Vertices.Add(new Vertex(Parse(parts, 1), Parse(parts, 2), Parse(parts, 3)));
                        break;
                    case "g":
                    case "o":
                        group = new Group(parts.Length > 1 ? parts[1] : "");
                        result.Groups.Add(group);
                        break;
                    case "f":
                        if (group == null)
                            result.Groups.Add(group = new Group("default"));
                        var face = new Face();
                        for (int i = 1; i < parts.Length; i++)
                        {
                            // "v", "v/vt", "v//vn" or "v/vt/vn"; a negative index counts back from the last vertex read
                            int index = int.Parse(parts[i].Split('/')[0], CultureInfo.InvariantCulture);
                            // Only the vertex index of each face entry is kept; the library's face
                            // vertices also carry texture and normal indices.
                            face.AddVertex(new FaceVertex(index < 0 ? result.Vertices.Count + 1 + index : index));
                        }
                        group.Faces.Add(face);
                        break;
                }
            }
            return result;
        }

        static float Parse(string[] parts, int i)
        {
            if (i >= parts.Length)
                throw new InvalidDataException("OBJ vertex with fewer than 3 coordinates");
            return float.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
