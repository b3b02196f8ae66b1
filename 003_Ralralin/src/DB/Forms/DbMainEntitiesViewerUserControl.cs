/*
 * Lists either referents or patients from the database in one read-only grid, filtered by a search
 * box. The constructor fixes the kind of entity, and UpdateContents (or OnLogIn) rebuilds the
 * grid. A context from getDbContextDlg fills a fresh DataTable, which is bound through
 * operatorBindingSource, sorted by a remembered static sort state, filtered by the search text,
 * and then has the previous row index reselected. A double-click raises an event carrying the
 * row's entity, looked up by its hidden id. The Delete key removes the selected rows once the user
 * confirms, then reloads. A second path lists tests in the same grid through testTable and
 * testBindingSource.
 */
#pragma warning disable IDE1006, IDE0017, 169, 649

using Microsoft.EntityFrameworkCore;
using m = System.Windows.Forms.MessageBox;

namespace Ralralin.DB.Forms
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Ralralin.UserControls;

    public partial class DbMainEntitiesViewerUserControl : UserControl
    {
        /// <summary>
        /// Raised through OnNewDataBaseInfo, which LogError calls; LastSqlCommandStatus is raised
        /// through OnLastSqlCommandStatus.
        /// </summary>
        public event EventHandler<DataBaseInfoEventArgs> NewDataBaseInfo = null;
        public event EventHandler<DataBaseInfoEventArgs> LastSqlCommandStatus = null;

        /// <summary>
        /// In Patient mode a double-click raises PatientDoubleClick with a TestEventArgs; in any
        /// other mode it raises ReferentDoubleClick with a PatientEventArgs.
        /// </summary>
        public event EventHandler<TestEventArgs> PatientDoubleClick = null;
        public event EventHandler<PatientEventArgs> ReferentDoubleClick = null;

        /// <summary>
        /// The table now bound to the grid, whether it holds operators or patients, since
        /// PatientBindDataTable stores its table here too.
        /// </summary>
        DataTable operatorTable = null;
        /// <summary>
        /// Set to the row count each time a table is bound; the test cancel button overwrites it
        /// with the row count of the old test table.
        /// </summary>
        int initialOperatorTableRowsCount = 0;
        BindingSource operatorBindingSource = null;

        /// <summary>
        /// The test list, bound to the same referentDataGridView, so binding it replaces the
        /// operator or patient rows.
        /// </summary>
        DataTable testTable = null;
        BindingSource testBindingSource = null;

        static string previousTestSortedColumn = null;
        // https://learn.microsoft.com/fr-fr/dotnet/api/system.componentmodel.listsortdirection?view=net-7.0
        static System.ComponentModel.ListSortDirection previousTestSortListSortDirection = System.ComponentModel.ListSortDirection.Ascending;

        int previousArriereColumnSelection = -1;
        int previousAvantColumnSelection = -1;
        int previousDroiteColumnSelection = -1;

        /// <summary>
        /// Fixed by the constructor, since the setter is private; it picks the table, the sort
        /// state and the double-click event.
        /// </summary>
        public MainEntitiesTypes MainEntitiesType { get; private set; } = MainEntitiesTypes.Operator;

        /// <summary>
        /// To be displayed or not
        /// </summary>
        public bool VisibleAtStartup { get; set; } = true;

        /// <summary>
        /// Any method that returns an EFcBioModel; the double-click and Delete handlers dispose
        /// what it returns, so each call should hand over a context that the caller may dispose.
        /// </summary>
        public delegate EFcBioModel GetDbContextDlg();

        /// <summary>
        /// Stays the application's context until Init replaces it.
        /// </summary>
        GetDbContextDlg getDbContextDlg = DBSetupForm.GetAppDbContext;

        string wantedSearchTextsPreviousString = "";
        string oldWantedSearchTextsString = "";

        /// <summary>
        /// A column name and a direction, reapplied to the grid after every rebind so that
        /// reloading keeps the user's sort.
        /// </summary>
        class LastSortState
        {
            public string Name = "Name";
            public System.ComponentModel.ListSortDirection Direction;
        }

        /// <summary>
        /// These sort states are static, so every instance of the control shares the last patient
        /// and referent sort. Name starts as "Name", a column of both the operator and the patient
        /// tables, until a grid raises Sorted.
        /// </summary>
        static LastSortState lastPatientSortState = new LastSortState(),
            lastReferentSortState = new LastSortState();

        private System.ComponentModel.IContainer components = null;
        private Button operatorCancelButton;
        private Button referentCancelFiltersButton;
        private IxlaLix.AutoCompleteTextBox searchTextBox;
        private Button testCancelButton;
        private DataGridView referentDataGridView;
        private ToolTip toolTip;

        /// <summary>
        /// MainEntitiesType is set before InitializeComponent, and Name is set after it, because
        /// the designer code assigns its own Name, which this switch then overrides. For
        /// Test_Acquisition the designer name stays. No data is loaded here; that waits for
        /// UpdateContents.
        /// </summary>
        public DbMainEntitiesViewerUserControl(MainEntitiesTypes mainEntitiesType = MainEntitiesTypes.Operator)
        {
            this.MainEntitiesType = mainEntitiesType;
            InitializeComponent();

            switch (this.MainEntitiesType)
            {
                case MainEntitiesTypes.Operator:
                case MainEntitiesTypes.PGP:
                case MainEntitiesTypes.OPL:
                    Name = "Referent";
                    break;
                case MainEntitiesTypes.Patient:
                    Name = "Patients";
                    break;
                case MainEntitiesTypes.Test_Acquisition:
                    break;
                default:     // système ne devrait pas arriver là
                    m.Show("This case: " + this.MainEntitiesType + " is not yet handled", "Warning!!!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }

        /// <summary>
        /// The operator list is rebuilt and filtered. Sorted is then hooked, so that a user's click
        /// on a header is stored in lastReferentSortState and survives the next reload.
        /// </summary>
        void InitializeViewerForOperators()
        {
            OperatorInitGridView();
            ResetSearch();

            DataGridView refGridView = this.referentDataGridView;
            refGridView.Sorted += GridView_Sorted;
        }

        /// <summary>
        /// Call this before UpdateContents, so that the grid is read through the given context
        /// source.
        /// </summary>
        public void Init(GetDbContextDlg getDbContextDlg)
        {
            this.getDbContextDlg = getDbContextDlg;
        }

        /// <summary>
        /// Any reload after a login goes through UpdateContents, so the type of entity decides what
        /// is loaded.
        /// </summary>
        private void OnLogIn(object sender, EventArgs e)
        {
            UpdateContents();
        }

        /// <summary>
        /// Operator, PGP and OPL share the referent path, Patient has its own, and Test_Acquisition
        /// loads nothing here.
        /// </summary>
        public void UpdateContents()
        {
            switch (MainEntitiesType)
            {
                case MainEntitiesTypes.Operator:
                case MainEntitiesTypes.PGP:
                case MainEntitiesTypes.OPL:
                    InitializeViewerForOperators();
                    break;
                case MainEntitiesTypes.Patient:
                    PatientInitGridView();
                    break;
                case MainEntitiesTypes.Test_Acquisition:
                    break;
                default:     // système ne devrait pas arriver ici
                    var mess = "This case: " + MainEntitiesType + " is not yet handled";
                    m.Show(mess, "Warning!!!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }

        /// <summary>
        /// The message array must hold at least one string, because Last throws on an empty one.
        /// e.Message is the same array, so the edit below also changes the caller's array.
        /// </summary>
        void LogError(string[] message, Color color, FontStyle style = FontStyle.Regular)
        {
            DataBaseInfoEventArgs e = new DataBaseInfoEventArgs();

            string der = message.Last();
            if (der == null)
                der = "";
            e.Message = message;
            // A trailing 'ï' is replaced by a backslash; for example "dirï" becomes "dir\". A null
            // last string is treated as empty and left alone.
            if (der.Length > 0 && der.Last<char>() == 'ï')  // må is not recognized during reading
                e.Message[e.Message.Length - 1] = der.Substring(0, der.Length - 1) + '\\';

            e.Color = color;
            e.Style = style;
            OnNewDataBaseInfo(e);
        }

        /// <summary>
        /// Maps the four known table names to display names; any other name is returned unchanged.
        /// </summary>
        string TableNameToModelName(string a)
        {
            switch (a)
            {
                case "AcquisitionConditions":
                    return "Acquisition Condition";
                case "TestTypes":
                    return "Protocole Type";
                case "TestValDisp":
                    return "Analyse Finale";
                case "Operators":
                    return "Referent";
                default:
                    return a;
            }
        }

        /// <summary>
        /// Every column gets 200 pixels, whatever its name.
        /// </summary>
        int DataGridView_ColumnWidth(string a)
        {
            return 200;
        }

        int TextWidth(Image img, int lines)
        {
            GraphicsUnit unit = GraphicsUnit.Inch;
            // With lines below 1 the image width is returned. Otherwise, with a height of 100, a
            // bounds width of 50 and 2 lines, the result is 100·72·50 / (2·0.5984·2) = 360000 /
            // 2.3936 ≈ 150401, with the fraction truncated by the cast.
            return (lines < 1) ? img.Width : (int)(img.Height * 72 * img.GetBounds(ref unit).Width / (2 * 0.5984 * lines));
        }

        /// <summary>
        /// With no subscribers the null-conditional call does nothing.
        /// </summary>
        void OnNewDataBaseInfo(DataBaseInfoEventArgs e)
        {
            NewDataBaseInfo?.Invoke(this, e);
        }

        void OnLastSqlCommandStatus(DataBaseInfoEventArgs e)
        {
            LastSqlCommandStatus?.Invoke(this, e);
        }

        /// <summary>
        /// Hooked only by InitializeViewerForOperators, so it writes the referent sort state,
        /// whichever grid raised it.
        /// </summary>
        void GridView_Sorted(object sender, EventArgs e)
        {
            DataGridView grid = (DataGridView)sender;

            DataGridViewColumn col1 = grid.SortedColumn;
            lastReferentSortState.Name = col1.Name;
            // An Ascending glyph is stored as Ascending, and any other glyph, None included, as
            // Descending.
            lastReferentSortState.Direction = (col1.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending;
        }

        /// <summary>
        /// Builds the referent table with the columns Name, FirstName, MetadataTimeUTC and a hidden
        /// id. Only the Operator case fills rows; Patient and Test_Acquisition get an empty table.
        /// </summary>
        DataTable OperatorCreateDataTable()
        {
            EFcBioModel mydb = getDbContextDlg();

            DataTable operatorTable = new DataTable();
            operatorTable.Columns.Add("Name", typeof(string));
            operatorTable.Columns.Add("FirstName", typeof(string));
            operatorTable.Columns.Add("MetadataTimeUTC", typeof(DateTime));
            operatorTable.Columns.Add("id", typeof(int));

            ArrayList idByName = new ArrayList();
            switch (MainEntitiesType)
            {
                case MainEntitiesTypes.Operator:
                    // AsEnumerable brings the referents into memory, so the ordering can use
                    // ApplyRemovers, which the database cannot run. The key is the unaccented
                    // lower-case last name followed by the first name, so "Émile" sorts as
                    // "emile".
                    var res2 = mydb.Referents.Include(pp => pp.Person).AsEnumerable().OrderBy(pp => ApplyRemovers(pp.LastName).ToLower() + ApplyRemovers(pp.FirstName.ToLower()));     // sorting works here

                    foreach (Referent p in res2)
                    {
                        // Null names become empty strings and a null MetadataTimeUTC becomes
                        // DBNull, so that the typed columns accept the row.
                        operatorTable.Rows.Add(p.LastName ?? "", p.FirstName ?? "", (object)p.MetadataTimeUTC ?? DBNull.Value, p.ReferentId);
                        idByName.Add(p.ReferentId);       // same as the key in the local cache
                    }
                    break;
                // For PGP and OPL an exception is thrown here instead of returning a table.
                case MainEntitiesTypes.PGP:
                    throw new Exception();
                case MainEntitiesTypes.OPL:
                    throw new Exception();
            }
            return operatorTable;
        }

        /// <summary>
        /// Rebuilds the referent list while keeping the search text, the sort and the position of
        /// the current row. The row is found again by index, not by entity, so after a reload the
        /// same position is selected even if another referent now sits there.
        /// </summary>
        void OperatorInitGridView()
        {
            EFcBioModel mydb = getDbContextDlg();

            var referentCount = mydb.Referents.Count();
            // UpdateSearch() update the datagrid view... surely irrelevant here

            var filterString = searchTextBox.Text.Trim();
            // Read before rebinding, because a new DataSource resets the current row.
            int lastRowIndex = referentDataGridView.CurrentRow != null ? referentDataGridView.CurrentRow.Index : -1;

            // Binding already sorts once; the Sort below applies the same state again after the
            // table is replaced.
            OperatorBindDataTable(OperatorCreateDataTable());

            // Before the user has sorted, lastReferentSortState.Name is "Name", so the list is
            // sorted by name.
            this.referentDataGridView.Sort(this.referentDataGridView.Columns[lastReferentSortState.Name],
                lastReferentSortState.Direction);

            searchTextBox.Text = filterString;

            ResetSearch();

            // If row 5 was current and only 3 rows remain, the loop ends without a match and
            // nothing is selected.
            if (lastRowIndex >= 0)
            {
                referentDataGridView.ClearSelection();

                int i = 0;
                foreach (DataGridViewRow row in referentDataGridView.Rows)
                {
                    if (i == lastRowIndex)
                    {
                        // Scrolls so that the restored row is the top visible one.
                        referentDataGridView.FirstDisplayedScrollingRowIndex = lastRowIndex;
                        row.Selected = true;
                        break;
                    }
                    i++;
                }
                // The row may be gone, the last one deleted: then there is no current cell.
                if (referentDataGridView.CurrentCell != null)
                    referentDataGridView.CurrentCell.Selected = false;
            }
            else referentDataGridView.ClearSelection();
        }

        /// <summary>
        /// The same steps as OperatorInitGridView, but with the patient table and
        /// lastPatientSortState, and without hooking Sorted.
        /// </summary>
        void PatientInitGridView()
        {
            // ici en effet il s'agit de patient !!

            EFcBioModel mydb = getDbContextDlg();

            var referentCount = mydb.Patients.Count();
            // UpdateSearch() update the datagrid view... surely irrelevant here

            var filterString = searchTextBox.Text.Trim();
            int lastRowIndex = referentDataGridView.CurrentRow != null ? referentDataGridView.CurrentRow.Index : -1;

            PatientBindDataTable(PatientCreateDataTable());

            this.referentDataGridView.Sort(this.referentDataGridView.Columns[lastPatientSortState.Name],
                lastPatientSortState.Direction);

            searchTextBox.Text = filterString;

            ResetSearch();

            if (lastRowIndex >= 0)
            {
                referentDataGridView.ClearSelection();

                int i = 0;
                foreach (DataGridViewRow row in referentDataGridView.Rows)
                {
                    if (i == lastRowIndex)
                    {
                        referentDataGridView.FirstDisplayedScrollingRowIndex = lastRowIndex;
                        row.Selected = true;
                        break;
                    }
                    i++;
                }
                // The row may be gone, the last one deleted: then there is no current cell.
                if (referentDataGridView.CurrentCell != null)
                    referentDataGridView.CurrentCell.Selected = false;
            }
            else referentDataGridView.ClearSelection();
        }

        /// <summary>
        /// Builds the patient table: names, birth date, creation date as MetadataTimeUTC,
        /// "Group/SubGroup" as Crossing, and a hidden id.
        /// </summary>
        DataTable PatientCreateDataTable()
        {
            EFcBioModel mydb = getDbContextDlg();

            DataTable patientTable = new DataTable();
            patientTable.Columns.Add("Name", typeof(string));
            patientTable.Columns.Add("FirstName", typeof(string));
            patientTable.Columns.Add("BirthDate", typeof(DateTime));
            patientTable.Columns.Add("MetadataTimeUTC", typeof(DateTime));
            patientTable.Columns.Add("Crossing", typeof(string));
            patientTable.Columns.Add("id", typeof(int));

            // Here the ordering runs in the database query, by lower-cased last name and then
            // first name, before any rows are read.
            var query = mydb.Patient.OrderBy(p => p.Person.LastName.ToLower()).ThenBy(p => p.Person.FirstName.ToLower());
            // The projection reads only the listed fields, so no entity needs its related data
            // loaded.
            var res = query.Select(y => new
            {
                Name = y.Person.LastName,
                y.Person.FirstName,
                y.BirthDate,
                MetadataTimeUTC = y.CreationDate,
                CrossValue = y.SubjectCategory.Group + "/" + y.SubjectCategory.SubGroup,
                Id = y.PatientId
            });

            int max = 0;
            foreach (var p in res)
            {
                patientTable.Rows.Add(p.Name ?? "", p.FirstName ?? "", p.BirthDate.ToShortDateString(), p.MetadataTimeUTC, p.CrossValue, p.Id);
                max++;
                // Reading stops after 1000 rows, so at most the first 1000 patients in name order
                // are listed.
                if (max == 1000)
                    break;
            }
            return patientTable;
        }

        /// <summary>
        /// Empties the old table object before replacing it. The BindingSource is created once and
        /// reused, so the grid always stays bound to the same source.
        /// </summary>
        void OperatorBindDataTable(DataTable tableOperators)
        {
            if (operatorTable != null) operatorTable.Clear();

            operatorTable = tableOperators;

            if (operatorBindingSource == null)
            {
                operatorBindingSource = new BindingSource();
            }

            // Taken before OperatorBinding, while the count is still that of the fresh table.
            initialOperatorTableRowsCount = operatorTable.Rows.Count;

            OperatorBinding();

            referentDataGridView.Sort(referentDataGridView.Columns[lastReferentSortState.Name], lastReferentSortState.Direction);
        }

        /// <summary>
        /// Shares operatorTable and operatorBindingSource with the referent path, so the two lists
        /// never coexist in one control; only the sort state differs.
        /// </summary>
        void PatientBindDataTable(DataTable tableOperators)
        {
            if (operatorTable != null) operatorTable.Clear();

            operatorTable = tableOperators;

            if (operatorBindingSource == null)
            {
                operatorBindingSource = new BindingSource();
            }

            initialOperatorTableRowsCount = operatorTable.Rows.Count;

            OperatorBinding();

            referentDataGridView.Sort(referentDataGridView.Columns[lastPatientSortState.Name], lastPatientSortState.Direction);
        }

        /// <summary>
        /// The bound table must have the columns id, FirstName, MetadataTimeUTC and Name, plus
        /// BirthDate and Crossing in Patient mode, because each is looked up by name here.
        /// </summary>
        void OperatorBinding()
        {
            operatorBindingSource.DataSource = operatorTable;
            this.referentDataGridView.DataSource = operatorBindingSource;

            // The id column stays in the grid but hidden; the getters and the event handlers read
            // it from the rows.
            this.referentDataGridView.Columns["id"].Visible = false;
            this.referentDataGridView.Columns["FirstName"].HeaderText = "Prénom";
            this.referentDataGridView.Columns["MetadataTimeUTC"].HeaderText = "Métadonnée";

            this.referentDataGridView.Columns["Name"].Width = DataGridView_ColumnWidth("Name");
            this.referentDataGridView.Columns["FirstName"].Width = DataGridView_ColumnWidth("FirstName");
            switch (MainEntitiesType)
            {
                // Only patients have a birth date and a crossing column to size and format.
                case MainEntitiesTypes.Patient:
                    this.referentDataGridView.Columns["BirthDate"].Width = DataGridView_ColumnWidth("BirthDate");
                    this.referentDataGridView.Columns["Crossing"].Width = DataGridView_ColumnWidth("Crossing");
                    this.referentDataGridView.Columns["Crossing"].HeaderText = "Center/Crossing";
                    referentDataGridView.Columns["BirthDate"].DefaultCellStyle.Format = "dd/MM/yyyy";
                    break;
            }

            this.referentDataGridView.Columns["MetadataTimeUTC"].Width = DataGridView_ColumnWidth("MetadataTimeUTC");
            referentDataGridView.Columns["MetadataTimeUTC"].DefaultCellStyle.Format = "dd/MM/yyyy HH:mm";
        }

        /// <summary>
        /// Looks the referent up by exact last and first name, with Person loaded.
        /// </summary>
        private Referent SelectReferent(string name, string firstname)
        {
            EFcBioModel mydb = getDbContextDlg();

            var res = mydb.Referents.Include(o => o.Person).Where(o => o.Person.LastName == name && o.Person.FirstName == firstname);

            // The count runs as its own query and is checked only in debug builds; First throws
            // when no referent matches.
            Debug.Assert(res.Count() == 1);

            return res.First();
        }

        /// <summary>
        /// Only rows that pass the search filter are in the grid, so these are the ids now shown,
        /// in the current sort order.
        /// </summary>
        public List<int> GetDisplayedReferents()
        {
            List<int> results = new List<int>();

            DataGridView dataGridView = referentDataGridView;
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                results.Add(Convert.ToInt32(row.Cells["id"].Value));
            }
            return results;
        }

        /// <summary>
        /// doit être équivalent à GetDisplayedReferents si pas selection
        /// </summary>
        /// <returns></returns>
        public List<int> GetSelectedReferents()
        {
            // Reads the hidden id of each selected row; with no selection the list is empty.
            List<int> results = new List<int>();

            DataGridView dataGridView = referentDataGridView;

            DataGridViewSelectedRowCollection selectedRows = dataGridView.SelectedRows;
            foreach (DataGridViewRow row in selectedRows)
            {
                results.Add(Convert.ToInt32(row.Cells["id"].Value));
            }
            return results;
        }

        /// <summary>
        /// Reloads the referent list; OperatorInitGridView keeps the search text, so the filter is
        /// applied again afterwards.
        /// </summary>
        private void OperatorCancelOperatorBindingButton_Click(object sender, EventArgs e)
        {
            ResetSearch();
            OperatorInitGridView();
        }

        /// <summary>
        /// Matches on last name, first name and birth date together, with Person loaded.
        /// </summary>
        private Patient SelectPatient(string name, string firstname, DateTime birthDate)
        {
            EFcBioModel mydb = getDbContextDlg();

            var res = mydb.Patient.Include(o => o.Person).Where(o => o.Person.LastName == name && o.Person.FirstName == firstname && o.BirthDate == birthDate);

            Debug.Assert(res.Count() == 1);

            return res.First();
        }

        /// <summary>
        /// Reads the same grid as GetDisplayedReferents, so it returns patient ids only while the
        /// patient table is bound.
        /// </summary>
        public List<int> GetDisplayedPatients()
        {
            List<int> results = new List<int>();

            DataGridView dataGridView = referentDataGridView;
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                results.Add(Convert.ToInt32(row.Cells["id"].Value));
            }
            return results;
        }

        /// <summary>
        /// Ids of the selected rows, read from the shared grid.
        /// </summary>
        public List<int> GetSelectedPatients()
        {
            List<int> results = new List<int>();

            DataGridView dataGridView = referentDataGridView;

            DataGridViewSelectedRowCollection selectedRows = dataGridView.SelectedRows;
            foreach (DataGridViewRow row in selectedRows)
            {
                results.Add(Convert.ToInt32(row.Cells["id"].Value));
            }
            return results;
        }

        /// <summary>
        /// For a referent with a MetadataTimeUTC in Operator mode, the only effect is to clear the
        /// search so that every row shows again; no row is selected.
        /// </summary>
        public void SelectReferent(Referent referent)
        {
            if (MainEntitiesType != MainEntitiesTypes.Operator)
                return;

            var mydb = getDbContextDlg();

            // referent must not be null, since its MetadataTimeUTC is read here.
            if (referent.MetadataTimeUTC == null)
                return;

            clearSearchButton_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Clears the search text and shows every row again.
        /// </summary>
        private void ReferentCancelFiltersButton_Click(object sender, EventArgs e)
        {
            clearSearchButton_Click(sender, e);
        }

        public void UpdateTestContents()
        {
        }

        /// <summary>
        /// Replaces the grid's contents with a fresh test table; the binding source is created once
        /// and reused.
        /// </summary>
        void TestBindDataTable()
        {
            if (testTable != null)
                testTable.Clear();

            testTable = TestCreateDataTable();

            if (testBindingSource == null)
            {
                testBindingSource = new BindingSource();
            }

            TestBinding();
        }

        /// <summary>
        /// Binds the test table to the shared grid. An empty grid first gets one column, so that
        /// ElementAt(0) finds a column.
        /// </summary>
        void TestBinding()
        {
            testBindingSource.DataSource = testTable;
            referentDataGridView.DataSource = testBindingSource;

            if (referentDataGridView.Columns.Count == 0)
            {
                referentDataGridView.Columns.Add(new DataGridViewColumn());
            }
            // The first column, Folder from TestCreateDataTable, is renamed to an empty name and
            // hidden, and is then found again under that name to set its width.
            referentDataGridView.Columns.OfType<DataGridViewColumn>().ElementAt(0).Name = "";
            this.referentDataGridView.Columns.OfType<DataGridViewColumn>().ElementAt(0).Visible = false;

            this.referentDataGridView.Columns[""].Width = DataGridView_ColumnWidth("TestId");
        }

        DataTable TestCreateDataTable()
        {
            EFcBioModel mydb = getDbContextDlg();

            // Tests are read in TestId order; the loop below keeps at most 1000 of them.
            var res3 = mydb.Test.OrderBy(pp => pp.TestId);
            DataTable testTable = new DataTable();
            testTable.Columns.Add("Folder", typeof(string));
            testTable.Columns.Add("DateTimeLocal", typeof(string));

            testTable.Clear();
            int max = 0;
            foreach (Test p in res3)
            {
                // Only Folder and DateTimeLocal are filled, with no id column, so GetSelectedTests
                // and GetDisplayedTests return nothing for this table.
                testTable.Rows.Add(p.Reference ?? "", p.DateTimeCreation.ToString());
                max++;
                if (max == 1000)
                    break;
            }
            return testTable;
        }

        /// <summary>
        /// In Patient mode with a non-null patient, the only effect is to clear the search, so that
        /// every row shows.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            if (MainEntitiesType != MainEntitiesTypes.Patient)
                return;

            if (patient == null)
                return;

            clearSearchButton_Click(null, EventArgs.Empty);
        }

        public List<int> GetSelectedTests()
        {
            List<int> results = new List<int>();

            DataGridView dataGridView = referentDataGridView;
            // Returns an empty list when the bound table has no id column, as with the test table.
            if (!dataGridView.Columns.Contains("id"))
                return results;

            DataGridViewSelectedRowCollection selectedRows = dataGridView.SelectedRows;
            foreach (DataGridViewRow row in selectedRows)
            {
                results.Add(Convert.ToInt32(row.Cells["id"].Value));
            }
            return results;
        }

        public List<int> GetDisplayedTests()
        {
            List<int> results = new List<int>();

            DataGridView dataGridView = referentDataGridView;
            if (!dataGridView.Columns.Contains("id"))
                return results;

            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                results.Add(Convert.ToInt32(row.Cells["id"].Value));
            }
            return results;
        }

        private void TestCancelOperatorBindingButton_Click(object sender, EventArgs e)
        {
            // Emptying the search box raises TextChanged, which also clears the operator filter
            // through ResetSearch.
            ResetTestSearch(false);
            // Reads testTable before TestBindDataTable replaces it, so this count belongs to the
            // old table; before the first list there is none, and the count is 0.
            initialOperatorTableRowsCount = testTable?.Rows.Count ?? 0;
            TestBindDataTable();
        }

        /// <summary>
        /// Shows only the rows whose name or first name contains the text of the search box; all
        /// rows when it is empty.
        /// </summary>
        void ResetSearch()
        {
            // Before any operator or patient table is bound there is nothing to filter.
            if (operatorBindingSource == null)
                return;
            // Escapes the text for a DataView LIKE: a quote is doubled, and [, % and * are put in
            // brackets so they match literally. "O'Brien" becomes "O''Brien".
            string text = searchTextBox.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            // Matches the text anywhere in Name or FirstName, both present in the referent and
            // patient tables. A DataTable compares case-insensitively by default, so "dup" finds
            // "Dupont".
            operatorBindingSource.Filter = text.Length == 0 ? null : $"Name LIKE '%{text}%' OR FirstName LIKE '%{text}%'";
        }

        /// <summary>
        /// With keepText false the box is emptied too; the test filter is removed either way.
        /// </summary>
        void ResetTestSearch(bool keepText)
        {
            if (!keepText)
                searchTextBox.Text = "";
            if (testBindingSource != null)
                testBindingSource.Filter = null;
        }

        void clearSearchButton_Click(object sender, EventArgs e)
        {
            searchTextBox.Text = "";
            // Called explicitly, so that the empty filter is applied even if emptying the box
            // raises no change event.
            ResetSearch();
        }

        /// <summary>
        /// The search follows the text as it is typed.
        /// </summary>
        void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke rebuilds the filter, so the list narrows as the user types.
            ResetSearch();
        }

        /// <summary>
        /// A double-click on a row asks for its patient (or operator) to be opened.
        /// </summary>
        void referentDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on a header (row -1), or in a table without an id, as the test table, is
            // ignored.
            if (e.RowIndex < 0 || !referentDataGridView.Columns.Contains("id"))
                return;
            int id = Convert.ToInt32(referentDataGridView.Rows[e.RowIndex].Cells["id"].Value);
            // The context is disposed as soon as the handlers return, so they receive an entity
            // whose context is already closed afterwards.
            using (EFcBioModel mydb = getDbContextDlg())
            {
                if (MainEntitiesType == MainEntitiesTypes.Patient)
                    PatientDoubleClick?.Invoke(this, new TestEventArgs(TestEventKinds.open, mydb.GetPatientFrom(id)));
                else
                    ReferentDoubleClick?.Invoke(this, new PatientEventArgs(PatientEventKind.open, mydb.GetReferentFrom(id, true)));
            }
        }

        /// <summary>
        /// The Delete key deletes the selected patients, with their tests, (or operators) once the
        /// user agrees.
        /// </summary>
        void referentDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;
            // Uses GetSelectedReferents in both modes, since both lists live in the same grid and
            // both read the hidden id column.
            List<int> ids = GetSelectedReferents();
            // Nothing happens with no selection, with no FirstName column, or when the user
            // cancels. The question lists each selected row as "FirstName Name", one per line.
            if (ids.Count == 0 || !referentDataGridView.Columns.Contains("FirstName")
                || m.Show(string.Join(Environment.NewLine, referentDataGridView.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Cells["FirstName"].Value + " " + r.Cells["Name"].Value)),
                    "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;
            using (EFcBioModel mydb = getDbContextDlg())
                foreach (int id in ids)
                {
                    // An id that no longer loads fails the pattern and is skipped. Deletion itself
                    // goes by first and last name, not by id.
                    if (MainEntitiesType == MainEntitiesTypes.Patient && mydb.GetPatientFrom(id) is Patient patient)
                        mydb.DeletePatient(patient.FirstName, patient.LastName, false);
                    else if (MainEntitiesType != MainEntitiesTypes.Patient && mydb.GetReferentFrom(id) is Referent referent)
                        mydb.DeleteReferent(referent.FirstName, referent.LastName);
                }
            // Reloads the list after the deletions, by the current type.
            UpdateContents();
        }

        /// <summary>
        /// The text without its accents, so that names sort as their letters.
        /// </summary>
        static string ApplyRemovers(string text)
        {
            // Null or empty text gives an empty string, so the sort key never holds null.
            if (string.IsNullOrEmpty(text))
                return "";
            // FormD splits "É" into "E" plus a combining accent; removing the non-spacing marks
            // leaves "E", so "Émile" becomes "Emile".
            string decomposed = text.Normalize(System.Text.NormalizationForm.FormD);
            return new string(decomposed.Where(c => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark).ToArray());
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
        /// Designer layout: a read-only grid with full-row selection that the user cannot add rows
        /// to or delete rows from directly, so the Delete key is handled by
        /// referentDataGridView_KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.operatorCancelButton = new System.Windows.Forms.Button();
            this.referentCancelFiltersButton = new System.Windows.Forms.Button();
            this.searchTextBox = new IxlaLix.AutoCompleteTextBox();
            this.testCancelButton = new System.Windows.Forms.Button();
            this.referentDataGridView = new System.Windows.Forms.DataGridView();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.referentDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // operatorCancelButton
            // 
            this.operatorCancelButton.Name = "operatorCancelButton";
            this.operatorCancelButton.Click += new System.EventHandler(this.OperatorCancelOperatorBindingButton_Click);
            // 
            // referentCancelFiltersButton
            // 
            this.referentCancelFiltersButton.Name = "referentCancelFiltersButton";
            this.referentCancelFiltersButton.Click += new System.EventHandler(this.ReferentCancelFiltersButton_Click);
            // 
            // searchTextBox
            // 
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchTextBox.TextChanged += new System.EventHandler(this.searchTextBox_TextChanged);
            // 
            // testCancelButton
            // 
            this.testCancelButton.Name = "testCancelButton";
            this.testCancelButton.Click += new System.EventHandler(this.TestCancelOperatorBindingButton_Click);
            // 
            // referentDataGridView
            // 
            this.referentDataGridView.Name = "referentDataGridView";
            this.referentDataGridView.AllowUserToAddRows = false;
            this.referentDataGridView.AllowUserToDeleteRows = false;
            this.referentDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.referentDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.referentDataGridView_CellDoubleClick);
            this.referentDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.referentDataGridView_KeyDown);
            this.referentDataGridView.ReadOnly = true;
            this.referentDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // DbMainEntitiesViewerUserControl
            // 
            this.Controls.Add(this.referentDataGridView);
            this.Controls.Add(this.searchTextBox);
            this.Controls.Add(this.testCancelButton);
            this.Controls.Add(this.referentCancelFiltersButton);
            this.Controls.Add(this.operatorCancelButton);
            this.Name = "DbMainEntitiesViewerUserControl";
            ((System.ComponentModel.ISupportInitialize)(this.referentDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
