/*
 * Checks that the live kinematics control, once given a document, builds its container around a
 * kinegram of that document and draws the document's sticks. A blue stick from M1 to M3 must cross
 * the middle of the view, and the markers must hold the screen points the drawing gives them.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.Document_Forms.Kine_Forms;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class Kine3DRTContainerTests
	{
		// Under the 25 pixel toolbar, a 300 x 200 view: the fixture's image 0 puts M1 at (10, 140) and M3 at (10, 60) (see KineUserControlTests).
		[Fact]
		public void TheLiveKineControlDrawsTheDocumentsStickFigureInItsLiveView()
		{
			CDocument doc = Ralralin.Tests.Document.DocumentFixture.Build();
			// A blue stick joining M1 and M3.
			doc.Batons.Add(new Baton(1, 3, Color.Blue));
			// 225 pixels high: the 25-pixel toolbar above the 300 x 200 view.
			using (var form = new Form { ClientSize = new Size(300, 225) })
			using (var kine = new Kine3DRTUserControl { Dock = DockStyle.Fill })
			{
				form.Controls.Add(kine);
				form.Show();
				// Setting the document creates the container and the kinegram that the asserts
				// below find.
				kine.Document = doc;
				Kine3DRTContainer container = kine.Controls.OfType<Kine3DRTContainer>().Single();
				Assert.Same(container, kine.KineContainer);
				Assert.Same(doc, Assert.IsType<Kinegram3DRT>(container.Kine).Document);

				using (var bmp = new Bitmap(container.Width, container.Height))
				{
					container.DrawToBitmap(bmp, new Rectangle(Point.Empty, container.Size));
					// (10, 100) lies halfway between M1 at (10, 140) and M3 at (10, 60), so the
					// stick's blue must be there.
					Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(10, 100).ToArgb());
				}
				// After drawing, the markers at indices 0 and 2, M1 and M3, hold the screen points
				// given above.
				Assert.Equal(new PointF(10, 140), doc.Markers[0].ScreenPoint);
				Assert.Equal(new PointF(10, 60), doc.Markers[2].ScreenPoint);
			}
		}
	}
}
