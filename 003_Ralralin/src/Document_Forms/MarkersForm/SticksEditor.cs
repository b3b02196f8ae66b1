/*
 * Lets the user add and remove sticks between two of the document's markers. The stick list and
 * both marker lists are rebuilt from the document on registration and after every change. Each
 * change marks the document changed and broadcasts AllDataChanged so that other views update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.Document_Forms.MarkersForm
{
	/// <summary>
	/// The sticks window of a document: the sticks joining two markers; a stick is added between
	/// the two markers chosen, or removed.
	/// </summary>
	public class SticksEditor : DocDependantForm
	{
		private ListBox sticksListBox;
		private ComboBox marker1ComboBox;
		private ComboBox marker2ComboBox;
		private Button addButton;
		private Button removeButton;
		private Button closeButton;

		public SticksEditor()
		{
			InitializeComponent();
		}

		public override void RegisterDoc(CDocument aDoc)
		{
			base.RegisterDoc(aDoc);
			FillLists();
		}

		private void FillLists()
		{
			// Clearing first leaves the lists empty when no document is registered, and refilling
			// drops any current selection.
			sticksListBox.Items.Clear();
			marker1ComboBox.Items.Clear();
			marker2ComboBox.Items.Clear();
			if (thisDoc == null)
				return;
			foreach (Baton b in thisDoc.Segments)
				sticksListBox.Items.Add(b);
			foreach (Marker m in thisDoc.MarkersDef)
			{
				marker1ComboBox.Items.Add(m);
				marker2ComboBox.Items.Add(m);
			}
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			Marker m1 = marker1ComboBox.SelectedItem as Marker;
			Marker m2 = marker2ComboBox.SelectedItem as Marker;
			// Nothing is added without two distinct selected markers, or when FindStick already
			// finds a stick for this pair of marker numbers.
			if (thisDoc == null || m1 == null || m2 == null || m1 == m2 || thisDoc.Segments.FindStick(m1.Number, m2.Number) != null)
				return;
			// The stick is stored by the two marker numbers, not by the marker objects.
			thisDoc.Segments.Add(thisDoc, m1.Number, m2.Number);
			thisDoc.Changed = true;
			thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, null);
			FillLists();
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			Baton b = sticksListBox.SelectedItem as Baton;
			if (thisDoc == null || b == null)
				return;
			thisDoc.Segments.Remove(b);
			thisDoc.Changed = true;
			thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, null);
			FillLists();
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.sticksListBox = new ListBox();
			this.marker1ComboBox = new ComboBox();
			this.marker2ComboBox = new ComboBox();
			this.addButton = new Button();
			this.removeButton = new Button();
			this.closeButton = new Button();
			this.SuspendLayout();
			this.sticksListBox.Location = new Point(8, 8);
			this.sticksListBox.Name = "sticksListBox";
			this.sticksListBox.Size = new Size(200, 212);
			this.marker1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.marker1ComboBox.Location = new Point(216, 8);
			this.marker1ComboBox.Name = "marker1ComboBox";
			this.marker1ComboBox.Size = new Size(120, 21);
			this.marker2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.marker2ComboBox.Location = new Point(216, 35);
			this.marker2ComboBox.Name = "marker2ComboBox";
			this.marker2ComboBox.Size = new Size(120, 21);
			this.addButton.Location = new Point(216, 62);
			this.addButton.Name = "addButton";
			this.addButton.Size = new Size(120, 23);
			this.addButton.Text = "Add";
			this.addButton.Click += new EventHandler(this.addButton_Click);
			this.removeButton.Location = new Point(216, 91);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new Size(120, 23);
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new EventHandler(this.removeButton_Click);
			this.closeButton.Location = new Point(216, 197);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(120, 23);
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			this.ClientSize = new Size(344, 228);
			this.Controls.Add(this.sticksListBox);
			this.Controls.Add(this.marker1ComboBox);
			this.Controls.Add(this.marker2ComboBox);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.closeButton);
			this.Name = "SticksEditor";
			this.Text = "Sticks";
			this.ResumeLayout(false);
		}
	}
}
