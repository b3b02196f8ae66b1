using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.Graph_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
	public class CurvesViewTests
	{
		/// <summary>The y of the first dark pixel of column x between the two rows, -1 when none.</summary>
		internal static int TraceAt(Bitmap image, int x, int top, int bottom)
		{
			for (int y = top; y < bottom; y++)
			{
				Color c = image.GetPixel(x, y);
				if (c.R < 80 && c.G < 80 && c.B < 80)
					return y;
			}
			return -1;
		}

		static string Text(Control panel, string name) => panel.Controls.Find(name, true)[0].Text;

		[Fact]
		public void TheCurvesOfAGraphAreDrawnEachInItsBandAndFollowTheCursorWithTheirValues()
		{
			string input = Path.ChangeExtension(Path.GetTempFileName(), ".txt");
			File.WriteAllLines(input, new[] { "TIME\tKnee\tHip", "0\t10\t20", "0.01\t11\t22", "0.02\t12.5\t24", "0.03\t13\t26", "0.04\t14\t28" });
			MoviaForm moviaForm = StartMainWindow();
			try
			{
				DocumentForm documentForm = moviaForm.ImportDocFile(input);
				CDocument document = documentForm.Document;
				document.Graphs.Add(new CMultiVarGraph(document, document.Variables.Cast<CVariable>().ToList(), "Legs"));

				Item(documentForm.MainMenuStrip, "curvesMenuItem").PerformClick();
				CurvesUserControl view = Hosted<CurvesUserControl>(moviaForm).Single();
				var graph = (CGraphContainer)view.Controls.Find("MyTheGraph", true)[0];
				CCurve shown = graph.Graph.Curve;
				Rectangle rect = shown.DrawingRect;
				int half = rect.Top + rect.Height / 2, middle = shown.AbsoluteTimeToPosition(0.02);

				// Knee (10..14) in the upper band, Hip (20..28) in the lower: at 0.02 s each is at
				// 12.5 of 10..14 and 24 of 20..28 of its band's height.
				var image = (Bitmap)graph.BackgroundImage;
				Assert.InRange(TraceAt(image, middle, rect.Top, half), half - 2 - (int)(2.5 / 4 * (half - rect.Top - 2)) - 1, half - 2 - (int)(2.5 / 4 * (half - rect.Top - 2)) + 1);
				int hipBand = rect.Bottom - half;
				Assert.InRange(TraceAt(image, middle, half, rect.Bottom), rect.Bottom - 1 - hipBand / 2 - 1, rect.Bottom - 1 - hipBand / 2 + 2);

				// The document's time moves the cursor and the values shown.
				Control values = view.Controls.Find("valueLabel0", true)[0].Parent;
				document.SetCurrentTime(0.02, null);
				Assert.Equal(new[] { "Knee", "12.50", "Hip", "24.00" }, new[] { Text(values, "nameLabel0"), Text(values, "valueLabel0"), Text(values, "nameLabel1"), Text(values, "valueLabel1") });

				// A press on the graph puts the document's time under the mouse.
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(graph, new object[] { new MouseEventArgs(MouseButtons.Left, 1, shown.AbsoluteTimeToPosition(0.04), half, 0) });
				Assert.Equal(0.04, document.GetCurrentTime(), 3);
				Assert.Equal("28.00", Text(values, "valueLabel1"));

				// A larger window draws the graph again at its size.
				Size before = graph.BackgroundImage.Size;
				view.FindForm().Size += new Size(100, 80);
				Application.DoEvents();
				Assert.NotEqual(before, graph.BackgroundImage.Size);
				Assert.Equal(graph.ClientSize, graph.BackgroundImage.Size);
			}
			finally
			{
				moviaForm.Close();
				moviaForm.Dispose();
				File.Delete(input);
			}
		}

		[Fact]
		public void ACopiedGraphKeepsItsTimeEventsDisplayMode()
		{
			// A new graph shows all the categories; one given a category shows that category.
			var all = new CGraph(null);
			var byCategory = new CGraph(null);
			byCategory.SelectedTEcategories.Add(new TimeEventCategory("Gait", true));
			byCategory.UpdateTEcategories();

			CGraph copy = byCategory.Copy();
			Assert.Equal(TEsdisplayedMode.ByCategories, copy.TimeEventsDisplayedMode);
			Assert.Equal("Gait", copy.SelectedTEcategories.Single().Name);
			Assert.Equal(TEsdisplayedMode.All, all.Copy().TimeEventsDisplayedMode);

			// A multi-variable graph's copy takes its name, variables and layout, and the source keeps them.
			var legs = new CMultiVarGraph(null, new List<CVariable> { new CAnalogVar { VarName = "emg" } }, "Legs") { SameYAxis = true };
			legs.SelectedTEcategories.Add(new TimeEventCategory("Gait", true));
			legs.UpdateTEcategories();
			var legsCopy = (CMultiVarGraph)legs.Copy();
			Assert.Equal(("Legs", "emg", true, TEsdisplayedMode.ByCategories), (legsCopy.Name, legsCopy.List.Single().VarName, legsCopy.SameYAxis, legsCopy.TimeEventsDisplayedMode));
			Assert.Equal(("Legs", "emg", TEsdisplayedMode.ByCategories), (legs.Name, legs.List.Single().VarName, legs.TimeEventsDisplayedMode));
		}

		[Fact]
		public void TheCurvesShowTheGraphChosenInTheGraphsWindow()
		{
			MoviaForm moviaForm = StartMainWindow();
			try
			{
				DocumentForm documentForm = VariablesDefinitionTests.OpenTextDocument(moviaForm);
				// A graph of Knee, then one of Hip: the one made last is the one chosen.
				Item(documentForm.MainMenuStrip, "graphsMenuItem").PerformClick();
				Form graphs = documentForm.GraphDefForm;
				var variables = VariablesDefinitionTests.Find<CheckedListBox>(graphs, "variablesCheckedListBox");
				for (int v = 0; v < 2; v++)
				{
					variables.SetItemChecked(0, v == 0);
					variables.SetItemChecked(1, v == 1);
					VariablesDefinitionTests.Find<Button>(graphs, "newButton").PerformClick();
				}

				Item(documentForm.MainMenuStrip, "curvesMenuItem").PerformClick();
				CurvesUserControl view = Hosted<CurvesUserControl>(moviaForm).Single();
				var graph = (CGraphContainer)view.Controls.Find("MyTheGraph", true)[0];
				Control values = view.Controls.Find("valueLabel0", true)[0].Parent;
				documentForm.Document.SetCurrentTime(0.02, null);
				Assert.Equal(new[] { "Hip", "Hip", "3.00" }, new[] { graph.Graph.Curve.List.Single().VarName, Text(values, "nameLabel0"), Text(values, "valueLabel0") });

				// The first graph chosen: the view draws it and shows the values of its variable.
				VariablesDefinitionTests.Find<ListBox>(graphs, "graphListBox").SelectedIndex = 0;
				Assert.Equal(new[] { "Knee", "Knee", "30.00" }, new[] { graph.Graph.Curve.List.Single().VarName, Text(values, "nameLabel0"), Text(values, "valueLabel0") });
			}
			finally
			{
				moviaForm.Close();
				moviaForm.Dispose();
			}
		}
	}
}
