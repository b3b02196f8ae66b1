/*
 * Event data carrying a host control together with the row and column counts of a table layout,
 * plus a graph that is attached separately. Both constructors set the host and the two counts, so
 * the -1 count defaults never survive construction. Graph is set by neither constructor and stays
 * null until assigned.
 */
using System;
using System.Windows.Forms;
using Ralralin.DocClasses.Graph_Classes;

namespace Ralralin.UserControls
{
    public class TableLayoutGraphicEventArgs :EventArgs
    {
        Control m_xmlElem_Control = null;
        CGraph m_xmlElem_Graph = null;
        int m_xmlElem_RowCount = -1;
        int m_xmlElem_ColumnCount = -1;

        /// <summary>
        /// Stores the CurvesUserControl in HostControl, so handlers read it back typed only as
        /// Control.
        /// </summary>
        public TableLayoutGraphicEventArgs(CurvesUserControl curvesUserControl, int rowCount, int columnCount)
        {
            HostControl = curvesUserControl;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public TableLayoutGraphicEventArgs(Control control, int rowCount, int columnCount)
        {
            HostControl = control;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public Control HostControl
        {
            get
            {
                return m_xmlElem_Control;
            }
            set
            {
                m_xmlElem_Control = value;
            }
        }
        public CGraph Graph
        {
            get
            {
                return m_xmlElem_Graph;
            }
            set
            {
                m_xmlElem_Graph = value;
            }
        }

        public int RowCount
        {
            get
            {
                return m_xmlElem_RowCount;
            }
            set
            {
                m_xmlElem_RowCount = value;
            }
        }
        public int ColumnCount
        {
            get
            {
                return m_xmlElem_ColumnCount;
            }
            set
            {
                m_xmlElem_ColumnCount = value;
            }
        }
    }
}
