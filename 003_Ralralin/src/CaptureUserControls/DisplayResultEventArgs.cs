/*
 * Event data describing a display result: a controls layout together with the row and column
 * counts of its grid, plus a video flag. The constructor fills the layout and counts through the
 * properties; VideoOn is not a constructor argument and stays true until a handler sets it.
 */
using Ralralin.UserControls;
using System;
using System.Data.SqlTypes;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Ralralin.CaptureUserControls
{
    public class DisplayResultEventArgs : EventArgs
    {
        private bool m_VideoOn = true;
        private int m_RowCount;
        private int m_ColumnCount;
        private ControlsLayout m_CaptureControlsLayout;

        public bool VideoOn { get => m_VideoOn; set => m_VideoOn = value; }
        public int RowCount { get => m_RowCount; set => m_RowCount = value; }
        public int ColumnCount { get => m_ColumnCount; set => m_ColumnCount = value; }
        public ControlsLayout CaptureControlsLayout { get => m_CaptureControlsLayout; set => m_CaptureControlsLayout = value; }



        #region Events 
        public DisplayResultEventArgs(ControlsLayout controlsLayout, int rowCount, int columnCount)
        {
            CaptureControlsLayout = controlsLayout;
            RowCount = rowCount;
            ColumnCount = columnCount;

        }




        #endregion



    }
}
