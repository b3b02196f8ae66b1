using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.Kine_Forms
{
    public partial class KineContainer
    {
        /// <summary>Draws the kinegram at the current image, over the scrolled area when the view is zoomed in.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Kine?.Draw(e.Graphics, AutoScrollMinSize.IsEmpty ? ClientRectangle : new Rectangle(AutoScrollPosition, AutoScrollMinSize), CurrentImage);
        }
    }
}
