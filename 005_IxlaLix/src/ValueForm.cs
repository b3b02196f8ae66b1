/*
 * A borderless, non-activating form showing a single text label near the cursor, each instance
 * running on its own thread with a DoEvents loop. CreateAndShow starts a thread that builds and
 * shows the form, publishes it in lastValueForm, and loops until closeRequested is set. The caller
 * polls until the published form belongs to that new thread and then returns it. ValueText,
 * SizeFor and SetOptimalLocation marshal to the form's thread with Invoke when called from
 * elsewhere. KillForm ends the loop and joins the thread, and must be called for the form to
 * close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace IxlaLix
{
    /// <summary>
    /// Small unretractable windows containing a value text to be shown near the cursor
    /// </summary>
    public class ValueForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Win32 message and reply values; WndProc answers WM_MOUSEACTIVATE with MA_NOACTIVATE so
        /// clicking the form does not activate it.
        /// </summary>
        private const int WM_MOUSEACTIVATE = 0x0021, MA_NOACTIVATE = 0x0003;

        /// <summary>
        /// Only read in OnClosing; nothing in this class assigns it.
        /// </summary>
        private Control hostControl;
        private Label valueLabel;
        /// <summary>
        /// Recorded in the constructor; because DoShowValueForm builds the form, this is the
        /// displayer thread that CreateAndShow matches against.
        /// </summary>
        private Thread valueFormDisplayerThread;
        private bool closeRequested;

        /// <summary>
        /// Written by each displayer thread after Show, and cleared by CompareExchange only while
        /// it still points to that form, so a newer form's entry is not wiped.
        /// </summary>
        private static ValueForm lastValueForm;
        /// <summary>
        /// Serializes CreateAndShow so two callers cannot both pick up the same published form.
        /// </summary>
        private static readonly object createLock = new object();


        private ValueForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            AddValueLabel();
            MinimumSize = new Size(30, 10);
            // The height starts at one line of the label font; the width stays 100 until SizeFor
            // is called.
            Size = new Size(100, valueLabel.Font.Height);
            valueFormDisplayerThread = Thread.CurrentThread;
        }

        private ValueForm(Color backColor, Color foreColor, double opacity = 1.0)
        {
            FormBorderStyle = FormBorderStyle.None;
            Opacity = opacity;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            AddValueLabel();
            valueLabel.BackColor = backColor;
            valueLabel.ForeColor = foreColor;
            MinimumSize = new Size(30, 10);
            Size = new Size(100, valueLabel.Font.Height);
            valueFormDisplayerThread = Thread.CurrentThread;
        }

        private void AddValueLabel()
        {
            // Guard so both constructors can call this without adding a second label.
            if (valueLabel != null) return;
            valueLabel = new Label();
            valueLabel.BackColor = Color.LightYellow;
            valueLabel.Dock = DockStyle.Fill;
            valueLabel.TextAlign = ContentAlignment.MiddleRight;
            valueLabel.ForeColor = Color.Black;
            valueLabel.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(valueLabel);
            valueLabel.Location = new Point(0, 0);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (hostControl != null)
            {
                hostControl.Controls.Remove(this);
            }
            base.OnClosing(e);
        }

        #region static utility methods

        /// <summary>
        /// Create and show a valueForm on a distinct thread
        /// </summary>
        /// <returns>the newly created and shown ValueForm</returns>
        public static ValueForm CreateAndShow()
        {
            lock (createLock)
            {
                Thread t = new Thread(new ThreadStart(DoShowValueForm));
                t.Start();
                Thread.Sleep(10);
                ValueForm vF = null;
                while (!t.IsAlive || (vF = lastValueForm) == null || vF.valueFormDisplayerThread != t) Thread.Sleep(10);
                return vF;
            }
        }

        private static void DoShowValueForm()
        {
            try
            {
                ValueForm vF = new ValueForm();
                if (vF != null)
                {
                    vF.Show();
                    // Published only after Show; the DoEvents loop that follows pumps this
                    // thread's messages until KillForm sets closeRequested, then the form is
                    // closed and disposed here.
                    lastValueForm = vF;
                    while (!vF.CloseRequested) Application.DoEvents();
                    vF.Close();
                    vF.Dispose();
                    Interlocked.CompareExchange(ref lastValueForm, null, vF);
                }
            }
            catch { }
        }

        /// <summary>
        /// Create and show a valueForm on a distinct thread with given color scheme and opacity
        /// </summary>
        /// <param name="backColor">backgroud color</param>
        /// <param name="foreColor">forground color</param>
        /// <param name="opacity">between 0 and 1</param>
        /// <returns>the newly created and shown ValueForm</returns>
        public static ValueForm CreateAndShow(Color backColor , Color foreColor , double opacity = 1.0)
        {
            lock (createLock)
            {
                Thread t = new Thread(new ParameterizedThreadStart(DoShowValueForm));
                // The array order (back color, fore color, opacity) must match the casts in
                // DoShowValueForm.
                t.Start(new object[] { backColor , foreColor , opacity });
                Thread.Sleep(10);
                ValueForm vF = null;
                while (!t.IsAlive || (vF = lastValueForm) == null || vF.valueFormDisplayerThread != t) Thread.Sleep(10);
                return vF;
            }
        }

        private static void DoShowValueForm(object parameters)
        {
            try
            {
                object[] pars = parameters as object[];
                if (pars == null) return;
                // Unboxing casts require the exact types Color, Color and double in that order.
                ValueForm vF = new ValueForm((Color)pars[0] , (Color)pars[1] , (double)pars[2]);
                if (vF != null)
                {
                    vF.Show();
                    lastValueForm = vF;
                    while (!vF.CloseRequested) Application.DoEvents();
                    vF.Close();
                    vF.Dispose();
                    Interlocked.CompareExchange(ref lastValueForm, null, vF);
                }
            }
            catch { }
        }
        #endregion

        #region public properties
        /// <summary>
        /// display given text as a valueForm text
        /// </summary>
        public string ValueText
        {
            set
            {
                // Invoke runs the assignment on the displayer thread, which owns the label.
                if (InvokeRequired) { Invoke(new Action(() => valueLabel.Text = value)); return; }
                valueLabel.Text = value;
            }
        }

        /// <summary>
        /// checks whether subthread has asked for close
        /// </summary>
        public bool CloseRequested
        {
            get
            {
                return closeRequested;
            }
        }
        #endregion

        #region public methodes
        /// <summary>
        /// Resizes the ValueForm to fit for the given text
        /// <param name="text">text to be inserted into valueForm</param>
        /// </summary>
        public void SizeFor(string text)
        {
            if (valueLabel == null) return;
            if (InvokeRequired) { Invoke(new Action<string>(SizeFor), text); return; }
            using (Graphics g = valueLabel.CreateGraphics())
            {
                SizeF textSize = g.MeasureString(text , valueLabel.Font);
                // Sizes are rounded to nearest: a measured 52.7 × 13.6 becomes width 53 plus the
                // label's horizontal margin and height 14 + 6 = 20.
                this.Size = new Size((int)(textSize.Width + 0.5f) + valueLabel.Margin.Horizontal ,
                                     (int)(textSize.Height + 0.5f) + 6);
            }
        }

        /// <summary>
        /// set valueForm location on screen so that it fits in screen while being pretty close to nearScreenLocation
        /// </summary>
        /// <param name="nearScreenLoc">mouse location</param>
        public void SetOptimalLocation(Point nearScreenLoc)
        {
            // Invoke blocks until the move has run on the displayer thread.
            if (InvokeRequired) { Invoke(new SetLocationDlg(SetOptimalLocation), nearScreenLoc); return; }
            // location near screenLoc
            Point valueFormLocation = new Point(nearScreenLoc.X , nearScreenLoc.Y +(Cursor.Current.Size.Height >> 1) + 5);
            // which screen am I in ?
            Screen curScreen = Screen.FromPoint(valueFormLocation);
            // check bounds
            if (valueFormLocation.Y + Height >= curScreen.WorkingArea.Bottom)
            {
                valueFormLocation.Y = nearScreenLoc.Y - Height;
            }
            // Likewise, near the right edge the form moves left so its right side is at
            // nearScreenLoc.X.
            if (valueFormLocation.X + Width >= curScreen.WorkingArea.Right)
            {
                valueFormLocation.X = nearScreenLoc.X - Width;
            }

            Location = valueFormLocation;
        }

        /// <summary>
        /// To be called once vF should not be updated anymore
        /// </summary>
        public void KillForm()
        {
            // Setting the flag lets the displayer loop exit, close and dispose the form; Join then
            // waits for that thread, and clearing the reference makes a second call skip the join.
            closeRequested = true;
            if (valueFormDisplayerThread != null)
            {
                valueFormDisplayerThread.Join();
                valueFormDisplayerThread = null;
            }
        }
        #endregion

        #region Win32 API redefinitions
        // avoids stealing of focus 
        // from http://stackoverflow.com/questions/825822/picturebox-without-focus/
        private delegate void SetLocationDlg(Point location);
        /// <summary>
        /// Show then displays the form without taking focus from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                m.Result = (IntPtr)MA_NOACTIVATE;
            }
            else base.WndProc(ref m);
        }

        #endregion
    }
}
