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
			// Two markers over three images: M1 at (i, 0, 0), M2 at (i + 3, 4, 0).
			var doc = new CDocument("walk") { VideoFrameRate = 100.0 };
			doc.MarkersDef.Add(new Marker(1, "M1") { Index = 0 });
			doc.MarkersDef.Add(new Marker(2, "M2") { Index = 1 });
			var data = new CData3DAccess(doc, 3, 2, 0);
			for (int i = 0; i < 3; i++)
			{
				data.Set3DCoordinatesAtIm(i, 0, new SPoint3D(i, 0, 0));
				data.Set3DCoordinatesAtIm(i, 1, new SPoint3D(i + 3, 4, 0));
			}
			doc.SetData3D(data, 3, 0);
			doc.SetCurrentImage(2);
			using (var viewer = new CoordinatesViewerUsrCtrl())
			{
				viewer.CreateControl();
				viewer.Init(doc);

				var grid = viewer.Controls.Find("MarkerCoordDataGrid", true).OfType<DataGridView>().Single();
				var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
				Assert.Equal(new[] { "M1", "M2" }, rows.Select(r => (string)r.Cells[1].Value));
				DataGridViewRow m2 = rows[1];
				Assert.Equal(new object[] { "5", "4", "0" }, new[] { m2.Cells[2].Value, m2.Cells[3].Value, m2.Cells[4].Value });
			}
		}
	}
}
