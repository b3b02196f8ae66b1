/*
 * Lets the user choose tests in a left grid and build a named gait reference from their stored
 * gait results; a right-hand grid lists the stored references. OnLoad fills both grids. initButton
 * and closeButton both run onCloseButtonClicked, which validates the name, gathers results in
 * GaitResultCreate, saves, raises the static GaitRefenceChanged event and lists the references
 * again. Each database step opens its own context through SelectedMydb and disposes it.
 * leftColumnSelectionRow carries a row index from one rebind to the next and is read by both
 * grids.
 */
#pragma warning disable IDE1006, IDE0017, 169, 649

namespace Ralralin.DB.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.EntityFrameworkCore;

    using m = System.Windows.Forms.MessageBox;

    public partial class GaitRefBuilderForm : Form
    {
        /// <summary>
        /// Null until RegisterAppForm runs, and stays null when the form given does not implement
        /// IApplicationForm.
        /// </summary>
        IApplicationForm appForm = null;
        /// <summary>
        /// Binds the test grid, dataGridView1; bindingSource2 binds the reference grid,
        /// dataGridView4.
        /// </summary>
        BindingSource bindingSource1 = new BindingSource();

        //---------------------------------------------------------------------
        DataTable DataTable = null;
        BindingSource bindingSource2 = new BindingSource();
        DataTable bottomDataTable = null;
        /// <summary>
        /// The index of the last selected test row, restored after each rebind of the test grid and
        /// also used to scroll the reference grid.
        /// </summary>
        int leftColumnSelectionRow = -1;
        int middleColumnSelectionRow = -1;
        Pen leftPen = null;
        Pen rightPen = null;

        /// <summary>
        /// Static, so every instance sorts the tests by the same column, "Name" until this value is
        /// changed.
        /// </summary>
        static string previousLeftColumnSortedColumn = "Name";
        /// <summary>
        /// Never assigned here, so it keeps its default, ListSortDirection.Ascending, the enum's
        /// zero value.
        /// </summary>
        static System.ComponentModel.ListSortDirection previousLeftColumnSortListSortDirection;

        /// <summary>
        /// Static: subscribers hear about references built in any instance, and stay referenced
        /// until they unsubscribe.
        /// </summary>
        public static event EventHandler<GaitReferenceEventArgs> GaitRefenceChanged = null;

        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private DataGridView dataGridView1;
        private Button initButton;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button closeButton;
        private Button leftColumnResetFiltersButton;
        private TextBox infoTextBox;
        private Label label4;
        private Label label5;
        private TextBox textBox1;
        private ToolTip toolTip;
        private DataGridView dataGridView4;
        private Label label6;
        private CheckBox checkBox1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private IxlaLix.AutoCompleteTextBox searchTextBox;
        private Button button1;
        //---------------------------------------------------------------------
        public GaitRefBuilderForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// KeyPreview is on, so this sees keys before the focused grid does. Only plain Ctrl is
        /// matched, so Ctrl+Shift+C is ignored.
        /// </summary>
        void HumaidForm_KeyDown(object sender, KeyEventArgs e)
        {
            const int LASTROWS = 10;
            var key = e.KeyCode;
            if (e.Modifiers == Keys.Control)
            {
                if (key == Keys.C)
                {
                    StringBuilder sb = new StringBuilder();

                    DataGridView dataGridView = dataGridView1;

                    int last = 0;
                    // Walks up from the last row and keeps at most the ten lowest selected rows,
                    // inserting each id at the front so the text follows grid order.
                    for (int i = dataGridView.Rows.Count - 1; i >= 0; i--)
                    {
                        if (last == LASTROWS)
                            break;

                        if (dataGridView.Rows[i].Selected)
                        {
                            last++;
                            // Every id except the tenth taken gets a leading comma. For selected
                            // ids 4 and 7 the text is ",4,7"; with ten rows taken, the topmost one
                            // has no comma before it.
                            var str = ((last < LASTROWS) ? "," : "") + dataGridView.Rows[i].Cells["id"].Value.ToString();
                            sb.Insert(0, str);
                        }
                    }

                    // Clipboard.SetText throws on an empty string, so pressing Ctrl+C with nothing
                    // selected leaves the clipboard as it is.
                    if (sb.Length > 0)
                        Clipboard.SetText(sb.ToString(), TextDataFormat.Text);
                }
                else if (key == Keys.V)
                {
                }
            }
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Builds the reference as closeButton does; since the sender is not closeButton, the
        /// window stays open.
        /// </summary>
        private void InitButton_Click(object sender, EventArgs e)
        {
            onCloseButtonClicked(sender, e);
        }

        /// <summary>
        /// Keeps the form only as an IApplicationForm; any other form leaves appForm null.
        /// </summary>
        public void RegisterAppForm(Form anIAppForm)
        {
            appForm = (anIAppForm as IApplicationForm);
        }

        /// <summary>
        /// A context on the database in use, the one chosen in the database settings.
        /// </summary>
        EFcBioModel SelectedMydb()
        {
            return DBSetupForm.GetAppDbContext();
        }

        /// <summary>
        /// Prefixes the text with "syntax error:".
        /// </summary>
        string SqlExceptionAnalyses(string sqlSyntaxProblem)
        {
            return "syntax error:" + sqlSyntaxProblem;
        }

        /// <summary>
        /// Turns database error codes found in nested exception messages into short hints; an
        /// exception without the nested levels gets none. 42601 is checked before "Invalid column
        /// name", so that message wins when both apply.
        /// </summary>
        string SqlExceptionAnalyses(Exception e, string sqlSyntaxProblem)
        {
            // Checks run top-down and the first match returns, so a message with 42S22 and 42S02
            // yields only the 42S22 hint.
            if (e.InnerException?.InnerException?.Message.Contains("42S22") == true)
                return sqlSyntaxProblem + "Column in ORDER BY position is deleted" + Environment.NewLine;
            if (e.InnerException?.InnerException?.Message.Contains("42S02") == true)
                return sqlSyntaxProblem + "Table id deleted" + Environment.NewLine;
            if (e.InnerException?.InnerException?.Message.Contains("42601") == true)
                return sqlSyntaxProblem + "Excedent 'ANY(array)' or parenthesis syntax problem" + Environment.NewLine;
            if (e.InnerException?.Message.Contains("Invalid column name") == true)
                return sqlSyntaxProblem + "id>0 may be missing (besides) in where string" + Environment.NewLine;
            if (e.InnerException?.InnerException?.Message.Contains("42601") == true)
                return sqlSyntaxProblem + "Parenthesis syntax problem" + Environment.NewLine;

            return "unknown exception:" + e.Message;
        }

        /// <summary>
        /// Initial Select also applies
        /// </summary>
        void populateDataGrid(string clause = null)
        {
            // CreateDataTableToGridDataTable catches its own errors, so only failures while
            // reading the tests reach this catch.
            try
            {
                DataTable dataTable = SqlCodeToDataTable();
                CreateDataTableToGridDataTable(dataTable);
            }
            catch (Exception e)
            {
                var sb = new StringBuilder();
                // Each matching check adds its own line. A message containing 42601 yields both
                // the ANY(array) line and the parenthesis line; without 42601 the raw message is
                // added last.
                if (e.InnerException?.InnerException?.Message.Contains("42S22") == true)
                    sb.AppendLine("Column in ORDER BY position is deleted");
                if (e.InnerException?.InnerException?.Message.Contains("42S02") == true)
                    sb.AppendLine("Table id deleted");
                if (e.InnerException?.InnerException?.Message.Contains("42601") == true)
                    sb.AppendLine("Excedent 'ANY(array)' syntax problem");
                if (e.InnerException?.Message.Contains("Invalid column name") == true)
                    sb.AppendLine("id>0 may be missing (besides) in where string");
                if (e.InnerException?.InnerException?.Message.Contains("42601") == true)
                    sb.AppendLine("Parenthesis syntax problem");
                else
                    sb.AppendLine(e.Message);

                m.Show(sb.ToString());
            }
        }

        /// <summary>
        /// One row per test that has foot supports, narrowed by the gait search keywords typed in
        /// the search box; the "id" column holds the test id.
        /// </summary>
        DataTable SqlCodeToDataTable()
        {
            using (EFcBioModel mydb = SelectedMydb())
            {
                // The grid takes the patient's names first, the test's date fourth and the id last.
                DataTable table = new DataTable();
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("FirstName", typeof(string));
                table.Columns.Add("Reference", typeof(string));
                table.Columns.Add("Date", typeof(DateTime));
                table.Columns.Add("id", typeof(int));
                foreach (int testId in mydb.FindTestIdsForGait(searchTextBox.Text))
                {
                    // One lookup per test id; a test without a patient gets null name cells.
                    Test test = mydb.GetTestFrom(testId);
                    table.Rows.Add(test.Patient?.LastName, test.Patient?.FirstName, test.Reference, test.DateTimeCreation, test.TestId);
                }
                return table;
            }
        }

        /// <summary>
        /// The stored gait references, one a row: built on, name, tests, mean speed and cadence;
        /// the "id" column holds the reference's id.
        /// </summary>
        DataTable GaitReferencesToDataTable()
        {
            // The references are read in name order and copied into a list before the context is
            // disposed.
            using (EFcBioModel mydb = SelectedMydb())
            {
                DataTable table = new DataTable();
                table.Columns.Add("Date", typeof(DateTime));
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Tests", typeof(int));
                table.Columns.Add("Speed", typeof(double));
                table.Columns.Add("Cadence", typeof(double));
                table.Columns.Add("id", typeof(int));
                // Null counts, speeds and cadences are stored as DBNull, so the typed columns
                // accept them.
                foreach (GaitReference reference in mydb.GaitReferences.OrderBy(g => g.Name).ToList())
                    table.Rows.Add(reference.DateBuild, reference.Name, (object)reference.TestCount ?? DBNull.Value, (object)reference.Speed ?? DBNull.Value, (object)reference.Cadence ?? DBNull.Value, reference.GaitReferenceId);
                return table;
            }
        }

        void ClearInfoTextBox()
        {
            infoTextBox.Clear();
        }

        /// <summary>
        /// Appends the lines to the information box, in the given colour.
        /// </summary>
        void LogInfo(string[] message, Color color, FontStyle style = FontStyle.Regular)
        {
            // A TextBox has a single ForeColor, so the new colour repaints every earlier line too;
            // style is not used.
            infoTextBox.ForeColor = color;
            infoTextBox.AppendText(string.Join(Environment.NewLine, message) + Environment.NewLine);
        }

        /// <summary>
        /// Binds the tests, sorts them, hides the id, renames and formats columns by position, then
        /// restores the saved selection. Any failure is shown as a message box instead of being
        /// thrown.
        /// </summary>
        void CreateDataTableToGridDataTable(DataTable dataTable)
        {
            try
            {
                // A null table leaves the grid as it is.
                if (dataTable == null)
                    return;

                // Saves the selected row before rebinding, so that the same position can be
                // reselected once the new data is shown; with none selected, the saved row stays.
                if (dataGridView1.SelectedCells.Count > 0)
                {
                    var index = dataGridView1.SelectedCells[0].RowIndex;
                    if (index != -1)
                        leftColumnSelectionRow = middleColumnSelectionRow = index;
                }

                // The table goes through the reused binding source, so the grid keeps one data
                // source object.
                bindingSource1.DataSource = dataTable;
                dataGridView1.DataSource = bindingSource1;

                // The tests are sorted by the patient's name until another sort column is kept.
                dataGridView1.Sort(dataGridView1.Columns[previousLeftColumnSortedColumn], previousLeftColumnSortListSortDirection);

                // Rebinding and sorting set a current cell; its selection is removed so that only
                // the restored row ends up selected.
                if (dataGridView1.CurrentCell != null)
                    dataGridView1.CurrentCell.Selected = false;

                dataGridView1.Columns["id"].Visible = false;

                if (dataGridView1.Columns.Count == 0)
                {
                    dataGridView1.Columns.Add(new DataGridViewColumn());
                }
                // The grid needs at least four columns, or ElementAt(3) throws into the catch
                // below. Only the grid columns are renamed; the DataTable keeps "Date".
                dataGridView1.Columns.OfType<DataGridViewColumn>().ElementAt(0).Name = "Name";
                dataGridView1.Columns.OfType<DataGridViewColumn>().ElementAt(1).Name = "FirstName";
                // The fourth column, the test date, is renamed so the format line below can find
                // it.
                dataGridView1.Columns.OfType<DataGridViewColumn>().ElementAt(3).Name = "MetadataTimeUTC";
                // The last column is the id, hidden here a second time by position.
                dataGridView1.Columns.OfType<DataGridViewColumn>().Last().Visible = false;

                dataGridView1.Columns[0].Width = 200;
                dataGridView1.Columns[1].Width = 200;

                if (dataGridView1.Columns.GetColumnCount(DataGridViewElementStates.Visible) > 0)
                {
                    dataGridView1.Columns["Name"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    dataGridView1.Columns["FirstName"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                // Applies to the renamed date column, shown to the minute.
                dataGridView1.Columns["MetadataTimeUTC"].DefaultCellStyle.Format = "dd/MM/yyyy HH:mm";

                if (dataGridView1.Rows.Count > 0)
                {
                    // A saved index beyond the new row count is left unused, so after a shorter
                    // reload nothing is selected.
                    if (leftColumnSelectionRow >= 0 && leftColumnSelectionRow < dataGridView1.Rows.Count)
                    {
                        dataGridView1.CurrentCell = dataGridView1.Rows[leftColumnSelectionRow].Cells[0];
                        dataGridView1.FirstDisplayedScrollingRowIndex = leftColumnSelectionRow;
                        dataGridView1.Rows[leftColumnSelectionRow].Selected = true;
                    }
                }
            }
            catch (Exception e)
            {
                var sb = new StringBuilder();
                if (e.InnerException?.InnerException?.Message.Contains("42S22") == true)
                    sb.AppendLine("Column in ORDER BY position is deleted");
                if (e.InnerException?.InnerException?.Message.Contains("42S02") == true)
                    sb.AppendLine("Table id deleted");
                if (e.InnerException?.InnerException?.Message.Contains("42601") == true)
                    sb.AppendLine("Excedent 'ANY(array)' syntax problem");
                if (e.InnerException?.Message.Contains("Invalid column name") == true)
                    sb.AppendLine("id>0 may be missing (besides) in where string");
                if (e.InnerException?.InnerException?.Message.Contains("42601") == true)
                    sb.AppendLine("Parenthesis syntax problem");
                    else
                    sb.AppendLine(e.Message);

                m.Show(sb.ToString());
            }
        }

        /// <summary>
        /// Binds the gait reference list, sorts it by its second column, the reference name, and
        /// hides the id.
        /// </summary>
        void CreateDataTableToBottomGridDataTable(DataTable dataTable)
        {
            try
            {
                if (dataTable == null)
                    return;

                bindingSource2.DataSource = dataTable;
                dataGridView4.DataSource = bindingSource2;

                // Always ascending by name, unlike the test grid, which uses the remembered sort.
                dataGridView4.Sort(dataGridView4.Columns[1], System.ComponentModel.ListSortDirection.Ascending);

                if (dataGridView4.CurrentCell != null)
                    dataGridView4.CurrentCell.Selected = false;

                dataGridView4.Columns["id"].Visible = false;

                if (dataGridView4.Columns.Count == 0)
                {
                    dataGridView4.Columns.Add(new DataGridViewColumn());
                }
                // Grid columns are renamed by position: the build date column becomes "Type", and
                // the name column keeps "Name".
                dataGridView4.Columns.OfType<DataGridViewColumn>().ElementAt(0).Name = "Type";
                dataGridView4.Columns.OfType<DataGridViewColumn>().ElementAt(1).Name = "Name";
                dataGridView4.Columns.OfType<DataGridViewColumn>().Last().Visible = false;

                dataGridView4.Columns[0].Width = 200;
                dataGridView4.Columns[1].Width = 200;

                if (dataGridView4.Columns.GetColumnCount(DataGridViewElementStates.Visible) > 0)
                {
                    dataGridView4.Columns["Type"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    dataGridView4.Columns["Name"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }

                // Uses the test grid's saved index; since ClearSelection follows, it only sets the
                // current cell and the scroll position.
                if (dataGridView4.Rows.Count > 0)
                {
                    if (leftColumnSelectionRow >= 0 && leftColumnSelectionRow < dataGridView4.Rows.Count)
                    {
                        dataGridView4.CurrentCell = dataGridView4.Rows[leftColumnSelectionRow].Cells[0];
                        dataGridView4.FirstDisplayedScrollingRowIndex = leftColumnSelectionRow;
                        dataGridView4.Rows[leftColumnSelectionRow].Selected = true;
                    }
                }

                // Leaves no reference selected after a reload.
                dataGridView4.ClearSelection();
            }
            catch (Exception e)
            {
                var sb = new StringBuilder();
                // Append adds no line breaks, so several matching hints run together in one line.
                if (e.InnerException?.InnerException?.Message.Contains("42S22") == true)
                    sb.Append("Column in ORDER BY position is deleted");
                if (e.InnerException?.InnerException?.Message.Contains("42S02") == true)
                    sb.Append("Table is deleted");
                if (e.InnerException?.InnerException?.Message.Contains("42601") == true)
                    sb.Append("'ANY(array)' then ')' expected");
                else
                    sb.Append(e.Message);

                m.Show(sb.ToString());
            }
        }

        /// <summary>
        /// Only the box is emptied; the tests are read from it the next time populateDataGrid runs.
        /// </summary>
        void ResetSearch()
        {
            searchTextBox.Clear();
        }

        bool resetSearch()
        {
            return true;
        }

        /// <summary>
        /// Builds the gait reference named in the name box from the stored gait results of the
        /// tests chosen in the list; the reference is stored with its values, then listed (and the
        /// close button closes the window).
        /// </summary>
        private void onCloseButtonClicked(object sender, EventArgs e)
        {
            // The ids of the selected test rows; the name comes from textBox1, trimmed.
            List<int> testsIds = GetSelectedIds();
            string name = textBox1.Text.Trim();
            if (name.Length == 0 || testsIds.Count == 0)
            {
                LogError(new[] { "Name the reference and choose its tests." }, Color.Red);
                return;
            }
            using (EFcBioModel mydb = SelectedMydb())
            {
                // A name already in use stops the build before anything is created.
                if (mydb.IsGaitReferenceExists(name))
                {
                    LogError(new[] { name + ": this reference already exists." }, Color.Red);
                    return;
                }
                // The build time is the local time.
                GaitReference reference = GaitReference.Create(name, DateTime.Now);
                // The left and right spatio-temporal references start empty and are filled from
                // each test's parameters by side.
                int count = GaitResultCreate(mydb, testsIds, reference,
                    SpatioTempParamRef.Create(Side.Left, 0, reference), SpatioTempParamRef.Create(Side.Right, 0, reference));
                // Adding the reference and saving stores it together with whatever
                // GaitResultCreate attached to it.
                mydb.GaitReferences.Add(reference);
                mydb.SaveChanges();
                LogInfo(new[] { $"{name}: {count} tests" }, Color.Black);
                // Raised after SaveChanges, so subscribers get a reference that is already stored.
                GaitRefenceChanged?.Invoke(this, new GaitReferenceEventArgs(reference));
            }
            // Runs after the using block closes, with its own context, so the new reference is
            // listed.
            CreateDataTableToBottomGridDataTable(GaitReferencesToDataTable());
            // Only "Build and close" closes the window; initButton keeps it open.
            if (sender == closeButton)
                Close();
        }

        void FiltersGroupBox_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The base handler runs first; then both grids are filled, so the tests and the references
        /// are shown from the start.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ClearInfoTextBox();
            EMacExtractor.Acquisition.CurDataFile();
            populateDataGrid();
            CreateDataTableToBottomGridDataTable(GaitReferencesToDataTable());
        }

        /// <summary>
        /// Errors go to the same information box as other messages, only in the colour given.
        /// </summary>
        void LogError(string[] message, Color color, FontStyle style = FontStyle.Regular)
        {
            LogInfo(message, color, style);
        }

        /// <summary>
        /// Empties the search box only.
        /// </summary>
        private void LeftColumnResetFiltersButton_Click(object sender, EventArgs e)
        {
            ResetSearch();
        }

        /// <summary>
        /// Handles selection changes and key releases on the reference grid. With no cell selected
        /// the selection is cleared; any exception, such as a null CurrentRow, is swallowed.
        /// </summary>
        void StepsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                DataGridView tableGridView = (DataGridView)sender;

                if (tableGridView.SelectedCells.Count == 0)
                {
                    tableGridView.ClearSelection();
                    return;
                }

                EFcBioModel mydb = SelectedMydb();

                int result = Convert.ToInt32(tableGridView.CurrentRow.Cells["id"].Value);
            }
            catch (Exception)
            {
            }
        }

        void StepsDataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            StepsDataGridView_SelectionChanged(sender, e);
        }

        /// <summary>
        /// The test ids of the selected rows of the left grid; with no selection the list is empty.
        /// </summary>
        List<int> GetSelectedIds()
        {
            List<int> results = new List<int>();

            DataGridView dataGridView = dataGridView1;

            DataGridViewSelectedRowCollection selectedRows = dataGridView.SelectedRows;
            foreach (DataGridViewRow row in selectedRows)
            {
                results.Add(Convert.ToInt32(row.Cells["id"].Value));
            }
            return results;
        }

        /// <summary>
        /// Adds the stored gait results of the tests to the reference: their global gait
        /// parameters, and their spatio-temporal parameters to the left (mvtl) and right (mvtr)
        /// ones; links the tests to it and returns how many were found.
        /// </summary>
        int GaitResultCreate(EFcBioModel mydb, List<int> selectedTestsIds, GaitReference reference,
            SpatioTempParamRef mvtl, SpatioTempParamRef mvtr)
        {
            // selectedTestsIds is an in-memory list, so each id runs its own query for that test,
            // with its gait parameters, spatio-temporal parameters and patient. An id with no test
            // adds nothing, and a repeated id adds the test twice.
            var results = (
                from tid in selectedTestsIds
                from owner in mydb.Tests.Include(t => t.GlobalGaitParams).Include(t => t.SpatioTempParams).ThenInclude(s => s.Parameters)
                    .Include(t => t.Patient).Where(owner => owner.TestId == tid)

                select new
                {
                    sessionId = tid,
                    owner
                }).ToList();
            // The three references are opened before any record is added and closed only after the
            // last test.
            reference.BeginUpdate();
            mvtl.BeginUpdate();
            mvtr.BeginUpdate();
            foreach (var result in results)
            {
                foreach (GlobalGaitParam ggp in result.owner.GlobalGaitParams)
                    reference.AddRecord(ggp);
                // Each parameter goes to mvtl when its side is Left and to mvtr otherwise.
                foreach (SpatioTempParam stp in result.owner.SpatioTempParams)
                    (stp.Side == Side.Left ? mvtl : mvtr).AddRecord(stp);
                // Each found test is linked to the reference by its test id and its loaded entity.
                reference.GaitRefTests.Add(GaitRefTest.Create(0, result.sessionId, result.owner, reference));
            }
            reference.EndUpdate();
            mvtl.EndUpdate();
            mvtr.EndUpdate();
            // Counts found tests, so ids with no test are left out.
            reference.TestCount = results.Count;
            // Tests of patients 3, 3 and 8 give 2; a test with no patient adds null, which counts
            // as one more distinct value.
            reference.PatientCount = results.Select(r => r.owner.Patient?.PatientId).Distinct().Count();
            return results.Count;
        }

        private void GaitRefBuilderForm_LocationChanged(object sender, EventArgs e)
        {
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void panel1_LocationChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the tests and the search on the left, the build controls and the
        /// reference list on the right. KeyPreview sends Ctrl+C to the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.initButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.leftColumnResetFiltersButton = new System.Windows.Forms.Button();
            this.infoTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dataGridView4 = new System.Windows.Forms.DataGridView();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.searchTextBox = new IxlaLix.AutoCompleteTextBox();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(900, 578);
            this.splitContainer1.SplitterDistance = 540;
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel1.Controls.Add(this.searchTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.leftColumnResetFiltersButton);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.LocationChanged += new System.EventHandler(this.panel1_LocationChanged);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView4);
            this.splitContainer1.Panel2.Controls.Add(this.initButton);
            this.splitContainer1.Panel2.Controls.Add(this.closeButton);
            this.splitContainer1.Panel2.Controls.Add(this.infoTextBox);
            this.splitContainer1.Panel2.Controls.Add(this.label4);
            this.splitContainer1.Panel2.Controls.Add(this.label5);
            this.splitContainer1.Panel2.Controls.Add(this.textBox1);
            this.splitContainer1.Panel2.Controls.Add(this.label6);
            this.splitContainer1.Panel2.Controls.Add(this.checkBox1);
            this.splitContainer1.Panel2.Controls.Add(this.button1);
            this.splitContainer1.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // initButton
            // 
            this.initButton.Name = "initButton";
            this.initButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.initButton.Text = "Build the reference of the chosen tests";
            this.initButton.Click += new System.EventHandler(this.InitButton_Click);
            // 
            // label1
            // 
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.Name = "label3";
            // 
            // closeButton
            // 
            this.closeButton.Name = "closeButton";
            this.closeButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.closeButton.Text = "Build and close";
            this.closeButton.Click += new System.EventHandler(this.onCloseButtonClicked);
            // 
            // leftColumnResetFiltersButton
            // 
            this.leftColumnResetFiltersButton.Name = "leftColumnResetFiltersButton";
            this.leftColumnResetFiltersButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.leftColumnResetFiltersButton.Text = "Clear the search";
            this.leftColumnResetFiltersButton.Click += new System.EventHandler(this.LeftColumnResetFiltersButton_Click);
            // 
            // infoTextBox
            // 
            this.infoTextBox.Multiline = true;
            this.infoTextBox.Name = "infoTextBox";
            this.infoTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.infoTextBox.Height = 80;
            // 
            // label4
            // 
            this.label4.Name = "label4";
            // 
            // label5
            // 
            this.label5.Name = "label5";
            // 
            // textBox1
            // 
            this.textBox1.Name = "textBox1";
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolTip.SetToolTip(this.textBox1, "Name of the new reference");
            // 
            // dataGridView4
            // 
            this.dataGridView4.AllowUserToAddRows = false;
            this.dataGridView4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView4.Name = "dataGridView4";
            this.dataGridView4.ReadOnly = true;
            this.dataGridView4.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView4.SelectionChanged += new System.EventHandler(this.StepsDataGridView_SelectionChanged);
            this.dataGridView4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StepsDataGridView_KeyUp);
            // 
            // label6
            // 
            this.label6.Name = "label6";
            // 
            // checkBox1
            // 
            this.checkBox1.Name = "checkBox1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // searchTextBox
            // 
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // button1
            // 
            this.button1.Name = "button1";
            // 
            // GaitRefBuilderForm
            // 
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.KeyPreview = true;
            this.Name = "GaitRefBuilderForm";
            this.Text = "Gait references";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HumaidForm_KeyDown);
            this.LocationChanged += new System.EventHandler(this.GaitRefBuilderForm_LocationChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
