using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	/// <summary>
	/// Angle editor with a plane selection combo box.
	/// </summary>
	public class VAngAnyPlanEditor : VAngleEditor
	{
		/// <summary>
		/// The handler is stored in a field so the same delegate instance that was subscribed can
		/// later be removed.
		/// </summary>
		private EventHandler<BindingListChangeEventArgs> planListChangedHandler;

		private IContainer components;

		private ComboBox planComboBox;

		private Label planLabel;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAngAnyPlanEditor()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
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
		private void OnPlanListChanged(object sender, BindingListChangeEventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
		}
	}
}
