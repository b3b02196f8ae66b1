using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	/// <summary>
	/// Angle editor that adds a reference plane combo box to VAngleEditor.
	/// </summary>
	public class VAngRefPlanEditor : VAngleEditor
	{
		private IContainer components;

		private ComboBox refPlanComboBox;

		private Label refPlanLabel;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAngRefPlanEditor()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void EndEdit()
		{
		}
	}
}
