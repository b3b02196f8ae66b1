using System.Drawing;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class CurveDrawerTests
	{
		// Frames 0..4 at 100 Hz over 100 pixels: a post of 10 ms takes 25 pixels.
		static int EndsOf(int posts)
		{
			var doc = DocumentFixture.Build();
			doc.DrawingArea = new Rectangle(0, 0, 100, 50);
			var v = new CCoor3DVar { VarName = "x1", MarkerName = "M1", Axis = 0 };
			for (int i = 0; i < posts; i++)
				v.Post.Add(new StimPost { Duration = 0.01 });
			var graph = new CMultiVarGraph(doc) { DrawingRect = new Rectangle(0, 0, 100, 50) };
			graph.AddVariable(v);
			graph.CALGRA(0, 4);
			int ends = 0;
			new CCurveDrawer(graph, v, 0, 0, () => ends++).DrawCurve();
			return ends;
		}

		[Fact]
		public void PostsThatFitTheAreaDoNotEndTheDrawing()
		{
			Assert.Equal(0, EndsOf(4));
		}

		[Fact]
		public void PostsPastTheRightEdgeEndTheDrawingOnce()
		{
			Assert.Equal(1, EndsOf(6));
		}
	}
}
