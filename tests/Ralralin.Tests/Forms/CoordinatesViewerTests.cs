/*
 * Checks that the coordinates viewer, once given a document, lists every marker in its grid along
 * with that marker's coordinates at the document's current image.
 */
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class CoordinatesViewerTests
	{
		[Fact]
		public void ShowsEachMarkerAtTheCurrentImage()
		{
			// The fixture's markers: M2 is at (i + 3, 4, 0) at image i.
			CDocument doc = Ralralin.Tests.Document.DocumentFixture.Build();
			doc.SetCurrentImage(2);
			using (var viewer = new CoordinatesViewerUsrCtrl())
			{
				// The control is never shown, so its handle is created here before Init fills it.
				viewer.CreateControl();
				viewer.Init(doc);

				var grid = viewer.Controls.Find("MarkerCoordDataGrid", true).OfType<DataGridView>().Single();
				var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
				Assert.Equal(new[] { "M1", "M2", "M3", "M4" }, rows.Select(r => (string)r.Cells[1].Value));
				DataGridViewRow m2 = rows[1];
				// At image 2, M2 is at (2 + 3, 4, 0); the grid shows these values as text in cells
				// 2 to 4.
				Assert.Equal(new object[] { "5", "4", "0" }, new[] { m2.Cells[2].Value, m2.Cells[3].Value, m2.Cells[4].Value });
			}
		}
	}
}
