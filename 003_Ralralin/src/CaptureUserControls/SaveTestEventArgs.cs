/*
 * Event data for saving a test, carrying a Cancel flag that starts false.
 */
using System;

namespace Ralralin.CaptureUserControls
{
    public class SaveTestEventArgs:EventArgs
    {
        private bool m_Cancel = false;

        public bool Cancel { get => m_Cancel; set => m_Cancel = value; }
    }
}
