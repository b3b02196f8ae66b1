using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Common state of the management user controls.
    /// </summary>
    public interface IBioUserControl
    {
        BioUserControlTypes BioUserControlType { get; }
        bool HasHidableInfoPanel { get; }   // true if panel columns can be displayed or hidden
        bool InfoPanelVisible { get; set; }  // true if displayed, false if hidden
        /// <summary>
        /// Settable, so a control's startup visibility can be changed after creation.
        /// </summary>
        bool VisibleAtStartup { get; set; }
    }
}
