using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralralin.DocClasses;
using VELDENOR;

namespace Ralralin.B3D
{
    /// <summary>
    /// The shape of a sensor as the corners of its model, in the sensor's own frame.
    /// </summary>
    public class PositionSensor
    {
        readonly List<VectorD> corners = new List<VectorD>();

        public PositionSensor(CDocument document, int size)
        {
            Document = document;
            Size = size;
        }

        public CDocument Document { get; }
        public int Size { get; }
        public IReadOnlyList<VectorD> Corners => corners;

        public int CountCorners() => corners.Count;
        public void AddModelCorner() => corners.Add(new VectorD(0.0, 0.0, 0.0));
        public void SetModelCorner(int index, VectorD corner) => corners[index] = corner;
    }

    /// <summary>An oriented bounding box: its centre, its axes (longest first) and its half sizes along them.</summary>
    public class OrientedBox
    {
        public VectorD Center;
        public VectorD[] Axes;
        public double[] HalfSizes;
        public string Name;
    }

    /// <summary>
    /// A 3D model built from a sensor's corners: its oriented bounding box, its vertices split into the upper and
    /// lower halves along the box's shortest axis, its faces, and the convex areas of the two halves seen along that
    /// axis.
    /// </summary>
    public class B3DModelDefinition
    {
        readonly List<VectorD> vertices;
        readonly List<int> upper = new List<int>();
        readonly List<int> lower = new List<int>();
        readonly List<int[]> faces = new List<int[]>();

        public B3DModelDefinition(PositionSensor sensor)
        {
            vertices = sensor.Corners.ToList();
        }

        public OrientedBox OBB { get; private set; }
        public List<VectorD> UpperVectors { get; } = new List<VectorD>();
        public List<VectorD> LowerVectors { get; } = new List<VectorD>();
        public double UpperConvexArea { get; private set; }
        public double LowerConvexArea { get; private set; }
        public string FacesString { get; private set; }

        /// <summary>The box along the principal axes of the vertices.</summary>
        public void CalcOBB()
        {
            var center = new VectorD(0.0, 0.0, 0.0);
            foreach (var v in vertices)
                center += v;
            center /= vertices.Count;
            var covariance = new MatrixD(3, 3);
            foreach (var v in vertices)
            {
                var d = v - center;
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        covariance[i, j] += d[i] * d[j] / vertices.Count;
            }
            var jacobi = new Jacobi(covariance);
            jacobi.EigenSort();
            var axes = new VectorD[3];
            var halfSizes = new double[3];
            for (int k = 0; k < 3; k++)
            {
                axes[k] = new VectorD(jacobi.EigenVectors[0, k], jacobi.EigenVectors[1, k], jacobi.EigenVectors[2, k]);
                halfSizes[k] = vertices.Max(v => Math.Abs((v - center) * axes[k]));
            }
            OBB = new OrientedBox
            {
                Center = center, Axes = axes, HalfSizes = halfSizes,
                Name = string.Format("Box {0:0}x{1:0}x{2:0}", 2 * halfSizes[0], 2 * halfSizes[1], 2 * halfSizes[2])
            };
        }

        /// <summary>Splits the vertices by the side of the box's middle plane across its shortest axis.</summary>
        public void makeupperAndLowerVertices()
        {
            upper.Clear();
            lower.Clear();
            for (int i = 0; i < vertices.Count; i++)
                ((vertices[i] - OBB.Center) * OBB.Axes[2] >= 0 ? upper : lower).Add(i);
        }

        /// <summary>Triangles of each vertex with two of its neighbours that follow each other in its list.</summary>
        public void retrieveFaces(List<int>[] connectivity)
        {
            faces.Clear();
            for (int i = 0; i < vertices.Count && i < connectivity.Length; i++)
            {
                var neighbours = connectivity[i];
                if (neighbours == null)
                    continue;
                for (int n = 0; n + 1 < neighbours.Count; n++)
                    if (neighbours[n] < vertices.Count && neighbours[n + 1] < vertices.Count)
                        faces.Add(new[] { i, neighbours[n], neighbours[n + 1] });
            }
        }

        public void BuildVectorList_Upper_Lower()
        {
            UpperVectors.Clear();
            LowerVectors.Clear();
            UpperVectors.AddRange(upper.Select(i => vertices[i] - OBB.Center));
            LowerVectors.AddRange(lower.Select(i => vertices[i] - OBB.Center));
        }

        public void FindConvexArea_Upper_Driver() => UpperConvexArea = ConvexArea(UpperVectors);
        public void FindConvexArea_Lower_Driver() => LowerConvexArea = ConvexArea(LowerVectors);

        /// <summary>The faces as "a b c" triples separated by ";".</summary>
        public void ConvertModelFacesInformationToCString()
        {
            var text = new StringBuilder();
            foreach (var f in faces)
                text.Append(text.Length > 0 ? ";" : "").Append(f[0]).Append(' ').Append(f[1]).Append(' ').Append(f[2]);
            FacesString = text.ToString();
        }

        /// <summary>Area of the convex hull of the vectors projected on the plane of the box's two longest axes.</summary>
        double ConvexArea(List<VectorD> vectors)
        {
            var points = vectors.Select(v => (x: v * OBB.Axes[0], y: v * OBB.Axes[1])).OrderBy(p => p.x).ThenBy(p => p.y).ToList();
            if (points.Count < 3)
                return 0.0;
            Func<(double x, double y), (double x, double y), (double x, double y), double> cross =
                (o, a, b) => (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
            var hull = new List<(double x, double y)>();
            foreach (var pass in new[] { points, Enumerable.Reverse(points).ToList() })
            {
                int start = hull.Count;
                foreach (var p in pass)
                {
                    while (hull.Count >= start + 2 && cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= 0)
                        hull.RemoveAt(hull.Count - 1);
                    hull.Add(p);
                }
                hull.RemoveAt(hull.Count - 1);
            }
            double area = 0.0;
            for (int i = 0; i < hull.Count; i++)
            {
                var a = hull[i];
                var b = hull[(i + 1) % hull.Count];
                area += a.x * b.y - b.x * a.y;
            }
            return Math.Abs(area) / 2.0;
        }
    }
}
