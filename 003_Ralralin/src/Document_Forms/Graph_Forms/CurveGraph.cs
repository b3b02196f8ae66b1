/*
 * Draws a CCurve into the background image of a CGraphContainer: a frame, a time grid, the
 * variable names, the curve itself, marker lines and optional time labels. The time window comes
 * from MaxtChooserRange when that is a forward range, and from the curve's full span otherwise;
 * XZoomAll sets that range. Each redraw renders a new bitmap at the container's client size, swaps
 * it in, disposes the old one and invalidates the container. Setting Curve redraws at once, and
 * Highlight chooses which names are drawn in bold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.UserControls;

namespace Ralralin.Document_Forms.Graph_Forms
{
	/// <summary>
	/// The curve view of a CGraphContainer: the time window shown (zoom), colours, margins, labels,
	/// grid and markers, drawn into the container's background.
	/// </summary>
	public class CurveGraph
	{
		/// <summary>
		/// Its ClientSize sets the image size, and its BackgroundImage receives the image.
		/// </summary>
		readonly CGraphContainer container;
		CCurve curve;
		/// <summary>
		/// Indices into curve.List whose names are drawn in bold.
		/// </summary>
		readonly List<int> highlighted = new List<int>();

		public CurveGraph(CGraphContainer container)
		{
			this.container = container;
		}

		public class BottomAxis
		{
			public bool IncludeAxisLabels;
		}

		public CCurve Curve
		{
			get => curve;
			// Setting the curve redraws at once; a null curve gives a blank image.
			set { curve = value; DrawGraph(false); }
		}

		/// <summary>
		/// The time window shown, X to Y seconds; the whole recording when Y is not after X.
		/// </summary>
		public System.Windows.Point MaxtChooserRange { get; set; }
		public eGraphColorSchemes ColorScheme { get; set; } = eGraphColorSchemes.White;
		public int LabelDataWidth { get; set; } = 60;
		public Padding Margins { get; set; } = new Padding(10);
		public double BarWidthInSec { get; set; } = 60;
		public BottomAxis AxisBottom { get; } = new BottomAxis();
		public HumanMonitor HumanMonitor { get; set; }
		public UserControls.RhythmischeLeseubung.TimeProgress Timesgress { get; set; }
		public Basler.Pylon.PylonVideoView VideoView { get; set; }
		public List<GraphToolBoxInteraction> ToolBoxInformations { get; } = new List<GraphToolBoxInteraction>();

		public CurveChannelList ChannelList => GetChannels();

		/// <summary>
		/// With no curve an empty list is returned, never null.
		/// </summary>
		public CurveChannelList GetChannels() => curve?.GetChannels() ?? new CurveChannelList();

		public IReadOnlyList<int> Highlighted => highlighted;

		public void Highlight(List<int> channels)
		{
			highlighted.Clear();
			if (channels != null)
				highlighted.AddRange(channels);
		}

		/// <summary>
		/// Adds the document's variable named by the entry to the curve.
		/// </summary>
		public void LoadIn(CDataBaseEntry entry)
		{
			// Matches by VarName. Nothing happens without a curve, a document or a matching
			// variable, and a variable already in the list is not added twice.
			CVariable variable = curve?.Doc?.Variables.FirstOrDefault(v => v.VarName == entry.ChannelName);
			if (variable != null && !curve.List.Contains(variable))
				curve.List.Add(variable);
		}

		/// <summary>
		/// The time window shown, in seconds.
		/// </summary>
		public void GetTimeWindow(out double tFrom, out double tTo)
		{
			// A range whose Y is not after X, including the default (0,0), means no zoom.
			if (MaxtChooserRange.Y > MaxtChooserRange.X)
			{
				tFrom = MaxtChooserRange.X;
				tTo = MaxtChooserRange.Y;
			}
			else if (curve != null)
				curve.Calculate(out tFrom, out tTo);
			else
				tFrom = tTo = 0;
		}

		/// <summary>
		/// Shows percent % of the span between the cursors (of the whole recording when they are not
		/// placed), centred on it.
		/// </summary>
		public void XZoomAll(int percent)
		{
			// A percent of zero or less is ignored.
			if (curve == null || percent <= 0)
				return;
			curve.Calculate(out double left, out double right);
			double l = curve.XAxis.Cursors.LeftCursor, r = curve.XAxis.Cursors.RightCursor;
			// The cursors are used only when both are set (not NaN) and in order.
			if (!double.IsNaN(l) && !double.IsNaN(r) && r > l)
			{
				left = l;
				right = r;
			}
			// Cursors at 10 and 30 s with percent 200 give middle 20 and half 20, so the window is
			// 0 to 40 s; percent 50 gives 15 to 25 s.
			double middle = (left + right) / 2, half = (right - left) * percent / 200.0;
			// Only the range is set; nothing is redrawn here.
			MaxtChooserRange = new System.Windows.Point(middle - half, middle + half);
		}

		public void Refresh()
		{
			DrawGraph(true);
		}

		public void DrawGraph(bool full)
		{
			Size size = container.ClientSize;
			// A container of zero size keeps its current image.
			if (size.Width <= 0 || size.Height <= 0)
				return;
			Image old = container.BackgroundImage;
			container.BackgroundImage = Render(size);
			// The old bitmap is disposed only after the new one is assigned, so the container
			// never holds a disposed image.
			old?.Dispose();
			container.Invalidate();
		}

		public Bitmap Render(Size size)
		{
			// Math.Max keeps each side of the bitmap at 1 pixel or more.
			var image = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1));
			// The Black scheme draws white on black; every other scheme draws black on white.
			Color back = ColorScheme == eGraphColorSchemes.Black ? Color.Black : Color.White;
			Color fore = ColorScheme == eGraphColorSchemes.Black ? Color.White : Color.Black;
			using (Graphics g = Graphics.FromImage(image))
			using (Brush text = new SolidBrush(fore))
			using (Pen grid = new Pen(Color.Gray) { DashStyle = DashStyle.Dot })
			{
				g.Clear(back);
				if (curve == null)
					return image;
				// The label strip takes the left margin plus LabelDataWidth, and 14 pixels at the
				// bottom are kept for time labels when they are shown.
				var rect = Rectangle.FromLTRB(Margins.Left + LabelDataWidth, Margins.Top,
					image.Width - Margins.Right, image.Height - Margins.Bottom - (AxisBottom.IncludeAxisLabels ? 14 : 0));
				if (rect.Width <= 0 || rect.Height <= 0)
					return image;
				GetTimeWindow(out double tFrom, out double tTo);
				g.DrawRectangle(grid, rect);
				// Grid lines fall every BarWidthInSec seconds, only when there are fewer than one
				// per 4 pixels. For example, 600 s at 60 s per bar is 10 lines, drawn only if the
				// plot is at least 44 pixels wide.
				if (BarWidthInSec > 0 && tTo > tFrom && (tTo - tFrom) / BarWidthInSec < rect.Width / 4)
					for (double t = Math.Ceiling(tFrom / BarWidthInSec) * BarWidthInSec; t <= tTo; t += BarWidthInSec)
					{
						// Time maps linearly onto the plot width: tFrom gives rect.Left and tTo
						// gives rect.Right.
						int x = rect.Left + (int)((t - tFrom) * rect.Width / (tTo - tFrom));
						g.DrawLine(grid, x, rect.Top, x, rect.Bottom);
					}
				// Names are stacked one font height apart, and index i matches the Highlighted
				// indices.
				for (int i = 0; i < curve.List.Count; i++)
					using (Font font = new Font(SystemFonts.DefaultFont, highlighted.Contains(i) ? FontStyle.Bold : FontStyle.Regular))
						g.DrawString(curve.List[i].VarName, font, text, Margins.Left, rect.Top + i * font.Height);
				// The curve draws its own data for the window into the plot rectangle.
				curve.DrawWindow(g, rect, tFrom, tTo);
				using (Pen marker = new Pen(fore) { DashStyle = DashStyle.Dash })
					foreach (GraphToolBoxInteraction info in ToolBoxInformations)
						foreach (double t in info.AbsoluteMarkerSec ?? new List<double>())
							if (t >= tFrom && t <= tTo && tTo > tFrom)
							{
								int x = rect.Left + (int)((t - tFrom) * rect.Width / (tTo - tFrom));
								g.DrawLine(marker, x, rect.Top, x, rect.Bottom);
							}
				if (AxisBottom.IncludeAxisLabels)
				{
					// The start label is drawn at the left and the end label is right-aligned by
					// its measured width.
					g.DrawString(CGraphTimeUnit.TimeToHumanString(tFrom, curve.XAxis), SystemFonts.DefaultFont, text, rect.Left, rect.Bottom);
					string end = CGraphTimeUnit.TimeToHumanString(tTo, curve.XAxis);
					g.DrawString(end, SystemFonts.DefaultFont, text, rect.Right - g.MeasureString(end, SystemFonts.DefaultFont).Width, rect.Bottom);
				}
				if (Timesgress != null)
				{
					// Progress is where the window ends, as a percentage of the whole recording,
					// clamped to 0–100. For a recording from 0 to 200 s and a window ending at 50
					// s it is 25.
					curve.Calculate(out double start, out double stop);
					Timesgress.Value = stop > start ? (int)Math.Max(0, Math.Min(100, (tTo - start) * 100 / (stop - start))) : 0;
				}
			}
			return image;
		}
	}
}
