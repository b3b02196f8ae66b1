using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses.Variable_Classes;
using IxlaLix;

namespace Ralralin.Document_Forms.VarDefForms
{
	/// <summary>
	/// Editor for analog-channel variables. The name can come from a predefined list, from the
	/// channel, or from the name field, and the unit can follow the channel.
	/// </summary>
	public class VAnalogEditor : VariableEditor
	{
		private IContainer components;

		protected TextBox unitTextBox;

		private Label unitLabel;

		protected CheckBox SameUnitAsChannelCheckBox;

		/// <summary>
		/// Options for this combo box can come from GetVarNameList, whose source file is named by
		/// VarNamesListFileName.
		/// </summary>
		protected ComboBox NameListComboBox;

		protected RadioButton SelectedNameRadioBut;

		protected RadioButton SameAsChannelRadioBut;

		protected RadioButton NameFieldRadioBut;

		protected ComboBox ChannelComboBox;

		protected Label ChannelLabel;

		private MuscleSelectorToolStrip muscleSelectorToolStrip;

		/// <summary>
		/// Flag kept alongside the event handlers below, which the controls raise when they are
		/// changed.
		/// </summary>
		private bool updating;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAnalogEditor()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateControls()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string[] GetVarNameList()
		{
			return null;
		}

		public static string VarNamesListFileName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual CADDataVar DoInitFormWithVariable_1(CVariable aVariable)
		{
			return default(CADDataVar);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void DoInitChannelComboBox(CADDataVar theVariable)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void EndEdit()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void DoEndEdit()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SameUnitAsChannelCheckBox_CheckedChanged(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NameListComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SelectedNameRadioBut_CheckedChanged(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SameAsChannelRadioBut_CheckedChanged(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NameFieldRadioBut_CheckedChanged(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ChannelComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UnitTextBox_TextChanged(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MuscleSelector_ElementHitted(object sender, ElementHittedEventArgs e)
		{
		}
	}
}
