/*
 * Checks that the Add button of the static video measures control adds one measure to the document
 * and one row to its grid.
 */
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class StaticVideoMeasuresTests
	{
		[Fact]
		public void AddPutsANewMeasureInTheDocumentAndTheGrid()
		{
			var doc = new CDocument("walk");
			using (var ctrl = new StaticVideoMeasuresUsrCtrl())
			{
				// The control is created before Init is given the document, and the grid is read
				// after the click.
				ctrl.CreateControl();
				ctrl.Init(doc);
				var add = ctrl.Controls.Find("toolStrip1", true).OfType<ToolStrip>().Single().Items["btnAdd"];

				add.PerformClick();

				Assert.Single(doc.StaticMeasures);
				Assert.Equal(1, ctrl.Controls.Find("VideoMeasuresGrid", true).OfType<DataGridView>().Single().Rows.Count);
			}
		}
	}
}
