using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	/// <summary>
	/// The variables window of a document: the list of its variables, and beside it the editor of
	/// the selected one. Apply replaces the variable by the edited copy, Delete removes it.
	/// </summary>
	public class VariablesDefinition : DocDependantForm
	{
		private ListBox varListBox;
		private Panel editorPanel;
		private Button applyButton;
		private Button deleteButton;
		private Button closeButton;
		private VariableEditor editor;
		private CVariable editedVar;

		public VariablesDefinition()
		{
			InitializeComponent();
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
			switch (aVariable)
			{
				case CAng2vVar _: return new VAng2vEditor();
				case CAngAnyPlanVar _: return new VAngAnyPlanEditor();
				case CAngAxeVar _: return new VAngAxeEditor();
				case CAngRefPlanVar _: return new VAngRefPlanEditor();
				case CAngleVar _: return new VAngleEditor();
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
			if (thisDoc != null)
				foreach (CVariable v in thisDoc.Variables)
					varListBox.Items.Add(v.VarName);
			varListBox.EndUpdate();
			ShowEditor(null);
		}

		private void ShowEditor(CVariable aVariable)
		{
			if (editor != null)
			{
				editorPanel.Controls.Remove(editor);
				editor.Dispose();
				editor = null;
			}
			editedVar = aVariable;
			if (aVariable != null)
			{
				editor = CreateEditor(aVariable);
				if (editor != null)
				{
					editor.Document = thisDoc;
					editor.InitFormWithVariable(aVariable.Copy(), false);
					editor.Dock = DockStyle.Fill;
					editorPanel.Controls.Add(editor);
				}
			}
			applyButton.Enabled = editor != null;
			deleteButton.Enabled = aVariable != null;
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
			int index = thisDoc.Variables.IndexOf(editedVar);
			CVariable newVar = editor.EditedVariable;
			if (index < 0 || newVar == null)
				return;
			thisDoc.FindAndUpdateVarDependencies(editedVar, newVar);
			thisDoc.Variables[index] = newVar;
			thisDoc.Changed = true;
			thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, newVar);
			FillList();
			varListBox.SelectedIndex = index;
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			if (editedVar == null)
				return;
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
			this.SuspendLayout();
			this.varListBox.Dock = DockStyle.Left;
			this.varListBox.Name = "varListBox";
			this.varListBox.Width = 180;
			this.varListBox.SelectedIndexChanged += new EventHandler(this.varListBox_SelectedIndexChanged);
			this.editorPanel.Dock = DockStyle.Fill;
			this.editorPanel.Name = "editorPanel";
			this.applyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.applyButton.Location = new Point(290, 330);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new Size(75, 23);
			this.applyButton.Text = "Apply";
			this.applyButton.Enabled = false;
			this.applyButton.Click += new EventHandler(this.applyButton_Click);
			this.deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.deleteButton.Location = new Point(371, 330);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new Size(75, 23);
			this.deleteButton.Text = "Delete";
			this.deleteButton.Enabled = false;
			this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.Location = new Point(452, 330);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			this.ClientSize = new Size(534, 360);
			this.Controls.Add(this.applyButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.editorPanel);
			this.Controls.Add(this.varListBox);
			this.Name = "VariablesDefinition";
			this.Text = "Variables";
			this.ResumeLayout(false);
		}
	}
}
