/*
 * Edits an angle between Marker1 and Marker2, with its unit and an optional projection plan.
 * Loading takes the document from the variable and fills the marker lists before the base call. It
 * then fills the plan list and subscribes once to the document's plan changes, which refill that
 * list. Ending the edit stores the marker names, the unit and the plan, which counts only while
 * the Plan box is checked and a plan is selected. Dispose removes the plan handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	public class VAngleEditor : VTwoMarkersEditor
	{
		/// <summary>
		/// Kept so the same delegate can be removed on Dispose; it is null while unsubscribed, so
		/// repeated loads subscribe once.
		/// </summary>
		private EventHandler<BindingListChangeEventArgs> listChangedHandler;

		private IContainer components;

		private ComboBox referenceComboBox;

		private CheckBox optionCheckBox;

		protected ComboBox UnitComboBox;

		protected Label UnitLabel;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAngleEditor()
		{
			InitializeComponent();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The document's plan list holds the handler, which keeps the editor reachable and
				// could call into disposed controls if it were left subscribed.
				if (document != null && listChangedHandler != null)
					document.Plans.BindingListChange -= listChangedHandler;
				listChangedHandler = null;
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
		{
			// The document is known only now: the marker and plan lists are filled from it.
			if (document == null)
				document = aVariable?.Document as CDocument;
			// Filled before the base call, so the lists already hold the document's markers when
			// it runs.
			FillMarkersComboBox(Marker1ComboBox);
			FillMarkersComboBox(Marker2ComboBox);
			base.InitFormWithVariable(aVariable, varIsNew);
			CAngleVar angle = (CAngleVar)aVariable;
			FillPlansComboBox(referenceComboBox);
			if (document != null && listChangedHandler == null)
			{
				listChangedHandler = OnBindingListChanged;
				document.Plans.BindingListChange += listChangedHandler;
			}
			// The variable's angle unit is used directly as the index into the unit list filled in
			// InitializeComponent.
			UnitComboBox.SelectedIndex = angle.GetAngleUnit();
			optionCheckBox.Checked = angle.IsPlanAuto();
			// With no document the value set is null, which clears the selection.
			referenceComboBox.SelectedItem = document?.Plans.GetPlanByName(angle.GetProjPlanName());
			// Set here as well, because the CheckedChanged handler runs only when Checked actually
			// changes.
			referenceComboBox.Enabled = optionCheckBox.Checked;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void InitByDefault(CVariable aVariable)
		{
			base.InitByDefault(aVariable);
			// A new angle starts on the first two markers.
			if (Marker1ComboBox.Items.Count > 1)
			{
				// With one marker or none, the selections are left as the base editor set them.
				Marker1ComboBox.SelectedIndex = 0;
				Marker2ComboBox.SelectedIndex = 1;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnBindingListChanged(object sender, BindingListChangeEventArgs e)
		{
			object selected = referenceComboBox.SelectedItem;
			// Refilling replaces the items, so the selection is saved first and set back
			// afterwards.
			FillPlansComboBox(referenceComboBox);
			referenceComboBox.SelectedItem = selected;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void EndEdit()
		{
			base.EndEdit();
			CAngleVar angle = (CAngleVar)variable;
			angle.SetMarker1Name((Marker1ComboBox.SelectedItem as Marker)?.Name);
			angle.SetMarker2Name((Marker2ComboBox.SelectedItem as Marker)?.Name);
			// An empty unit selection stores 0, the first unit.
			angle.SetAngleUnit((short)Math.Max(0, UnitComboBox.SelectedIndex));
			// Projected on the chosen plan, or on none.
			CPlan plan = optionCheckBox.Checked ? referenceComboBox.SelectedItem as CPlan : null;
			// A checked box with no plan selected stores the angle as not projected, and its
			// previous plan is not replaced.
			angle.SetPlanAuto(plan != null);
			if (plan != null)
				angle.SetItsPlan(plan);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OptionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The plan can be chosen only while projection is on.
			referenceComboBox.Enabled = optionCheckBox.Checked;
			NotifyFormChange();
		}

		/// <summary>
		/// Rows sit at 84 and 111; the derived editors place theirs from 138, this editor's height.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.optionCheckBox = new CheckBox();
			this.referenceComboBox = new ComboBox();
			this.UnitLabel = new Label();
			this.UnitComboBox = new ComboBox();
			this.SuspendLayout();
			this.optionCheckBox.Location = new System.Drawing.Point(3, 84);
			this.optionCheckBox.Name = "optionCheckBox";
			this.optionCheckBox.Size = new System.Drawing.Size(104, 21);
			this.optionCheckBox.Text = "Plan";
			this.optionCheckBox.CheckedChanged += new EventHandler(this.OptionCheckBox_CheckedChanged);
			this.referenceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.referenceComboBox.Location = new System.Drawing.Point(110, 84);
			this.referenceComboBox.Name = "referenceComboBox";
			this.referenceComboBox.Size = new System.Drawing.Size(155, 21);
			this.UnitLabel.Location = new System.Drawing.Point(3, 111);
			this.UnitLabel.Name = "UnitLabel";
			this.UnitLabel.Size = new System.Drawing.Size(100, 21);
			this.UnitLabel.Text = "Unit";
			this.UnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.UnitComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.UnitComboBox.Location = new System.Drawing.Point(110, 111);
			this.UnitComboBox.Name = "UnitComboBox";
			this.UnitComboBox.Size = new System.Drawing.Size(155, 21);
			// Indexed by AngleTypes: degrees, radians, grads.
			foreach (string unit in VarUnits.AngleUnitNames)
				this.UnitComboBox.Items.Add(unit.ToVarUnitString());
			this.Controls.Add(this.optionCheckBox);
			this.Controls.Add(this.referenceComboBox);
			this.Controls.Add(this.UnitLabel);
			this.Controls.Add(this.UnitComboBox);
			this.Name = "VAngleEditor";
			this.Size = new System.Drawing.Size(290, 138);
			this.ResumeLayout(false);
		}
	}
}
