/*
 * Hosts a combo box as a grid cell editor and maps the cell value to the index of the selected
 * item. Selecting an item flags the edit and marks the grid's current cell dirty. Owner drawing
 * paints the background and focus for each item and leaves item content to DrawItem handlers.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Ralralin.Utility_classes
{
	public class ComboBoxImagesEditingControl : ComboBox, IDataGridViewEditingControl
	{
		private DataGridView dataGridView;
		private ImageList images;
		private bool valueChanged = false;
		private int rowIndex;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ComboBoxImagesEditingControl() : base()
		{

		}
		public object EditingControlFormattedValue
		{
			get
			{
				return null;
			}
			set
			{
				try
				{
					// The value must be a boxed int used as an index; for example, 2 selects the
					// third item and -1 clears the selection. An out-of-range index or another
					// type throws, and the catch keeps the previous selection.
					this.SelectedIndex = (int)value;
				}
				catch (Exception ex)
				{
				}
			}
		}
		public ImageList Images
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

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return null;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
		}

		public int EditingControlRowIndex
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
		{
			return true;
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		public bool RepositionEditingControlOnValueChange
		{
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
			get
			{
				return valueChanged;
			}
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
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Notify the DataGridView that the contents of the cell
			// have changed.
			valueChanged = true;
			// EditingControlDataGridView must already be set, so a selection change made before
			// the grid hosts the control throws here.
			this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnSelectedIndexChanged(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			e.DrawFocusRectangle();
			// Index -1 is the edit area when no item is selected, so only its background and focus
			// rectangle are drawn; real items also raise DrawItem through the base call.
			if (e.Index != -1)
			{
				base.OnDrawItem(e);
			}
		}
	}
}
