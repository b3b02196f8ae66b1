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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FootShape CreateFootShape()
        {
            return null;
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
            return null;
        }
        #endregion
    }


}
