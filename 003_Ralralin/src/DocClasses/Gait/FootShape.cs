using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// Holds the geometry of one foot drawing. All of its parts are placed relative to Origin.
    /// </summary>
    public class FootShape
    {
        #region fields & properties
        /// <summary>
        /// Parallel arrays of the rectangles and corner points that make up the shape.
        /// </summary>
        private Rectangle[] rectangle;
        private Point[] corner;
        private Point origin;
        private Size size;
        #endregion

        /// <summary>
        /// A right foot seen from above, toes up, 30 wide and 80 long: its toes, forefoot, arch and heel, and its
        /// outer front, inner front, inner back and outer back corners (the order of FootSupport.Position).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FootShape CreateFootShape()
        {
            return new FootShape
            {
                rectangle = new[] { new Rectangle(3, 0, 24, 14), new Rectangle(0, 12, 30, 28), new Rectangle(8, 36, 20, 24), new Rectangle(6, 56, 20, 24) },
                corner = new[] { new Point(30, 12), new Point(0, 12), new Point(6, 80), new Point(26, 80) },
                origin = new Point(15, 40),
                size = new Size(30, 80),
            };
        }

        #region class functions

        /// <summary>
        /// Flip the foot shape around the X axis.
        /// </summary>
        /// <remarks>
        /// After calling this function, the Origin property is changed. To restore the foot shape to the original
        /// position, call FlipHorizontally again.
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlipHorizontally()
        {
            for (int i = 0; i < rectangle.Length; i++)
            {
                rectangle[i].Y = size.Height - rectangle[i].Bottom;
                corner[i].Y = size.Height - corner[i].Y;
            }
            origin.Y = size.Height - origin.Y;
        }

        /// <summary>
        /// Flip the foot shape around the Y axis.
        /// </summary>
        /// <remarks>
        /// After calling this function, the Origin property is changed. To restore the foot shape to the original
        /// position, call FlipVertically again.
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlipVertically()
        {
            for (int i = 0; i < rectangle.Length; i++)
            {
                rectangle[i].X = size.Width - rectangle[i].Right;
                corner[i].X = size.Width - corner[i].X;
            }
            origin.X = size.Width - origin.X;
        }

        /// <summary>
        /// Gets the foot shape Origin (ie the point which is the centroid of the object and acts as the origin of
        /// all its components).
        /// </summary>
        public Point Origin { [MethodImpl(MethodImplOptions.NoInlining)] get { return origin; } }

        /// <summary>
        /// Gets the foot shape size.
        /// </summary>
        public Size Size { [MethodImpl(MethodImplOptions.NoInlining)] get { return size; } }

        /// <summary>
        /// Builds a path for drawing this foot on the given Graphics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphicsPath GetGraphicsPath(Graphics g)
        {
            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            foreach (Rectangle part in rectangle)
                path.AddEllipse(part);
            return path;
        }
        #endregion
    }


}
