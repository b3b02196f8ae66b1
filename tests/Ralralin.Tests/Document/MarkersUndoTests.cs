/*
 * Renames the first marker and records an undo command built from a copy taken before the rename,
 * then checks that undo restores the name and its lookup index and that redo reapplies the new
 * name.
 */
using Ralralin.DocClasses.Markers_Classes;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class MarkersUndoTests
	{
		[Fact]
		public void MarkerRenameIsUndoneAndRedone()
		{
			var doc = DocumentFixture.Build();
			Marker before = doc.MarkersDef[0].Copy();
			doc.MarkersDef.SetName(0, "Knee");
			doc.UndoMan.AddUndoCommand(new UndoCmd_MarkerChange(before, doc, 0, MarkerParam.Name));

			doc.UndoMan.Undo();
			Assert.Equal("M1", doc.MarkersDef[0].Name);
			Assert.Equal(0, doc.MarkersDef.GetIndexByName("M1"));

			doc.UndoMan.Redo();
			Assert.Equal("Knee", doc.MarkersDef[0].Name);
		}
	}
}
