using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses.Kine_Class;

namespace Ralralin.Document_Forms.Kine_Forms
{
    /// <summary>
    /// The container of a 3D kinegram in its host control.
    /// </summary>
    public partial class Kine3DContainer : KineContainer
    {
        public Kine3DContainer(UserControl hostContainer, Kinegram3D kine, Rectangle kineArea) :
            base(hostContainer, kine, kineArea)
        {
        }
    }
}
