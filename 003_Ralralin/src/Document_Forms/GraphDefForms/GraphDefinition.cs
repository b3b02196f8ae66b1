using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Graph_Classes;

namespace Ralralin.Document_Forms.GraphDefForms
{
	/// <summary>
	/// The graphs window of a document: the list of its graphs, and beside it the editor of the
	/// selected one (the graph's own editor, which edits it in place).
	/// </summary>
	public class GraphDefinition : DocDependantForm
	{
		private ListBox graphListBox;
		private Panel editorPanel;
		private Button closeButton;

		public GraphDefinition()
		{
			InitializeComponent();
		}

		public override void RegisterDoc(CDocument aDoc)
		{
			base.RegisterDoc(aDoc);
			FillList();
		}

		private void FillList()
		{
			graphListBox.BeginUpdate();
			graphListBox.Items.Clear();
			if (thisDoc != null)
				foreach (CGraph g in thisDoc.Graphs)
					graphListBox.Items.Add(g.Name);
			graphListBox.EndUpdate();
		}

		private void graphListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			editorPanel.Controls.Clear();
			int index = graphListBox.SelectedIndex;
			if (thisDoc == null || index < 0 || index >= thisDoc.Graphs.Count)
				return;
			CGraph graph = thisDoc.Graphs[index];
			graph.EditGraph();
			if (graph.Editor != null)
			{
				graph.Editor.Dock = DockStyle.Fill;
				editorPanel.Controls.Add(graph.Editor);
			}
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
			this.SuspendLayout();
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
			this.Controls.Add(this.graphListBox);
			this.Controls.Add(this.closeButton);
			this.Name = "GraphDefinition";
			this.Text = "Graphs";
			this.ResumeLayout(false);
		}
	}
}
