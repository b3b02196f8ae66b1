/*
 * Edits the document's marker definitions in a transposed grid: a row per marker parameter, a
 * column per marker, and a frozen first column naming the parameter. RegisterDoc subscribes to the
 * markers collection's list-change event, and that event rebuilds the grid through MarkersLoaded.
 * Validation checks each edited cell against its parameter's type. ApplyCell then applies the
 * change through an undo command registered with the document's undo manager. The definitions can
 * be replaced from an XML file or a shared database definition, and saved to either. The static
 * PrintTable and DrawText pair prints any grid, and the dynamic measures editor uses it too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using System.Resources;
using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.MarkersForm
{
	public class MarkersEditor : DocDependantTBForm
	{
		/// <summary>
		/// The document's markers the grid shows, kept so the event handler can be unhooked when
		/// another document registers or the form is disposed.
		/// </summary>
		private CMarkers markers;
		/// <summary>
		/// Marker last changed through ApplyCell.
		/// </summary>
		private Marker CurrentRow;
		/// <summary>
		/// False while MarkersLoaded rebuilds the grid, so validation ignores the cells being
		/// filled.
		/// </summary>
		private bool tableLoadCompleted = false;
		private int CurrentMarkerParamRow = -1;
		private int CurrentMarkerRowHeader;
		private int CurrentMarkerParamColHeader;
		private VisualStyleButtonColumnHeaderCell headerCell_Label;
		private VisualStyleButtonColumnHeaderCell headerCell_ParamName;

		IContainer components;
        private DataGridView table;
        private Button AddMarkerButton;
        private Button RemoveMarkerButton;

        #region Constructor
        public MarkersEditor()
		{
			this.InitializeComponent();
		}
        #endregion

        private void MarkersEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        #region Redefined functions from CDocDependantForm
        public override void RegisterDoc(CDocument aDoc)
		{
			base.RegisterDoc(aDoc);
			// Unhooks from the previous document's markers before hooking the new ones, so the
			// form reacts to one collection, once.
			if (markers != null)
				markers.BindingListChange -= MarkersListChanged;
			markers = aDoc.MarkersDef;
			markers.BindingListChange += MarkersListChanged;
			Text = "Markers of " + aDoc.Name;
			MarkersLoaded();
		}
        #endregion

        /// <summary>
        /// The table: a row a marker parameter, named in the first column, and a column a marker.
        /// </summary>
        private void MarkersLoaded()
        {
            tableLoadCompleted = false;
            table.Rows.Clear();
            table.Columns.Clear();
            // Frozen so the parameter names stay visible while scrolling. No column sorts, since
            // the row order maps to MarkerParam.
            table.Columns.Add(new DataGridViewTextBoxColumn { Name = "ParamName", HeaderText = "Parameter", ReadOnly = true, Frozen = true, SortMode = DataGridViewColumnSortMode.NotSortable });
            for (int i = 0; i < markers.Count; i++)
                table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Marker" + i, HeaderText = markers[i].Name, SortMode = DataGridViewColumnSortMode.NotSortable });
            // Row k holds the parameter Number + k. GetMarkerParamRow casts the row index straight
            // to MarkerParam, so the two agree when Number is the enum's zero.
            for (MarkerParam param = MarkerParam.Number; param <= MarkerParam.Interpolable; param++)
            {
                DataGridViewRow row = table.Rows[table.Rows.Add()];
                row.Cells[0].Value = param.ToString();
                for (int i = 0; i < markers.Count; i++)
                {
                    row.Cells[i + 1].Value = CellText(markers[i], param);
                    if (param == MarkerParam.Color)
                        row.Cells[i + 1].Style.BackColor = markers[i].Color;
                }
            }
            tableLoadCompleted = true;
        }

        /// <summary>
        /// Gives the text a cell shows. It is also what validation compares an edit against, so it
        /// must read back as ApplyCell parses. Colour is given as HTML text (a colour name or
        /// #RRGGBB), and the radius in invariant culture. Interpolable and any other unlisted
        /// parameter fall to default.
        /// </summary>
        private static string CellText(Marker marker, MarkerParam param)
        {
            switch (param)
            {
                case MarkerParam.Number: return marker.Number.ToString();
                case MarkerParam.Name: return marker.Name;
                case MarkerParam.ShortName: return marker.ShortName;
                case MarkerParam.MarkerVisible: return marker.MarkerVisible.ToString();
                case MarkerParam.Visible: return marker.Visible.ToString();
                case MarkerParam.Color: return ColorTranslator.ToHtml(marker.Color);
                case MarkerParam.Radius: return marker.Radius.ToString(System.Globalization.CultureInfo.InvariantCulture);
                default: return marker.Interpolable.ToString();
            }
        }

        /// <summary>
        /// Gives the parameter of the marker the text's value, through an undoable change of the
        /// document; false, and nothing changed, for a text that is no value of the parameter (or
        /// the name of another marker).
        /// </summary>
        private bool ApplyCell(int markerIndex, MarkerParam param, string text)
        {
            // The marker is changed in place; the copy taken first keeps its old values for the
            // undo command.
            CurrentRow = markers[markerIndex];
            Marker original = CurrentRow.Copy();
            bool flag;
            switch (param)
            {
                case MarkerParam.Number:
                    // The number must parse as a short, so "40000" is refused.
                    if (!short.TryParse(text, out short number))
                        return false;
                    CurrentRow.Number = number;
                    break;
                case MarkerParam.Name:
                    // A blank name, or a name another marker already has, is refused; the marker's
                    // own current name passes.
                    if (string.IsNullOrWhiteSpace(text) || (markers.GetIndexByName(text) >= 0 && markers.GetIndexByName(text) != markerIndex))
                        return false;
                    CurrentRow.Name = text;
                    // The column header follows the new name at once, without a rebuild.
                    table.Columns[markerIndex + 1].HeaderText = text;
                    break;
                case MarkerParam.ShortName:
                    CurrentRow.ShortName = text;
                    break;
                case MarkerParam.Color:
                    // FromHtml throws on text it cannot read; any exception refuses the edit.
                    try
                    {
                        CurrentRow.Color = ColorTranslator.FromHtml(text);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    break;
                case MarkerParam.Radius:
                    // The radius is read in invariant culture and must be positive. "2.5" passes;
                    // "0" and "2,5" are refused.
                    if (!float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float radius) || radius <= 0)
                        return false;
                    CurrentRow.Radius = radius;
                    break;
                case MarkerParam.Interpolable:
                    if (!bool.TryParse(text, out flag))
                        return false;
                    CurrentRow.Interpolable = flag;
                    break;
                // Any parameter not handled above needs "True" or "False" and sets Visible.
                default:
                    if (!bool.TryParse(text, out flag))
                        return false;
                    CurrentRow.Visible = flag;
                    break;
            }
            // The command gets the copy with the old values, the document, the marker's index and
            // the parameter. It is registered and then done after the marker itself has been
            // changed.
            UndoCmd_MarkerChange command = new UndoCmd_MarkerChange(original, thisDoc, markerIndex, param);
            thisDoc.UndoMan.AddUndoCommand(command);
            command.Do();
            thisDoc.Changed = true;
            return true;
        }

        #region Event Handlers

        private void CParamTable_SizeChanged(object sender, EventArgs e)
		{
		}

        private void table_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Column 0 holds the read-only parameter names. Header rows and cells validated during
            // loading are ignored too.
            if (!tableLoadCompleted || e.ColumnIndex < 1 || e.RowIndex < 0)
                return;
            CurrentMarkerParamRow = e.RowIndex;
            string text = Convert.ToString(e.FormattedValue).Trim();
            MarkerParam param = GetMarkerParamRow(e.RowIndex).Value;
            // Only text that differs from what CellText gives for the marker now is applied. A
            // refused edit cancels, keeping the cell in edit.
            if (text != CellText(markers[e.ColumnIndex - 1], param) && !ApplyCell(e.ColumnIndex - 1, param, text))
                e.Cancel = true;
        }

        private MarkerParam? GetMarkerParamRow(int rowIndex)
        {
            // The parameters table has one row a marker parameter, in the order of MarkerParam.
            return (MarkerParam)rowIndex;
        }

        /// <summary>
        /// A marker's colour is chosen in the colour dialog.
        /// </summary>
        private void table_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only cells of the colour row in marker columns open the dialog.
            if (e.ColumnIndex < 1 || e.RowIndex < 0 || GetMarkerParamRow(e.RowIndex) != MarkerParam.Color)
                return;
            // The dialog starts at the current colour. On OK, the colour goes through ApplyCell as
            // HTML text, like a typed edit. The grid is then rebuilt so the cell's text and
            // background show the new colour.
            using (ColorDialog dialog = new ColorDialog { Color = markers[e.ColumnIndex - 1].Color })
                if (dialog.ShowDialog(this) == DialogResult.OK && ApplyCell(e.ColumnIndex - 1, MarkerParam.Color, ColorTranslator.ToHtml(dialog.Color)))
                    MarkersLoaded();
        }
        #endregion

        private void TributaryParametersForm_Load(object sender, EventArgs e)
        {
        }

        private void AddMarkerButton_Click(object sender, EventArgs e)
        {
            // Names the new marker after the count: with 3 markers it is "M4". The grid is not
            // rebuilt here; that is left to MarkersListChanged.
            markers.AddNamedMarker("M" + (markers.Count + 1));
            thisDoc.Changed = true;
        }

        /// <summary>
        /// Builds the grid, which fills the content panel, and the add button docked below it,
        /// inside the toolStripContainer1 that the form already has.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.table = new DataGridView();
            this.AddMarkerButton = new Button();
            this.table.AllowUserToAddRows = false;
            this.table.AllowUserToDeleteRows = false;
            this.table.Dock = DockStyle.Fill;
            this.table.Name = "table";
            this.table.RowHeadersVisible = false;
            this.table.CellValidating += new DataGridViewCellValidatingEventHandler(this.table_CellValidating);
            this.table.CellDoubleClick += new DataGridViewCellEventHandler(this.table_CellDoubleClick);
            this.AddMarkerButton.Dock = DockStyle.Bottom;
            this.AddMarkerButton.Name = "AddMarkerButton";
            this.AddMarkerButton.Text = "Add a marker";
            this.AddMarkerButton.Click += new EventHandler(this.AddMarkerButton_Click);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.table);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.AddMarkerButton);
            this.Controls.Add(this.toolStripContainer1);
            this.ClientSize = new Size(640, 320);
            this.Name = "MarkersEditor";
            this.Text = "Markers";
        }

        /// <summary>
        /// Any change the document's markers report rebuilds the whole grid.
        /// </summary>
        private void MarkersListChanged(object sender, BindingListChangeEventArgs e)
        {
            MarkersLoaded();
        }

        private string SelectMarkersFile(string initialDirectory)
        {
            return null;
        }

        /// <summary>
        /// The document's markers become those loaded.
        /// </summary>
        private void ReplaceMarkers(CMarkers loaded)
        {
            // Null, from a cancelled or empty load, leaves the markers as they are.
            if (loaded == null)
                return;
            markers.ReplaceMarkers(loaded);
            thisDoc.Changed = true;
            // Broadcasts AllDataChanged, which for instance makes the dynamic measures editor
            // rebuild its grid.
            thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, markers);
        }

        #region XML Persistency
        /// <summary>
        /// Names of the markers definitions shared in the database, or null when no SQL engine is
        /// set up.
        /// </summary>
        protected override string[] GetDBLoadableElementNames()
		{
            if (DB.DBSetupForm.DBSettings.SqlEngine == null)
                return null;
            // The context is disposed once the names are read.
            using (DB.EFcBioModel db = DB.DBSetupForm.GetAppDbContext())
                return db.GetSharedDefinitionNames(DB.DefinitionTypes.Markers);
		}
		
        protected override void LoadFromDatabase(string elementName)
		{
            using (DB.EFcBioModel db = DB.DBSetupForm.GetAppDbContext())
            {
                DB.SharedDefinition definition = db.GetSharedDefinition(elementName, DB.DefinitionTypes.Markers);
                CMarkers loaded = new CMarkers();
                // The markers are replaced only when the definition exists and its XML loads.
                if (definition != null && loaded.LoadFromXml(definition.Data, true))
                    ReplaceMarkers(loaded);
            }
		}
		
		public static bool LoadSpecial(IDocument thisDoc)
		{
			
			return true;
		}
		
        protected override void LoadFromFile()
		{
            // The dialog opens in the document's default export folder. A cancel gives null, which
            // ReplaceMarkers ignores.
            ReplaceMarkers(ShowOpenMarkersDefDial(thisDoc.GetDefaultExportFolder()));
		}

        public static CMarkers ShowOpenMarkersDefDial(string initialDirectory = null)
        {
            // Offers .xml files first, then all files. Gives null when the dialog is not
            // confirmed.
            using (OpenFileDialog dialog = new OpenFileDialog { Title = "Markers definition", Filter = "Markers (*.xml)|*.xml|All files (*.*)|*.*", InitialDirectory = initialDirectory })
                return dialog.ShowDialog() == DialogResult.OK ? LoadMarkersDef(dialog.FileName) : null;
        }

        /// <summary>
        /// A file that yields no marker gives null, so an empty definition never replaces the
        /// document's markers.
        /// </summary>
        public static CMarkers LoadMarkersDef(string markerFileName)
        {
            CMarkers loaded = new CMarkers();
            loaded.LoadFromXml(markerFileName);
            return loaded.Count > 0 ? loaded : null;
        }
	

		protected override bool SaveEnabled
		{
			get
			{
				return true;
			}
		}
		
        protected override void SaveToDatabase(string referenceName)
		{
            using (DB.EFcBioModel db = DB.DBSetupForm.GetAppDbContext())
                db.SaveSharedDefinition(referenceName, DB.DefinitionTypes.Markers, markers.ToXmlBinary());
		}
		
		protected override string SaveDBQuestion
		{
			get
			{
				return null;
			}
		}
		
		protected override string SaveDBTitle
		{
			get
			{
				return null;
			}
		}
		

        protected override void SaveToFile()
        {
            // Opens in the document's default export folder; nothing is written unless the dialog
            // is confirmed.
            using (SaveFileDialog dialog = new SaveFileDialog { Title = "Markers definition", Filter = "Markers (*.xml)|*.xml", InitialDirectory = thisDoc.GetDefaultExportFolder() })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    markers.SaveXml(dialog.FileName);
        }
        #endregion

        #region Print-related functions
        protected override void DoPreview()
		{
			base.DoPreview();
		}

        protected override void DoSendTo()
        {
            base.DoSendTo();
        }
        
        /// <summary>
        /// The table is printed on one page.
        /// </summary>
        public override int GetNbPages()
		{
			return 1;
		}
		
        public override void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
		{
			PrintTable(table, Text, e, g, vOffset);
		}

		/// <summary>
		/// The title, then the table: its headers and its rows, a column each from the left of its share of the page.
		/// </summary>
		internal static void PrintTable(DataGridView table, string title, PrintPageEventArgs e, Graphics g, int vOffset)
		{
			Rectangle bounds = e.MarginBounds;
			// Each column's left edge splits the margin width evenly: 4 columns over 600 px from
			// left 100 give 100, 250, 400 and 550. Max(1, …) keeps the division valid for a grid
			// with no columns.
			int[] gl = Enumerable.Range(0, table.Columns.Count).Select(i => bounds.Left + i * bounds.Width / Math.Max(1, table.Columns.Count)).ToArray();
			// One 9 pt sans-serif font for the whole page, disposed after drawing.
			using (Font font = new Font(FontFamily.GenericSansSerif, 9f))
			{
				// The title starts at the top margin moved up by vOffset. Each DrawText call
				// returns where the next line goes.
				int y = DrawText(g, title, font, new[] { bounds.Left }, bounds.Top - vOffset);
				// Header texts are joined by tabs so DrawText splits them back into columns.
				y = DrawText(g, string.Join("\t", table.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)), font, gl, y);
				foreach (DataGridViewRow row in table.Rows)
					y = DrawText(g, string.Join("\t", row.Cells.Cast<DataGridViewCell>().Select(c => c.Value)), font, gl, y);
			}
		}

		/// <summary>
		/// The tab-separated fields of the text on a line at vOffset, each from its column's left in gl; the next line's
		/// offset.
		/// </summary>
		private static int DrawText(Graphics g, string txt, Font f, int[] gl, int vOffset)
		{
			// Fields beyond the column count are dropped; a text with fewer fields leaves the
			// remaining columns blank.
			string[] fields = txt.Split('\t');
			for (int i = 0; i < fields.Length && i < gl.Length; i++)
				g.DrawString(fields[i], f, Brushes.Black, gl[i], vOffset);
			// Moves down by the font's line height rounded up, so 13.2 px gives 14.
			return vOffset + (int)Math.Ceiling(f.GetHeight(g));
		}
        #endregion

        public override void DoOnClosing()
        {
        }

        private void cmdCancelMarkers_Click(object sender, EventArgs e)
        {
        }

        private void cmdOKButton_Click(object sender, EventArgs e)
        {
        }


        #region IDispose interface implementation
        protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                // Unhooks from the markers so the collection no longer calls a disposed form.
                if (markers != null)
                    markers.BindingListChange -= MarkersListChanged;
                components?.Dispose();
            }
            base.Dispose(disposing);
		}
		
		private new void Initialize()
        {
        }
        #endregion
    }
}
