/*
 * Checks that the graph definition form builds a multi-variable graph from the variables checked
 * in its list. It also checks that Apply replaces that graph's variables with the ones checked,
 * and that the curves view then shows this same graph.
 */
using System.Linq;
using System.Windows.Forms;
using Ralralin.Application_Forms;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Forms.VariablesDefinitionTests;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class GraphDefinitionTests
    {
        [Fact]
        public void ANewGraphOfTheVariablesCheckedIsTheOneTheCurvesShow()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                // A text document whose list holds Knee at index 0 and Hip at index 1, as the
                // asserts below show.
                DocumentForm documentForm = OpenTextDocument(moviaForm);
                Item(documentForm.MainMenuStrip, "graphsMenuItem").PerformClick();
                CheckedListBox variables = Find<CheckedListBox>(documentForm.GraphDefForm, "variablesCheckedListBox");
                variables.SetItemChecked(1, true);
                Find<TextBox>(documentForm.GraphDefForm, "graphNameTextBox").Text = "Hip alone";
                // Creates a graph under the typed name from the checked variables; it becomes the
                // document's only graph.
                Find<Button>(documentForm.GraphDefForm, "newButton").PerformClick();

                CMultiVarGraph graph = Assert.IsType<CMultiVarGraph>(documentForm.Document.Graphs.Single());
                Assert.Equal("Hip alone", graph.Name);
                Assert.Equal(new[] { "Hip" }, graph.List.Select(v => v.VarName));

                // the graph selected shows its variables, and Apply gives it those checked
                Assert.True(variables.GetItemChecked(1));
                // Knee is checked as well; the graph then lists Knee before Hip.
                variables.SetItemChecked(0, true);
                Find<Button>(documentForm.GraphDefForm, "applyButton").PerformClick();
                Assert.Equal(new[] { "Knee", "Hip" }, graph.List.Select(v => v.VarName));

                Item(documentForm.MainMenuStrip, "curvesMenuItem").PerformClick();
                // The curves view holds the graph object itself, not a copy of it.
                Assert.Same(graph, Hosted<CurvesUserControl>(moviaForm).Single().Curve);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
