/*
 * Shows a MuscleSelector control in two ways: in a borderless, topmost form placed at a screen
 * point, or in a toolbar drop-down. MuscleSelectorToolStrip builds a drop-down button whose
 * drop-down is a ToolstripPopup, which holds a MuscleSelectorToolStripItem, which in turn hosts
 * the MuscleSelector. A click travels from the selector's ElementClicked to the item, which makes
 * the clicked element the only selection and raises MuscleCliked. The strip then raises
 * ElementHitted and, unless FreezeEditing is set, SelectedElementChanged. SelectedElementID reads
 * and writes that same selection on the hosted control.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IxlaLix
{
    class MuscleSelectorForm : Form
    {
        MuscleSelector muscleSelector;
        public MuscleSelectorForm(Point pt)
        {
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;

            SetStyle(ControlStyles.DoubleBuffer, true);

            muscleSelector = new MuscleSelector();
            this.Controls.Add(muscleSelector);
            muscleSelector.Location = new Point(0, 0);
            // The client area is sized to the selector, so the form fits the control with no
            // border or margin around it.
            this.ClientSize = muscleSelector.Size;
            muscleSelector.MouseLeave += MuscleSelector_MouseLeave;

            this.StartPosition = FormStartPosition.Manual;
            // The centred position is overwritten by DesktopLocation below; only the clamped point
            // decides where the form appears.
            CenterToScreen();
            var scr = Screen.FromPoint(pt);

            // Only the right and bottom edges are clamped. For example, with a screen right edge
            // of 1920, a width of 300 and pt.X of 1800, 2100 exceeds 1920, so x becomes 1620; a
            // point left of the screen is kept as is.
            var x = pt.X + this.Width > scr.Bounds.Right ? scr.Bounds.Right - this.Width : pt.X;
            var y = pt.Y + this.Height > scr.Bounds.Bottom ? scr.Bounds.Bottom - this.Height : pt.Y;

            this.DesktopLocation = new Point(x, y);


        }

        public MuscleSelector MuscleSelector => muscleSelector;

        private void MuscleSelector_MouseLeave(object sender, EventArgs e)
        {
            // The form closes only when the pointer is outside its whole client area, not merely
            // outside the child control.
            if (ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                return;

            this.Close();
        }
    }

    public class MuscleSelectorToolStrip: ToolStrip
    {

        public ToolStripDropDownButton MuscleSelectorToolStripButton
        {
            get;
            private set;
        }

        public MuscleSelectorToolStripItem MuscleSelectorItem
        {
            get;
            private set;
        }

        public MuscleSelector MuscleSelector => MuscleSelectorItem.MuscleSelector;

        public MuscleSelectorToolStrip()
        {
            ImageScalingSize = new Size(19,32);
            GripStyle = ToolStripGripStyle.Hidden;
            Dock = DockStyle.None;

            MuscleSelectorToolStripButton = new ToolStripDropDownButton(Resources.FullBody19x32);
            MuscleSelectorToolStripButton.BackColor = SystemColors.Control;
            MuscleSelectorItem = new MuscleSelectorToolStripItem();
            MuscleSelectorToolStripButton.DropDownItems.Add(MuscleSelectorItem);
            // The plain drop-down is replaced by a ToolstripPopup, which strips margins and
            // padding around the hosted item and sizes itself to it.
            MuscleSelectorToolStripButton.DropDown = new ToolstripPopup(MuscleSelectorItem);

            Items.Add(MuscleSelectorToolStripButton);
            // This is the only route by which clicks in the drop-down reach the strip's own
            // events.
            MuscleSelectorItem.MuscleCliked += MuscleSelectorItem_MuscleCliked;
        }

        /// <summary>
        /// Raised when a muscle is clicked in the drop-down (after it became the selection).
        /// </summary>
        public event ElementHittedEventHandler ElementHitted;

        /// <summary>
        /// Raised when the selected muscle changes, unless FreezeEditing is set.
        /// </summary>
        public event EventHandler SelectedElementChanged;

        /// <summary>
        /// Names the hit elements for the program; the strip only keeps it.
        /// </summary>
        public IHitItemDefinition HitItemDefinition { get; set; }

        /// <summary>
        /// While set, selection changes (as when a saved selection is restored) raise no
        /// SelectedElementChanged.
        /// </summary>
        public bool FreezeEditing { get; set; }

        /// <summary>
        /// ID of the selected muscle, -1 when none; setting an unknown ID clears the selection.
        /// </summary>
        public int SelectedElementID
        {
            // Only the first selected element counts; with an empty selection the getter returns
            // -1.
            get { return MuscleSelector.SelectedElements.Count > 0 ? MuscleSelector.SelectedElements[0].ID : -1; }
            set
            {
                // The selection is cleared first, so at most the element with the given ID stays
                // selected.
                MuscleSelector.SelectedElements.Clear();
                MuscleSelector.SelectElement(MuscleSelector.Elements.Find(el => el.ID == value));
                MuscleSelector.Invalidate();
                // The event fires on every set, even when the ID is unchanged.
                if (!FreezeEditing) SelectedElementChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void MuscleSelectorItem_MuscleCliked(object sender, ElementHittedEventArgs e)
        {
            // By the time this runs, the item has already made the clicked element the selection,
            // so handlers of both events see the new state.
            ElementHitted?.Invoke(this, e);
            if (!FreezeEditing) SelectedElementChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MuscleSelectorToolStripItem: ToolStripControlHost
    {
        public MuscleSelectorToolStripItem(String muscleName = null) : base(new MuscleSelector())
        {
            Margin = new Padding(0);
            // The minimum size is fixed to the selector's initial size, so the host's layout
            // cannot shrink it.
            Control.MinimumSize = Control.Size;

            if (muscleName != null)
            {
                // An optional name preselects an element before the item is shown.
                this.MuscleSelector.SelectElement(muscleName);
            }

            this.Padding = Padding.Empty;
            this.Margin = Padding.Empty;
        }

        public MuscleSelector MuscleSelector => Control as MuscleSelector;

        public MuscleSelector.ColorModes ColorMode
        {
            get { return MuscleSelector.ColorMode; }
            set { MuscleSelector.ColorMode = value; }
        }

        public event EventHandler<ElementHittedEventArgs> MuscleCliked;

        public event EventHandler<ElementHittedEventArgs> MuscleHitted;


        protected override void OnSubscribeControlEvents(Control control)
        {
            // The cast assumes the hosted control is a MuscleSelector, as the constructor
            // supplies; the handlers are removed again in OnUnsubscribeControlEvents.
            base.OnSubscribeControlEvents(control);
            (control as MuscleSelector).ElementClicked += MuscleSelector_ElementClicked;
            (control as MuscleSelector).ElementHitted += MuscleSelector_ElementHitted;
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            (control as MuscleSelector).ElementClicked -= MuscleSelector_ElementClicked;
            (control as MuscleSelector).ElementHitted -= MuscleSelector_ElementHitted;
        }

        private void MuscleSelector_ElementHitted(object sender, ElementHittedEventArgs e)
        {
            MuscleHitted?.Invoke(this, e);
        }

        private void MuscleSelector_ElementClicked(object sender, ElementHittedEventArgs e)
        {

            // The selection is cleared before the clicked element is selected, so a click leaves
            // exactly that element selected.
            this.MuscleSelector.SelectedElements.Clear();
            this.MuscleSelector.SelectElement(e.ElementHitted, true);
            MuscleCliked?.Invoke(this, e);

        }


    }

    public class ToolstripPopup : ToolStripDropDown
    {
        public ToolStripControlHost Host
        {
            get;
            set;
        }

        public ToolstripPopup(ToolStripControlHost toolStripControlHost) : base()
        {
            // ResizeRedraw repaints the whole popup on resize; together with AutoSize, the popup
            // follows the size of its host.
            ResizeRedraw = true;
            this.Margin = Padding.Empty;
            this.Padding = Padding.Empty;
            this.AutoSize = true;

            this.Host = toolStripControlHost;

            this.Host.Margin = Padding.Empty;
            this.Host.Padding = Padding.Empty;
            this.Host.AutoSize = true;

            Items.Add(this.Host);

        }
    }
}
