/*
 * Draws a clock glyph on a picture box that works as a button; a left press and release on it
 * opens a DateTimePickerUserControl editor on the host form, just below the button. The mouse
 * handlers move `state` between Normal, MouseOver and Pushed and then repaint, and the paint
 * handler picks the glyph text and brush from that state. Both constructors assign DateTime
 * through its setter, which creates the editor before any click and subscribes to it once. The
 * editor's DateTimeChanged updates the stored value and is raised again as this control's
 * DateTimeChanged. The editor's ExitRequired hides it.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public partial class DateTimePickerPictButUserControl : UserControl
    {
        /// <summary>
        /// Pushed lasts from a left-button press until the left-button release; while Pushed,
        /// entering or leaving the picture box does not change the state.
        /// </summary>
        protected enum States { Normal, MouseOver, Pushed };
        protected States state = States.Normal;

        /// <summary>
        /// Created once by CreateDatePicker and reused afterwards; on a click it is added to the
        /// host form's controls, not to this control.
        /// </summary>
        DateTimePickerUserControl datePicker;

        /// <summary>
        /// Defines whether the drawn button is actually pushed or not
        /// </summary>
        bool PushedCondition = false;

        /// <summary>
        /// Content of the button
        /// </summary>
        Brush normalBrush, pushedBrush;
        /// <summary>
        /// Used only for the frames that are drawn once PushedCondition has been set.
        /// </summary>
        Pen linePen;

        DateTime dateTime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTimePickerPictButUserControl()
        {
            InitializeComponent();

            normalBrush = new SolidBrush(SystemColors.ControlText);
            pushedBrush = new SolidBrush(SystemColors.ControlLight);
            linePen = new Pen(KnownColors_General_Style.BorderLines_Default);

            // Goes through the setter, so the editor is created here, holding the current time.
            DateTime = DateTime.Now;
        }

        /// <summary>
        /// Needed to create initially a control with non-null date time value
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTimePickerPictButUserControl(DateTime dateTime)
        {
            InitializeComponent();

            normalBrush = new SolidBrush(SystemColors.ControlText);
            pushedBrush = new SolidBrush(SystemColors.ControlLight);
            linePen = new Pen(KnownColors_General_Style.BorderLines_Default);

            DateTime = dateTime;
        }

        /// <summary>
        /// Creates the control to be placed on top of anything
        /// else when editing the date/time value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CreateDatePicker()
        {
            // The early return makes every later DateTime assignment reuse the same editor, so its
            // two events are subscribed only once.
            if (datePicker != null)
                return;

            // The setter stores the field before it calls here, so the editor starts with the new
            // value.
            datePicker = new DateTimePickerUserControl(DateTime);

            datePicker.ExitRequired += DateTimePickerControl_EndEdit;
            datePicker.DateTimeChanged += DatePickerControl_ValueChanged;
        }

        /// <summary>
        /// Returns the same editor instance that is placed over the form when the button is
        /// clicked.
        /// </summary>
        public Control FrontControl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return datePicker;
            }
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
                // Assigned first so the editor is constructed with the new value on first use;
                // later calls push the value below.
                dateTime = value;

                CreateDatePicker();

                //Check just in case, if the control wasn't disposed
                if (datePicker != null)
                    datePicker.DateTime = dateTime;
            }
        }

        /// <summary>
        /// Raised only when the editor reports a change; setting DateTime directly does not raise
        /// it.
        /// </summary>
        public event EventHandler<DateTimeEventArgs> DateTimeChanged;

        /// <summary>
        /// Every point counts as on the image, so the position checks in MouseDown and MouseUp pass
        /// wherever the pointer is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool IsOnImage(int x, int y)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button presses the button; other buttons are ignored.
            if (e.Button != MouseButtons.Left)
                return;

            if (!IsOnImage(e.X, e.Y))
                return;

            state = States.Pushed;

            // Refresh repaints at once, so the pushed glyph and lighter brush appear while the
            // button is still held.
            pictureBox1.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PictureBox1_MouseEnter(object sender, EventArgs e)
        {
            // While the button is held, the Pushed state is kept when the pointer re-enters, so
            // the later release still opens the editor.
            if (state == States.Pushed)
                return;

            state = States.MouseOver;

            pictureBox1.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PictureBox1_MouseLeave(object sender, EventArgs e)
        {
            if (state == States.Pushed)
                return;

            state = States.Normal;

            pictureBox1.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // A release that was not preceded by a press on this button (for example, a press that
            // started elsewhere) opens nothing.
            if (state != States.Pushed)
                return;

            if (IsOnImage(e.X, e.Y))
                state = States.MouseOver;
            else
                state = States.Normal;

            pictureBox1.Refresh();

            // From this point on, every paint also draws the two frames.
            PushedCondition = true;

            Focus();

            // The editor opens on top of the window, under the button.
            Form window = FindForm();
            // Without a host form there is nowhere to place the editor, so nothing opens.
            if (window == null || datePicker == null)
                return;
            // (0, Height) is this control's bottom-left corner; converting it to screen and then
            // to form client coordinates puts the editor right under the button. Example: a
            // 25-pixel-high button at form point (10, 40) gives (10, 65).
            datePicker.Location = window.PointToClient(PointToScreen(new Point(0, Height)));
            // The editor is parented to the form rather than to this 90x25 control, so it is not
            // limited to the button's area.
            window.Controls.Add(datePicker);
            // Brought in front of sibling controls so it covers them.
            datePicker.BringToFront();
            datePicker.Show();
            // Focus moves into the editor; when focus later leaves it, the editor raises
            // ExitRequired, and that hides it again.
            datePicker.Focus();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnEnabledChanged(EventArgs e)
        {
            // All mouse handling is on the picture box, so disabling this control also disables
            // the picture box.
            pictureBox1.Enabled = Enabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            // The Pushed state draws a different glyph string with the lighter brush; every other
            // state uses the normal text brush.
            graphics.DrawString(
                state == States.Pushed ? "⌚ ⤮" : "⌚",
                Font,
                state == States.Pushed ? pushedBrush : normalBrush,
                0, 0);

            if (PushedCondition)
            {
                graphics.DrawRectangle(linePen, 0, 21, 60, 35);
                // Outlines the picture box with a one-pixel inset, so the right and bottom edges
                // stay inside the drawable area.
                graphics.DrawRectangle(linePen, 0, 0, pictureBox1.Width - 1, pictureBox1.Height - 1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DateTimePickerPictButUserControl_Load(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DatePickerControl_ValueChanged(object sender, DateTimeEventArgs e)
        {
            // Writes the field rather than the property, so the value is not pushed back into the
            // editor that just reported it.
            dateTime = e.DateTime;

            // The handler is copied to a local, so the null check and the call use the same
            // delegate.
            var handler = DateTimeChanged;
            if (handler != null)
                handler(this, new DateTimeEventArgs(DateTime));
        }

        /// <summary>
        /// Reached from the editor's OnLeave through ExitRequired.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DateTimePickerControl_EndEdit(object sender, EventArgs e)
        {
            // Hidden once the focus change, and the pickers' validation, is over.
            if (datePicker.IsHandleCreated)
                datePicker.BeginInvoke(new Action(datePicker.Hide));
        }
    }
}
