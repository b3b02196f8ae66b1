/*
 * Lists the document's graphs by name and its variables as checkboxes. Selecting a graph makes it
 * the main curve if it is a CCurve, ticks the variables it holds and docks its own editor beside
 * the list. New builds a CMultiVarGraph from the ticked variables and the typed name, adds it and
 * selects it. Apply replaces the selected graph's variables and name. Both call
 * BroadcastDocChanged with AllDataChanged. A list index doubles as an index into thisDoc.Graphs,
 * so the two must stay in the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.GraphDefForms
{
	/// <summary>
	/// The graphs window of a document: the list of its graphs, and beside it the editor of the
	/// selected one (the graph's own editor, which edits it in place). New adds a graph of the
	/// variables checked; Apply gives the selected graph the variables checked and the name typed.
	/// </summary>
	public class GraphDefinition : DocDependantForm
	{
		private ListBox graphListBox;
		private Panel editorPanel;
		private Button closeButton;
		private Panel newPanel;
		private CheckedListBox variablesCheckedListBox;
		private TextBox graphNameTextBox;
		private Button newButton;
		private Button applyButton;

		public GraphDefinition()
		{
			InitializeComponent();
		}

		public override void RegisterDoc(CDocument aDoc)
		{
			base.RegisterDoc(aDoc);
			// The lists are filled after the base registration; while thisDoc is null they stay
			// empty.
			FillList();
		}

		/// <summary>
		/// Rebuilds both lists, which also clears every tick. The checked list holds the CVariable
		/// objects themselves, which New and Apply cast back. The default name counts the graphs
		/// listed, so two graphs give "Graph 3".
		/// </summary>
		private void FillList()
		{
			graphListBox.BeginUpdate();
			graphListBox.Items.Clear();
			if (thisDoc != null)
				foreach (CGraph g in thisDoc.Graphs)
					graphListBox.Items.Add(g.Name);
			graphListBox.EndUpdate();
			variablesCheckedListBox.Items.Clear();
			if (thisDoc != null)
				foreach (CVariable v in thisDoc.Variables)
					variablesCheckedListBox.Items.Add(v);
			graphNameTextBox.Text = "Graph " + (graphListBox.Items.Count + 1);
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			List<CVariable> variables = variablesCheckedListBox.CheckedItems.Cast<CVariable>().ToList();
			// Nothing is built when no variable is ticked.
			if (thisDoc == null || variables.Count == 0)
				return;
			// Built and prepared as the document's own multi-variable graphs are.
			CMultiVarGraph graph = new CMultiVarGraph(thisDoc, variables, graphNameTextBox.Text);
			graph.InitMoveables();
			graph.DoBeforeDrawing();
			graph.CleanTimeEventDrawings();
			thisDoc.AddGraph(graph);
			thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, graph);
			// After the refill the last row is taken to be the new graph, and selecting it shows
			// that graph's editor.
			FillList();
			graphListBox.SelectedIndex = graphListBox.Items.Count - 1;
		}

		private void graphListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing first leaves the panel empty when nothing valid is selected.
			editorPanel.Controls.Clear();
			int index = graphListBox.SelectedIndex;
			if (thisDoc == null || index < 0 || index >= thisDoc.Graphs.Count)
				return;
			CGraph graph = thisDoc.Graphs[index];
			// The graph chosen becomes the document's main one, which the curves views show.
			if (graph is CCurve curve)
				thisDoc.MainCurve = curve;
			graphNameTextBox.Text = graph.Name;
			// Ticks exactly the variables the graph holds; a graph that is not a CMultiVarGraph
			// leaves every box unticked.
			for (int i = 0; i < variablesCheckedListBox.Items.Count; i++)
				variablesCheckedListBox.SetItemChecked(i, (graph as CMultiVarGraph)?.HasVariable((CVariable)variablesCheckedListBox.Items[i]) == true);
			// EditGraph is called before Editor is read; if Editor is still null the panel stays
			// empty.
			graph.EditGraph();
			if (graph.Editor != null)
			{
				graph.Editor.Dock = DockStyle.Fill;
				editorPanel.Controls.Add(graph.Editor);
			}
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			int index = graphListBox.SelectedIndex;
			List<CVariable> variables = variablesCheckedListBox.CheckedItems.Cast<CVariable>().ToList();
			// Apply works only on a CMultiVarGraph, and only with at least one variable ticked.
			if (thisDoc == null || index < 0 || index >= thisDoc.Graphs.Count || variables.Count == 0 || !(thisDoc.Graphs[index] is CMultiVarGraph graph))
				return;
			// The variable list is replaced, not merged: it is cleared and then refilled in ticked
			// order.
			graph.List.Clear();
			variables.ForEach(graph.AddVariable);
			graph.Name = graphNameTextBox.Text;
			graph.UpdateGraphDef();
			thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, graph);
			thisDoc.MainCurve = graph;
			// Only this row's text is changed, so the list is not rebuilt.
			graphListBox.Items[index] = graph.Name;
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.graphListBox = new ListBox();
			this.editorPanel = new Panel();
			this.closeButton = new Button();
			this.newPanel = new Panel();
			this.variablesCheckedListBox = new CheckedListBox();
			this.graphNameTextBox = new TextBox();
			this.newButton = new Button();
			this.applyButton = new Button();
			this.SuspendLayout();
			this.newPanel.Dock = DockStyle.Bottom;
			this.newPanel.Height = 110;
			this.newPanel.Name = "newPanel";
			this.variablesCheckedListBox.CheckOnClick = true;
			this.variablesCheckedListBox.Location = new Point(8, 8);
			this.variablesCheckedListBox.Name = "variablesCheckedListBox";
			this.variablesCheckedListBox.Size = new Size(200, 94);
			this.graphNameTextBox.Location = new Point(216, 8);
			this.graphNameTextBox.Name = "graphNameTextBox";
			this.graphNameTextBox.Size = new Size(130, 21);
			this.newButton.Location = new Point(216, 35);
			this.newButton.Name = "newButton";
			this.newButton.Size = new Size(75, 23);
			this.newButton.Text = "New";
			this.newButton.Click += new EventHandler(this.newButton_Click);
			this.applyButton.Location = new Point(297, 35);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new Size(75, 23);
			this.applyButton.Text = "Apply";
			this.applyButton.Click += new EventHandler(this.applyButton_Click);
			this.newPanel.Controls.AddRange(new Control[] { this.variablesCheckedListBox, this.graphNameTextBox, this.newButton, this.applyButton });
			this.graphListBox.Dock = DockStyle.Left;
			this.graphListBox.Name = "graphListBox";
			this.graphListBox.Width = 180;
			this.graphListBox.SelectedIndexChanged += new EventHandler(this.graphListBox_SelectedIndexChanged);
			this.editorPanel.Dock = DockStyle.Fill;
			this.editorPanel.Name = "editorPanel";
			this.closeButton.Dock = DockStyle.Bottom;
			this.closeButton.Name = "closeButton";
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			this.ClientSize = new Size(534, 360);
			this.Controls.Add(this.editorPanel);
			this.Controls.Add(this.newPanel);
			this.Controls.Add(this.graphListBox);
			this.Controls.Add(this.closeButton);
			this.Name = "GraphDefinition";
			this.Text = "Graphs";
			this.ResumeLayout(false);
		}
	}
}
