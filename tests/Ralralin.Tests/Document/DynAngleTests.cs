using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Measure;
using Ralralin.Document_Forms.ViewForms;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class DynAngleTests
	{
		// Grabs the needle of a measure whose vertex is at (100, 100), lays its reference axis through the vertex, moves
		// the needle to the point and lets it go; returns the start angle, the swept angle and the sense it saves.
		static (float start, float sweep, StaticMeasure.AngleSense sense) Measure(DynAngleH angle, Point needle, params Point[] before)
		{
			angle.StartManip(2, new Point(100, 100));
			using (var bmp = new Bitmap(300, 300))
			using (Graphics g = Graphics.FromImage(bmp))
				angle.DrawMeasure(null, new UGraphics(g), 0);
			angle.FinishBuildOnLoad(null);
			foreach (Point p in before)
				angle.OnMouseMove(p);
			angle.OnMouseMove(needle);
			angle.OnMouseUp(2, needle);

			var stream = new MemoryStream();
			angle.PutTo(new BinaryWriter(stream));
			var reader = new BinaryReader(stream);
			stream.Position = stream.Length - 12;
			return (reader.ReadSingle(), reader.ReadSingle(), (StaticMeasure.AngleSense)reader.ReadInt32());
		}

		[Fact]
		public void TheHorizontalAngleIsSweptFromTheAxisToTheRightOfTheVertex()
		{
			using (var panel = new Panel())
			{
				// Screen Y grows downwards: 45 degrees below the axis, then 45 degrees above it (counted to 315).
				var below = Measure(new DynAngleH(panel, new Size(640, 480), new Point(100, 100)), new Point(150, 150));
				Assert.Equal((0f, 45f, StaticMeasure.AngleSense.ASC), (below.start, (float)System.Math.Round(below.sweep, 3), below.sense));

				var above = Measure(new DynAngleH(panel, new Size(640, 480), new Point(100, 100)), new Point(150, 50));
				Assert.Equal(315f, above.sweep, 3);
			}
		}

		static byte[] Saved(DynAngleH angle)
		{
			var stream = new MemoryStream();
			angle.PutTo(new BinaryWriter(stream));
			return stream.ToArray();
		}

		[Fact]
		public void TheVerticalAngleIsSweptFromTheAxisAboveTheVertexAndLoadsBackAsOne()
		{
			using (var panel = new Panel())
			{
				var angle = new DynAngleV(panel, new Size(640, 480), new Point(100, 100));
				var right = Measure(angle, new Point(150, 100));
				Assert.Equal(90f, right.sweep, 3);

				// The needle dragged through 135 degrees on its way: the sweep is still counted from the axis.
				var dragged = Measure(new DynAngleV(panel, new Size(640, 480), new Point(100, 100)), new Point(150, 100), new Point(150, 150));
				Assert.Equal((0f, 90f), (dragged.start, (float)System.Math.Round(dragged.sweep, 3)));

				var doc = DocumentFixture.Build();
				doc.DynMeasures.Add(doc, angle);
				var stream = new MemoryStream();
				doc.DynMeasures.PutTo(new BinaryWriter(stream));
				stream.Position = 0;
				var loaded = new DynMeasures();
				loaded.GetFrom(new BinaryReader(stream), 1, doc.MarkersDef);
				var back = Assert.IsType<DynAngleV>(loaded[0]);
				Assert.Equal(Saved(angle), Saved(back));
			}
		}
	}
}
