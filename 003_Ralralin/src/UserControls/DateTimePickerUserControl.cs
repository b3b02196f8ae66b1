/*
 * Edits one DateTime with two stock pickers: dateTimePicker1 shows only the time of day (HH:mm
 * with up-down buttons), and dateTimePicker2 shows the date. Setting DateTime pushes the value
 * into both pickers. When one of the pickers is validated, its handler merges that picker's part
 * into the stored value and raises DateTimeChanged. Leaving the whole control raises ExitRequired,
 * which the button control uses to hide this editor.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public partial class DateTimePickerUserControl : UserControl
    {
        /// <summary>
        /// Raised by EndEdit, when the control loses focus.
        /// </summary>
        event EventHandler exitRequired;
        /// <summary>
        /// Control loses focus
        /// </summary>
        public event EventHandler ExitRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                exitRequired += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                exitRequired -= value;
            }
        }

        /// <summary>
        /// Raised with the merged value after either picker is validated.
        /// </summary>
        event EventHandler<DateTimeEventArgs> dateTimeChanged;
        public event EventHandler<DateTimeEventArgs> DateTimeChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                dateTimeChanged += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                dateTimeChanged -= value;
            }
        }

        private DateTime dateTime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTimePickerUserControl()
        {
            InitializeComponent();

            // The back colour is set in both constructors before the first value is assigned.
            BackColor = KnownColors_General_Style.ControlColor;

            DateTime = DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTimePickerUserControl(DateTime dateTime)
        {
            InitializeComponent();

            BackColor = KnownColors_General_Style.ControlColor;

            DateTime = dateTime;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DateTimeChangedEvent()
        {
            // Copied to a local so the null check and the call use the same delegate.
            var handler = dateTimeChanged;
            if (handler != null)
                handler(this, new DateTimeEventArgs(DateTime));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void EndEdit()
        {
            var handler = exitRequired;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public DateTime DateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dateTime;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                dateTime = default;

                // The time picker gets the time of day on a fixed date, as the date picker gets the
                // day: both as stored. Example: 14:30 on any date becomes 1900-01-01 14:30.
                dateTimePicker1.Value = new DateTime(1900, 1, 1).Add(value.TimeOfDay);
                // Gets the full value, but only its date part is read back, in
                // DateTimePicker2_Validated.
                dateTimePicker2.Value = value;

                // The field takes the new value only after both pickers have been set.
                dateTime = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DateTimePickerUserControl_KeyDown(object sender, KeyEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dateTimePicker1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyDown(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Validated is raised after focus leaves the picker, so time edits reach subscribers only
        /// at that point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DateTimePicker1_Validated(object sender, EventArgs e)
        {
            // Raised on validation, not on each change: the time picker gives the time of day.
            dateTime = dateTime.Date + dateTimePicker1.Value.TimeOfDay;
            DateTimeChangedEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DateTimePicker2_Validated(object sender, EventArgs e)
        {
            // Keeps the stored time and takes the date from the picker. Example: stored day D at
            // 09:15 and a picker showing day E gives day E at 09:15.
            dateTime = dateTimePicker2.Value.Date + dateTime.TimeOfDay;
            DateTimeChangedEvent();
        }

        /// <summary>
        /// Leaving the editor ends the edit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLeave(EventArgs e)
        {
            // Base runs first, so Leave subscribers are called before ExitRequired is raised.
            base.OnLeave(e);
            EndEdit();
        }
    }
}
