/*
 * Adds to the angle editor a choice of reference vector, held in the variable's RefPlan. Loading
 * maps RefPlan to the list's index, and ending the edit maps the index back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	public class VAngRefPlanEditor : VAngleEditor
	{
		private IContainer components;

		private ComboBox refPlanComboBox;

		private Label refPlanLabel;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Its single row sits at 138, below the base editor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.refPlanLabel = new Label();
			this.refPlanComboBox = new ComboBox();
			this.SuspendLayout();
			// The reference is a vector of the projection plan: RefPlan 0 its second, 1 its first.
			this.refPlanLabel.Location = new System.Drawing.Point(3, 138);
			this.refPlanLabel.Name = "refPlanLabel";
			this.refPlanLabel.Size = new System.Drawing.Size(100, 21);
			this.refPlanLabel.Text = "Reference";
			this.refPlanLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.refPlanComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.refPlanComboBox.Location = new System.Drawing.Point(110, 138);
			this.refPlanComboBox.Name = "refPlanComboBox";
			this.refPlanComboBox.Size = new System.Drawing.Size(155, 21);
			this.refPlanComboBox.Items.AddRange(new object[] { "Second vector of the plan", "First vector of the plan" });
			this.Controls.Add(this.refPlanLabel);
			this.Controls.Add(this.refPlanComboBox);
			this.Name = "VAngRefPlanEditor";
			this.Size = new System.Drawing.Size(290, 165);
			this.ResumeLayout(false);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAngRefPlanEditor()
		{
			InitializeComponent();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
		{
			base.InitFormWithVariable(aVariable, varIsNew);
			// Any RefPlan other than 0 selects index 1, the first vector.
			refPlanComboBox.SelectedIndex = ((CAngRefPlanVar)aVariable).RefPlan == 0 ? 0 : 1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void EndEdit()
		{
			// Math.Max turns the -1 of an empty selection into 0, the second vector; index 1
			// stores 1.
			base.EndEdit();
			((CAngRefPlanVar)variable).RefPlan = (short)Math.Max(0, refPlanComboBox.SelectedIndex);
		}
	}
}
