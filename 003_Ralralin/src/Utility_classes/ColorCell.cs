/*
 * Defines a text-box grid cell for colours and an editing control that selects a colour and can be
 * hosted by the grid. The control reads a cell value as a packed ARGB integer. When its colour
 * changes, it flags itself as changed and tells its host grid that the current cell is dirty, so
 * the grid treats the edit as pending. The grid must set EditingControlDataGridView before any
 * change is raised, because the change handler calls into it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Ralralin.Utility_classes
{
	public class ColorCell : DataGridViewTextBoxCell
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorCell()
			: base()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
			DataGridViewCellStyle dataGridViewCellStyle)
		{
		}
		public override Type EditType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}
		public override Type ValueType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;

			}
		}
		public override Type FormattedValueType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}
		public override object DefaultNewRowValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Paint(Graphics graphics,
			Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value,
			object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle,
			DataGridViewAdvancedBorderStyle advancedBorderStyle,
			DataGridViewPaintParts paintParts)
		{
		}
	}

	/////////////////////////////////////////////////////////

	class DataGridViewNumericUpDownEditingControl : IxlaLix.ColorSelector, IDataGridViewEditingControl
	{
		DataGridView dataGridView;        
		/// <summary>
		/// OnChanged sets this flag, and the grid reads and resets it through
		/// EditingControlValueChanged.
		/// </summary>
		bool valueChanged = false;
		int rowIndex;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataGridViewNumericUpDownEditingControl()
		: base()
		{
		}

		public object EditingControlFormattedValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				try
				{
					// Color.FromArgb(int) reads the number as 0xAARRGGBB, so -16777216
					// (0xFF000000) gives opaque black. The cast works only for a boxed int; a
					// long, a string or null throws, and the catch keeps the current colour.
					this.Value = Color.FromArgb((int)value);
				}
				catch(Exception ex)
				{ 
				}

			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return null;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
		}

		public int EditingControlRowIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
		{
			// Claims every key whatever the grid prefers, so arrow and navigation keys go to the
			// selector instead of moving the grid's current cell.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		public bool RepositionEditingControlOnValueChange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public DataGridView EditingControlDataGridView
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return dataGridView;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				dataGridView = value;
			}
		}

		public bool EditingControlValueChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return valueChanged;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				valueChanged = value;
			}
		}

		public Cursor EditingPanelCursor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Cursors.Default;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnChanged(EventArgs e)
		{
			// Notify the DataGridView that the contents of the cell have changed.
			valueChanged = true;

			// The cell is marked dirty before base listeners run, so the grid already knows an
			// uncommitted edit exists; EditingControlDataGridView must be set here or this line
			// throws.
			EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnChanged(e);
		}
	}
}
