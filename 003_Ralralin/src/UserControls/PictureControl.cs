using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// A panel showing a picture as its background, scaled to fit; clicking it lets the host
    /// open the picture full size.
    /// </summary>
    public class PictureControl : Panel
    {
        public PictureControl()
        {
            BackgroundImageLayout = ImageLayout.Zoom;
            DoubleBuffered = true;
        }
    }
}
