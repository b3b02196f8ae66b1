using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Tests.Document;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class CurvesUserControlTests
	{
		/// <summary>The x of each column holding a cursor (pure red) pixel.</summary>
		static List<int> CursorColumns(Control graph)
		{
			var image = (Bitmap)graph.BackgroundImage;
			var columns = new List<int>();
			for (int x = 0; x < image.Width; x++)
				for (int y = 0; y < image.Height; y++)
					if (image.GetPixel(x, y).ToArgb() == Color.Red.ToArgb())
					{
						columns.Add(x);
						break;
					}
			return columns;
		}

		/// <summary>The x of the curve's highest point.</summary>
		static int PeakColumn(Control graph)
		{
			var image = (Bitmap)graph.BackgroundImage;
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
					if (image.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb())
						return x;
			return -1;
		}

		[Fact]
		public void CursorsAndZoomSentToTheDocumentChangeWhatTheCurvesShow()
		{
			CDocument doc = DocumentFixture.Build();
			// M1's x peaks at the second frame (0.01 s): 0, 10, 2, 3, 4.
			doc.Data3DPath.Set3DCoordinatesAtIm(1, 0, new SPoint3D(10, 0, 0));
			var x = new CCoor3DVar { VarName = "x1", MarkerName = "M1", Axis = 0 };
			doc.RegisterOrReplaceVariable(x);
			x.InitVar();
			var curve = new CCurve(doc);
			curve.List.Add(x);
			using (var host = new CHostingForm(doc) { Size = new Size(500, 360) })
			{
				var view = new CurvesUserControl { Dock = DockStyle.Fill };
				host.Controls.Add(view);
				host.Show();
				view.InitView(curve);
				Control graph = view.Controls.Find("MyTheGraph", true)[0];

				// The cursors start at the ends of the recording, the plot's edges.
				List<int> edges = CursorColumns(graph);
				Assert.Equal(2, edges.Count);
				int quarter = edges[0] + (edges[1] - edges[0]) / 4;
				Assert.InRange(PeakColumn(graph), quarter - 1, quarter + 1);

				// Cursors at a quarter and three quarters of the 0..0.04 s recording.
				doc.BroadcastDocChanged(kDocChgReasons.TimeSelChanged, new GraphToolBoxInteraction { TimescaleLeftSec = 0.01, TimescaleRightSec = 0.03 });
				List<int> moved = CursorColumns(graph);
				Assert.Equal(2, moved.Count);
				Assert.InRange(moved[0], quarter - 1, quarter + 1);
				Assert.InRange(moved[1], edges[0] + 3 * (edges[1] - edges[0]) / 4 - 1, edges[0] + 3 * (edges[1] - edges[0]) / 4 + 1);

				// Zooming on the span between the cursors brings them, and the peak at the left one, to the plot's edges.
				doc.BroadcastDocChanged(kDocChgReasons.NewTimeSel, new GraphToolBoxInteraction { SendTo = eToolBox.Unknown, TimescaleLeftSec = 0.01, TimescaleRightSec = 0.03, ZoomLevel = 0.02 });
				Assert.Equal(edges, CursorColumns(graph));
				Assert.InRange(PeakColumn(graph), edges[0], edges[0] + 1);

				// A selection meant for another tool box leaves the view as it is.
				doc.BroadcastDocChanged(kDocChgReasons.NewTimeSel, new GraphToolBoxInteraction { SendTo = eToolBox.Reaction, TimescaleLeftSec = 0, TimescaleRightSec = 0.02 });
				Assert.Equal(edges, CursorColumns(graph));
			}
		}

		[Fact]
		public void TimeEventsReplacedInTheDocumentAreTheOnesTheGraphShows()
		{
			CDocument doc = DocumentFixture.Build();
			var curve = new CCurve(doc);
			curve.XAxis.TimeEvents.Add(new TimeEvent(0, 0.01f));
			using (var host = new CHostingForm(doc) { Size = new Size(500, 360) })
			{
				var view = new CurvesUserControl { Dock = DockStyle.Fill };
				host.Controls.Add(view);
				host.Show();
				view.InitView(curve);

				var replaced = new CTimeEvents();
				replaced.Items.Add(new TimeEvent(0, 0.03f));
				doc.BroadcastDocChanged(kDocChgReasons.TimeEventsReplaced, replaced);
				var graph = (Document_Forms.Graph_Forms.CGraphContainer)view.Controls.Find("MyTheGraph", true)[0];
				Assert.Equal(new[] { 0.03f }, graph.Graph.Curve.XAxis.TimeEvents.Select(e => e.time));
			}
		}
	}
}
