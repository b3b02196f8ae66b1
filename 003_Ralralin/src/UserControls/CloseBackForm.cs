using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The window a tab page's content is moved to: placed at the given screen point with the
    /// page's size, showing a picture of the content as its background.
    /// </summary>
    public class CloseBackForm : Form
    {
        public CloseBackForm(Rectangle contentRectangle, Point location)
        {
            StartPosition = FormStartPosition.Manual;
            Location = location;
            ClientSize = contentRectangle.Size;
            BackgroundImageLayout = ImageLayout.None;
            ShowInTaskbar = false;
        }
    }
}
