/*
 * Drives the Markers and Dynamic measures editors of a C3D document with HEEL and TOE, typing into
 * their tables as a user does and checking the document. Each test opens the main window, writes
 * and imports a temporary file, and closes and deletes everything in finally. The markers test
 * also saves the definitions to a new SQLite database and loads them back. Afterwards it closes
 * and clears the shared engine setting, so no later test sees that database.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Xunit;
using static Ralralin.Tests.Forms.VariablesDefinitionTests;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
	/// <summary>
	/// The tests sharing the Database collection do not run in parallel, since they change the
	/// shared database settings.
	/// </summary>
	[Collection("Database")]
	public class MarkersDefinitionsTests
	{
		/// <summary>Types the text in the cell, as a user does, and leaves it; false when the table refuses it.</summary>
		static bool Type(DataGridView table, int row, int column, string text)
		{
			table.CurrentCell = table.Rows[row].Cells[column];
			table.BeginEdit(true);
			table.EditingControl.Text = text;
			// EndEdit returns false when the cell's validation refuses the text; the cell then
			// stays in edit mode.
			return table.EndEdit();
		}

		static DocumentForm OpenC3D(MoviaForm moviaForm, string path)
		{
			File.WriteAllBytes(path, C3DReaderTests.WriteC3D(false));
			return moviaForm.ImportDocFile(path);
		}

		[Fact]
		public void TheMarkersTableShowsRenamesEditsAndAddsMarkers()
		{
			string c3d = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
			MoviaForm moviaForm = StartMainWindow();
			try
			{
				DocumentForm documentForm = OpenC3D(moviaForm, c3d);
				CDocument document = documentForm.Document;
				Item(documentForm.MainMenuStrip, "markersMenuItem").PerformClick();
				DataGridView table = Find<DataGridView>(documentForm.MarkersEditor, "table");

				// A row a parameter, a column a marker.
				Assert.Equal(new[] { "Parameter", "HEEL", "TOE" }, table.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
				Assert.Equal("2", table.Rows[0].Cells[2].Value);

				// Row 1 holds the names, so TOE becomes FOOT.
				Assert.True(Type(table, 1, 2, "FOOT"));
				// Row 6 holds the radius, which becomes HEEL's Radius of 5.5.
				Assert.True(Type(table, 6, 1, "5.5"));
				// Text that is not a number is refused, and CancelEdit then leaves the cell.
				Assert.False(Type(table, 6, 2, "wide"));
				table.CancelEdit();
				// FOOT is already taken by the other marker, so HEEL cannot be renamed to it.
				Assert.False(Type(table, 1, 1, "FOOT"));
				table.CancelEdit();
				Assert.Equal(new[] { "HEEL", "FOOT" }, document.MarkersDef.Cast<DocClasses.Markers_Classes.Marker>().Select(m => m.Name));
				Assert.Equal(5.5f, document.MarkersDef[0].Radius);

				// The rename is undone in the document.
				document.UndoMan.Undo();
				Assert.Equal("HEEL", document.MarkersDef[0].Name);
				document.UndoMan.Undo();
				Assert.Equal("TOE", document.MarkersDef[1].Name);

				// Kept in the database, the definition comes back over a later change.
				Database.DatabaseSetup.UseSqlite(Database.DatabaseSetup.NewFolder());
				ToolStrip toolbar = Find<ToolStrip>(documentForm.MarkersEditor, "toolStrip1");
				((ToolStripDropDownButton)toolbar.Items["saveToolStripDropDownButton"]).DropDownItems["saveToDatabaseToolStripMenuItem"].PerformClick();
				Find<Button>(documentForm.MarkersEditor, "AddMarkerButton").PerformClick();
				Assert.Equal("M3", document.MarkersDef[2].Name);
				// Parameter column plus three markers.
				Assert.Equal(4, table.Columns.Count);
				var load = (ToolStripDropDownButton)toolbar.Items["loadToolStripDropDownButton"];
				load.ShowDropDown();
				((ToolStripMenuItem)load.DropDownItems["dbLoadToolStripMenuItem"]).DropDownItems[0].PerformClick();
				Assert.Equal(new[] { "HEEL", "TOE" }, document.MarkersDef.Cast<DocClasses.Markers_Classes.Marker>().Select(m => m.Name));
				Assert.Equal(3, table.Columns.Count);
			}
			finally
			{
				moviaForm.Close();
				moviaForm.Dispose();
				File.Delete(c3d);
				DB.DBSetupForm.DBSettings.SqlEngine?.Close();
				DB.DBSetupForm.DBSettings.SqlEngine = null;
			}
		}

		[Fact]
		public void DynamicMeasuresAreAddedOnChosenMarkersAndListedByMarker()
		{
			string c3d = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
			MoviaForm moviaForm = StartMainWindow();
			try
			{
				DocumentForm documentForm = OpenC3D(moviaForm, c3d);
				CDocument document = documentForm.Document;
				Item(documentForm.MainMenuStrip, "dynMeasuresMenuItem").PerformClick();
				Form editor = documentForm.DynamicMeasuresEditor;
				DataGridView table = Find<DataGridView>(editor, "table");
				// shown, the views' bar stands beside the window's own, where the user can reach it
				Application.DoEvents();
				Assert.False(Find<ToolStrip>(editor, "toolStrip1").Bounds.IntersectsWith(Find<ToolStrip>(editor, "toolStrip2").Bounds));

				Find<Button>(editor, "AddMarkerButton").PerformClick();
				// Add makes one measure named Angle 1.
				Assert.Equal("Angle 1", Assert.Single(document.DynMeasures).Name);
				Assert.True(Type(table, 0, 3, "TOE"));
				Assert.True(Type(table, 0, 4, "HEEL"));
				// Column 2 refuses the text "left".
				Assert.False(Type(table, 0, 2, "left"));
				table.CancelEdit();
				// The two typed marker names fill the first two slots and the third stays empty.
				Assert.Equal(new[] { "TOE", "HEEL", "" }, document.DynMeasures[0].MarkerNames);

				Find<ToolStrip>(editor, "toolStrip2").Items["byMarkerToolStripButton"].PerformClick();
				// By marker, the table has one row for each marker the measure uses, in marker
				// order, HEEL before TOE.
				Assert.Equal(new[] { "HEEL:Angle 1", "TOE:Angle 1" }, table.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + ":" + r.Cells[1].Value));
			}
			finally
			{
				moviaForm.Close();
				moviaForm.Dispose();
				File.Delete(c3d);
			}
		}
	}
}
