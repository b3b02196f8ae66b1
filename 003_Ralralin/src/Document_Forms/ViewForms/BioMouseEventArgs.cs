using System.Windows.Forms;

namespace Ralralin.Document_Forms.ViewForms
{
    /// <summary>
    /// Mouse event raised by the program's own views: it carries the view the mouse acts on.
    /// Controls drop such an event when it carries no view.
    /// </summary>
    public class BioMouseEventArgs : MouseEventArgs
    {
        public object mouseViewInfo;

        public BioMouseEventArgs(MouseEventArgs e, object mouseViewInfo)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            this.mouseViewInfo = mouseViewInfo;
        }
    }
}
