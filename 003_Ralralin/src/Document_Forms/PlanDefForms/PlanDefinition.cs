/*
 * Manages a document's plans from a list whose rows follow the order of thisDoc.Plans, so the
 * selected row index is also the plan index. Edit and double-click open a modal editor chosen by
 * the plan's type. New builds a plan of the chosen kind under an unused name and opens the same
 * editor, while Delete removes plans that are not in use. Every accepted change marks the document
 * changed, broadcasts AllDataChanged and rebuilds the list, which also resets the buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Plan_classes;

namespace Ralralin.Document_Forms.PlanDefForms
{
	/// <summary>
	/// The plans window of a document: the list of its plans; Edit opens the editor of the selected
	/// plan's kind, Delete removes it, New edits a new plan of the kind chosen and adds it.
	/// </summary>
	public class PlanDefinition : DocDependantForm
	{
		private ListBox planListBox;
		private Button editButton;
		private Button deleteButton;
		private Button closeButton;
		private ComboBox kindComboBox;
		private Button newButton;

		public PlanDefinition()
		{
			InitializeComponent();
			// The kinds of plan, by the names the plans are saved under, that have an editor.
			foreach (string kind in new[] { CPlan.XmlElem_CPlan, CRefPlanPlan.XmlElem_CRefPlanPlan, CTrajAndAxisPlan.XmlElem_CTrajAndAxisPlan })
				using (PlanEditor planEditor = CreateEditor(CPlanArray.CreatePlanFromXmlElementName(kind, null)))
					if (planEditor != null)
						kindComboBox.Items.Add(kind);
			kindComboBox.SelectedIndex = 0;
		}

		public override void RegisterDoc(CDocument aDoc)
		{
			base.RegisterDoc(aDoc);
			FillList();
		}

		/// <summary>
		/// The editor form of a kind of plan, null for the kinds that have none.
		/// </summary>
		public static PlanEditor CreateEditor(CPlan aPlan)
		{
			// Matching is on the runtime type, so classes derived from these plan types get the
			// same editors, and any other kind gets none.
			switch (aPlan)
			{
				case CRefPlanPlan _: return new PRefPlanEditor();
				case CTrajAndAxisPlan _: return new PTrajAxisEditor();
				default: return null;
			}
		}

		private CPlan SelectedPlan
		{
			get
			{
				int index = planListBox.SelectedIndex;
				// Valid only while the list mirrors Plans; a missing or out-of-range selection
				// gives null.
				return thisDoc != null && index >= 0 && index < thisDoc.Plans.Count ? thisDoc.Plans[index] : null;
			}
		}

		private void FillList()
		{
			planListBox.BeginUpdate();
			planListBox.Items.Clear();
			if (thisDoc != null)
				foreach (CPlan p in thisDoc.Plans)
					planListBox.Items.Add(p.Name);
			planListBox.EndUpdate();
			// Sets Edit and Delete for the new contents and selection.
			planListBox_SelectedIndexChanged(this, EventArgs.Empty);
		}

		private void planListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			CPlan plan = SelectedPlan;
			editButton.Enabled = plan != null && CreateEditor(plan) != null;
			// A plan in use cannot be deleted, and deleteButton_Click checks this again.
			deleteButton.Enabled = plan != null && !plan.Used;
		}

		private void editButton_Click(object sender, EventArgs e)
		{
			EditPlan(SelectedPlan, false);
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			if (thisDoc == null)
				return;
			CPlan plan = CPlanArray.CreatePlanFromXmlElementName((string)kindComboBox.SelectedItem, thisDoc);
			// Numbering starts one past the current count and moves up until a name is free: with
			// three plans and "Plan 4" already present, the new plan is "Plan 5".
			int n = thisDoc.Plans.Count + 1;
			while (thisDoc.Plans.GetPlanByName("Plan " + n) != null)
				n++;
			plan.Name = "Plan " + n;
			EditPlan(plan, true);
		}

		/// <summary>
		/// Opens the editor of the plan's kind; OK writes the plan (a new one is added), and the
		/// angles projected on it take it again.
		/// </summary>
		private void EditPlan(CPlan plan, bool isNew)
		{
			PlanEditor planEditor = plan == null ? null : CreateEditor(plan);
			if (planEditor == null)
				return;
			// The editor is given the document before the plan.
			planEditor.RegisterDoc(thisDoc);
			planEditor.InitFormWithPlan(plan, isNew);
			if (planEditor.ShowDialog(this) == DialogResult.OK)
			{
				// A new plan joins Plans only on OK; on cancel it is dropped.
				if (isNew)
					thisDoc.Plans.Add(plan);
				// Variables are re-linked to the plans after the change, so angles projected on an
				// edited or added plan use it.
				thisDoc.Variables.UpdatePlanPtrs(thisDoc.Plans);
				thisDoc.Changed = true;
				thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, plan);
				FillList();
			}
			// The editor is disposed whether or not the dialog was accepted.
			planEditor.Dispose();
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			CPlan plan = SelectedPlan;
			if (plan == null || plan.Used)
				return;
			thisDoc.Plans.Remove(plan);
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
			this.planListBox = new ListBox();
			this.editButton = new Button();
			this.deleteButton = new Button();
			this.closeButton = new Button();
			this.kindComboBox = new ComboBox();
			this.newButton = new Button();
			this.SuspendLayout();
			this.kindComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.kindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.kindComboBox.Location = new Point(216, 95);
			this.kindComboBox.Name = "kindComboBox";
			this.kindComboBox.Size = new Size(120, 21);
			this.newButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.newButton.Location = new Point(216, 122);
			this.newButton.Name = "newButton";
			this.newButton.Size = new Size(75, 23);
			this.newButton.Text = "New";
			this.newButton.Click += new EventHandler(this.newButton_Click);
			this.planListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.planListBox.Location = new Point(8, 8);
			this.planListBox.Name = "planListBox";
			this.planListBox.Size = new Size(200, 238);
			this.planListBox.SelectedIndexChanged += new EventHandler(this.planListBox_SelectedIndexChanged);
			this.planListBox.DoubleClick += new EventHandler(this.editButton_Click);
			this.editButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.editButton.Location = new Point(216, 8);
			this.editButton.Name = "editButton";
			this.editButton.Size = new Size(75, 23);
			this.editButton.Text = "Edit";
			this.editButton.Click += new EventHandler(this.editButton_Click);
			this.deleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.deleteButton.Location = new Point(216, 37);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new Size(75, 23);
			this.deleteButton.Text = "Delete";
			this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.Location = new Point(216, 223);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			this.ClientSize = new Size(344, 254);
			this.Controls.Add(this.planListBox);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.kindComboBox);
			this.Controls.Add(this.newButton);
			this.Name = "PlanDefinition";
			this.Text = "Plans";
			this.ResumeLayout(false);
		}
	}
}
