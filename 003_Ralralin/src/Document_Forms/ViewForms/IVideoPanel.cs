/*
 * Declares what form code needs from a video panel: Control-like size and position, the native
 * video size and a helper fitting a width and height to its ratio, and a projector calibration
 * form. ProjectorCalibMethod lists two calibration methods.
 */
using Ralralin.DocClasses;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VELDENOR;

namespace Ralralin.Document_Forms.ViewForms
{
    public enum ProjectorCalibMethod { DLT, CoplanarPoints }

    public interface IVideoPanel
    {
        Size GetSizeWithNativeRatio(int width, int height);
        Size NativeVideoSize { get; }
        Size Size { get; set; }
        Point Location { get; set; }
        int Left { get; set; }
        int Top { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        IDocument Document { get; }

        Form FindForm();

        ProjectorCalibForm ProjectorCalibrationForm { get; set; }
        IVideoForm VideoForm { get; }

        /// <summary>
        /// The list has only a getter; ClearCalibImagePoints empties it.
        /// </summary>
        List<PointD> CalibImagePoints { get;}
        void ClearCalibImagePoints();
    }                    // class IVideoPanel
}
