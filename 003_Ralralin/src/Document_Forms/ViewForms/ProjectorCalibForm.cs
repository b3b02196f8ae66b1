using System.Windows.Forms;

namespace Ralralin.Document_Forms.ViewForms
{
    /// <summary>
    /// The window in which the projection of a video is calibrated, by DLT or from coplanar points.
    /// </summary>
    public class ProjectorCalibForm : Form
    {
    }
}
