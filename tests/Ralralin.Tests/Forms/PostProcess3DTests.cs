/*
 * Runs the 3D post-processing form on a document built in memory, first filling gaps and
 * smoothing, then low-pass filtering. The form works on the document's CData3DAccess object, so
 * the test reads the results from data after each press of Process. The seven images and two
 * markers are made so that each step has a value that can be worked out by hand.
 */
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.Document_Forms;
using Xunit;
using static Ralralin.Tests.Forms.VariablesDefinitionTests;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
	public class PostProcess3DTests
	{
		[Fact]
		public void TheMarkersTrajectoriesGetTheirGapsFilledThenAreSmoothedAndFiltered()
		{
			// 7 images at 100 Hz: A's x has a spike of 9 at the fourth, B is not seen at the third and fourth.
			var document = new CDocument("walk");
			document.MarkersDef.Add(new Marker(0));
			document.MarkersDef.Add(new Marker(1));
			// Seven images of two markers.
			var data = new CData3DAccess(document, 7, 2, 0);
			for (int im = 0; im < 7; im++)
			{
				data.Set3DCoordinatesAtIm(im, 0, new SPoint3D(im == 3 ? 9f : 0f, 0f, 0f));
				// B's y is 10 times the image, and BadMarker marks the images where it is not
				// seen.
				data.Set3DCoordinatesAtIm(im, 1, im == 2 || im == 3 ? SPoint3D.BadMarker : new SPoint3D(0f, 10f * im, 5f));
			}
			document.SetData3D(data, 2, 0);
			MoviaForm moviaForm = StartMainWindow();
			try
			{
				DocumentForm documentForm = moviaForm.OpenDocument(document);
				Item(documentForm.MainMenuStrip, "postProcess3DMenuItem").PerformClick();
				Form form = documentForm.GetPostProcess3DForm();
				Assert.Equal(new[] { "M1", "M2" }, Find<ListBox>(form, "MarkersListBox").Items.Cast<object>().Select(m => m.ToString()));

				Find<CheckBox>(form, "InterpolYesNoCheckbox").Checked = true;
				Find<CheckBox>(form, "FilteringYesNoCheckbox").Checked = false;
				Find<CheckBox>(form, "SmoothYesNoCheckbox").Checked = true;
				// A smoothing size of 1 averages each image with one neighbour on each side.
				Find<NumericUpDown>(form, "SmoothingDimUpDown").Value = 1;
				Find<Button>(form, "ProcessButton").PerformClick();

				// B's gap is on the line 20, 30; A's spike is averaged over three images.
				Assert.True(data.Get3DCoordinatesAtIm(2, 1, out SPoint3D b));
				// The gap's neighbours are 10 at image 1 and 40 at image 4, so a straight line
				// gives 20 and 30.
				Assert.Equal(20f, b.y, 4);
				Assert.True(data.Get3DCoordinatesAtIm(3, 1, out b));
				Assert.Equal(30f, b.y, 4);
				// The spike of 9 shared over three images gives 9 / 3 = 3 at images 2, 3 and 4;
				// images 0 and 6, the ends, are left out of the check.
				Assert.Equal(new[] { 0f, 3f, 3f, 3f, 0f }, Enumerable.Range(1, 5).Select(im => { data.Get3DCoordinatesAtIm(im, 0, out SPoint3D a); return (float)System.Math.Round(a.x, 4); }));

				// The 6 Hz low-pass lowers the averaged peak further.
				Find<CheckBox>(form, "SmoothYesNoCheckbox").Checked = false;
				Find<CheckBox>(form, "FilteringYesNoCheckbox").Checked = true;
				// Interpolation is still checked, and filtering runs on the already smoothed data.
				Find<Button>(form, "ProcessButton").PerformClick();
				data.Get3DCoordinatesAtIm(3, 0, out SPoint3D peak);
				Assert.InRange(peak.x, 0.5f, 2.9f);
			}
			finally
			{
				moviaForm.Close();
				moviaForm.Dispose();
			}
		}
	}
}
