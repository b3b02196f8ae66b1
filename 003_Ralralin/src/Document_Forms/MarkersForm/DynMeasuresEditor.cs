/*
 * Shows the document's dynamic measures in a grid, in one of two layouts, and writes accepted
 * edits back to the measures. DynMeasuresLoaded rebuilds the whole grid from the document. It runs
 * on registering, on switching layout, after a measure is added or removed, and when the document
 * reports that all its data changed. In the subject layout each row is one measure, in the
 * collection's order, so the validation handler uses a row index directly as the measure's index.
 * It writes each accepted edit into that measure and marks the measure and the document changed.
 * The marker layout is read-only and only lists which measures use each marker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.Utility_classes;
using Ralralin;

namespace Ralralin.Document_Forms.MarkersForm
{
	public class DynMeasuresEditor : DocDependantTBForm
	{
		private docChangeDlg DocChgDialog;
		/// <summary>
		/// False while DynMeasuresLoaded rebuilds the grid; table_CellValidating does nothing until
		/// it is set again.
		/// </summary>
		private bool FormLoaded = false;
		/// <summary>
		/// Row and column of the cell last validated in the subject layout.
		/// </summary>
		private int CurrentMarkerRow = -1;
		private int CurrentSubjectRow = -1;
		private int CurrentMarkerParamColHeader = -1;
		private DynMeasures docDynMeasures;
		/// <summary>
		/// The measure of the row being validated, found by the row's index in docDynMeasures.
		/// </summary>
		private DynMeasure CurrentDynMeasure;
		/// <summary>
		/// The table lists the document's markers with the measures taken on each, or (by subject)
		/// the measures with their fields.
		/// </summary>
		private bool viewByMarker;
		/// <summary>
		/// In the subject layout, the marker columns come after Name (0), Type (1) and Camera (2),
		/// so they are columns 3 to 5. Visible follows at 6 and Measure at 7.
		/// </summary>
		private const int FirstMarkerColumn = 3;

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

        /// <summary>
        /// viewByMarker starts false, so a newly registered form shows the subject layout.
        /// </summary>
        public override void RegisterDoc(CDocument aDoc)
        {
            base.RegisterDoc(aDoc);
            Text = "Dynamic measures of " + aDoc.Name;
            DynMeasuresLoaded(aDoc);
        }

        private void DynMeasuresLoaded(CDocument aDoc)
        {
            // Cleared first, so validation raised while the grid is torn down and refilled is
            // ignored.
            FormLoaded = false;
            docDynMeasures = aDoc.DynMeasures;
            // The two layouts have different columns, so both rows and columns are rebuilt from
            // nothing each time.
            table.Rows.Clear();
            table.Columns.Clear();
            if (viewByMarker)
            {
                table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Marker", HeaderText = "Marker", ReadOnly = true });
                table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Measures", HeaderText = "Measures", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
                // One row per document marker. The second cell joins the names of every measure
                // whose MarkerNames contains the marker's name, e.g. "Angle 1, Angle 3". Measures
                // with null MarkerNames are skipped.
                foreach (Marker marker in aDoc.MarkersDef)
                    table.Rows.Add(marker.Name, string.Join(", ", docDynMeasures.Where(dm => dm.MarkerNames != null && dm.MarkerNames.Contains(marker.Name)).Select(dm => dm.Name)));
            }
            else
            {
                table.Columns.Add(new DataGridViewTextBoxColumn { Name = "MeasureName", HeaderText = "Name" });
                table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Type", HeaderText = "Type", ReadOnly = true });
                table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Camera", HeaderText = "Camera" });
                for (int k = 0; k < 3; k++)
                    table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Marker" + (k + 1), HeaderText = "Marker " + (k + 1) });
                table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Visible", HeaderText = "Visible" });
                table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Measure", HeaderText = "Measure", ReadOnly = true });
                // Called after the marker columns exist, since it sets their tool tips by index.
                PopulateParamMarkers();
                foreach (DynMeasure dm in docDynMeasures)
                {
                    // Rows are added in the collection's order, so row k holds docDynMeasures[k],
                    // which the validation and removal code rely on.
                    DataGridViewRow row = table.Rows[table.Rows.Add()];
                    row.Cells[0].Value = dm.Name;
                    row.Cells[1].Value = dm.DynMeasureType.ToString();
                    row.Cells[2].Value = dm.Camera.ToString();
                    for (int k = 0; k < 3; k++)
                    {
                        // A marker cell is editable only where the measure has a name slot at that
                        // position. For example, with two names, Marker 3 shows empty and is
                        // read-only.
                        bool used = dm.MarkerNames != null && k < dm.MarkerNames.Length;
                        row.Cells[FirstMarkerColumn + k].Value = used ? dm.MarkerNames[k] : "";
                        row.Cells[FirstMarkerColumn + k].ReadOnly = !used;
                    }
                    row.Cells[FirstMarkerColumn + 3].Value = dm.Visible.ToString();
                    // The value with one decimal, then its unit: 12.36 with unit u shows "12.36"
                    // rounded as "12.4 u".
                    row.Cells[FirstMarkerColumn + 4].Value = dm.Measure.ToString("0.0") + " " + dm.Unit;
                }
            }
            FormLoaded = true;
        }

        /// <summary>
        /// Builds the controls in code: a second tool bar holding the two layout buttons and
        /// Remove, the grid filling the content panel, and two buttons docked at its bottom. It
        /// places them in toolStrip1's neighbourhood and in toolStripContainer1, which it does not
        /// create, so those must exist before it runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStrip2 = new ToolStrip();
            this.cutToolStripButton = new ToolStripButton();
            this.table = new DataGridView();
            this.AddMarkerButton = new Button();
            this.RemoveMarkerButton = new Button();
            this.cutToolStripButton.Name = "cutToolStripButton";
            this.cutToolStripButton.Text = "Remove";
            this.cutToolStripButton.Click += new EventHandler(this.RemoveRowTagged);
            this.toolStrip2.Dock = DockStyle.None;
            this.toolStrip2.Location = new Point(this.toolStrip1.PreferredSize.Width, 0);     // beside the base's bar, not over it
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
                new ToolStripButton("By marker", null, this.ViewByMarkerClick) { Name = "byMarkerToolStripButton" },
                new ToolStripButton("By subject", null, this.ViewBySubjectClick) { Name = "bySubjectToolStripButton" },
                this.cutToolStripButton });
            this.table.AllowUserToAddRows = false;
            this.table.AllowUserToDeleteRows = false;
            this.table.Dock = DockStyle.Fill;
            this.table.Name = "table";
            this.table.RowHeadersVisible = false;
            this.table.DataError += new DataGridViewDataErrorEventHandler(this.table_DataError);
            this.table.CellValidating += new DataGridViewCellValidatingEventHandler(this.table_CellValidating);
            this.AddMarkerButton.Dock = DockStyle.Bottom;
            this.AddMarkerButton.Name = "AddMarkerButton";
            this.AddMarkerButton.Text = "Add a measure";
            this.AddMarkerButton.Click += new EventHandler(this.AddMarkerButton_Click);
            this.RemoveMarkerButton.Dock = DockStyle.Bottom;
            this.RemoveMarkerButton.Name = "RemoveMarkerButton";
            this.RemoveMarkerButton.Text = "Remove the selected measures";
            this.RemoveMarkerButton.Click += new EventHandler(this.RemoveMarkerButton_Click);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip2);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.table);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.AddMarkerButton);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.RemoveMarkerButton);
            this.Controls.Add(this.toolStripContainer1);
            this.ClientSize = new Size(640, 320);
            this.Name = "DynMeasuresEditor";
            this.Text = "Dynamic measures";
        }

        /// <summary>
        /// Swallows the grid's data errors instead of letting the grid throw them.
        /// </summary>
        private void table_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        /// <summary>
        /// The markers a measure can be taken on, the document's, are named in the tool tip of
        /// the marker columns.
        /// </summary>
        private void PopulateParamMarkers()
        {
            // Comma-separated names of all the document's markers, e.g. "M1, M2, M3".
            string names = string.Join(", ", thisDoc.MarkersDef.Select(m => m.Name));
            for (int k = 0; k < 3; k++)
                table.Columns[FirstMarkerColumn + k].ToolTipText = names;
        }

        /// <summary>
        /// Both layout buttons set the flag and rebuild the grid from the document.
        /// </summary>
        private void ViewByMarkerClick(object sender, EventArgs e)
        {
            viewByMarker = true;
            DynMeasuresLoaded(thisDoc);
        }

        private void ViewBySubjectClick(object sender, EventArgs e)
        {
            viewByMarker = false;
            DynMeasuresLoaded(thisDoc);
        }

        /// <summary>
        /// An edited field goes to its measure; a camera that is no number, or a marker the
        /// document lacks, is refused.
        /// </summary>
        private void table_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Ignored while loading, in the marker layout, for header rows and for read-only
            // cells: Type, Measure and any marker slot the measure lacks.
            if (!FormLoaded || viewByMarker || e.RowIndex < 0 || table.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
                return;
            CurrentMarkerRow = e.RowIndex;
            CurrentMarkerParamColHeader = e.ColumnIndex;
            // The row index is used as the measure's index, following the row order that
            // DynMeasuresLoaded keeps.
            CurrentDynMeasure = docDynMeasures[e.RowIndex];
            string text = Convert.ToString(e.FormattedValue).Trim();
            // Text equal to the cell's current value after trimming is accepted without touching
            // the measure or any changed flag.
            if (text == Convert.ToString(table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
                return;
            // Name takes any text. Camera needs an integer of zero or more. A marker slot takes
            // empty text or a name the document's markers know. Visible needs "True" or "False" in
            // any case. Anything else cancels the edit.
            if (e.ColumnIndex == 0)
                CurrentDynMeasure.Name = text;
            else if (e.ColumnIndex == 2 && int.TryParse(text, out int camera) && camera >= 0)
                CurrentDynMeasure.Camera = camera;
            else if (e.ColumnIndex >= FirstMarkerColumn && e.ColumnIndex < FirstMarkerColumn + 3 && (text == "" || thisDoc.MarkersDef.GetIndexByName(text) >= 0))
            {
                // The slot's name is replaced in place, then the measure is updated from the
                // document's markers.
                CurrentDynMeasure.MarkerNames[e.ColumnIndex - FirstMarkerColumn] = text;
                CurrentDynMeasure.UpdateNumbersFrom(thisDoc.MarkersDef);
            }
            else if (e.ColumnIndex == FirstMarkerColumn + 3 && bool.TryParse(text, out bool visible))
                CurrentDynMeasure.Visible = visible;
            else
            {
                // Cancelling keeps the cell in edit with the refused text and leaves the measure
                // untouched.
                e.Cancel = true;
                return;
            }
            // The measure and the document are marked changed only after an accepted edit.
            CurrentDynMeasure.Changed = true;
            thisDoc.Changed = true;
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

        /// <summary>
        /// Only an AllDataChanged reason rebuilds the grid; other reasons leave it as it is.
        /// </summary>
        protected override void DocChangeHandler(kDocChgReasons reason, object info)
        {
            base.DocChangeHandler(reason, info);
            if (reason == kDocChgReasons.AllDataChanged && thisDoc != null)
                DynMeasuresLoaded(thisDoc);
        }

        #region Print Handling
        /// <summary>
        /// The table, as it is shown, is printed on one page.
        /// </summary>
        public override int GetNbPages()
        {
            return 1;
        }

        public override void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {
            // Uses the markers editor's printing with this form's grid and title, so the layout
            // shown is the one printed.
            MarkersEditor.PrintTable(table, Text, e, g, vOffset);
        }

        private int DrawText(Graphics g, string txt, Font f, int[] gl, int vOffset)
        {
            return 0;
        }
        #endregion

        #region Tool Bar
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
        /// <summary>
        /// A new angle of three points, on no marker yet, the markers being chosen in the table.
        /// </summary>
        private void AddMarkerButton_Click(object sender, EventArgs e)
        {
            DynMeasure measure = DynMeasure.CreateMeasure(DynMeasureTypes.Angle3Pts);
            // The name counts from the current size: with 2 measures, the new one is "Angle 3".
            measure.Name = "Angle " + (docDynMeasures.Count + 1);
            measure.FinishBuild(thisDoc.MarkersDef);
            docDynMeasures.Add(thisDoc, measure);
            thisDoc.Changed = true;
            // Rebuilt so the new measure appears as the last row.
            DynMeasuresLoaded(thisDoc);
        }


        public override void DoOnClosing()
        {
        }

        /// <summary>
        /// The measures of the rows selected go, through an undoable removal.
        /// </summary>
        private void RemoveRowTagged(object sender, EventArgs e)
        {
            // In the marker layout the rows are markers, not measures, so nothing is removed.
            if (viewByMarker)
                return;
            // Any selected cell counts for its whole row. Cells in rows 2, 2 and 5 give {2, 5}.
            int[] rows = table.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().ToArray();
            if (rows.Length == 0)
                return;
            // Row indices are passed as measure indices, following the row order of the subject
            // layout.
            docDynMeasures.Remove(thisDoc, rows);
            thisDoc.Changed = true;
            DynMeasuresLoaded(thisDoc);
        }

        private void RemoveMarkerButton_Click(object sender, EventArgs e)
        {
            // The bottom button does the same as the tool bar's Remove.
            RemoveRowTagged(sender, e);
        }

        #region IDispose interface implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        private new void Initialize()
        {
        }
        #endregion
     }
}
