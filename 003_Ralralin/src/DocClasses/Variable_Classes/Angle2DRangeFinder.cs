using System;
using System.Drawing;

namespace Ralralin.DocClasses.Variable_Classes
{
	public partial class Angle2DRangeFinder
	{
		/// <summary>A finder of the angle between a reference axis (Pt0 to Pt2) and a point, in video coordinates.</summary>
		public Angle2DRangeFinder()
		{
		}

		/// <summary>The vertex and a point of the reference axis, in video coordinates.</summary>
		public Point Pt0 { get; set; }
		public Point Pt2 { get; set; }

		public Size VideoSize { get; private set; }

		/// <summary>The last angle a finder gave, in degrees.</summary>
		public static double Angle { get; private set; }

		public void ChangeVideoSize(Size videoSize)
		{
			VideoSize = videoSize;
		}

		/// <summary>
		/// The angle, from 0 to 180 degrees, between the reference axis and the line from the vertex to the point.
		/// </summary>
		public double GetAngle(Point pt)
		{
			double ax = Pt2.X - Pt0.X, ay = Pt2.Y - Pt0.Y, bx = pt.X - Pt0.X, by = pt.Y - Pt0.Y;
			double na = Math.Sqrt(ax * ax + ay * ay), nb = Math.Sqrt(bx * bx + by * by);
			if (na == 0 || nb == 0)
				return Angle = 0;
			double cos = Math.Max(-1, Math.Min(1, (ax * bx + ay * by) / (na * nb)));
			return Angle = Math.Acos(cos) * 180.0 / Math.PI;
		}

		/// <summary>The same finder with a vertical reference axis, pointing up from the vertex.</summary>
		public Angle2DRangeFinder MakeRangeFinderV()
		{
			int length = Math.Max(1, (int)Math.Round(Math.Sqrt((Pt2.X - Pt0.X) * (Pt2.X - Pt0.X) + (Pt2.Y - Pt0.Y) * (Pt2.Y - Pt0.Y))));
			return new Angle2DRangeFinder(data2DAccess, marker1Num, marker2Num)
			{
				Pt0 = Pt0,
				Pt2 = new Point(Pt0.X, Pt0.Y - length),
				VideoSize = VideoSize
			};
		}
	}
}
