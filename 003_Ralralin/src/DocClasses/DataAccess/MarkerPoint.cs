using System.Collections.Generic;
using System.Linq;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.DocClasses.DataAccess
{
	/// <summary>
	/// A 2D image point with the marker it belongs to (Tag is null for an unlabelled point).
	/// </summary>
	public class MarkerPoint2D
	{
		public SPoint2D Point;
		public Marker Tag;

		public MarkerPoint2D(SPoint2D point, Marker tag)
		{
			Point = point;
			Tag = tag;
		}

		public int X => Point.x;
		public int Y => Point.y;

		public static implicit operator SPoint2D(MarkerPoint2D p) => p.Point;
	}

	/// <summary>
	/// A 3D point with the marker it belongs to (Tag is null for a point with no marker definition).
	/// </summary>
	public class MarkerPoint3D
	{
		public SPoint3D Point;
		public Marker Tag;

		public MarkerPoint3D(SPoint3D point, Marker tag)
		{
			Point = point;
			Tag = tag;
		}

		public float X => Point.x;
		public float Y => Point.y;
		public float Z => Point.z;

		public VELDENOR.VectorD ToVectorD() => Point.ToVectorD();

		public static implicit operator SPoint3D(MarkerPoint3D p) => p.Point;
	}

	/// <summary>
	/// The points of a document at its current image.
	/// </summary>
	public static class DocumentPointsExtensions
	{
		extension(IDocument doc)
		{
			/// <summary>
			/// The 2D points found at the current image, each with its marker; null without 2D data.
			/// </summary>
			public List<MarkerPoint2D> GetAllPoints2DAsList
			{
				get
				{
					Image2D im = doc.Data2DPresent ? doc.Data2DPath?.GetImage(doc.GetCurrentImage()) : null;
					if (im == null)
						return null;
					return im.Points.Where(p => p.x != 0 || p.y != 0)
						.Select(p => new MarkerPoint2D(p, doc.MarkersDef.FirstOrDefault(m => m.Number == p.num))).ToList();
				}
			}

			/// <summary>
			/// The good 3D points of the current image, each with the marker of its index; null without 3D data.
			/// </summary>
			public List<MarkerPoint3D> GetAllPoints3DAsList
			{
				get
				{
					CData3DAccess data = doc.Data3DPath;
					int im = doc.GetCurrentImage();
					if (data == null || im < 0 || im >= data.NbImages)
						return null;
					var points = new List<MarkerPoint3D>();
					for (int i = 0; i < data.NbMarqueurs; i++)
						if (data.Get3DCoordinatesAtIm(im, i, out SPoint3D p))
							points.Add(new MarkerPoint3D(p, doc.MarkersDef.FirstOrDefault(m => m.Index == i)));
					return points;
				}
			}
		}
	}
}
