using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;

namespace Ralralin.Document_Forms
{
	/// <summary>
	/// Base of the forms that define a list of the document's elements (variables, plans, graphs,
	/// sticks, channels, sensors): the list on the left, the selected element's editor on the right,
	/// and a button that removes the selected element.
	/// </summary>
	public class DocElementsForm : DocDependantForm
	{
		protected readonly ListBox elementsListBox = new ListBox { Dock = DockStyle.Left, Width = 200, IntegralHeight = false };
		protected readonly Panel editorPanel = new Panel { Dock = DockStyle.Fill };
		private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
		protected readonly Button removeButton = new Button { Text = "Remove", Dock = DockStyle.Bottom };

		public DocElementsForm()
		{
			Size = new Size(640, 420);
			elementsListBox.SelectedIndexChanged += (s, e) => ShowEditor(elementsListBox.SelectedItem);
			removeButton.Click += (s, e) =>
			{
				if (elementsListBox.SelectedItem != null)
				{
					RemoveElement(elementsListBox.SelectedItem);
					FillList();
				}
			};
			propertyGrid.PropertyValueChanged += (s, e) => OnElementChanged(elementsListBox.SelectedItem);
			Controls.Add(editorPanel);
			Controls.Add(removeButton);
			Controls.Add(elementsListBox);
		}

		/// <summary>
		/// The document's elements that the form defines.
		/// </summary>
		protected virtual IEnumerable GetElements() => new object[0];

		protected virtual void RemoveElement(object element)
		{
			(GetElements() as IList)?.Remove(element);
		}

		/// <summary>
		/// The editor of an element: its properties, unless a form has a better one.
		/// </summary>
		protected virtual Control CreateEditor(object element)
		{
			propertyGrid.SelectedObject = element;
			return propertyGrid;
		}

		protected virtual void OnElementChanged(object element)
		{
			thisDoc?.Repaint();
		}

		private void ShowEditor(object element)
		{
			editorPanel.Controls.Clear();
			if (element == null)
				return;
			Control editor = CreateEditor(element);
			editor.Dock = DockStyle.Fill;
			editorPanel.Controls.Add(editor);
		}

		protected void FillList()
		{
			elementsListBox.Items.Clear();
			if (thisDoc == null)
				return;
			foreach (object element in GetElements())
				elementsListBox.Items.Add(element);
			editorPanel.Controls.Clear();
		}

		public override void RegisterDoc(CDocument aDoc)
		{
			base.RegisterDoc(aDoc);
			Text = Text.Split('-')[0].Trim() + " - " + aDoc?.Name;
			FillList();
		}

		protected override void DocChangeHandler(kDocChgReasons reason, object info)
		{
			base.DocChangeHandler(reason, info);
			if (!IsDisposed && !ContainsFocus)
				FillList();
		}
	}
}
