// Stands in for Basler's pylon .NET SDK video view control (Basler.Pylon.PylonVideoView), which shows a
// camera's live frames. No camera is connected here: the view is an empty control.
using System.Windows.Forms;

namespace Basler.Pylon
{
    public class PylonVideoView : Control
    {
    }
}
