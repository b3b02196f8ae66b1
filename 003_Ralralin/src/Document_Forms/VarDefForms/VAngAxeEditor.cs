using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	/// <summary>
	/// Angle editor that adds an axis selection combo box to VAngleEditor.
	/// </summary>
	public class VAngAxeEditor : VAngleEditor
	{
		private IContainer components;

		private ComboBox axisComboBox;

		private Label axisLabel;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAngAxeEditor()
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

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
		}
	}
}
