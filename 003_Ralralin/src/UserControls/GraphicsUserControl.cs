using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The host of several viewers in one tab page; the page adds its controls to it.
    /// </summary>
    public class GraphicsUserControl : UserControl
    {
        public GraphicsUserControl()
        {
            DoubleBuffered = true;
        }
    }
}
