using System;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	/// <summary>
	/// Base of the variable editors: the panel that edits one variable of a document. The edited
	/// variable is a copy; EndEdit writes the panel's fields into it.
	/// </summary>
	public class VariableEditor : UserControl
	{
		protected CDocument document;
		protected CVariable variable;
		protected bool isNewVariable;
		bool ending;

		public event EventHandler FormChanged;

		public VariableEditor()
		{
		}

		public CDocument Document
		{
			get { return document; }
			set { document = value; }
		}

		public CVariable EditedVariable
		{
			get
			{
				// EndEdit of the editors reads EditedVariable: it is ended once.
				if (variable != null && !ending)
				{
					ending = true;
					try { EndEdit(); }
					finally { ending = false; }
				}
				return variable;
			}
		}

		public string VarName { get; set; }

		public void InitFormWithVariable(CVariable aVariable, IDocument doc)
		{
			document = doc as CDocument;
			InitFormWithVariable(aVariable, false);
		}

		public virtual void InitFormWithVariable(CVariable aVariable, bool varIsNew)
		{
			variable = aVariable;
			isNewVariable = varIsNew;
			if (document == null && aVariable != null)
				document = aVariable.Document as CDocument;
			VarName = aVariable?.VarName;
			if (varIsNew && aVariable != null)
				InitByDefault(aVariable);
		}

		/// <summary>Makes the variable the one the editor edits.</summary>
		protected void SetVariable(CVariable aVariable)
		{
			variable = aVariable;
		}

		protected virtual void InitByDefault(CVariable aVariable)
		{
		}

		protected virtual void EndEdit()
		{
			if (variable != null && !string.IsNullOrEmpty(VarName))
				variable.VarName = VarName;
		}

		protected void NotifyFormChange()
		{
			FormChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Fills the combo with the document's markers.
		/// </summary>
		protected void FillMarkersComboBox(ComboBox comboBox)
		{
			comboBox.Items.Clear();
			if (document == null)
				return;
			foreach (Marker m in document.MarkersDef)
				comboBox.Items.Add(m);
		}

		/// <summary>
		/// Fills the combo with the document's plans.
		/// </summary>
		protected void FillPlansComboBox(ComboBox comboBox)
		{
			comboBox.Items.Clear();
			if (document == null)
				return;
			foreach (DocClasses.Plan_classes.CPlan p in document.Plans)
				comboBox.Items.Add(p);
		}

		/// <summary>
		/// Fills the combo with the document's variables, each shown by its name.
		/// </summary>
		protected void FillVariablesComboBox(ComboBox comboBox)
		{
			comboBox.Items.Clear();
			if (document == null)
				return;
			foreach (CVariable v in document.Variables)
				comboBox.Items.Add(new Utility_classes.BindingSourceItem<CVariable>(v.VarName, v));
		}

		/// <summary>
		/// Selects the variable's entry; none when it is not listed.
		/// </summary>
		protected void SetVarComboBox(ComboBox comboBox, CVariable aVariable)
		{
			comboBox.SelectedIndex = -1;
			for (int i = 0; i < comboBox.Items.Count; i++)
				if ((comboBox.Items[i] as Utility_classes.BindingSourceItem<CVariable>)?.Item == aVariable)
				{
					comboBox.SelectedIndex = i;
					return;
				}
		}

		protected void SetMarkerComboBox(ComboBox comboBox, string markerName)
		{
			for (int i = 0; i < comboBox.Items.Count; i++)
				if (comboBox.Items[i].ToString() == markerName)
				{
					comboBox.SelectedIndex = i;
					return;
				}
		}
	}
}
