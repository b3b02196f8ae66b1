/*
 * Edits a document's list of static measures in a grid with Add and Delete buttons and a send-out
 * menu. Init must run before any button is used: it stores the document, lets the measure list
 * initialise against this control and binds the grid to that list. PutTo writes three layout
 * attributes. LoadFrom, PrintContents and the size and page methods provide no content, so
 * printing yields zero pages.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Measure;
using System.Xml;
using Ralralin.UserControls;
using Ralralin.Utility_classes;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;

namespace Ralralin.UserControls
{
    public class StaticVideoMeasuresUsrCtrl : UserControl, IHostableControl, IPrintableContents
    {
        /// <summary>
        /// Grid column names are taken from these member names through nameof, as btnAdd_Click does
        /// with Name.
        /// </summary>
        public enum MeasureParam
        {
            Name, Measure, Unit, Camera, Time, Type
        }

        public event EventHandler Closing;

        IDocument itsDocument;

        private DataGridViewCell leftICell_;

        private System.ComponentModel.IContainer components;

        private bool bChangingCell_ = false;

        /// <summary>
        /// Separate from the whereToSend field below; this integer is the value PutTo writes.
        /// </summary>
        int whereToSend_;

        int leftMargin_;

        ControlKind kind_ = ControlKind.kind_sagittal;

        SendTo whereToSend = SendTo.All;

        bool ingazge_ = false;
        private ToolTip toolTipOnContextMenu;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripSeparator tsAddButton;
        private ToolStripButton btnDel;
        private ToolStripSplitButton btnSendOut;
        private ToolStripSeparator tsCopyToClipboardButton;
        private ToolStripButton ShowHideCoelhoDlg;
        private ToolStripButton ShowHideSimilHolterDlg;
        private ToolStripSeparator tsShowSimilarHolterDlg;
        private ToolStripButton ShowInsertDiagDlg;
        private DataGridView VideoMeasuresGrid;
        private ContextMenuStrip mnSmallChart;
        private ToolStripMenuItem menuSendOutToPrinter;
        private ToolStripMenuItem menuSendOutToClipboard;
        private ToolStripMenuItem menuSendToReport;

        public StaticVideoMeasuresUsrCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        private string Val2Txt(string val)
        {
            return val;
        }

        public IDocument Document { get { return itsDocument; } }

        public ControlKind Kind { get { return kind_; } set { kind_ = value; } }

        //
        // Début de gestion de l'interface IHostableControl
        //
        string IHostableControl.Name { get { return Text; } }

        /// <summary>
        /// The StaticMeasures list is initialised with this control before it becomes the grid's
        /// data source. Delete is enabled from the cell selection at that moment.
        /// </summary>
        public void Init(IDocument doc, List<(string Name, object Value)> additionalParameters = null)
        {
            IDocument videoDocument = doc;

            itsDocument = doc;
            videoDocument.StaticMeasures.InitControl(this);
            VideoMeasuresGrid.DataSource = videoDocument.StaticMeasures;

            btnDel.Enabled = VideoMeasuresGrid.SelectedCells.Count > 0;

            btnAdd.ToolTipText = Properties.Resources.StaticViewWndResources.CompAddActivity;
            btnDel.ToolTipText = Properties.Resources.StaticViewWndResources.CompDelActivity;
            btnSendOut.ToolTipText = Properties.Resources.StaticViewWndResources.CompSendOut;
            menuSendOutToPrinter.ToolTipText = Properties.Resources.StaticViewWndResources.CompSendOutPrinter;
            menuSendOutToClipboard.ToolTipText = Properties.Resources.StaticViewWndResources.CompSendOutClipboard;

            toolTipOnContextMenu = new ToolTip(components);
            toolTipOnContextMenu.ToolTipTitle = "Information";
            toolTipOnContextMenu.RemoveAll();
            menuSendOutToPrinter.ToolTipText = Properties.Resources.StaticViewWndResources.CompSendOutPrinter;
            menuSendOutToClipboard.ToolTipText = Properties.Resources.StaticViewWndResources.CompSendOutClipboard;
            menuSendToReport.ToolTipText = Properties.Resources.StaticViewWndResources.CompSendToReport;
        }

        /// <summary>
        /// The writer is used without a null check, so a null writer throws.
        /// </summary>
        public virtual void PutTo(XmlWriter writer)
        {
            writer.WriteAttributeString("LEFT_MARGIN", leftMargin_.ToString());
            writer.WriteAttributeString("WIN_STYLE", ((int)kind_).ToString());
            writer.WriteAttributeString("WHERE_TO_SEND", ((int)whereToSend_).ToString());
        }

        /// <summary>
        /// Reads nothing from the reader.
        /// </summary>
        public static void LoadFrom(XmlReader reader, List<(string name, object Value)> additionalParameters)
        {
 
        }

        /// <summary>
        /// The grid does not allow user-added rows, so this is how a row appears. It appends a
        /// default measure and moves the current cell to its Name column.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            IDocument videoDocument = itsDocument;
            StaticMeasure measure = new StaticMeasure();
            videoDocument.StaticMeasures.Add(measure);
            // The new row is appended last, so its index is Count - 1; the grid needs a column
            // named after the Name property or the indexer throws.
            int idx = videoDocument.StaticMeasures.Count - 1;
            VideoMeasuresGrid.CurrentCell = VideoMeasuresGrid.Rows[idx].Cells[nameof(MeasureParam.Name)];
        }

        /// <summary>
        /// Acts only when whole rows are selected; a plain cell selection removes nothing. Selected
        /// rows are walked from the end of the collection. Row index 0 is skipped, so the first
        /// measure is never removed: selecting rows 0 and 2 removes only row 2.
        /// </summary>
        private void btnDel_Click(object sender, System.EventArgs e)
        {
            DataGridView dgView = VideoMeasuresGrid;
            if (dgView.SelectedRows.Count > 0)
            {
                IDocument videoDocument = itsDocument;
                DataGridViewSelectedRowCollection selectedRows = dgView.SelectedRows;
                for (int i = selectedRows.Count - 1; i >= 0; i--)
                {
                    DataGridViewRow row = selectedRows[i];
                    if (row.Index != 0)
                    {
                        videoDocument.StaticMeasures.RemoveAt(row.Index);
                    }
                }
            }
        }
        
        public SendTo WhereToSend 
        { 
            get 
            { 
                return whereToSend; 
            } 
            set 
            { 
                whereToSend = value; 
            } 
        }
        
        /// <summary>
        /// Zero pages and a size of 0 by 0 mean the control contributes nothing to printing.
        /// </summary>
        public int GetNbPages()
        {
            return 0;
        }

        public virtual int GetWidth()
        {
            int w = 0;
            return w;
        }

        public virtual int GetHeight()
        {
            int h = 0;
            return h;
        }

        public void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {

        }

        /// <summary>
        /// Disposing the container also disposes the tooltips and the context menu registered in
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipOnContextMenu = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.tsAddButton = new System.Windows.Forms.ToolStripSeparator();
            this.btnDel = new System.Windows.Forms.ToolStripButton();
            this.btnSendOut = new System.Windows.Forms.ToolStripSplitButton();
            this.mnSmallChart = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSendOutToPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSendOutToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSendToReport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCopyToClipboardButton = new System.Windows.Forms.ToolStripSeparator();
            this.ShowHideCoelhoDlg = new System.Windows.Forms.ToolStripButton();
            this.ShowHideSimilHolterDlg = new System.Windows.Forms.ToolStripButton();
            this.tsShowSimilarHolterDlg = new System.Windows.Forms.ToolStripSeparator();
            this.ShowInsertDiagDlg = new System.Windows.Forms.ToolStripButton();
            this.VideoMeasuresGrid = new System.Windows.Forms.DataGridView();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.mnSmallChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VideoMeasuresGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.VideoMeasuresGrid);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.tsAddButton,
            this.btnDel,
            this.btnSendOut,
            this.tsCopyToClipboardButton,
            this.ShowHideCoelhoDlg,
            this.ShowHideSimilHolterDlg,
            this.tsShowSimilarHolterDlg,
            this.ShowInsertDiagDlg});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // tsAddButton
            // 
            this.tsAddButton.Name = "tsAddButton";
            // 
            // btnDel
            // 
            this.btnDel.Name = "btnDel";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnSendOut
            // 
            this.btnSendOut.DropDown = this.mnSmallChart;
            this.btnSendOut.Name = "btnSendOut";
            // 
            // mnSmallChart
            // 
            this.mnSmallChart.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSendOutToPrinter,
            this.menuSendOutToClipboard,
            this.menuSendToReport});
            this.mnSmallChart.Name = "mnSmallChart";
            // 
            // menuSendOutToPrinter
            // 
            this.menuSendOutToPrinter.Name = "menuSendOutToPrinter";
            // 
            // menuSendOutToClipboard
            // 
            this.menuSendOutToClipboard.Name = "menuSendOutToClipboard";
            // 
            // menuSendToReport
            // 
            this.menuSendToReport.Name = "menuSendToReport";
            // 
            // tsCopyToClipboardButton
            // 
            this.tsCopyToClipboardButton.Name = "tsCopyToClipboardButton";
            // 
            // ShowHideCoelhoDlg
            // 
            this.ShowHideCoelhoDlg.Name = "ShowHideCoelhoDlg";
            // 
            // ShowHideSimilHolterDlg
            // 
            this.ShowHideSimilHolterDlg.Name = "ShowHideSimilHolterDlg";
            // 
            // tsShowSimilarHolterDlg
            // 
            this.tsShowSimilarHolterDlg.Name = "tsShowSimilarHolterDlg";
            // 
            // ShowInsertDiagDlg
            // 
            this.ShowInsertDiagDlg.Name = "ShowInsertDiagDlg";
            // 
            // VideoMeasuresGrid
            // 
            this.VideoMeasuresGrid.AllowUserToAddRows = false;
            this.VideoMeasuresGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VideoMeasuresGrid.Name = "VideoMeasuresGrid";
            // 
            // StaticVideoMeasuresUsrCtrl
            // 
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "StaticVideoMeasuresUsrCtrl";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.mnSmallChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VideoMeasuresGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
