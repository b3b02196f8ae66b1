/*
 * Shows the result of a gait spatio-temporal analysis as a table of foot supports, a summary table
 * of per-side averages and global parameters, and a walkway drawing. Results arrive through the
 * test's analysis event or a direct ShowGaitReport call, which stores them and rebuilds both
 * tables and the walkway. The length and time unit menu items change static settings and then call
 * ShowGaitReport again with the stored values, so every number is reconverted. The display
 * settings (units, walkway flip, which parameter columns are visible) are shared by all instances
 * and are read and written as attributes of one GaitReport XML element. The tab-separated text of
 * both tables feeds clipboard copy, printing and the printed size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DB;
using Ralralin.DB.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.Utility_classes;
using static Ralralin.UserControls.GaitReportUserControl;
using FootSupport = Ralralin.DocClasses.Gait.FootSupport;
using GlobalGaitParam = Ralralin.DocClasses.Gait.GlobalGaitParam;
using Side = Ralralin.DocClasses.Gait.Side;


namespace Ralralin.UserControls
{
    public partial class GaitReportUserControl : UserControl, IHostableControl, IPrintableContents
    {
        /// <summary>
        /// Text shown for a missing or NaN value; FormatGaitParam sets it to "-" on its first call.
        /// </summary>
        private static string s_NoValueText = null;
        private Ralralin.DB.GaitReference  Reference;
        /// <summary>
        /// The supports of the report last shown. They are kept with the side averages and global
        /// parameters below so that a unit change can rebuild both tables from the same values.
        /// </summary>
        private List<FootSupport> Supports;
        private AverageSupport RightSide;
        private AverageSupport LeftSide;
        private GlobalGaitParam RightGlobalParams;
        private GlobalGaitParam LeftGlobalParams;


        /// <summary>
        /// Built from a copy of Supports by UpdateWalkWayPanel; null while the report has no
        /// support.
        /// </summary>
        private WalkWay _WalkWay;

        private DataGridViewCell MouseDownDGVCell;
        /// <summary>
        /// True when the last report shown had at least one support; UpdateWalkWayPanel uses it to
        /// decide whether a walkway is built.
        /// </summary>
        private bool wasDataAvailable;
        private double lastMaxWalkWaySize;
        /// <summary>
        /// The test whose analysis event fills this report. It may be null, and then only a direct
        /// ShowGaitReport call fills the report.
        /// </summary>
        private Test PA;

        private docChangeDlg docChanges;
#pragma warning disable IDE1006 // Styles d'affectation de noms
        private Color s_HightlightColor = Color.LightBlue;
#pragma warning restore IDE1006 // Styles d'affectation de noms
        private D2DWalkWayPanel gaitWalkWayPanel;
        private Utility_classes.TermToUseForm TermsToUse;
        private string s_GaitTerms = null;
        private string s_StepHasBeenSubstitued = null;
        private string s_StepOrStance = null;
        private string s_HasBeenSubstituedForStance = null;


        /// <summary>
        /// Shared by every instance, so a term chosen in one report's terms form is used by all of
        /// them. While this initializer runs, the field is still null, so GetTermToUse falls back
        /// to the key and each term starts equal to its key, e.g. "Step" gives "Step".
        /// </summary>
        public static List<TermAsso> TermAssociations = new List<TermAsso>()
        {
            new TermAsso("Step", GetTermToUse("Step")   ),
            new TermAsso("Stride", GetTermToUse("Stride")),
            new TermAsso("Stance", GetTermToUse("Stance")),
            new TermAsso("Swing", GetTermToUse("Swing"))
        };

        private bool modelOpen = false;

        private int firstSupportStart;
        private int lastSupportTouchoff;

        #region Serializable settings

        /// <summary>
        /// These settings are static: all instances format and draw with the same values, and
        /// LoadSettings and SaveSettings read and write them.
        /// </summary>
        private static LengthUnits _LengthUnit = LengthUnits.m;
        private static bool _TimeInSec = true;
        private static bool _FlipWalkay = false;

        /// <summary>
        /// One entry per GaitDataGridParamIdxs value, in the same order. Both tables get a column
        /// for each true entry when a control is constructed. The array is saved as a string of 1s
        /// and 0s, and by default only TerminalStance is hidden.
        /// </summary>
        private static bool[] GaitDataGridParamsVisible = new bool[]
        {
            true, // GaitDataGridParamIdxs.SupportName
            true, // GaitDataGridParamIdxs.Start
            true, // GaitDataGridParamIdxs.Stance
            true, // GaitDataGridParamIdxs.Swing
            true, // GaitDataGridParamIdxs.SingleSupport
            true, // GaitDataGridParamIdxs.DoubleSupport
            false, // GaitDataGridParamIdxs.TerminalStance
            true, // GaitDataGridParamIdxs.StepLength
            true, // GaitDataGridParamIdxs.Step
            true, // GaitDataGridParamIdxs.StepFreq
            true, // GaitDataGridParamIdxs.StepSpeed
            true, // GaitDataGridParamIdxs.StrideLength
            true, // GaitDataGridParamIdxs.Stride
            true, // GaitDataGridParamIdxs.StrideFreq
            true, // GaitDataGridParamIdxs.StrideSpeed
            true, // GaitDataGridParamIdxs.OpenFootAngle
        };

        #endregion

        private float scaleX;
        private float scaleY;
        private int cursorPosition;
        private int sampleWindow;
        private int selectedColumn;
        private int selectedRow;
        private int scrollOffset;
        private ControlKind kind;
        private SendTo whereToSend;
        private int printWidth;
        private int printHeight;
        private bool isPrinting;
        private bool sizeComputed;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.DataGridView supportsDataGridView;
        private System.Windows.Forms.Panel walkWayPanel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button termsButton;
        private System.Windows.Forms.ComboBox referenceComboBox;
        private System.Windows.Forms.Label referenceLabel;
        private System.Windows.Forms.DataGridView averagesDataGridView;
        private System.Windows.Forms.Label languageLabel;
        private System.Windows.Forms.ComboBox languageComboBox;
        private System.Windows.Forms.RadioButton rightRadioButton;
        private System.Windows.Forms.RadioButton leftRadioButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.Button copyButton;
        private System.Windows.Forms.Button printButton;
        private System.Windows.Forms.Button exportButton;


        /// <summary>
        /// The order here is the order of the unit menu items; the names are shown in that menu and
        /// written to the settings.
        /// </summary>
        public enum LengthUnits { cm, m, inch, foot, yard };
        /// <summary>
        /// Column order of both tables. Each value indexes GaitDataGridParamsVisible, and its name
        /// is the column name and the term key. Apart from SupportName and Start, the name must
        /// also be a SupportParameters member, since DataGridParamIdxs2TableRow parses it.
        /// </summary>
        public enum GaitDataGridParamIdxs
        {
            SupportName,
            Start,
            Stance,
            Swing,
            SingleSupport,
            DoubleSupport,
            TerminalStance,
            StepLength,
            Step,
            StepFreq,
            StepSpeed,
            StrideLength,
            Stride,
            StrideFreq,
            StrideSpeed,
            OpenFootAngle,
        };

        /// <summary>
        /// Rows of the summary table: the averages of each side, then the global parameters of each side.
        /// </summary>
        public enum SummaryRowKinds { LeftAverage, RightAverage, LeftGlobal, RightGlobal };

        /// <summary>
        /// A fixed term key and the term used for it in the report.
        /// </summary>
        public class TermAsso
        {
            public string Key;
            public string Term;
            public TermAsso(string key, string term) { Key = key; Term = term; }
        }

        /// <summary>
        /// InitializeComponent must come first, because it creates walkWayPanel, the grids and the
        /// menu used below. Without a test no event is subscribed; the subscription made here is
        /// removed in Dispose.
        /// </summary>
        public GaitReportUserControl(Test test = null)
        {
            InitializeComponent();

            gaitWalkWayPanel = new D2DWalkWayPanel();
            gaitWalkWayPanel.Dock = DockStyle.Fill;
            walkWayPanel.Controls.Add(gaitWalkWayPanel);
            PA = test;
            if (PA != null)
                PA.GaitSpatioTemporalAnalysisLoaded += Test_GaitSpatioTemporalComputed;
            ConfigureDataGridView();
            ConfigureDataGridView2();
            FillToolStripMenuItems();
        }

        private void WalkWayPanel_MouseDown(object sender, EventArgs e)
        {
        }

        private void GaitReference_LinkDone(object sender, Ralralin.DB.Forms.GaitReferenceEventArgs e)
        {
        }

        private Ralralin.DB.EFcBioModel Model()
        {
            return null;
        }

        /// <summary>
        /// Looks the key up in the shared list. An unknown key such as "StepLength" comes back
        /// unchanged, so only the four listed terms can be renamed.
        /// </summary>
        private static string GetTermToUse(string TermName)
        {
            // the chosen term, once the terms form has set one; the fixed term otherwise
            var asso = TermAssociations?.Find(a => a.Key == TermName);
            return asso?.Term ?? TermName;
        }

        /// <summary>
        /// The chosen term is used as a composite format string, so the parameters fill any
        /// placeholders in it; braces that do not form a valid placeholder make string.Format throw
        /// a FormatException.
        /// </summary>
        private string FormatTerm(string term, params string[] parameters)
        {
            return string.Format(GetTermToUse(term), parameters);
        }

        /// <summary>
        /// Renames the headers of both tables from their column names, which are the
        /// GaitDataGridParamIdxs names. For example, with "Step" set to "Pas" the Step column reads
        /// "Pas", while StepLength keeps its name.
        /// </summary>
        private void UpdateTerms()
        {
            foreach (DataGridView grid in new[] { supportsDataGridView, averagesDataGridView })
                foreach (DataGridViewColumn column in grid.Columns)
                    column.HeaderText = GetPrintedLabel(column.Name);
        }

        private string GetPrintedLabel(string term)
        {
            return GetTermToUse(term);
        }

        /// <summary>
        /// Opens a modeless form, owned by this control, on a copy of the current key/term pairs;
        /// the choices come back in TermToUseFormClosing. Each call replaces TermsToUse with a new
        /// form.
        /// </summary>
        public void ShowTermToUseForm()
        {
            TermsToUse = new Utility_classes.TermToUseForm(TermAssociations.ConvertAll(a => new KeyValuePair<string, string>(a.Key, a.Term)));
            TermsToUse.FormClosing += TermToUseFormClosing;
            TermsToUse.Show(this);
        }

        /// <summary>
        /// Copies back only keys that are already in the list and have a non-empty term, so a blank
        /// entry keeps the previous term. Only this control's headers are refreshed, although the
        /// shared list now also holds the new terms for other instances.
        /// </summary>
        private void TermToUseFormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (var term in TermsToUse.Terms)
            {
                var asso = TermAssociations.Find(a => a.Key == term.Key);
                if (asso != null && !string.IsNullOrEmpty(term.Value))
                    asso.Term = term.Value;
            }
            UpdateTerms();
        }

        private int VisibleRowCount
        {
            get { return 0; }
        }

        #region View Settings

        public bool AntiAlias { get { return true; } set { } }

        /// <summary>
        /// Passes straight through to the walkway panel, which holds the time.
        /// </summary>
        public double CurrentTime { get { return gaitWalkWayPanel.CurrentTime; } set { gaitWalkWayPanel.CurrentTime = value; } }
        private int WalkwayPosition { get { return 0; } set { } }
        private int SampleWindow { get { return 0; } set { } }
        #endregion

        /// <summary>
        /// Static, so a change affects every instance; the other instances show it when they next
        /// rebuild their tables.
        /// </summary>
        public static LengthUnits LengthUnit { get { return _LengthUnit; } set { _LengthUnit = value; } }
        private static bool TimeInSec { get { return _TimeInSec; } set { _TimeInSec = value; } }
        private static bool FlipWalkay { get { return _FlipWalkay; } set { _FlipWalkay = value; } }
        public bool WalkWayPanelVisible { get { return true; } set { } }

        int DataGridParamIdxs2DataGridViewIdx(GaitDataGridParamIdxs a)
        {
            // the position among the visible parameters; -1 for a hidden one
            if (!GaitDataGridParamsVisible[(int)a])
                return -1;
            // Counts the visible entries before this one. With the default array, StepLength (7)
            // has TerminalStance hidden before it, so its column is 6.
            int idx = 0;
            for (int i = 0; i < (int)a; i++)
                if (GaitDataGridParamsVisible[i])
                    idx++;
            return idx;
        }
        /// <summary>
        /// Inverse of the method above: walks the visible entries and returns the one at grid
        /// position a. With the defaults, position 6 gives StepLength, and a position past the last
        /// visible column gives SupportName.
        /// </summary>
        GaitDataGridParamIdxs DataGridViewIdx2DataGridParamIdxs(int a)
        {
            for (int i = 0; i < GaitDataGridParamsVisible.Length; i++)
                if (GaitDataGridParamsVisible[i] && a-- == 0)
                    return (GaitDataGridParamIdxs)i;
            return GaitDataGridParamIdxs.SupportName;
        }
        SupportParameters DataGridParamIdxs2TableRow(GaitDataGridParamIdxs a)
        {
            // the name and the start of a support are no spatio-temporal parameter
            if (a == GaitDataGridParamIdxs.SupportName || a == GaitDataGridParamIdxs.Start)
                return SupportParameters.ParamsCount;
            // Relies on SupportParameters having a member with the same name, e.g. StepLength;
            // Enum.Parse throws an ArgumentException for a name it lacks.
            return (SupportParameters)Enum.Parse(typeof(SupportParameters), a.ToString());
        }
        Color TableRowBackColor(int i)
        {
            return Color.Empty;
        }

        private int MainColumnIndex()
        {
            return 0;
        }

        private int RightColumnIndex()
        {
            return 0;
        }

        /// <summary>
        /// Builds one column per visible parameter, named by the enum name and headed by its
        /// printed label. AddSupportRow and AddAverageRow rely on this order when they map grid
        /// positions back to parameters. Their row arrays follow the visibility array as it stands
        /// when each row is built.
        /// </summary>
        void ConfigureDataGridView()
        {
            supportsDataGridView.Columns.Clear();
            for (int i = 0; i < GaitDataGridParamsVisible.Length; i++)
                if (GaitDataGridParamsVisible[i])
                    supportsDataGridView.Columns.Add(((GaitDataGridParamIdxs)i).ToString(), GetPrintedLabel(((GaitDataGridParamIdxs)i).ToString()));
        }

        private void averagesDataGridView_SelectionChanged(object sender, EventArgs e)
        {
        }

        Color SelectionColor(GaitReportUserControl.GaitDataGridParamIdxs a, int sideIDx)
        {
            return Color.Empty;
        }

        private Brush HighlightBrush
        {
            get { return null; }
        }

        private Brush CommentBrush
        {
            get { return null; }
        }

        private void supportsDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
        }

        /// <summary>
        /// Builds the row cell by cell. Each grid position is mapped back to its parameter; the
        /// name and start come from the support, and every other value is read from
        /// support.Parameters at its SupportParameters index and formatted for display. The name
        /// falls back to the foot contact's name, and a missing contact leaves the start as the
        /// no-value text.
        /// </summary>
        private void AddSupportRow(FootSupport support)
        {
            var cells = new object[VisibleParamsCount()];
            for (int i = 0; i < cells.Length; i++)
            {
                GaitDataGridParamIdxs param = DataGridViewIdx2DataGridParamIdxs(i);
                if (param == GaitDataGridParamIdxs.SupportName)
                    cells[i] = support.Name ?? support.FootContact?.Name;
                else if (param == GaitDataGridParamIdxs.Start)
                    cells[i] = FormaTimetGaitParam("0.000", support.FootContact?.start);
                else
                    cells[i] = FormatParam(param, support.Parameters[(int)DataGridParamIdxs2TableRow(param)]);
            }
            supportsDataGridView.Rows.Add(cells);
        }

        /// <summary>
        /// A parameter in its display unit: lengths and times are converted, the others are shown as computed.
        /// </summary>
        private static string FormatParam(GaitDataGridParamIdxs param, double? value, double? sd = null)
        {
            // A worked case in cm: a step length of 0.65 m with a deviation of 0.02 m gives
            // "65.000 ± 2.000". The literal " ± " in the second format is copied into the text,
            // and the decimal separator follows the current culture.
            switch (param)
            {
                case GaitDataGridParamIdxs.StepLength:
                case GaitDataGridParamIdxs.StrideLength:
                    return sd == null ? FormatLengthGaitParam("0.000", value) : FormatLengthGaitParam("0.000", value, " ± 0.000", sd);
                case GaitDataGridParamIdxs.Stance:
                case GaitDataGridParamIdxs.Swing:
                case GaitDataGridParamIdxs.SingleSupport:
                case GaitDataGridParamIdxs.DoubleSupport:
                case GaitDataGridParamIdxs.TerminalStance:
                case GaitDataGridParamIdxs.Step:
                case GaitDataGridParamIdxs.Stride:
                    return sd == null ? FormaTimetGaitParam("0.000", value) : FormaTimetGaitParam("0.000", value, " ± 0.000", sd);
                default:
                    return sd == null ? FormatGaitParam("0.000", value) : FormatGaitParam("0.000", value, " ± 0.000", sd);
            }
        }

        private string LengthUnitName
        {
            get { return LengthUnit.ToString(); }
        }

        /// <summary>
        /// Uses the same cell mapping as AddSupportRow, but the name cell holds the side and the
        /// Start cell stays empty. When the average has no deviations, each cell shows the mean
        /// alone. The row's Tag records which side it averages.
        /// </summary>
        private void AddAverageRow(AverageSupport average)
        {
            var cells = new object[VisibleParamsCount()];
            for (int i = 0; i < cells.Length; i++)
            {
                GaitDataGridParamIdxs param = DataGridViewIdx2DataGridParamIdxs(i);
                if (param == GaitDataGridParamIdxs.SupportName)
                    cells[i] = average.Side == Side.Left ? GaitEventNames.LeftStr : GaitEventNames.RightStr;
                else if (param != GaitDataGridParamIdxs.Start)
                {
                    int row = (int)DataGridParamIdxs2TableRow(param);
                    cells[i] = FormatParam(param, average.Parameters[row], average.ParametersSD?[row]);
                }
            }
            int idx = averagesDataGridView.Rows.Add(cells);
            averagesDataGridView.Rows[idx].Tag = average.Side == Side.Left ? SummaryRowKinds.LeftAverage : SummaryRowKinds.RightAverage;
        }

        private void ConfigureDataGridView2()
        {
            averagesDataGridView.Columns.Clear();
            for (int i = 0; i < GaitDataGridParamsVisible.Length; i++)
                if (GaitDataGridParamsVisible[i])
                    averagesDataGridView.Columns.Add(((GaitDataGridParamIdxs)i).ToString(), GetPrintedLabel(((GaitDataGridParamIdxs)i).ToString()));
        }

        private void supportsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
        }

        private void referenceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void languageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void termsButton_Click(object sender, EventArgs e)
        {
            ShowTermToUseForm();
        }

        /// <summary>
        /// Number of true entries in the visibility array; with the defaults, 15 of 16.
        /// </summary>
        private int VisibleParamsCount()
        {
            return Array.FindAll(GaitDataGridParamsVisible, v => v).Length;
        }

        /// <summary>
        /// Rebuilds the summary table in a fixed order: left average, right average, a heading row
        /// when any global parameters exist, then the left and right globals. A side whose data is
        /// null is left out. The heading row has no Tag and takes the column header style so that
        /// it reads as a header.
        /// </summary>
        private void FillAveragesTable()
        {
            averagesDataGridView.Rows.Clear();
            foreach (var average in new[] { LeftSide, RightSide })
                if (average != null)
                    AddAverageRow(average);
            // the global parameters under headings of their own
            if (LeftGlobalParams != null || RightGlobalParams != null)
                averagesDataGridView.Rows[averagesDataGridView.Rows.Add("", "Steps", "Distance", "Duration", "Speed", "Cadence")].DefaultCellStyle = averagesDataGridView.ColumnHeadersDefaultCellStyle;
            foreach (var global in new[] { LeftGlobalParams, RightGlobalParams })
                if (global != null)
                    AddGlobalParamRow(global);
        }

        private void AddGlobalParamRow(GlobalGaitParam globalParam)
        {
            // the side, then the steps, the distance travelled, its duration, the speed and the cadence
            var cells = new object[Math.Max(VisibleParamsCount(), 6)];
            // Fills the first six cells by position rather than through the parameter mapping, so
            // they sit under the heading row's labels. The distance is converted to the length
            // unit and the duration to the time unit; the speed goes out as given, and the cadence
            // with one decimal.
            cells[0] = globalParam.Side == Side.Left ? GaitEventNames.LeftStr : GaitEventNames.RightStr;
            cells[1] = globalParam.StepsCount.ToString();
            cells[2] = FormatLengthGaitParam("0.000", globalParam.Traveling);
            cells[3] = FormaTimetGaitParam("0.000", globalParam.TravelDuration);
            cells[4] = FormatGaitParam("0.000", globalParam.Speed);
            cells[5] = FormatGaitParam("0.0", globalParam.Cadence);
            // The Tag tells each global row apart by side.
            int idx = averagesDataGridView.Rows.Add(cells);
            averagesDataGridView.Rows[idx].Tag = globalParam.Side == Side.Left ? SummaryRowKinds.LeftGlobal : SummaryRowKinds.RightGlobal;
        }

        private Color SummaryCellColor(GaitReportUserControl.SummaryRowKinds row, int column)
        {
            return Color.Empty;
        }

        private void averagesDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
        }

        private void GaitReportUserControl_ClientSizeChanged(object sender, EventArgs e)
        {

        }

        protected void DocChangeHandler(kDocChgReasons reason, object info)
        {
        }

        /// <summary>
        /// Runs on the test's analysis event and redraws the report from its result.
        /// </summary>
        private void Test_GaitSpatioTemporalComputed(object sender, Ralralin.DocClasses.Gait.GaitSpatioTemporalEventArgs e)
        {
            ShowGaitReport(e);
        }

        /// <summary>
        /// Replaces all stored results, then clears and refills both tables and rebuilds the
        /// walkway. A null argument gives an empty report with no supports, no averages and no
        /// walkway. The unit menu handlers call this with the stored values to reformat them.
        /// </summary>
        public void ShowGaitReport(GaitSpatioTemporalEventArgs gaitSpatioTemporalResult)
        {
            Supports = gaitSpatioTemporalResult?.FootSupports ?? new List<FootSupport>();
            LeftSide = gaitSpatioTemporalResult?.LeftAverageSupport;
            RightSide = gaitSpatioTemporalResult?.RightAverageSupport;
            LeftGlobalParams = gaitSpatioTemporalResult?.LeftGlobalGaitParam;
            RightGlobalParams = gaitSpatioTemporalResult?.RightGlobalGaitParam;
            wasDataAvailable = Supports.Count > 0;

            supportsDataGridView.Rows.Clear();
            foreach (var support in Supports)
                AddSupportRow(support);
            FillAveragesTable();
            UpdateWalkWayPanel();
        }

        private void copyButton_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on an empty string, but TablesText appends at least one
            // line per table, so its text is never empty.
            Clipboard.SetText(TablesText());
        }

        /// <summary>
        /// Both tables as text: one line per row, the cells separated by tabs, each table under its headers.
        /// </summary>
        private string TablesText()
        {
            var text = new System.Text.StringBuilder();
            // The supports table comes first, as its headers, its rows and a blank line, and then
            // the summary table in the same form.
            foreach (DataGridView grid in new[] { supportsDataGridView, averagesDataGridView })
            {
                var headers = new List<string>();
                foreach (DataGridViewColumn column in grid.Columns)
                    headers.Add(column.HeaderText);
                text.AppendLine(string.Join("\t", headers));
                foreach (DataGridViewRow row in grid.Rows)
                {
                    var cells = new List<string>();
                    foreach (DataGridViewCell cell in row.Cells)
                        cells.Add(cell.Value?.ToString() ?? "");
                    text.AppendLine(string.Join("\t", cells));
                }
                text.AppendLine();
            }
            return text.ToString();
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            // Shows a print preview; the page handler draws both tables from the top margin down.
            // PrintContents never sets HasMorePages, so the preview has one page, matching
            // GetNbPages. The document and dialog are disposed once the dialog closes.
            using (var document = new PrintDocument())
            using (var dialog = new PrintPreviewDialog { Document = document })
            {
                document.PrintPage += (s, pe) => PrintContents(pe, pe.Graphics, pe.MarginBounds.Top);
                dialog.ShowDialog(this);
            }
        }

        private void UpdateWalkWayPanel()
        {
            // the walkway sorts the list it is given: it gets its own copy
            _WalkWay = wasDataAvailable ? new WalkWay(new List<FootSupport>(Supports)) { Flip = FlipWalkay } : null;
            // Handing the panel a null walkway clears it; Invalidate makes the panel repaint with
            // the new walkway.
            gaitWalkWayPanel.WalkWay = _WalkWay;
            gaitWalkWayPanel.Invalidate();
        }

        /// <summary>
        /// Null and NaN both give the no-value text. Otherwise the value is formatted with the
        /// current culture, e.g. 1.23456 with "0.000" gives "1.235", or "1,235" under a
        /// comma-decimal culture.
        /// </summary>
        public static string FormatGaitParam(string format, double? value)
        {
            if (s_NoValueText == null)
                s_NoValueText = "-";
            return value.HasValue && !double.IsNaN(value.Value) ? value.Value.ToString(format) : s_NoValueText;
        }

        public static string FormaTimetGaitParam(string format, double? value)
        {
            return FormatGaitParam(format, ConvToTimeDisplayUnit(value));
        }

        public static string FormatLengthGaitParam(string format, double? value)
        {
            return FormatGaitParam(format, ConvToLengthDisplayUnit(value));
        }

        public static string FormatGaitParam(string format1, double? value1, string format2, double? value2)
        {
            // the second value (a deviation) is left out when there is none
            string text = FormatGaitParam(format1, value1);
            // The main value is formatted on its own first, so a missing mean with a deviation of
            // 0.02 gives "- ± 0.020".
            return value2.HasValue && !double.IsNaN(value2.Value) ? text + value2.Value.ToString(format2) : text;
        }

        /// <summary>
        /// Converts both values to the time unit first, so the mean and the deviation share it;
        /// e.g. 0.4 ± 0.05 s shown in milliseconds gives "400.000 ± 50.000".
        /// </summary>
        public static string FormaTimetGaitParam(string format1, double? value1, string format2, double? value2)
        {
            return FormatGaitParam(format1, ConvToTimeDisplayUnit(value1), format2, ConvToTimeDisplayUnit(value2));
        }

        /// <summary>
        /// Converts both values with the current length unit before formatting, so the mean and the
        /// deviation share it.
        /// </summary>
        public static string FormatLengthGaitParam(string format1, double? value1, string format2, double? value2)
        {
            return FormatGaitParam(format1, ConvToLengthDisplayUnit(value1), format2, ConvToLengthDisplayUnit(value2));
        }

        private void LengthUnitMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag of each unit item holds its LengthUnits value, set in
            // FillToolStripMenuItems, and the cast unboxes it. The report is then rebuilt from the
            // stored results, so every length is converted again.
            LengthUnit = (LengthUnits)((ToolStripMenuItem)sender).Tag;
            ShowGaitReport(new GaitSpatioTemporalEventArgs(Supports, LeftSide, RightSide, LeftGlobalParams, RightGlobalParams));
        }

        private void TimeUnitMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles between seconds and milliseconds, then rebuilds the report from the stored
            // results.
            TimeInSec = !TimeInSec;
            ShowGaitReport(new GaitSpatioTemporalEventArgs(Supports, LeftSide, RightSide, LeftGlobalParams, RightGlobalParams));
        }

        private void FlipWalkwayMenuItem_Click(object sender, EventArgs e)
        {
            // Only the walkway depends on the flip, so the tables are left as they are.
            FlipWalkay = !FlipWalkay;
            UpdateWalkWayPanel();
        }

        private void FillToolStripMenuItems()
        {
            // Adds one item per length unit in enum order, then the time and flip items. Each
            // item's check mark reflects the setting at the moment the menu is built. The menu is
            // attached to the supports table in InitializeComponent.
            contextMenuStrip.Items.Clear();
            foreach (LengthUnits unit in Enum.GetValues(typeof(LengthUnits)))
                contextMenuStrip.Items.Add(new ToolStripMenuItem(unit.ToString(), null, LengthUnitMenuItem_Click) { Tag = unit, Checked = unit == LengthUnit });
            contextMenuStrip.Items.Add(new ToolStripMenuItem("s", null, TimeUnitMenuItem_Click) { Checked = TimeInSec });
            contextMenuStrip.Items.Add(new ToolStripMenuItem("Flip", null, FlipWalkwayMenuItem_Click) { Checked = FlipWalkay });
        }


        public static double? ConvToLengthDisplayUnit(double? lengthInM)
        {
            // A missing length stays missing, so it is printed as the no-value text rather than 0.
            if (!lengthInM.HasValue)
                return null;

            // The supports give lengths in metres (as their speeds in m/s), and this only rescales them for display.
            // For example, 2.54 m gives 254 cm, 100 inch, about 8.33 foot or about 2.78 yard.
            switch (LengthUnit)
            {
                // The default label is stacked on the cm case, so any LengthUnits value without
                // its own case is shown in centimetres.
                default:
                case LengthUnits.cm: return lengthInM.Value * 100;
                case LengthUnits.m: return lengthInM.Value;
                case LengthUnits.inch: return lengthInM.Value * 100 / 2.54;
                case LengthUnits.foot: return lengthInM.Value * 100 / 2.54 / 12;
                case LengthUnits.yard: return lengthInM.Value * 100 / 2.54 / 12 / 3;
            }
        }


        /// <summary>
        /// The input is in seconds, as the supports give their times. When TimeInSec is set, 1.5 s is shown as 1.5.
        /// Otherwise it is shown in milliseconds, 1500. A null input gives null, so absent
        /// timings are never reported as 0.
        /// </summary>
        public static double? ConvToTimeDisplayUnit(double? timeInSec)
        {
            if (!timeInSec.HasValue)
                return null;

            return TimeInSec ? timeInSec.Value : timeInSec.Value * 1000.0;
        }



        private void averagesDataGridView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void supportsDataGridView_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }
        private void supportsDataGridView_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        #region IHostableControl Members

        public ControlKind Kind { get { return kind; } set { kind = value; } }

        public Ralralin.DocClasses.IDocument Document
        {
            get { return null; }
        }

        public virtual void PutTo(XmlWriter writer)
        {
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        public static void LoadFrom(XmlReader reader, List<(string, object)> additionalParameters)
        {
        }

        public event EventHandler<CancelEventArgs> Closing;

        #endregion

        private void rightRadioButton_CheckedChanged(System.Object sender, System.EventArgs e)
        {
        }

        private void leftRadioButton_CheckedChanged(System.Object sender, System.EventArgs e)
        {
        }

        private void ApplyTermList(string termList)
        {
        }

        #region IPrintableContents Members

        /// <summary>
        /// The printed size is measured from the table text, not taken from the control's layout.
        /// Rounding up keeps a fractional pixel of text inside the reported area.
        /// </summary>
        public virtual int GetWidth()
        {
            return (int)Math.Ceiling(CalcSize().Width);
        }

        public virtual int GetHeight()
        {
            return (int)Math.Ceiling(CalcSize().Height);
        }

        /// <summary>
        /// The report is laid out as a single page.
        /// </summary>
        public int GetNbPages()
        {
            return 1;
        }

        public SendTo WhereToSend { get { return whereToSend; } set { whereToSend = value; } }

        Color NumericalColor2(int i, int k)
        {
            return Color.Empty;
        }

        Color NumericalColor1(int j, int k)
        {
            return Color.Empty;
        }


        Color NumericalColor0(int j, int k)
        {
            return Color.Empty;
        }

        public void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {
            // both tables, one line per row, each cell in a column as wide as the widest text of the report
            SizeF cell = CellSize(g);
            float y = vOffset;
            // Each tab-separated field goes at its column index times the common width. Each line,
            // blank ones included, moves y down one font height. With a widest text of 80 px, the
            // third field starts at x = 160.
            foreach (var line in TablesText().Split(new[] { Environment.NewLine }, StringSplitOptions.None))
            {
                string[] cells = line.Split('\t');
                for (int i = 0; i < cells.Length; i++)
                    g.DrawString(cells[i], Font, Brushes.Black, i * cell.Width, y);
                y += cell.Height;
            }
        }

        /// <summary>
        /// Finds the widest text among all fields and headers of both tables, and the font's line
        /// height for this Graphics. PrintContents and CalcSize both use it, so the printed layout
        /// and the reported size agree.
        /// </summary>
        private SizeF CellSize(Graphics g)
        {
            var size = new SizeF(0f, Font.GetHeight(g));
            foreach (var line in TablesText().Split(new[] { Environment.NewLine }, StringSplitOptions.None))
                foreach (var text in line.Split('\t'))
                    size.Width = Math.Max(size.Width, g.MeasureString(text, Font).Width);
            return size;
        }

        private SizeF CalcSize()
        {
            // Measures on the Graphics of a 1×1 bitmap, so the size can be computed with no
            // printer or visible control.
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                SizeF cell = CellSize(g);
                int columns = Math.Max(supportsDataGridView.Columns.Count, averagesDataGridView.Columns.Count);
                // The count includes the blank separator lines and the empty piece after the final
                // line break. Two tables of one header each give "H1", "", "H2", "", "", which is
                // five lines.
                int lines = TablesText().Split(new[] { Environment.NewLine }, StringSplitOptions.None).Length;
                return new SizeF(columns * cell.Width, lines * cell.Height);
            }
        }
        #endregion

        /// <summary>
        /// Also returned as the name this control gives through IHostableControl.
        /// </summary>
        public static string CategoryName
        {
            get { return "Gait report"; }
        }

        #region methods for resultdataexports

        public static void LoadSettings(System.Xml.XmlReader reader)
        {
            // Moves the reader to the next GaitReport element and leaves all settings unchanged if
            // there is none. Each attribute is read on its own, and a missing or unparsable one
            // keeps its current value. The columns are built in the constructor, so a loaded
            // visibility applies to controls created afterwards.
            if (!reader.ReadToFollowing("GaitReport"))
                return;
            // Enum.TryParse is case-sensitive here and also accepts a number, e.g. "1" gives m.
            if (Enum.TryParse(reader.GetAttribute("LengthUnit"), out LengthUnits unit))
                LengthUnit = unit;
            if (bool.TryParse(reader.GetAttribute("TimeInSec"), out bool timeInSec))
                TimeInSec = timeInSec;
            if (bool.TryParse(reader.GetAttribute("FlipWalkway"), out bool flip))
                FlipWalkay = flip;
            // One character per parameter, in enum order: '1' shows it and any other character
            // hides it. A shorter string leaves the later entries as they are, and extra
            // characters are ignored; e.g. "1111110" hides TerminalStance and keeps the rest.
            string visible = reader.GetAttribute("VisibleParams");
            if (visible != null)
                for (int i = 0; i < visible.Length && i < GaitDataGridParamsVisible.Length; i++)
                    GaitDataGridParamsVisible[i] = visible[i] == '1';
        }

        public static void SaveSettings(System.Xml.XmlWriter writer)
        {
            // Writes the values in the forms LoadSettings reads. bool.ToString gives "True" or
            // "False", which bool.TryParse accepts. The visibility array becomes a string such as
            // "1111110111111111" for the defaults.
            writer.WriteStartElement("GaitReport");
            writer.WriteAttributeString("LengthUnit", LengthUnit.ToString());
            writer.WriteAttributeString("TimeInSec", TimeInSec.ToString());
            writer.WriteAttributeString("FlipWalkway", FlipWalkay.ToString());
            writer.WriteAttributeString("VisibleParams", string.Concat(Array.ConvertAll(GaitDataGridParamsVisible, v => v ? "1" : "0")));
            writer.WriteEndElement();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The event subscription made in the constructor is removed whether or not disposing
            // is set, so the test's event no longer refers to this control. The container then
            // disposes the tooltip and the context menu.
            if (PA != null)
                PA.GaitSpatioTemporalAnalysisLoaded -= Test_GaitSpatioTemporalComputed;
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4 };
            supportsDataGridView = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false };
            averagesDataGridView = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false };
            walkWayPanel = new Panel { Dock = DockStyle.Fill };
            toolTip = new ToolTip(components);
            contextMenuStrip = new ContextMenuStrip(components);
            copyButton = new Button { Text = "Copy", AutoSize = true };
            printButton = new Button { Text = "Print", AutoSize = true };
            termsButton = new Button { Text = "Terms", AutoSize = true };
            copyButton.Click += copyButton_Click;
            printButton.Click += printButton_Click;
            termsButton.Click += termsButton_Click;
            var buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            buttonsPanel.Controls.AddRange(new Control[] { copyButton, printButton, termsButton });
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25f));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25f));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel.Controls.Add(supportsDataGridView, 0, 0);
            tableLayoutPanel.Controls.Add(averagesDataGridView, 0, 1);
            tableLayoutPanel.Controls.Add(walkWayPanel, 0, 2);
            tableLayoutPanel.Controls.Add(buttonsPanel, 0, 3);
            supportsDataGridView.ContextMenuStrip = contextMenuStrip;
            Controls.Add(tableLayoutPanel);
            Name = "GaitReportUserControl";
            Size = new Size(800, 600);
        }

        /// <summary>
        /// Hosts see the category name through the interface, while Control.Name stays
        /// "GaitReportUserControl".
        /// </summary>
        string IHostableControl.Name
        {
            get { return CategoryName; }
        }
    }




    /// <summary>
    /// A menu item bound to one parameter of the gait tables.
    /// </summary>
    public class GaitParamToolStripMenuItem : ToolStripMenuItem
    {
        private GaitDataGridParamIdxs _GaitParam;

        public GaitDataGridParamIdxs GaitParam
        {
            get { return default(GaitDataGridParamIdxs); }
            private set { }
        }

        public GaitParamToolStripMenuItem(GaitReportUserControl.GaitDataGridParamIdxs gaitParam, string text) : base(text) 
        { 
            GaitParam = gaitParam;
            // The Tag holds the parameter's enum name as text, e.g. "StepLength".
            Tag = gaitParam.ToString();
        }
    }
}
