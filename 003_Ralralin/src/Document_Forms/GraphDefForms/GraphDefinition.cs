using System.Collections;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Graph_Classes;

namespace Ralralin.Document_Forms.GraphDefForms
{
	/// <summary>
	/// The document's graphs, each edited in the graph editor.
	/// </summary>
	public class GraphDefinition : DocElementsForm
	{
		public GraphDefinition()
		{
			Text = "Graphs";
		}

		protected override IEnumerable GetElements() => thisDoc.Graphs;

		protected override void RemoveElement(object element)
		{
			thisDoc.DeleteGraph((CGraph)element);
		}

		protected override Control CreateEditor(object element)
		{
			GraphEditor graphEditor = new GraphEditor();
			graphEditor.SetGraph((CGraph)element);
			return graphEditor;
		}
	}
}
