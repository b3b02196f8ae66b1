/*
 * A base tracker for a rectangular selection. It builds eight small handle rectangles around the
 * corners and edge midpoints of a rectangle and maps a point to a resize cursor and a RESIZE_BOX
 * code. Virtual drawing hooks let subclasses such as CLineTracker change what is drawn.
 * InitTrackerRects must run, directly or through DrawSelectionTrackers(Rectangle, Graphics),
 * before CursorCheck. Until then every handle is the empty rectangle at the origin, so only the
 * point (0,0) hits a handle. It can also draw a half-transparent copy of a bitmap into a rectangle
 * on that same bitmap.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    public class CRectTracker : IDisposable
    {
        //members
        protected Rectangle inRect;

        /// <summary>
        /// Handle rectangles in the same coordinates as the rectangle passed to InitTrackerRects,
        /// each starting 3 pixels before its corner or midpoint.
        /// </summary>
        protected Rectangle m_TopLeft;
        protected Rectangle m_TopCenter;
        protected Rectangle m_TopRight;

        protected Rectangle m_CenterLeft;
        protected Rectangle m_CenterRight;

        protected Rectangle m_BottomLeft;
        protected Rectangle m_BottomCenter;
        protected Rectangle m_BottomRight;

        protected int m_nOffset;
        protected Color color;
        protected Brush aBrush;
        protected Pen aPen;

        //constructors
        //-----------------------------------------------------------------------
        public CRectTracker(Color color)
        {
        }

        //-----------------------------------------------------------------------
        public CRectTracker()
            : this(15)
        {
        }

        //-----------------------------------------------------------------------
        public CRectTracker(int handleSize)
        {
        }

        //-----------------------------------------------------------------------
        public void Dispose()
        {
        }

        //Methods
        //-----------------------------------------------------------------------
        public Rectangle GetEnclosingRect()
        {
            return new Rectangle();
        }

        //-----------------------------------------------------------------------
        public virtual void DrawAll(Rectangle rc, Bitmap bm)
        {
        }
        //-----------------------------------------------------------------------
        public virtual void DrawAll(Rectangle rc, Graphics g)
        {
        }
        //-----------------------------------------------------------------------
        public virtual void DrawAll(Point corner1, Point corner2, Graphics g)
        {
        }

        //-----------------------------------------------------------------------
        public void DrawSelectionGhostRect(Rectangle rc, Bitmap bm)
        {
            // The ghost is drawn from a clone onto the caller's bitmap.
            Bitmap OrgBitmap = (Bitmap)bm.Clone();
            //Create new bitmap for dest
            Bitmap Dest = new Bitmap(OrgBitmap.Width, OrgBitmap.Height);
            // Drawing targets the caller's bitmap; the clone above is the source, so the image is
            // never read while it is being drawn on.
            Graphics g = Graphics.FromImage(bm);

            //Select specific color part to opaque
            ColorMatrix cmPicture = new ColorMatrix(new float[][] {
                new float[] {1, 0, 0, 0, 0},
                new float[] {0, 1, 0, 0, 0},
                new float[] {0, 0, 1, 0, 0},
                new float[] {0, 0, 0, 0.5F, 0},
                new float[] {0, 0, 0, 0, 0}});
            // The matrix keeps red, green and blue and multiplies alpha by 0.5, so an opaque pixel
            // comes out at about half opacity.
            ImageAttributes ia = new ImageAttributes();
            ia.SetColorMatrix(cmPicture);

            // The whole clone is scaled into rc. A 400 by 300 bitmap drawn into a 100 by 75
            // rectangle shrinks to a quarter of its size per axis.
            g.DrawImage(OrgBitmap, new Rectangle(rc.Left, rc.Top, rc.Right - rc.Left, rc.Bottom - rc.Top), 0, 0, OrgBitmap.Width, OrgBitmap.Height, GraphicsUnit.Pixel, ia);

            g.Dispose();

            OrgBitmap.Dispose();
            Dest.Dispose();
            g.Dispose();
        }

        //-----------------------------------------------------------------------
        public virtual void InitTrackerRects(Rectangle rc)
        {
            // Example: rc (10,20,100,50) gives TopLeft (7,17), TopCenter (57,17), TopRight
            // (107,17), CenterLeft (7,42), CenterRight (107,42), BottomLeft (7,67), BottomCenter
            // (57,67), BottomRight (107,67). Integer division puts an odd width of 101 at the same
            // midpoint as 100. A negative width or height mirrors the handles rather than
            // normalizing.
            m_TopLeft = new Rectangle(rc.Left - 3, rc.Top - 3, 6, 6);
            m_TopCenter = new Rectangle(rc.Left + (rc.Width / 2) - 3, rc.Top - 3, 6, 6);
            m_TopRight = new Rectangle(rc.Left + rc.Width - 3, rc.Top - 3, 6, 6);

            m_CenterLeft = new Rectangle(rc.Left - 3, rc.Top + (rc.Height / 2) - 3, 6, 6);
            m_CenterRight = new Rectangle(rc.Left + rc.Width - 3, rc.Top + (rc.Height / 2) - 3, 6, 6);

            m_BottomLeft = new Rectangle(rc.Left - 3, rc.Top + rc.Height - 3, 6, 6);
            m_BottomCenter = new Rectangle(rc.Left + (rc.Width / 2) - 3, rc.Top + rc.Height - 3, 6, 6);
            m_BottomRight = new Rectangle(rc.Left + rc.Width - 3, rc.Top + rc.Height - 3, 6, 6);

            inRect = rc;
        }

        //----------------------------------
        public void DrawSelectionTrackers(Rectangle rc, Bitmap bm)
        {
            Bitmap OrgBitmap = (Bitmap)bm.Clone();
            Bitmap Dest = new Bitmap(OrgBitmap.Width, OrgBitmap.Height);
            Graphics g = Graphics.FromImage(Dest);
            g.DrawImage(OrgBitmap, 0, 0);
            DrawSelectionTrackers(rc, g);

            g.Dispose();
            OrgBitmap.Dispose();
            Dest.Dispose();
        }

        //-----------------------------------------------------------------------
        public virtual void DrawSelectionTrackers(Rectangle rc, Graphics g)
        {
            // A null Graphics returns before the handle rectangles are rebuilt, so they keep their
            // old positions.
            if (g == null)
                return;

            InitTrackerRects(rc);

            SolidBrush brush = new SolidBrush(Color.Goldenrod);
        }

        //-----------------------------------
        public virtual Cursor CursorCheck(Point pt, ref RESIZE_BOX enResult)
        {
            // Handles are tested in a fixed order: the top row, then center-left and center-right,
            // then the bottom row. The first match wins. Example: rc Left 10, width 4 gives
            // TopLeft x 7 to 13 and TopCenter x 9 to 15, so x 10 on the top row reports
            // UPPER_LEFT. A miss returns SizeAll and INSIDE_BODY, even outside the rectangle.
            Cursor hCursor = null;
            double offset = 1.414 * m_nOffset;

            if ((pt.X >= m_TopLeft.Left) && (pt.X <= m_TopLeft.Right) && (pt.Y >= m_TopLeft.Top) && (pt.Y <= m_TopLeft.Bottom))
            {
                hCursor = Cursors.SizeNWSE;
                enResult = RESIZE_BOX.UPPER_LEFT;
            }
            else if ((pt.X >= m_TopCenter.Left) && (pt.X <= m_TopCenter.Right) && (pt.Y >= m_TopCenter.Top) && (pt.Y <= m_TopCenter.Bottom))
            {
                hCursor = Cursors.SizeNS;
                enResult = RESIZE_BOX.UPPER_CENTER;
            }
            else if ((pt.X >= m_TopRight.Left) && (pt.X <= m_TopRight.Right) && (pt.Y >= m_TopRight.Top) && (pt.Y <= m_TopRight.Bottom))
            {
                hCursor = Cursors.SizeNESW;
                enResult = RESIZE_BOX.UPPER_RIGHT;
            }
            else if ((pt.X >= m_CenterLeft.Left) && (pt.X <= m_CenterLeft.Right) && (pt.Y >= m_CenterLeft.Top) && (pt.Y <= m_CenterLeft.Bottom))
            {
                hCursor = Cursors.SizeWE;
                enResult = RESIZE_BOX.CENTER_LEFT;
            }
            else if ((pt.X >= m_CenterRight.Left) && (pt.X <= m_CenterRight.Right) && (pt.Y >= m_CenterRight.Top) && (pt.Y <= m_CenterRight.Bottom))
            {
                hCursor = Cursors.SizeWE;
                enResult = RESIZE_BOX.RIGHT;
            }
            else if ((pt.X >= m_BottomLeft.Left) && (pt.X <= m_BottomLeft.Right) && (pt.Y >= m_BottomLeft.Top) && (pt.Y <= m_BottomLeft.Bottom))
            {
                hCursor = Cursors.SizeNESW;
                enResult = RESIZE_BOX.LOWER_LEFT;
            }
            else if ((pt.X >= m_BottomCenter.Left) && (pt.X <= m_BottomCenter.Right) && (pt.Y >= m_BottomCenter.Top) && (pt.Y <= m_BottomCenter.Bottom))
            {
                hCursor = Cursors.SizeNS;
                enResult = RESIZE_BOX.LOWER_CENTER;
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
