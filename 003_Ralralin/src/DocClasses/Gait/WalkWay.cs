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

        /// <summary>
        /// Gets or sets which axis is considered to travel upon.
        /// </summary>
        /// <remarks>
        /// Value 0 means X is the travel axis otherwise value 1 means Y. Other values are not valid.
        /// </remarks>
        public int TravelAxis { get => travelAxis; set => travelAxis = value; }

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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap BuildFrame(Rectangle area, double time)
        {
            return null;
        }
        //####################################################################################

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderFrame(Rectangle area, Graphics graphics)
        {
        }
        #endregion class functions
    }
}
