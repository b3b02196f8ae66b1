using System.Linq;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The host of several viewers in one tab page; the page adds its controls to it, each in a row
    /// of its own below the others, so that none hides another; the host scrolls down to the lower ones.
    /// </summary>
    public class GraphicsUserControl : UserControl
    {
        public GraphicsUserControl()
        {
            DoubleBuffered = true;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            e.Control.Location = new System.Drawing.Point(AutoScrollPosition.X, Controls.Cast<Control>().Where(c => c != e.Control).Select(c => c.Bottom).DefaultIfEmpty(AutoScrollPosition.Y).Max());
            base.OnControlAdded(e);
        }
    }
}
