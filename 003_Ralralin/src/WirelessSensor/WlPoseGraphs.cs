using System;
using System.Collections.Generic;
using System.Drawing;
using Ralralin.DocClasses.Graph_Classes;
using VELDENOR;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// A graph of vectors over time (one curve a component), with the bounds of its values.
    /// </summary>
    public class CGraph2D : CGraph
    {
        private readonly List<double> times = new List<double>();
        private readonly List<VectorD> points = new List<VectorD>();

        public Color Color { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;
        public int Count => points.Count;
        public double Time(int index) => times[index];
        public VectorD this[int index] => points[index];
        /// <summary>Bounds of the times and of the values, set by Rebuild.</summary>
        public RectangleF Bounds { get; private set; }

        public void Add(double time, VectorD point)
        {
            times.Add(time);
            points.Add(point);
        }

        public void Clear()
        {
            times.Clear();
            points.Clear();
            Bounds = RectangleF.Empty;
        }

        /// <summary>Computes the bounds from the points.</summary>
        public void Rebuild()
        {
            if (points.Count == 0)
            {
                Bounds = RectangleF.Empty;
                return;
            }
            double min = double.MaxValue, max = double.MinValue;
            foreach (VectorD p in points)
                for (int k = 0; k < p.Dim; k++)
                {
                    min = Math.Min(min, p[k]);
                    max = Math.Max(max, p[k]);
                }
            Bounds = RectangleF.FromLTRB((float)times[0], (float)min, (float)times[times.Count - 1], (float)max);
        }

        public void CopyTo(CGraph2D graph)
        {
            graph.Clear();
            for (int i = 0; i < points.Count; i++)
                graph.Add(times[i], points[i]);
            graph.Rebuild();
        }
    }

    /// <summary>Estimated error (one standard deviation, m) of a sensor's positions on each axis.</summary>
    public class GraphPositionError : CGraph2D
    {
        public GraphPositionError() { Name = "Position error"; }
    }

    /// <summary>The path of a sensor: its positions over time.</summary>
    public class GraphPath : CGraph2D
    {
        public GraphPath(WlSensor sensor)
        {
            Name = sensor.Name + " path";
            ValueSeriesWithTimeCursor positions = sensor.Positions;
            for (int i = 0; i < positions.NRecs; i++)
                Add(positions.XValue(i), new VectorD(positions.Record(i)));
            Rebuild();
        }
    }
}
