using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;

using System.Numerics;
using System.Runtime.CompilerServices;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.UserControls;
using unvell.D2DLib;
using System.Management.Instrumentation;
using System.Runtime.ExceptionServices;

namespace Ralralin.DocClasses.Gait
{
    public partial class WalkWay
    {
        #region Fields and Properties

        private List<FootSupport> walkwayItems;

        // left and right foot shape
        private FootShape leftFootShape, rightFootShape;

        private double left, right;

        private SizeF footSize;

        // Planification of motion of the projection
        private float horizontalOffset, verticalOffset;

        // To flip the feet horizontally or not
        private bool flip;

        private int travelAxis;

        // used for rewind operations
        private bool reset;

        // the last frame built
        private Bitmap frame;

        /// <summary>
        /// Gets or sets which axis is considered to travel upon.
        /// </summary>
        /// <remarks>
        /// Value 0 means X is the travel axis otherwise value 1 means Y. Other values are not valid.
        /// </remarks>
        public int TravelAxis { get => travelAxis; set => travelAxis = value; }

        /// <summary>
        /// Width of the drawing (pixels).
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// The contacts of the walkway, in the walkway's order.
        /// </summary>
        public List<FootContactWindow> Steps => walkwayItems.ConvertAll(s => s.FootContact);

        /// <summary>
        /// From the start of the first contact to the end of the last one.
        /// </summary>
        public FootContactWindow.ContactTimeSpan WalkWayTimeSpan
        {
            get
            {
                if (walkwayItems.Count == 0)
                    return default(FootContactWindow.ContactTimeSpan);
                DateTime start = DateTime.MaxValue, stop = DateTime.MinValue;
                foreach (FootContactWindow step in Steps)
                {
                    if (step.TimeSpan.StartTime < start) start = step.TimeSpan.StartTime;
                    if (step.TimeSpan.StopTime > stop) stop = step.TimeSpan.StopTime;
                }
                return new FootContactWindow.ContactTimeSpan(start, stop);
            }
        }

        #endregion Fields and Properties

        //Constructor method
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WalkWay(List<FootSupport> footSupports)
        {
            // The walkway keeps its own list. The caller's list is sorted in place but is never
            // stored.
            this.walkwayItems = new List<FootSupport>();
            // The foot size and flip flag are read once from the user settings. Changes made later
            // to the settings do not reach an existing instance unless FootSize or Flip is set.
            footSize = Properties.Settings.Default.FootShapeSizeInPixels;
            flip = Properties.Settings.Default.FootShapeFlip;

            // Supports whose Corner is at or after Left are placed ahead of those before Left. The
            // comparer never returns 0, so the order within each group is not stable.
            footSupports.Sort(delegate (FootSupport p1, FootSupport p2) { return (p1.Corner >= FootSupport.Position.Left && p2.Corner < FootSupport.Position.Left) ? -1 : 1; });

            for (int i = 0; i < footSupports.Count; i++)
            {
                // This relies on the Position enum being ordered so that every left-foot corner
                // lies between OFCL and OBCL inclusive.
                if (footSupports[i].Corner >= FootSupport.Position.OFCL && footSupports[i].Corner <= FootSupport.Position.OBCL)
                {
                    // A new shape is created for every matching support, so the shape from the
                    // last match is the one kept.
                    leftFootShape = FootShape.CreateFootShape();
                    walkwayItems.Add(footSupports[i]);
                }
                // Uses the same ordered-range rule for the right foot, from OFCR to OBCR.
                if (footSupports[i].Corner >= FootSupport.Position.OFCR && footSupports[i].Corner <= FootSupport.Position.OBCR)
                {
                    rightFootShape = FootShape.CreateFootShape();
                    walkwayItems.Add(footSupports[i]);
                }
            }

            // The left foot is the right one seen in a mirror.
            leftFootShape?.FlipVertically();

            // Nothing has been rewound yet.
            reset = false;
        }

        /// <summary>
        /// Gets or sets the size of the foot when it is drawn.
        /// </summary>
        public SizeF FootSize { get => footSize; set => footSize = value; }

        /// <summary>
        /// Used only if <see cref="Properties.Settings.Default.FootShapeFrame"/> is true, adds a rectangle around the
        /// foot render. Right now the foot looks like a plate when this is false.
        /// </summary>
        public bool DrawFrame { get { return Properties.Settings.Default.FootShapeFrame; } set { Properties.Settings.Default.FootShapeFrame = value; } }

        /// <summary>
        /// Used only if <see cref="Properties.Settings.Default.FootShapeFlip"/> is true, flips the foot vertically.
        /// </summary>
        public bool Flip { get => flip; set => flip = value; }

        #region class functions

        /// <summary>
        /// Used to stabilize the position of the foot when <see cref="Properties.Settings.Default.FootShapeFlip"/> is on, basically a correction
        /// for the flip parameter. Apply this once before calling <see cref="Draw(D2DWalkWayPanel, D2DGraphics, double)"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToDoBeforeDrawing()
        {
            // This centres a strip 450 wide inside Width. For example, with Width 1000, left is
            // 275 and right is 1000 - 275 - 450 = 275.
            left = (Width - 450) / 2;
            right = Width - left - 450;
            // This needs leftFootShape, which exists only if the constructor found a left-foot
            // support; otherwise the call throws.
            horizontalOffset = footSize.Width / 2 - leftFootShape.Origin.X;
        }

        /// <summary>
        /// Draws the feet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Draw(Control control, Graphics graphics, double time)
        {
            Bitmap frame;
            frame = BuildFrame(new Rectangle(0, 0, control.Width, control.Height), time);
            RenderFrame(control.ClientRectangle, graphics);
        }

        /// <summary>
        /// Draws the feet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Draw(Graphics graphics, Rectangle rect, double time)
        {
            // Obtenha o frame
            Bitmap frame;
            frame = BuildFrame(rect, time);

            RenderFrame(rect, graphics);
        }

        /// <summary>
        /// A new way of drawing using D2D lib instead of the slow gdi+.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Draw(D2DWalkWayPanel control, unvell.D2DLib.D2DGraphics graphics, double time)
        {
            // The offsets must be handed to the panel before it renders, so that the feet are
            // drawn at the shifted position.
            control.SetOffsetToControls(this.horizontalOffset, this.verticalOffset);
            control.RenderFrame(new Rectangle(0, 0, control.Width, control.Height), graphics);
        }

        //####################################################################################

        /// <summary>
        /// The footprints of the walkway in an area: each where it is along the travel axis (from left to right,
        /// toes forward), the left feet above the line of progression and the right ones under it, filled while
        /// the foot is on the ground at the time (s).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap BuildFrame(Rectangle area, double time)
        {
            frame?.Dispose();
            frame = new Bitmap(Math.Max(1, area.Width), Math.Max(1, area.Height));
            if (walkwayItems.Count == 0)
                return frame;
            float Along(FootSupport s) => travelAxis == 0 ? s.P.X : s.P.Y;
            float first = float.MaxValue, last = float.MinValue;
            foreach (FootSupport support in walkwayItems)
            {
                first = Math.Min(first, Along(support));
                last = Math.Max(last, Along(support));
            }
            // the feet are made smaller to fit a low area
            float k = Math.Min(1f, frame.Height / (3f * footSize.Width)), width = k * footSize.Width, length = k * footSize.Height;
            using (Graphics g = Graphics.FromImage(frame))
            using (Pen pen = new Pen(Color.Black))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (FootSupport support in walkwayItems)
                {
                    bool isLeft = support.Side == Side.Left;
                    FootShape shape = isLeft ? leftFootShape : rightFootShape;
                    float x = length / 2 + (last > first ? (Along(support) - first) / (last - first) * (frame.Width - length) : 0f);
                    float y = frame.Height / 2f + (isLeft ? -1 : 1) * width * 0.75f;
                    GraphicsState state = g.Save();
                    g.TranslateTransform(x, y);
                    g.RotateTransform(90f);
                    if (flip)
                        g.ScaleTransform(1f, -1f);
                    g.ScaleTransform(width / shape.Size.Width, length / shape.Size.Height);
                    g.TranslateTransform(-shape.Origin.X, -shape.Origin.Y);
                    using (GraphicsPath path = shape.GetGraphicsPath(g))
                    using (Brush brush = new SolidBrush(isLeft ? Color.SteelBlue : Color.Coral))
                    {
                        if (support.FootContact.start <= time && time <= support.FootContact.end)
                            g.FillPath(brush, path);
                        else
                            g.DrawPath(pen, path);
                    }
                    if (DrawFrame)
                        g.DrawRectangle(pen, 0, 0, shape.Size.Width, shape.Size.Height);
                    g.Restore(state);
                }
            }
            return frame;
        }
        //####################################################################################

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderFrame(Rectangle area, Graphics graphics)
        {
            if (frame != null)
                graphics.DrawImage(frame, area.Location);
        }
        #endregion class functions
    }
}
