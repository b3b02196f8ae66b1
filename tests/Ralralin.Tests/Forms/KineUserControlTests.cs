/*
 * Draws a fixture document as a kinegram and checks where its markers and segment land on screen,
 * which points hit them, and that removing a segment can be undone and redone. Drawing fills in
 * each marker's ScreenPoint and each baton's ScreenSegment, and the hit tests use them, so every
 * test draws before it asks. The first test hosts KineUserControl in a real form; the second calls
 * the Kinegram's Draw directly; the third uses only the undo manager.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.Document_Forms.Kine_Forms;
using Ralralin.UserControls;
using Ralralin.Utility_classes;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class KineUserControlTests
	{
		// The fixture's markers in the sagittal plane (X, Z) over its five images span X 0..7 and Z 0..2; in a 300 x 200
		// view (under the 25 pixel toolbar) with a 10 pixel margin the scale is 40 pixels a unit, X = 0 at 10 and Z = 0 at 140.
		static Bitmap Paint(KineContainer container)
		{
			var bmp = new Bitmap(container.Width, container.Height);
			// DrawToBitmap runs the container's own painting, which is what updates the markers'
			// screen points read after it.
			container.DrawToBitmap(bmp, new Rectangle(Point.Empty, container.Size));
			return bmp;
		}

		[Fact]
		public void TheKineControlDrawsTheStickFigureOfTheCurrentImage()
		{
			CDocument doc = Ralralin.Tests.Document.DocumentFixture.Build();
			doc.Batons.Add(new Baton(1, 3, Color.Blue));
			doc.SetCurrentImage(2);
			using (var form = new Form { ClientSize = new Size(300, 225) })
			using (var kine = new KineUserControl { Dock = DockStyle.Fill })
			{
				form.Controls.Add(kine);
				form.Show();
				// The document is set after Show, so the control already has its final size when
				// it first lays out the figure.
				kine.Document = doc;
				KineContainer container = kine.Controls.OfType<KineContainer>().Single();
				// The form's 225 pixel height less the 25 pixel toolbar leaves the 200 pixel view
				// that the scale above assumes.
				Assert.Equal(new Size(300, 200), container.ClientSize);

				using (Bitmap bmp = Paint(container))
					Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(90, 100).ToArgb());
				// (90, 140) traces back to X = (90 - 10) / 40 = 2 and Z = (140 - 140) / 40 = 0.
				Assert.Equal(new PointF(90, 140), doc.Markers[0].ScreenPoint);
				Assert.Equal(new PointF(90, 60), doc.Markers[2].ScreenPoint);
				Assert.Equal(new PointF(210, 140), doc.Markers[1].ScreenPoint);

				doc.SetCurrentImage(4);
				using (Bitmap bmp = Paint(container))
					Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(170, 100).ToArgb());
				// The hit test follows the image now shown: (171, 141) is a pixel off the marker's
				// new point, while its old point at image 2 no longer hits.
				Assert.True(doc.Markers[0].PointedIn(new Point(171, 141), null));
				Assert.False(doc.Markers[0].PointedIn(new Point(90, 140), null));
				// The segment now lies at x = 170, so 2 pixels off it is a hit and 6 pixels off is
				// a miss.
				Assert.True(doc.Batons[0].PointedIn(new Point(172, 100)));
				Assert.False(doc.Batons[0].PointedIn(new Point(176, 100)));
			}
		}

		[Fact]
		public void AHiddenMarkerIsNeitherDrawnNorHitNorJoined()
		{
			CDocument doc = Ralralin.Tests.Document.DocumentFixture.Build();
			doc.Batons.Add(new Baton(1, 3, Color.Blue));
			doc.Markers[2].Visible = false;
			var bmp = new Bitmap(300, 200);
			using (Graphics g = Graphics.FromImage(bmp))
				doc.Kinegram.Draw(g, new Rectangle(0, 0, 300, 200), 2);
			Assert.Null(doc.Markers[2].ScreenPoint);
			Assert.False(doc.Markers[2].PointedIn(new Point(90, 60), null));
			// The segment joins the hidden marker, so it gets no screen segment either.
			Assert.Null(doc.Batons[0].ScreenSegment);
			Assert.Equal(new PointF(90, 60), doc.Markers[3].ScreenPoint);
		}

		[Fact]
		public void ARemovedSegmentComesBackOnUndo()
		{
			CDocument doc = Ralralin.Tests.Document.DocumentFixture.Build();
			doc.Batons.Add(new Baton(1, 3, Color.Blue));
			// The undo step is registered before the change, so Undo brings back the list as it
			// was then.
			doc.UndoMan.RegisterUndoRedo(doc, UndoManager.UndoType.Baton);
			doc.Batons.RemoveAt(0);

			doc.UndoMan.Undo();
			Assert.Single(doc.Batons);
			Assert.Equal(3, doc.Batons[0].Number2);
			doc.UndoMan.Redo();
			Assert.Empty(doc.Batons);
		}
	}
}
