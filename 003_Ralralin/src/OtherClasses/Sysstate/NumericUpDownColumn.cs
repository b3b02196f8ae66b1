/*
 * Declares a grid column type that carries a public DoOnButtonClickedDlg field; it gives no cell
 * template, because both template getters return null and the CellTemplate setter keeps nothing it
 * is given.
 */
using System.Windows.Forms;

using System.Runtime.CompilerServices;

namespace Ralralin.OtherClasses.Sysstate
{
	///////////////////////////////////////////////////////////////////////////
	internal class NumericUpDownColumn : DataGridViewColumn
	{
		public Ralralin.Utility_classes.DoOnButtonClickedDlg DoOnButtonClicked;

		public override DataGridViewCell CellTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		private Ralralin.Utility_classes.DataGridViewNumericUpDownCell NumericUpDownCellTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}
	}
}
