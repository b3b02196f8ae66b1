/*
 * Drives a document window's export form to write chosen variables as tab-separated text, then
 * checks the file line by line. Open defines two variables on the fixture document and turns
 * automatic naming off, so the export goes to a temporary file. Each test then picks the
 * variables, the time bounds and the annotations, and presses the export button before the window
 * is disposed.
 */
using System.IO;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Tests.Document;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class ExportFormTests
	{
		/// <summary>
		/// Finds a control by name anywhere under the form; it takes the first of several matches
		/// and throws if there is none.
		/// </summary>
		static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

		/// <summary>
		/// Opens the export form from the document window, defines x2 (M2 x = i + 3) and d12 (5) and
		/// names the file.
		/// </summary>
		static Form Open(DocumentForm window, CDocument doc, string fileName)
		{
			window.ShowExportForm();
			Form form = window.ExportForm;
			doc.RegisterOrReplaceVariable(new CCoor3DVar { VarName = "x2", MarkerName = "M2", Axis = 0 });
			doc.RegisterOrReplaceVariable(new CDistanceVar { VarName = "d12", Marker1Name = "M1", Marker2Name = "M2" });
			// With automatic naming off, the file written is the one named in the text box.
			Find<CheckBox>(form, "ckAutoName").Checked = false;
			Find<TextBox>(form, "txtfilename").Text = fileName;
			return form;
		}

		[Fact]
		public void ExportsTheVariablesOverTheChosenTimes()
		{
			var doc = DocumentFixture.Build();
			string file = Path.GetTempFileName();
			using (var window = new DocumentForm(doc))
			{
				Form form = Open(window, doc, file);
				Find<CheckBox>(form, "ckShowAllVars").Checked = true;
				Find<CheckBox>(form, "cbAnnot").Checked = false;
				Find<RadioButton>(form, "fromTimeRadioButton").Checked = true;
				// Times are in ms, as the file shows them: images 1 to 3 lie at 10, 20 and 30,
				// where x2 is 4, 5 and 6 and d12 stays 5.
				Find<NumericUpDown>(form, "FromNumericUpDown").Value = 10;
				Find<RadioButton>(form, "toTimeRadioButton").Checked = true;
				Find<NumericUpDown>(form, "ToNumericUpDown").Value = 30;
				Find<Button>(form, "btmXLS").PerformClick();
			}
			// Only rows 10, 20 and 30 are written, in the column order x2 then d12.
			Assert.Equal(new[] { "TIME\tx2\td12", "10\t4\t5", "20\t5\t5", "30\t6\t5" }, File.ReadAllLines(file));
			File.Delete(file);
		}

		[Fact]
		public void ExportsTheTakenVariablesFromAnEventToTheEndWithTheAnnotations()
		{
			var doc = DocumentFixture.Build();
			// An event at 0.03 s, which is image 3, where the second export starts.
			doc.TimeEvents.Add(new TimeEvent("Strike", "S", 0.03f));
			string file = Path.GetTempFileName();
			using (var window = new DocumentForm(doc))
			{
				Form form = Open(window, doc, file);
				doc.Variables.GetVarByName("x2").Selected = true;
				Find<TabControl>(form, "tabControl1").SelectedTab = Find<TabPage>(form, "tpVars");
				// Only the selected variable x2 is taken on the variables tab, so it is the only
				// column after TIME.
				Find<Button>(form, "btmTakeVar").PerformClick();
				Find<CheckBox>(form, "cbAnnot").Checked = true;
				var fromTE = Find<ComboBox>(form, "fromTEComboBox");
				Find<RadioButton>(form, "fromTERadioButton").Checked = true;
				// The event combo box is filled by hand, so that the event can be chosen from it.
				fromTE.Items.Add("Strike");
				fromTE.SelectedItem = "Strike";
				Find<RadioButton>(form, "toEndRadioButton").Checked = true;
				Find<Button>(form, "btmXLS").PerformClick();
			}
			// From the event at 30 ms to the end gives images 3 and 4; the annotations then give
			// the event count, and the event with its time in seconds.
			Assert.Equal(new[] { "TIME\tx2", "30\t6", "40\t7", "TIME EVENTS COUNT\t1", "Strike\t0.03" }, File.ReadAllLines(file));
			File.Delete(file);
		}
	}
}
