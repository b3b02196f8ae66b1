using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.DocClasses.Kine_Class
{
	public partial class Kinegram
	{
		const int DrawMargin = 10;

		/// <summary>The image last drawn.</summary>
		public int DrawnIm { get; private set; } = -1;

		/// <summary>Where the last drawing put the point (x, z) of the sagittal plane; null before any was drawn.</summary>
		protected Func<double, double, PointF> ToScreen { get; private set; }

		/// <summary>Points besides the markers' that the drawing keeps in view: none here.</summary>
		protected virtual IEnumerable<double[]> FixedScenePoints()
		{
			yield break;
		}

		/// <summary>
		/// Draws the stick figure at image im in the sagittal plane (X to the right, Z up), scaled so that every position
		/// the visible markers take in the whole sequence, and the fixed points of the scene, fit the area: the segments
		/// between their two markers, then the markers. Each marker and segment keeps where it was drawn, for the hit tests.
		/// </summary>
		public virtual void Draw(Graphics g, Rectangle area, int im)
		{
			DrawnIm = im;
			ToScreen = null;
			CMarkers markers = thisDoc?.Markers;
			var data = thisDoc?.Data3DPath;
			if (markers == null)
				return;
			foreach (Marker m in markers)
				m.ScreenPoint = null;
			if (thisDoc.Batons != null)
				foreach (Baton b in thisDoc.Batons)
					b.ScreenSegment = null;
			if (data == null || im < 0 || im >= data.NbImages)
				return;

			float minX = float.MaxValue, maxX = float.MinValue, minZ = float.MaxValue, maxZ = float.MinValue;
			var p = new float[3];
			foreach (Marker m in markers)
			{
				if (!m.Visible)
					continue;
				for (int i = 0; i < data.NbImages; i++)
				{
					if (!data.Get3DCoordinatesAtIm(i, m.Index, p))
						continue;
					minX = Math.Min(minX, p[0]); maxX = Math.Max(maxX, p[0]);
					minZ = Math.Min(minZ, p[2]); maxZ = Math.Max(maxZ, p[2]);
				}
			}
			foreach (double[] q in FixedScenePoints())
			{
				minX = Math.Min(minX, (float)q[0]); maxX = Math.Max(maxX, (float)q[0]);
				minZ = Math.Min(minZ, (float)q[2]); maxZ = Math.Max(maxZ, (float)q[2]);
			}
			if (minX > maxX)
				return;
			float w = Math.Max(1, area.Width - 2 * DrawMargin), h = Math.Max(1, area.Height - 2 * DrawMargin);
			float spanX = maxX - minX, spanZ = maxZ - minZ;
			float scale = Math.Min(spanX > 0 ? w / spanX : float.MaxValue, spanZ > 0 ? h / spanZ : float.MaxValue);
			if (scale == float.MaxValue)
				scale = 1;
			float left = area.Left + DrawMargin + (w - spanX * scale) / 2;
			float bottom = area.Bottom - DrawMargin - (h - spanZ * scale) / 2;
			ToScreen = (x, z) => new PointF(left + (float)(x - minX) * scale, bottom - (float)(z - minZ) * scale);

			foreach (Marker m in markers)
				if (m.Visible && data.Get3DCoordinatesAtIm(im, m.Index, p))
					m.ScreenPoint = ToScreen(p[0], p[2]);

			g.SmoothingMode = SmoothingMode.AntiAlias;
			if (thisDoc.Batons != null)
				foreach (Baton b in thisDoc.Batons)
				{
					Marker m1 = markers.GetMarkerByNumber(b.Number1), m2 = markers.GetMarkerByNumber(b.Number2);
					if (!b.Visible || m1?.ScreenPoint == null || m2?.ScreenPoint == null)
						continue;
					b.ScreenSegment = new[] { m1.ScreenPoint.Value, m2.ScreenPoint.Value };
					using (var pen = new Pen(b.Color.IsEmpty ? Color.Black : b.Color, 2f))
						g.DrawLine(pen, b.ScreenSegment[0], b.ScreenSegment[1]);
				}
			foreach (Marker m in markers)
			{
				if (m.ScreenPoint == null)
					continue;
				float r = Math.Max(m.Radius, 1f);
				using (var brush = new SolidBrush(m.Color))
					g.FillEllipse(brush, m.ScreenPoint.Value.X - r, m.ScreenPoint.Value.Y - r, 2 * r, 2 * r);
			}
		}

		/// <summary>Opens the graph of the marker's coordinates (its speed when the item carries a size).</summary>
		void OnMarkerGraphMenuItem(object sender, EventArgs e)
		{
			if (!(sender is MarkerMenuItem menu) || menu.Marker == null)
				return;
			var path = new List<Marker> { menu.Marker };
			ShowGraph(menu.Text, NewGraphArray(menu.Text, menu.Info, path));
		}

		/// <summary>Opens the graph of the coordinates of the segment's two markers.</summary>
		void OnSticGraphMenuItem(object sender, EventArgs e)
		{
			if (!(sender is BatonMenuItem menu) || menu.Baton == null)
				return;
			var path = new List<Marker>();
			foreach (short n in new[] { menu.Baton.Number1, menu.Baton.Number2 })
			{
				Marker m = thisDoc.Markers.GetMarkerByNumber(n);
				if (m != null)
					path.Add(m);
			}
			ShowGraph(menu.Text, NewGraphArray(menu.Text, menu.Info, path));
		}

		CVarArray NewGraphArray(string name, object info, List<Marker> path)
		{
			if (graphs == null)
				graphs = new List<CCurve>();
			var array = new CVarArray(name, info is int size && size > 0 ? CVarArray.MarkerSpeed : null, path, null);
			foreach (Marker m in path)
				array.Add(m.CollectCoordinates(thisDoc));
			return array;
		}

		/// <summary>Shows or hides every element of the clicked profile.</summary>
		void ElementToAnimMenuItem_Click(object sender, EventArgs e)
		{
			if (!(sender is ToolStripMenuItem item) || thisDoc == null)
				return;
			DrawingProfile profile = EnumDrawingProfiles.Profiles.Find(p => Translate(p.Name) == item.Text);
			if (profile == null)
				return;
			profile.Count = item.Checked ? EnumDrawingProfiles.CountElements.None : EnumDrawingProfiles.CountElements.All;
			item.Checked = !item.Checked;
			thisDoc.Repaint();
		}
	}

	/// <summary>The kinegram of a human body model; its graphs are expressed in Unit.</summary>
	public class CKinegramHuman : Kinegram
	{
		public CKinegramHuman(IDocument doc) : base(doc)
		{
		}

		public CDataAnalogUnit Unit { get; set; }
	}
}
