/*
 * Lists the document's variables by name and shows, beside the list, an editor for the selected
 * variable or for a new variable of a chosen kind. ShowEditor is the one place that swaps the
 * editor and keeps editedVar, editedVarIsNew, the name field and the buttons in step. Apply and
 * Delete change thisDoc.Variables, mark the document changed, broadcast the change and then call
 * FillList, which rebuilds the list and clears the editor. RegisterDoc has to supply the document
 * first; until then thisDoc is null, so the list stays empty and New does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	/// <summary>
	/// The variables window of a document: the list of its variables, and beside it the editor of
	/// the selected one. Apply replaces the variable by the edited copy, Delete removes it. New
	/// edits a new variable of the kind chosen, which Apply adds.
	/// </summary>
	public class VariablesDefinition : DocDependantForm
	{
		private ListBox varListBox;
		private Panel editorPanel;
		private Button applyButton;
		private Button deleteButton;
		private Button closeButton;
		private Panel buttonsPanel;
		private Label nameLabel;
		private TextBox nameTextBox;
		private ComboBox kindComboBox;
		private Button newButton;
		private VariableEditor editor;
		private CVariable editedVar;
		private bool editedVarIsNew;

		public VariablesDefinition()
		{
			InitializeComponent();
			// A kind is offered only if it is below kLastEditableVarType, CreateVariable can build
			// it, and CreateEditor has an editor for it; the trial editor is disposed straight
			// away.
			foreach (VariableTypes kind in Enum.GetValues(typeof(VariableTypes)))
				if (kind < VariableTypes.kLastEditableVarType && CreateVariable(kind) is CVariable v)
					using (VariableEditor e = CreateEditor(v))
						if (e != null)
							kindComboBox.Items.Add(kind);
			if (kindComboBox.Items.Count > 0)
				kindComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// A new variable of a kind, null for the kinds no class stands for.
		/// </summary>
		public static CVariable CreateVariable(VariableTypes kind)
		{
			// The class is found by name, CVarArray.TypeNameOf(kind), in CVariable's own assembly
			// and namespace; passing true to Activator also allows a non-public parameterless
			// constructor.
			Type type = typeof(CVariable).Assembly.GetType(typeof(CVariable).Namespace + "." + CVarArray.TypeNameOf(kind));
			if (type == null || type.IsAbstract || !typeof(CVariable).IsAssignableFrom(type))
				return null;
			return (CVariable)Activator.CreateInstance(type, true);
		}

		public VariableEditor Editor
		{
			get { return editor; }
		}

		public override void RegisterDoc(CDocument aDoc)
		{
			base.RegisterDoc(aDoc);
			FillList();
		}

		/// <summary>
		/// The editor of a kind of variable, null for the kinds that have none.
		/// </summary>
		public static VariableEditor CreateEditor(CVariable aVariable)
		{
			// The first matching case wins and a type pattern also matches subclasses, so a
			// derived class must come before its base.
			switch (aVariable)
			{
				case CAng2vVar _: return new VAng2vEditor();
				case CAngAnyPlanVar _: return new VAngAnyPlanEditor();
				case CAngAxeVar _: return new VAngAxeEditor();
				case CAngRefPlanVar _: return new VAngRefPlanEditor();
				case CAngleVar _: return new VAngleEditor();
				case CCoor3DVar _: case CCoor2DVar _: return new VOneMarkerEditor();
				case CEulerAngSpeedVar _: return new VEulerAngSpeedEditor();
				case CEulerAngVar _: return new VEulerAngEditor();
				case CEulerSpeedVar _: return new VEulerParSpeedEditor();
				case CEulerParamVar _: return new VEulerParamEditor();
				case CForcePFVar _: return new VFPForceEditor();
				case CMomentPFVar _: return new VFPMomentEditor();
				case CPositionPFVar _: return new VFPPositionEditor();
				case CAnalogVar _: return new VAnalogEditor();
				case CEventVar _: return new VEventVarEditor();
				case CImportedVar _: return new VImportedEditor();
				case CInheritedVar _: return new VInheritedVarEditor();
				case CTwoVarCombiVar _: return new VTwoVarCombiEditor();
				case CWlChannelVar _: return new VWlChannelEditor();
				case CWlInertialVar _: return new WlInertialVarEditor();
				case CWlInterSensorOrVar _: return new WlInterSensorOrVarEditor();
				case CWlInter3DPartOrVar _: return new WlInter3DPartOrVarEditor();
				case CWl3DPartDataVar _: return new Wl3DPartDataVarEditor();
				default: return null;
			}
		}

		private void FillList()
		{
			varListBox.BeginUpdate();
			varListBox.Items.Clear();
			// The list keeps the order of thisDoc.Variables, so a list index is also the
			// variable's index, even when two names are the same.
			if (thisDoc != null)
				foreach (CVariable v in thisDoc.Variables)
					varListBox.Items.Add(v.VarName);
			varListBox.EndUpdate();
			// Rebuilding the list drops the selection, so callers that want a variable selected
			// must select it again afterwards.
			ShowEditor(null);
		}

		private void ShowEditor(CVariable aVariable, bool isNew = false)
		{
			if (editor != null)
			{
				editorPanel.Controls.Remove(editor);
				editor.Dispose();
				editor = null;
			}
			editedVar = aVariable;
			editedVarIsNew = isNew;
			if (aVariable != null)
			{
				editor = CreateEditor(aVariable);
				if (editor != null)
				{
					editor.Document = thisDoc;
					// An existing variable is edited as a copy, so the document keeps the old
					// definition until Apply; a new variable is not yet in the document and is
					// edited as it is.
					editor.InitFormWithVariable(isNew ? aVariable : aVariable.Copy(), isNew);
					editor.Dock = DockStyle.Fill;
					editorPanel.Controls.Add(editor);
					// The name field shows the name the editor gives, and gives it the one typed.
					editor.FormChanged += (s, e) => nameTextBox.Text = editor.VarName;
				}
			}
			// Setting Text raises nameTextBox_TextChanged, which writes the same name back into
			// the editor.
			nameTextBox.Text = editor?.VarName ?? "";
			nameTextBox.Enabled = editor != null;
			applyButton.Enabled = editor != null;
			deleteButton.Enabled = aVariable != null && !isNew;
		}

		private void nameTextBox_TextChanged(object sender, EventArgs e)
		{
			if (editor != null)
				editor.VarName = nameTextBox.Text;
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			if (thisDoc == null || !(kindComboBox.SelectedItem is VariableTypes kind))
				return;
			CVariable variable = CreateVariable(kind);
			variable.Document = thisDoc;
			// If a variable was selected, clearing the selection runs
			// varListBox_SelectedIndexChanged and closes its editor before the new one opens.
			varListBox.SelectedIndex = -1;
			ShowEditor(variable, true);
		}

		private void varListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = varListBox.SelectedIndex;
			ShowEditor(thisDoc != null && index >= 0 && index < thisDoc.Variables.Count ? thisDoc.Variables[index] : null);
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			if (editor == null || editedVar == null)
				return;
			// editedVar is the document's own object, not the editor's copy, so IndexOf finds its
			// position.
			int index = thisDoc.Variables.IndexOf(editedVar);
			CVariable newVar = editor.EditedVariable;
			// If the variable has been removed from the document since it was selected, Apply does
			// nothing.
			if (newVar == null || (index < 0 && !editedVarIsNew))
				return;
			if (editedVarIsNew)
			{
				thisDoc.Variables.ValidVarName(newVar);
				// The editors of the wireless kinds add their variable themselves.
				if (!thisDoc.Variables.Contains(newVar))
					thisDoc.Variables.Add(newVar);
				// The new variable is treated as the last entry, and the list selects it below.
				index = thisDoc.Variables.Count - 1;
			}
			else
			{
				// References to the old object are moved to the new one before the list slot is
				// replaced.
				thisDoc.FindAndUpdateVarDependencies(editedVar, newVar);
				thisDoc.Variables[index] = newVar;
			}
			// The variable computes its values from its new definition.
			newVar.InitVar();
			thisDoc.Changed = true;
			thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, newVar);
			FillList();
			// Selecting the entry again reopens an editor on a copy of the variable just stored.
			varListBox.SelectedIndex = index;
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			if (editedVar == null)
				return;
			// The deleted variable is not passed to the broadcast; null is sent with
			// AllDataChanged instead.
			thisDoc.Variables.Remove(editedVar);
			thisDoc.Changed = true;
			thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, null);
			FillList();
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.varListBox = new ListBox();
			this.editorPanel = new Panel();
			this.applyButton = new Button();
			this.deleteButton = new Button();
			this.closeButton = new Button();
			this.buttonsPanel = new Panel();
			this.nameLabel = new Label();
			this.nameTextBox = new TextBox();
			this.kindComboBox = new ComboBox();
			this.newButton = new Button();
			this.SuspendLayout();
			this.buttonsPanel.Dock = DockStyle.Bottom;
			this.buttonsPanel.Height = 62;
			this.buttonsPanel.Name = "buttonsPanel";
			this.nameLabel.Location = new Point(8, 8);
			this.nameLabel.Size = new Size(50, 21);
			this.nameLabel.Text = "Name";
			this.nameTextBox.Location = new Point(60, 6);
			this.nameTextBox.Name = "varNameTextBox";
			this.nameTextBox.Size = new Size(200, 21);
			this.nameTextBox.Enabled = false;
			this.nameTextBox.TextChanged += new EventHandler(this.nameTextBox_TextChanged);
			this.kindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.kindComboBox.Location = new Point(8, 34);
			this.kindComboBox.Name = "kindComboBox";
			this.kindComboBox.Size = new Size(176, 21);
			this.newButton.Location = new Point(190, 33);
			this.newButton.Name = "newButton";
			this.newButton.Size = new Size(75, 23);
			this.newButton.Text = "New";
			this.newButton.Click += new EventHandler(this.newButton_Click);
			this.varListBox.Dock = DockStyle.Left;
			this.varListBox.Name = "varListBox";
			this.varListBox.Width = 180;
			this.varListBox.SelectedIndexChanged += new EventHandler(this.varListBox_SelectedIndexChanged);
			this.editorPanel.Dock = DockStyle.Fill;
			this.editorPanel.Name = "editorPanel";
			this.applyButton.Location = new Point(290, 5);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new Size(75, 23);
			this.applyButton.Text = "Apply";
			this.applyButton.Enabled = false;
			this.applyButton.Click += new EventHandler(this.applyButton_Click);
			this.deleteButton.Location = new Point(371, 5);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new Size(75, 23);
			this.deleteButton.Text = "Delete";
			this.deleteButton.Enabled = false;
			this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
			this.closeButton.Location = new Point(371, 33);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			this.buttonsPanel.Controls.AddRange(new Control[] { this.nameLabel, this.nameTextBox, this.kindComboBox, this.newButton,
				this.applyButton, this.deleteButton, this.closeButton });
			this.ClientSize = new Size(640, 392);
			this.Controls.Add(this.editorPanel);
			this.Controls.Add(this.buttonsPanel);
			this.Controls.Add(this.varListBox);
			this.Name = "VariablesDefinition";
			this.Text = "Variables";
			this.ResumeLayout(false);
		}
	}
}
