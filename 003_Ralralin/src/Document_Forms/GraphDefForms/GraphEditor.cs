using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses.Graph_Classes;

namespace Ralralin.Document_Forms.GraphDefForms
{
	/// <summary>
	/// Base of the graph definition editors: the panel that edits one graph.
	/// </summary>
	public class GraphEditor : UserControl
	{
		protected CGraph graph;

		public CGraph Graph
		{
			get { return graph; }
		}

		public virtual void SetGraph(CGraph aGraph)
		{
			graph = aGraph;
		}

		/// <summary>
		/// The editor can't be made smaller than what it shows.
		/// </summary>
		public virtual void SetMinimumSize()
		{
			MinimumSize = new Size(PreferredSize.Width, PreferredSize.Height);
		}
	}
}
