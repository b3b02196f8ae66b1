using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.Utility_classes;
using Ralralin;

namespace Ralralin.Document_Forms.MarkersForm
{
	/// <summary>
	/// Editor form for the dynamic measures of a document, laid out by marker or by subject; it is
	/// bound to a document through RegisterDoc.
	/// </summary>
	public class DynMeasuresEditor : DocDependantTBForm
	{
		private docChangeDlg DocChgDialog;
		/// <summary>
		/// Stays false until loading finishes, so handlers can tell a user edit from the initial
		/// fill.
		/// </summary>
		private bool FormLoaded = false;
		/// <summary>
		/// Row and column trackers start at -1 so that nothing counts as selected until the user
		/// picks a cell.
		/// </summary>
		private int CurrentMarkerRow = -1;
		private int CurrentSubjectRow = -1;
		private int CurrentMarkerParamColHeader = -1;
		private DynMeasures docDynMeasures;
		private DynMeasure CurrentDynMeasure;

        private IContainer components;
        protected ToolStrip toolStrip2;
        protected System.Windows.Forms.ToolStripButton cutToolStripButton;
        protected System.Windows.Forms.ToolStripButton clearToolStripButton;
        private Button RemoveMarkerButton;
        private Button AddMarkerButton;
        private DataGridView table;

        public DynMeasuresEditor()
        {
            InitializeComponent();
        }

        public override void RegisterDoc(CDocument aDoc)
        {
        }

        private void DynMeasuresLoaded(CDocument aDoc)
        {
        }

        private void InitializeComponent()
        {
        }

        private void table_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void PopulateParamMarkers()
        {
        }

        private void ViewByMarkerClick(object sender, EventArgs e)
        {
        }

        private void ViewBySubjectClick(object sender, EventArgs e)
        {
        }

        private void table_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }

        private void table_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void DynMeasures_Form_MarkersCollapsedStatusChanged(object sender, BindingListChangeEventArgs e)
        {
        }

        private void DynMeasures_Form_ColsCollapsedStatusChanged(object sender, BindingListChangeEventArgs e)
        {
        }

        protected override void DocChangeHandler(kDocChgReasons reason, object info)
        {
        }

        #region Print Handling
        /// <summary>
        /// Prints no pages, since this always returns 0.
        /// </summary>
        public override int GetNbPages()
        {
            return 0;
        }

        public override void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {
        }

        private int DrawText(Graphics g, string txt, Font f, int[] gl, int vOffset)
        {
            return 0;
        }
        #endregion

        #region Tool Bar
        /// <summary>
        /// The save button is always enabled for this form.
        /// </summary>
        protected override bool SaveEnabled
        {
            get
            {
                return true;
            }
        }
        #endregion

        private void ClearParameterCol(object sender, EventArgs e)
        {
        }
        private void AddMarkerButton_Click(object sender, EventArgs e)
        {
        }


        public override void DoOnClosing()
        {
        }

        private void RemoveRowTagged(object sender, EventArgs e)
        {
        }

        private void RemoveMarkerButton_Click(object sender, EventArgs e)
        {
        }

        #region IDispose interface implementation

        protected override void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Declared with new, so it hides the base Initialize rather than overriding it; a call
        /// through a base reference does not reach this one.
        /// </summary>
        private new void Initialize()
        {
        }
        #endregion
     }
}
