/*
 * Checks that a tab-separated text document imported through the main window exports every one of
 * its rows from its own window's menu while another document is in front. The export therefore
 * follows the window it was opened from, not the front document.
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
	public class ExportRoundTripTests
	{
		[Fact]
		public void ATextDocumentExportsAllItsRowsFromItsOwnWindowWhileAnotherDocumentIsInFront()
		{
			string input = Path.ChangeExtension(Path.GetTempFileName(), ".txt"), output = Path.GetTempFileName();
			// Five samples of Knee and Hip, 0.01 s apart.
			File.WriteAllLines(input, new[] { "TIME\tKnee\tHip", "0\t10\t20", "0.01\t11\t22", "0.02\t12.5\t24", "0.03\t13\t26", "0.04\t14\t28" });
			MoviaForm moviaForm = StartMainWindow();
			try
			{
				DocumentForm documentForm = moviaForm.ImportDocFile(input);
				// A second document that becomes the front document; the export must not use it.
				moviaForm.OpenDocument(new CDocument("other"));
				Assert.NotSame(documentForm.Document, moviaForm.FrontDoc);

				Item(documentForm.MainMenuStrip, "exportMenuItem").PerformClick();
				Form form = documentForm.ExportForm;
				Find<CheckBox>(form, "ckAutoName").Checked = false;
				Find<TextBox>(form, "txtfilename").Text = output;
				Find<CheckBox>(form, "ckShowAllVars").Checked = true;
				Find<CheckBox>(form, "cbAnnot").Checked = false;
				Find<RadioButton>(form, "fromBeginningRadioButton").Checked = true;
				Find<RadioButton>(form, "toEndRadioButton").Checked = true;
				Find<Button>(form, "btmXLS").PerformClick();

				// The same values, with the times written in ms: 0.01 s comes out as 10.
				Assert.Equal(new[] { "TIME\tKnee\tHip", "0\t10\t20", "10\t11\t22", "20\t12.5\t24", "30\t13\t26", "40\t14\t28" }, File.ReadAllLines(output));
			}
			finally
			{
				moviaForm.Close();
				moviaForm.Dispose();
				File.Delete(input);
				File.Delete(output);
			}
		}
	}
}
