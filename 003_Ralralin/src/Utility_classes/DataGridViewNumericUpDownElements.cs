using System;
using System.Windows.Forms;
using System.ComponentModel;

using System.Runtime.CompilerServices;

namespace Ralralin.Utility_classes
{
	///////////////////////////////////////////////////////////////////////////
	public class DataGridViewNumericUpDownColumn : DataGridViewColumn
	{
		public DataGridViewNumericUpDownColumn() : base(new DataGridViewNumericUpDownCell())
		{
		}

		public override DataGridViewCell CellTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.CellTemplate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != null && !(value is DataGridViewNumericUpDownCell))
					throw new InvalidCastException("The cell template must be a DataGridViewNumericUpDownCell.");
				base.CellTemplate = value;
			}
		}

		private DataGridViewNumericUpDownCell NumericUpDownCellTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (DataGridViewNumericUpDownCell)CellTemplate;
			}
		}

		/// <summary>
		/// Exposes the step of the cell template so it can be set at design time.
		/// </summary>
		[Category("Data"),
		Description("Indicates the amount to increment or decrement on each button click.")]
		public decimal Increment
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return NumericUpDownCellTemplate.Increment;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				NumericUpDownCellTemplate.Increment = value;
				if (DataGridView != null)
					for (int i = 0; i < DataGridView.Rows.Count; i++)
						(DataGridView.Rows.SharedRow(i).Cells[Index] as DataGridViewNumericUpDownCell)?.SetIncrement(i, value);
			}
		}

		/// <summary>
		/// RefreshProperties.All makes the designer reload Maximum and Increment too, since setting
		/// Minimum can change them.
		/// </summary>
		[Category("Data"),
		RefreshProperties(RefreshProperties.All),
		Description("Indicates the minimum value for the numeric up-down cells.")]
		public decimal Minimum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return NumericUpDownCellTemplate.Minimum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				NumericUpDownCellTemplate.Minimum = value;
				if (DataGridView != null)
					for (int i = 0; i < DataGridView.Rows.Count; i++)
						(DataGridView.Rows.SharedRow(i).Cells[Index] as DataGridViewNumericUpDownCell)?.SetMinimum(i, value);
			}
		}

		[Category("Data"),
		RefreshProperties(RefreshProperties.All),
		Description("Indicates the maximum value for the numeric up-down cells.")]
		public decimal Maximum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return NumericUpDownCellTemplate.Maximum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				NumericUpDownCellTemplate.Maximum = value;
				if (DataGridView != null)
					for (int i = 0; i < DataGridView.Rows.Count; i++)
						(DataGridView.Rows.SharedRow(i).Cells[Index] as DataGridViewNumericUpDownCell)?.SetMaximum(i, value);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////
	public class DataGridViewNumericUpDownCell : DataGridViewTextBoxCell
	{
		#region Private Members 

		private decimal _Minimum;
		private decimal _Maximum;
		private decimal _Increment;
		#endregion Private Members 

		/// <summary>
		/// Listeners that want to hear of value changes while editing. It is a public field, not an
		/// event, so assigning to it replaces any earlier handler.
		/// </summary>
		public EventHandler<NumericUpDownCurrValueArgs> EditingNumericUpDown_CurrentValueChangedHdl;


		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataGridViewNumericUpDownCell()
			: base()
		{
			_Maximum = 100m;
			_Increment = 1m;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataGridViewNumericUpDownCell(decimal min, decimal max, decimal inc = 1)
			: base()
		{
			Maximum = max;
			Minimum = min;
			Increment = inc;
		}

		public override object Clone()
		{
			DataGridViewNumericUpDownCell cell = (DataGridViewNumericUpDownCell)base.Clone();
			cell._Minimum = _Minimum;
			cell._Maximum = _Maximum;
			cell._Increment = _Increment;
			cell.EditingNumericUpDown_CurrentValueChangedHdl = EditingNumericUpDown_CurrentValueChangedHdl;
			return cell;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
			DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Mono's text-box cell puts its own text box in place of this cell's editing control; there the
			// grid has already made and placed the up-down box.
			if (Type.GetType("Mono.Runtime") == null)
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			NumericUpDownEditingControl editor = EditingNumericUpDown;
			if (editor == null)
				return;
			editor.Minimum = _Minimum;
			editor.Maximum = _Maximum;
			editor.Increment = _Increment;
			object value = GetValue(rowIndex);
			editor.Value = Constrain(value == null || value == DBNull.Value ? _Minimum : Convert.ToDecimal(value));
			editor.EditingNumericUpDown_CurrentValueChangedHdl = EditingNumericUpDown_CurrentValueChangedHdl;
		}

		public NumericUpDownEditingControl EditingNumericUpDown
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return DataGridView?.EditingControl as NumericUpDownEditingControl;
			}
		}

		public override Type EditType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return typeof(NumericUpDownEditingControl);
			}
		}

		public override Type ValueType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return typeof(decimal);
			}
		}

		public override object DefaultNewRowValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _Minimum;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsEditable(int rowIndex)
		{
			return true;
		}


		public decimal Increment
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _Increment;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Validate the property value using the Minimum and Maximum properties.
				_Increment = Math.Min(Math.Abs(value), Math.Abs(_Maximum - _Minimum));
			}
		}

		public decimal Minimum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _Minimum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Assigning the same value does nothing, so Maximum and Increment stay untouched.
				if (_Minimum != value)
				{
					// Store the new minimum value.
					_Minimum = value;
					// If the maximum property is now lower, store the new maximum value
					// and reduce the Increment value if it exceeds the range.
					if (value > _Maximum)
					{
						_Maximum = value;
					}
					// Keeps the step within the range. Example: max 10, new min 8, step 5 becomes
					// 2.
					if (_Increment > _Maximum - value)
					{
						_Increment = _Maximum - value;
					}
				}
			}
		}

		public decimal Maximum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _Maximum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Mirrors Minimum, so that Minimum <= Maximum and Increment <= Maximum - Minimum
				// still hold after the change.
				if (_Maximum != value)
				{
					// Store the new maximum value.
					_Maximum = value;
					// If the minimum property is now higher, store the new minimum value
					// and reduce the Increment value if the value exceeds the range.
					if (value < _Minimum)
					{
						_Minimum = value;
					}
					// Example: min 0, new max 3, step 5 becomes 3. If the maximum has been pulled
					// down to the minimum, the step becomes 0.
					if (_Increment > value - _Minimum)
					{
						_Increment = value - _Minimum;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetIncrement(int rowIndex, decimal value)
		{
			Increment = value;
			NumericUpDownEditingControl editor = EditingNumericUpDown;
			if (editor != null && editor.EditingControlRowIndex == rowIndex)
				editor.Increment = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetMinimum(int rowIndex, decimal value)
		{
			Minimum = value;
			NumericUpDownEditingControl editor = EditingNumericUpDown;
			if (editor != null && editor.EditingControlRowIndex == rowIndex)
				editor.Minimum = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetMaximum(int rowIndex, decimal value)
		{
			Maximum = value;
			NumericUpDownEditingControl editor = EditingNumericUpDown;
			if (editor != null && editor.EditingControlRowIndex == rowIndex)
				editor.Maximum = value;
		}

		/// <summary>
		/// Keeps a value within Minimum and Maximum.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private decimal Constrain(decimal value)
		{
			return Math.Max(_Minimum, Math.Min(_Maximum, value));
		}
	}


	/// <summary>
	/// Represents the editing control of a Custom DataGridView's cell.
	/// </summary>
	public class NumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
	{
		DataGridView dataGridView;
		bool valueHasChanged = false;
		int rowIndex;
		public EventHandler<NumericUpDownCurrValueArgs> EditingNumericUpDown_CurrentValueChangedHdl;
		/// <summary>Value before the last change.</summary>
		private decimal lastValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NumericUpDownEditingControl() : base()
		{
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
		public object EditingControlFormattedValue
		{
			get
			{
				return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
			}
			set
			{
				// The grid gives the cell's text (or a number); it is kept within Minimum and Maximum.
				decimal number = Convert.ToDecimal(value, System.Globalization.CultureInfo.CurrentCulture);
				this.Value = Math.Max(Minimum, Math.Min(Maximum, number));
			}
		}

		/// <summary>
		///The row in which selected cell resides
		///</summary>
		public int EditingControlRowIndex
		{
			get
			{
				return rowIndex;
			}

			set
			{
				rowIndex = value;
			}
		}

		public bool EditingControlValueChanged
		{
			get
			{
				return valueHasChanged;
			}
			set
			{
				// Only true notifies the grid, because resetting the flag to false must not mark
				// the cell dirty again.
				valueHasChanged = value;
				if (value)
				{
					// Notify the DataGridView that the contents of the cell
					// have changed.  
					this.EditingControlDataGridView.NotifyCurrentCellDirty(true);

				}
			}
		}

		public Cursor EditingPanelCursor
		{
			get
			{
				return base.Cursor;
			}
		}

		public bool RepositionEditingControlOnValueChange
		{
			get
			{
				return true;
			}
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			this.Font = dataGridViewCellStyle.Font;
			this.ForeColor = dataGridViewCellStyle.ForeColor;
			// An up-down box cannot be see-through: a transparent cell colour is made opaque.
			this.BackColor = System.Drawing.Color.FromArgb(255, dataGridViewCellStyle.BackColor);
		}

		/// <summary>
		/// Represents the implementation of the EditingControlWantsInputKey() method.
		/// </summary>
		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// The box keeps the keys that move within or step its value; the grid gets the others
			// when it wants them.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Home:
				case Keys.End:
				case Keys.Delete:
				case Keys.Back:
					return true;
				default:
					return !dataGridViewWantsInputKey;
			}
		}
		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			// The cell's formatted values are text, which the grid parses back to a decimal.
			return this.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
			if (selectAll)
				Select(0, Text.Length);
		}

		/// <summary>
		/// Listeners get the value that is current during the edit, before the grid commits it to
		/// the cell.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnValueChanged(EventArgs e)
		{
			// Handler of base class
			base.OnValueChanged(e);
			decimal previous = lastValue;
			lastValue = Value;
			// Tells the grid that the cell is being changed.
			if (dataGridView != null)
				EditingControlValueChanged = true;


			// Returns early when no handler is attached, so there is no null invocation.
			if (EditingNumericUpDown_CurrentValueChangedHdl == null)
				return;
			// An event handler has previously been added, raise the event.
			NumericUpDownCurrValueArgs CurrargBla = new NumericUpDownCurrValueArgs(this.Value) { oldValue = (int)previous };
			EditingNumericUpDown_CurrentValueChangedHdl(this, CurrargBla);

		}
	}



	/// <summary>
	/// Carries the editor's current value to the listeners in
	/// EditingNumericUpDown_CurrentValueChangedHdl.
	/// </summary>
	public class NumericUpDownCurrValueArgs : EventArgs
	{
		public decimal Value;
		/// <summary>The value as an integer, and the value before this change.</summary>
		public int currentValue => (int)Value;
		public int oldValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NumericUpDownCurrValueArgs(decimal value)
		{
			Value = value;
		}

	}
}
