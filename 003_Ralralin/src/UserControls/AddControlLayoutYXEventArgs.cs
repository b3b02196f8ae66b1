/*
 * Adds a public NameX string, which stays null after construction, to the layout-add arguments;
 * the constructor only forwards its four values to the base.
 */
namespace Ralralin.UserControls
{
    public class AddControlLayoutYXEventArgs : AddControlLayoutEventArgs
    {
        public string NameX;

        public AddControlLayoutYXEventArgs(ControlKind kind, string name, ControlLayoutSide side, IHostableControl refControl = null)
            : base(kind, name, side, refControl)
        {
        }
    }
}
