using System.Windows.Forms;

namespace Ralralin.Document_Forms.Kine_Forms
{
    public partial class KineContainer
    {
        /// <summary>Draws the kinegram at the current image.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Kine?.Draw(e.Graphics, ClientRectangle, CurrentImage);
        }
    }
}
