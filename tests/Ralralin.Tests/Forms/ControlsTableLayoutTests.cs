/*
 * Checks that a table of hosted views, each placed by kind, name, cell and spans, survives being
 * written with PutTo and read back with LoadFrom through an in-memory XML string, both for its
 * cells and for a row's height.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class ControlsTableLayoutTests
	{
		[Fact]
		public void HostedControlsLayoutComesBackFromXml()
		{
			var table = new ControlsTableLayout();
			// The curves graph fills row 0 across two columns (its arguments 1, 2 come back as
			// ColumnSpan 2, RowSpan 1), and the two one-cell views share row 1.
			table.PutOnTableLayout(new ControlLayout(ControlKind.Graph, "curves", new TableLayoutPanelCellPosition(0, 0), 1, 2));
			table.PutOnTableLayout(new ControlLayout(ControlKind.video, "front", new TableLayoutPanelCellPosition(0, 1), 1, 1, -1));
			table.PutOnTableLayout(new ControlLayout(ControlKind.timeEvents, "events", new TableLayoutPanelCellPosition(1, 1), 1, 1, -1));

			var text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text))
				table.PutTo(writer);
			var loaded = new ControlsTableLayout();
			using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
				loaded.LoadFrom(reader);

			// Writes each row's layouts as name:kind@column,row/columnSpan x rowSpan, with rows
			// separated by a bar, so a single string compares the whole table.
			string Describe(ControlsTableLayout t) => string.Join(" | ", t.Select(row => string.Join(" ", row.Select(cl =>
				$"{cl.Name}:{cl.Kind}@{cl.CellPosition.Column},{cl.CellPosition.Row}/{cl.ColumnSpan}x{cl.RowSpan}"))));
			Assert.Equal("curves:Graph@0,0/2x1 | front:video@0,1/1x1 events:timeEvents@1,1/1x1", Describe(loaded));
			Assert.Equal(table.RowCount, loaded.RowCount);
			Assert.Equal(table.ColumnCount, loaded.ColumnCount);
		}

		[Fact]
		public void RowHeightComesBackFromXml()
		{
			var table = new ControlsTableLayout();
			table.PutOnTableLayout(new ControlLayout(ControlKind.Graph, "curves", new TableLayoutPanelCellPosition(0, 0), 1, 1));
			// Indexing the table gives a row; the float height set here must come back unchanged.
			table[0].Height = 250;

			var text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text))
				table.PutTo(writer);
			var loaded = new ControlsTableLayout();
			using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
				loaded.LoadFrom(reader);

			Assert.Equal(250f, loaded[0].Height);
		}
	}
}
