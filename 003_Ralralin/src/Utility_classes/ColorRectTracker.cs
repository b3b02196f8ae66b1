using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
  /// <summary>
  ///  class extends a rectangle tracker to be used in winforms - the tracker rectangle gets a user defined color. Regions where a rectangle is hit gets a different color
  /// </summary>
  public class ColorRectTracker : CRectTracker
  {
    /// <summary>
    /// The color argument is not stored, so the tracker is not drawn in this colour.
    /// </summary>
    public ColorRectTracker(Color color)
    {      
    }

    /// <summary>
    /// The handleSize argument is ignored, so the handles keep whatever size the base class gives
    /// them.
    /// </summary>
    public ColorRectTracker(int handleSize)
    {
    }
  
    /// <summary>
    ///   Draws a rectangle and its handles (if tracker's not trackwhole only)
    /// </summary>
    /// <param name="rc"></param>
    /// <param name="g"></param>
    public override void DrawAll(Rectangle rc, Graphics g)
    {

    }

    /// <summary>
    /// Draws a rectangle regardless of its previous position
    /// </summary>
    /// <param name="corner1"></param>
    /// <param name="corner2"></param>
    /// <param name="g"></param>
    public override void DrawAll(Point corner1, Point corner2, Graphics g)
    {
    }
  }
}
