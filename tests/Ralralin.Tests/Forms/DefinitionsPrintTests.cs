/*
 * Checks that the markers and dynamic measures editors print their tables, by counting the lines
 * of text on the page their print preview draws. A C3D file written to a temporary path is
 * imported through the main window, and each editor is opened from the menu. PreviewedLines then
 * presses the editor's preview button, draws one page into a bitmap through PrintDocument's
 * protected OnPrintPage, and counts the bands of ink.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.Document_Forms;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
	public class DefinitionsPrintTests
	{
		/// <summary>The page the editor's toolbar previews, drawn (Mono draws no preview without a printer); its lines of text.</summary>
		static int PreviewedLines(Form editor)
		{
			// An 850 x 1100 page whose margins start at 100, with a printable area 650 wide and
			// 900 high.
			var page = new Bitmap(850, 1100);
			ToolStrip toolbar = (ToolStrip)editor.Controls.Find("toolStrip1", true)[0];
			// Answer presses the button and hands the form matching PrintPreviewDialog to the
			// callback, which prints one page of the dialog's document into the bitmap.
			Answer(() => toolbar.Items["previewToolStripButton"].PerformClick(), f => f is PrintPreviewDialog, preview =>
			{
				using (Graphics graphics = Graphics.FromImage(page))
					typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(((PrintPreviewDialog)preview).Document,
						new object[] { new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null) });
			});
			// For each of the first 1000 rows, whether any pixel from x 100 to 749 is not fully
			// transparent.
			bool[] ink = Enumerable.Range(0, 1000).Select(y => Enumerable.Range(100, 650).Any(x => page.GetPixel(x, y).A > 0)).ToArray();
			// Counts each row where ink starts after a blank row, so a line counts once whatever
			// its height; ink on rows 120 to 135 and on rows 150 to 165 gives 2. Ink on row 0 is
			// never counted.
			return Enumerable.Range(1, 999).Count(y => ink[y] && !ink[y - 1]);
		}

		[Fact]
		public void TheMarkersAndDynamicMeasuresTablesArePrintedFromTheirToolbar()
		{
			string c3d = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
			File.WriteAllBytes(c3d, C3DReaderTests.WriteC3D(false));
			MoviaForm moviaForm = StartMainWindow();
			// as at the program's start: the main window prints
			FieldInfo mainApplication = typeof(Program).GetField("mainApplication", BindingFlags.Static | BindingFlags.NonPublic);
			mainApplication.SetValue(null, moviaForm);
			try
			{
				DocumentForm documentForm = moviaForm.ImportDocFile(c3d);
				Item(documentForm.MainMenuStrip, "markersMenuItem").PerformClick();
				// The title, the headers and the 8 parameters' rows; the measures: the title and the headers.
				Assert.Equal(10, PreviewedLines(documentForm.MarkersEditor));
				Item(documentForm.MainMenuStrip, "dynMeasuresMenuItem").PerformClick();
				Assert.Equal(2, PreviewedLines(documentForm.DynamicMeasuresEditor));
			}
			finally
			{
				mainApplication.SetValue(null, null);
				moviaForm.Close();
				moviaForm.Dispose();
				File.Delete(c3d);
			}
		}
	}
}
