/*
 * Adds to the angle editor a choice of laboratory axis X, Y or Z. The choice is loaded from and
 * stored back to the variable's 1-based Axis.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	public class VAngAxeEditor : VAngleEditor
	{
		private IContainer components;

		private ComboBox axisComboBox;

		private Label axisLabel;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAngAxeEditor()
		{
			InitializeComponent();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
		{
			// Axis 0 gives index -1 and clears the selection; any other axis outside 1 to 3 makes
			// SelectedIndex throw ArgumentOutOfRangeException.
			base.InitFormWithVariable(aVariable, varIsNew);
			// Axis 1, 2, 3 of the laboratory: X, Y, Z.
			axisComboBox.SelectedIndex = ((CAngAxeVar)aVariable).Axis - 1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void EndEdit()
		{
			// Index 0 to 2 is stored as axis 1 to 3; with no selection, index -1 stores 0.
			base.EndEdit();
			((CAngAxeVar)variable).Axis = (short)(axisComboBox.SelectedIndex + 1);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.axisLabel = new Label();
			this.axisComboBox = new ComboBox();
			this.SuspendLayout();
			this.axisLabel.Location = new System.Drawing.Point(3, 138);
			this.axisLabel.Name = "axisLabel";
			this.axisLabel.Size = new System.Drawing.Size(100, 21);
			this.axisLabel.Text = "Axis";
			this.axisLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.axisComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.axisComboBox.Location = new System.Drawing.Point(110, 138);
			this.axisComboBox.Name = "axisComboBox";
			this.axisComboBox.Size = new System.Drawing.Size(155, 21);
			this.axisComboBox.Items.AddRange(new object[] { "X", "Y", "Z" });
			this.Controls.Add(this.axisLabel);
			this.Controls.Add(this.axisComboBox);
			this.Name = "VAngAxeEditor";
			this.Size = new System.Drawing.Size(290, 165);
			this.ResumeLayout(false);
		}
	}
}
