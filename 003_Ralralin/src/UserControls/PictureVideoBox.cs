using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// What a picture box is doing with its selection rectangle.
    /// </summary>
    public enum tracking_state { no_tracker, tracking }

    /// <summary>
    /// A picture box showing video images, on which the user drags a selection rectangle.
    /// </summary>
    public class PictureVideoBox : PictureBox
    {
        private Point start;

        public tracking_state eRectTrackingState { get; private set; } = tracking_state.no_tracker;

        public Rectangle TrackerRect { get; private set; }

        /// <summary>
        /// Drops the rectangle being dragged, if any.
        /// </summary>
        public void CancelTrakerORAction()
        {
            eRectTrackingState = tracking_state.no_tracker;
            TrackerRect = Rectangle.Empty;
            Capture = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            start = e.Location;
            TrackerRect = new Rectangle(start, Size.Empty);
            eRectTrackingState = tracking_state.tracking;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (eRectTrackingState != tracking_state.tracking)
                return;
            TrackerRect = Rectangle.FromLTRB(System.Math.Min(start.X, e.X), System.Math.Min(start.Y, e.Y), System.Math.Max(start.X, e.X), System.Math.Max(start.Y, e.Y));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            eRectTrackingState = tracking_state.no_tracker;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (!TrackerRect.IsEmpty)
                ControlPaint.DrawFocusRectangle(pe.Graphics, TrackerRect);
        }
    }

    /// <summary>
    /// The picture boxes every tab shares: the one that can be hidden and the zoomable one.
    /// </summary>
    public static class StoredComponents
    {
        public static PictureVideoBox HideablePictureVideoBox { get; } = new PictureVideoBox();
        public static PictureVideoBox ZoomablePictureVideoBox { get; } = new PictureVideoBox { SizeMode = PictureBoxSizeMode.Zoom };
    }
}
