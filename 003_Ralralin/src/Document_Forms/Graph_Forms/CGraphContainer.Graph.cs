using System.Drawing;
using System.Drawing.Printing;
using Ralralin.UserControls;

namespace Ralralin.Document_Forms.Graph_Forms
{
	public partial class CGraphContainer
	{
		CurveGraph curveView;

		/// <summary>
		/// The curve view drawn in this container.
		/// </summary>
		public CurveGraph Graph => curveView ?? (curveView = new CurveGraph(this));

		public ControlKind Kind { get; set; }

		public void RedrawGraph()
		{
			Graph.DrawGraph(true);
			Update();
		}

		/// <summary>
		/// Draws the view again at once, with its colour scheme as it is now.
		/// </summary>
		public void Graph_Via_Eyes_dynamicErzwingung()
		{
			Graph.Refresh();
		}

		public void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset, string reportDiv)
		{
			Rectangle bounds = e.MarginBounds;
			using (Bitmap image = Graph.Render(new Size(bounds.Width, bounds.Height)))
				g.DrawImage(image, bounds.Left, bounds.Top + vOffset);
			if (!string.IsNullOrEmpty(reportDiv))
				g.DrawString(reportDiv, SystemFonts.DefaultFont, Brushes.Black, bounds.Left, bounds.Top + vOffset + bounds.Height);
		}

		public void ChannelOffsetChanged(Point offset)
		{
			AutoScrollPosition = offset;
		}
	}
}
