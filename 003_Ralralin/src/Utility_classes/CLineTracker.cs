/*
 * A CRectTracker variant for a line-like shape. When selected, it draws three edges of the
 * rectangle after making negative width and height positive. Only the top-left and bottom-right
 * handles are hit-tested. DrawAll(Rectangle, Graphics) always ends by rebuilding the handle
 * rectangles from the rectangle it used, and CursorCheck relies on those rectangles.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    public class CLineTracker : CRectTracker
    {
        //-----------------------------------------------------------------------
        public CLineTracker()
        {
        }

        //-----------------------------------------------------------------------
        public CLineTracker(int handleSize) : base(handleSize)
        {
        }

        //-----------------------------------------------------------------------
        public override void DrawAll(Point corner1, Point corner2, Graphics g)
        {
        }

        //-----------------------------------------------------------------------
        public override void DrawAll(Rectangle rc, Graphics g)
        {
            // Width and height are taken before the rectangle is normalized below, so they keep
            // their sign.
            int width = rc.Right - rc.Left;
            int height = rc.Bottom - rc.Top;

            // When not selected nothing is drawn, but the handle rectangles are still rebuilt
            // below.
            if (true == clsDrawingObject.isSelected)
            {
                Pen aPen = new Pen(Color.Silver, 1);
                Pen aBluePen = new Pen(Color.Blue, 3);
                Pen aYellowPen = new Pen(Color.Yellow, 1);
                Pen aMagentaPen = new Pen(Color.Magenta, 3);
                Point anchorPt = new Point(rc.Left, rc.Top);

                // Moves the anchor to the true top-left corner. Example: X 100, Y 50, W -40, H 30
                // gives anchor (60,50) and width 40. A zero width or height matches no branch, so
                // W 0, H -20 keeps its negative height.
                if (rc.Width < 0 && rc.Height > 0)
                {
                    anchorPt.X = rc.Left + rc.Width;
                    anchorPt.Y = rc.Top;
                    rc.X = anchorPt.X;
                    rc.Y = anchorPt.Y;
                    rc.Width = -rc.Width;
                }
                else if (rc.Width > 0 && rc.Height < 0)
                {
                    anchorPt.X = rc.Left;
                    anchorPt.Y = rc.Top + rc.Height;
                    rc.X = anchorPt.X;
                    rc.Y = anchorPt.Y;
                    rc.Height = -rc.Height;
                }
                else if (rc.Width < 0 && rc.Height < 0)
                {
                    anchorPt.X = rc.Left + rc.Width;
                    anchorPt.Y = rc.Top + rc.Height;
                    rc.X = anchorPt.X;
                    rc.Y = anchorPt.Y;
                    rc.Width = -rc.Width;
                    rc.Height = -rc.Height;
                }
                // The override below returns at once, so this tracker draws no handle squares.
                DrawSelectionTrackers(rc, g);
                // Each colored line starts at the normalized anchor and spans the normalized
                // width or height.
                g.DrawLine(aBluePen, anchorPt.X, anchorPt.Y, anchorPt.X + rc.Width, anchorPt.Y);
                // Magenta draws the right edge and yellow the left edge; the bottom edge is not
                // drawn.
                g.DrawLine(aMagentaPen, anchorPt.X + rc.Width, anchorPt.Y, anchorPt.X + rc.Width, anchorPt.Y + rc.Height);
                g.DrawLine(aYellowPen, anchorPt.X, anchorPt.Y, anchorPt.X, anchorPt.Y + rc.Height);
            }

            // Gets the normalized rectangle only when selected; otherwise it gets the rectangle as
            // passed.
            InitTrackerRects(rc);
        }

        //-----------------------------------------------------------------------
        public override void DrawSelectionTrackers(Rectangle rc, Graphics g)
        {
            return;
        }

        //-----------------------------------------------------------------------
        public override void InitTrackerRects(Rectangle rc)
        {
            // Each handle spans from 3 pixels before its point. Top-center is 6 wide and 1 high;
            // center-left is 1 wide and 6 high. Example: rc (60,50,40,30) gives TopLeft at (57,47)
            // and BottomRight at (97,77), both 6 by 6.
            m_TopLeft = new Rectangle(rc.Left - 3, rc.Top - 3, 6, 6);
            m_TopCenter = new Rectangle(rc.Left + (rc.Width / 2) - 3, rc.Top - 3, 6, 1);
            m_TopRight = new Rectangle(rc.Left + rc.Width - 3, rc.Top - 3, 6, 6);
            m_CenterLeft = new Rectangle(rc.Left - 3, rc.Top + (rc.Height / 2) - 3, 1, 6);
            m_CenterRight = new Rectangle(rc.Left + rc.Width - 3, rc.Top + (rc.Height / 2) - 3, 6, 6);
            m_BottomLeft = new Rectangle(rc.Left - 3, rc.Top + rc.Height - 3, 6, 6);
            m_BottomCenter = new Rectangle(rc.Left + (rc.Width / 2) - 3, rc.Top + rc.Height - 3, 6, 6);
            m_BottomRight = new Rectangle(rc.Left + rc.Width - 3, rc.Top + rc.Height - 3, 6, 6);
            inRect = rc;
        }

        //-----------------------------------------------------------------------
        public override Cursor CursorCheck(Point pt, ref RESIZE_BOX enResult)
        {
            // Both bounds are inclusive, so a 6-pixel handle accepts 7 positions per axis.
            // Top-left is tested first and wins where the two handles overlap on a tiny rectangle.
            // Every other point returns SizeAll and INSIDE_BODY, including points outside the
            // rectangle.
            Cursor hCursor = null;
            double offset = 1.414 * m_nOffset;

            if ((pt.X >= m_TopLeft.Left) && (pt.X <= m_TopLeft.Right) && (pt.Y >= m_TopLeft.Top) && (pt.Y <= m_TopLeft.Bottom))
            {
                hCursor = Cursors.SizeNWSE;
                enResult = RESIZE_BOX.UPPER_LEFT;
            }
            else if ((pt.X >= m_BottomRight.Left) && (pt.X <= m_BottomRight.Right) && (pt.Y >= m_BottomRight.Top) && (pt.Y <= m_BottomRight.Bottom))
            {
                hCursor = Cursors.SizeNWSE;
                enResult = RESIZE_BOX.LOWER_RIGHT;
            }
            else
            {
                hCursor = Cursors.SizeAll;
                enResult = RESIZE_BOX.INSIDE_BODY;
            }
            return hCursor;
        }
    }
}
