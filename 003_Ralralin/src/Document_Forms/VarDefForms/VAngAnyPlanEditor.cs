/*
 * Adds to the angle editor the plan that the vector is projected on. The plan list is filled from
 * the document and kept current by a handler on the document's plan list. That handler is
 * subscribed once on loading and removed on Dispose. Ending the edit stores the selected plan, or
 * null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	public class VAngAnyPlanEditor : VAngleEditor
	{
		/// <summary>
		/// Kept so the same delegate can be removed on Dispose; it is null while unsubscribed, so
		/// loading the editor again does not subscribe twice.
		/// </summary>
		private EventHandler<BindingListChangeEventArgs> planListChangedHandler;

		private IContainer components;

		private ComboBox planComboBox;

		private Label planLabel;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAngAnyPlanEditor()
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
				if (document != null && planListChangedHandler != null)
					document.Plans.BindingListChange -= planListChangedHandler;
				planListChangedHandler = null;
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
		{
			base.InitFormWithVariable(aVariable, varIsNew);
			FillPlansComboBox(planComboBox);
			if (document != null && planListChangedHandler == null)
			{
				planListChangedHandler = OnPlanListChanged;
				document.Plans.BindingListChange += planListChangedHandler;
			}
			planComboBox.SelectedItem = ((CAngAnyPlanVar)aVariable).GetVect2ProjPlan();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void EndEdit()
		{
			// The base stores the markers, unit and projection plan first; then the vector's plan
			// is set, to null when nothing is selected.
			base.EndEdit();
			((CAngAnyPlanVar)variable).SetVect2ProjPlan(planComboBox.SelectedItem as DocClasses.Plan_classes.CPlan);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnPlanListChanged(object sender, BindingListChangeEventArgs e)
		{
			object selected = planComboBox.SelectedItem;
			// Refilling replaces the items, so the selection is saved first and set back
			// afterwards.
			FillPlansComboBox(planComboBox);
			planComboBox.SelectedItem = selected;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.planLabel = new Label();
			this.planComboBox = new ComboBox();
			this.SuspendLayout();
			// The plan the segment's angle is measured to.
			this.planLabel.Location = new System.Drawing.Point(3, 138);
			this.planLabel.Name = "planLabel";
			this.planLabel.Size = new System.Drawing.Size(100, 21);
			this.planLabel.Text = "Plan";
			this.planLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.planComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.planComboBox.Location = new System.Drawing.Point(110, 138);
			this.planComboBox.Name = "planComboBox";
			this.planComboBox.Size = new System.Drawing.Size(155, 21);
			this.Controls.Add(this.planLabel);
			this.Controls.Add(this.planComboBox);
			this.Name = "VAngAnyPlanEditor";
			this.Size = new System.Drawing.Size(290, 165);
			this.ResumeLayout(false);
		}
	}
}
