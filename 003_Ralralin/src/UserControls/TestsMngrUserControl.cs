/*
 * A WinForms control that lists tests in a grid bound through bsDisplayedTests, with a patient box
 * that filters the list. Its buttons raise events for the host to open or compare tests, and it
 * imports files through Test.Import or into an open test editor. The host drives it through
 * UpdateContents, OnPreferencesChanged and the print members, and its own events are raised with a
 * null sender or with the test as sender. SQL results show through SqlError, the control's
 * background image and a connection text with its password cut out. For printing, DoPrint attaches
 * page handlers that call PrintContents, which recomputes nbPagesToPrint on every page.
 */
namespace Ralralin.UserControls
{
	using Application_classes;
	using DB;
	using Microsoft.EntityFrameworkCore;
	using IxlaLix;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Data.OleDb;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Linq;
	using System.Security.AccessControl;
	using System.Security.Principal;
	using System.Windows.Forms;
	using WirelessSensor;

	public partial class TestsMngrUserControl : UserControl, IBioUserControl, IPrintableContents
	{

		public event EventHandler<TestEventArgs> OpenTest;
		public event EventHandler<TestEventArgs> TestOpeningEvent;
		public event EventHandler<TestsEventArgs> CompareTests;
		public CheckTestOpenDlg CheckTestOpen;
		public event EventHandler<DataBaseInfoEventArgs> NewDataBaseTestInfo;
		public event EventHandler<DataBaseInfoEventArgs> LastSqlCommandStatus;
		/// <summary>
		/// Test editor; when not null, a single file imported from the temp folder is loaded into
		/// it as a new test instead of the database.
		/// </summary>
		private TestDefUserControl EditTestUC;

		private BindingSource bsDisplayedTests;
		private DataTable dataTable;
		private int columnToSort;
		private string columnName;
		private int selRow;
		private DB.Test test;
		private Exception SqlError;
		private int nbTestsDisplayed;
		private int nbTestsSelected;
		private BioUserControlTypes _bioUserControlType;
		private bool firstCriteriaSelection = true;
		private SendTo lastSendToForPrint;
		private int nbPagesToPrint;
		private int totalHeightToPrint;
		private static string prefsXmlName = "TestList";
		/// <summary>
		/// Static, so shared by every instance of this control.
		/// </summary>
		private static ListSortDirection prevSortDirection;

		private IContainer components;
		private SplitContainer splitContainer;
		private Button btnViewTest;
		private ToolTip toolTip;
		private Button btnEditTest;
		private Button btnDeleteTest;
		private DataGridView dgvTests;
		private Button btnCompareTests;
		private Button btnImport;
		private Button btnExport;
		private AutoCompleteTextBox cboPatients;
		private Button btnPrint;
		private Button btnRefresh;


		public TestsMngrUserControl()
		{
			InitializeComponent();
			// Turns off, for the whole process, the WinForms check that throws when a control is
			// touched from another thread.
			CheckForIllegalCrossThreadCalls = false;
			EditTestUC = null;
		}

		/// <summary>
		/// A tests manager for the given host (the main window shows the compare button).
		/// </summary>
		public TestsMngrUserControl(BioUserControlTypes bioUserControlType) : this()
		{
			// Set before SetupUI, which reads it to decide whether the compare button is shown.
			BioUserControlType = bioUserControlType;
			SetupUI();
		}

		public void Init()
		{
			// LookUp is reached through the type name, so it is set for every AutoCompleteTextBox,
			// and it is set before the patient box is initialised.
			AutoCompleteTextBox.LookUp = ReadLookUpTable;
			cboPatients.Init(TablesLkUp.Patient);
		}


		public void SelectPatient(Patient patient)
		{
			cboPatients.SetDescr(patient.ToString());
		}

		/// <summary>
		/// The patient whose name is in the patient box, or null.
		/// </summary>
		public Patient SelectedPatient => cboPatients.SelectedData as Patient;

		public void UpdateContents()
		{
			// A hidden list is not reloaded; it is reloaded by a later call made while it is
			// visible.
			if (Visible)
			{
				dsTestsRefresh();
			}
		}

		public void OnPreferencesChanged(PreferencesChangedEventArgs e)
		{
			if (e.GeneralitiesPrefChanged)
			{
				bool visible = Preferences.Get<bool>("PreviewTest");
				bool split = Preferences.Get<bool>("PreviewTestSplit");
				// The preview is shown when either preference is on.
				SetTestPreviewVisibility(split || visible);
			}
		}

		private void dgvTests_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			var dataGridView = (DataGridView)sender;
			DataGridViewCell firstRowCell1 = null;

			foreach (DataGridViewRow row in dataGridView.Rows)
			{
				Color bkgdColor;
				// Even indexes take the grid's default back color and odd ones the alternating
				// color, so rows 0, 2, 4 match and 1, 3, 5 match.
				if (row.Index % 2 == 0)
				{
					bkgdColor = dataGridView.DefaultCellStyle.BackColor;
				}
				else
				{
					bkgdColor = dataGridView.AlternatingRowsDefaultCellStyle.BackColor;
				}

				row.DefaultCellStyle.BackColor = bkgdColor;

				if (row.Index == 0)
				{
					//cannot naively set anything yet...
					firstRowCell1 = row.Cells[1];
				}
			}

			// select first row
			if (firstRowCell1 != null)
			{
				// Done after every row is colored; this selects the first row, and with no rows
				// nothing is selected.
				dataGridView.CurrentCell = firstRowCell1;
			}
		}

		public void SetupUI()
		{
			if (BioUserControlType == BioUserControlTypes.ptVideoForm)
			{
				btnCompareTests.Visible = true;
			}
			PreferencesManager.ApplyColorsAndFonts(this);
			// Header clicks no longer sort the grid by themselves; sorting is left to code.
			dgvTests.Columns.Cast<DataGridViewColumn>().ToList().ForEach(c => c.SortMode = DataGridViewColumnSortMode.Programmatic);
		}


		/// <summary>
		/// The list follows the patient's name as it is typed.
		/// </summary>
		private void cboPatients_SelectedValueChanged(object sender, EventArgs e)
		{
			dsFilter(cboPatients.Text.Trim());
		}

		private void dgvTests_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				btnViewTest_Click(sender, EventArgs.Empty);
				// Keeps the grid from also handling Enter after the test is opened.
				e.SuppressKeyPress = true;
			}
		}

		private bool ManageableUserYoungerThan(int timeToViewInMinutes = 1, bool pop = true)
		{
			// With the preference off, editing is allowed; with it on, the answer is always false,
			// after an optional message quoting timeToViewInMinutes.
			if (!Preferences.Get<bool>("RestrictEditPatientToManagableUser"))
			{
				return true;
			}

			if (pop)
			{
				new MessageBoxDialog($"This test must be edited at least {timeToViewInMinutes} minutes after the completion of the test.", "Info", MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation).ShowDialog();
			}

			return false;
		}

		private void cboPatientForTest_SelectedValueChanged(object sender, EventArgs e)
		{
			display();
		}

		private void bthCriteriaReset_Click(object sender, EventArgs e)
		{
			try
			{
				// If either step throws, the list is reset once more, so it is left unfiltered.
				ResetFilteredTestsList();
				RefreshFilter(false);
			}
			catch
			{
				ResetFilteredTestsList();
			}
		}

		private void dgvTests_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (dgvTests.RowCount >= 1)
			{
				// The current test is passed as sender, and the arguments carry only the Open
				// kind.
				TestOpeningEvent?.Invoke((Test)bsDisplayedTests.Current,
					new TestEventArgs(TestEventKinds.Open));
			}
		}

		private void tagPrinterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Program.AddLogText(Scripts.CurrentMethodName());
			MessageBox.Show("Not yet implemeted", "Wait a minute");
		}

		private void btnNone_Click(object sender, EventArgs e)
		{
		}

		private void BtnImport_Click(object sender, EventArgs e)
		{

			Program.AddLogText(Scripts.CurrentMethodName());

			Patient patient;
			// A patient chosen in the box is used directly; otherwise one is searched for below.
			if (cboPatients.SelectedData is Patient patient_)
			{
				patient = patient_;
			}
			else
			{
				// Posted with BeginInvoke, so the warning does not hold up the search that
				// follows.
				BeginInvoke((MethodInvoker)delegate
				{
					new MessageBoxDialog(StaticStrings.NoValidPatientSelectedForImport, "Info", MessageBoxButtons.OK,
						MessageBoxIcon.Warning).ShowDialog();
				});

				// Tries numbers 1, 2, 3 and so on: the first number for which DBD.SelectPatients
				// gives a patient and GetPatientTimeWindow also gives one is kept, and the import
				// stops as soon as SelectPatients returns null.
				int number = 1;
				do
				{
					patient = DBD.SelectPatients(new List<object> { number });

					if (patient == null)
					{
						return;
					}

					patient = DBD.GetPatientTimeWindow(patient.PatientId);
					number += 1;

				} while (patient == null);
			}

			ImportTestFileDialog dialog = new ImportTestFileDialog();
			dialog.FilterIndex = 1;
			if (dialog.ShowDialog().Equals(DialogResult.OK))
			{
				// The import goes ahead when UpdateTestsDirectory is off, or when it is on and
				// every file lies in the temp path, since && binds before ||; for example, with it
				// on and one file outside the temp path, the import is refused.
				bool dirLocal = Preferences.Get<bool>("UpdateTestsDirectory");
				string tempDir = Managers.PathManager.TempPath;

				var ofd = dialog.OpenFileDialog;
				string[] fileNames = ofd.FileNames;

				// A single file from the temp folder goes to the test open for editing, as a new
				// test; with none open, it is imported as the others are.
				if (EditTestUC != null && fileNames[0].Contains(Managers.PathManager.TempPath) && fileNames.Length == 1)
				{
					EditTestUC.EditingMode = false;
					EditTestUC.CreateMode = true;
					EditTestUC.FetchedTest = Test.ReadRecordFile(fileNames[0], patient);
				}
				else if (fileNames.All(f => f.Contains(tempDir)) && dirLocal || !dirLocal)
				{
					// getting test from .XML Files -> External
					string ext = CStd.getExtension(fileNames[0]);

					// Only the first file's extension and type are checked; a null grab type marks
					// it as not a clinical test.
					if (ext == "xml")
					{
						if (Test.GetXmlGrabType(fileNames[0]) == null)
						{
							if (fileNames.Length > 1)
							{
								string querry = $"The file \n\n{fileNames[0]} \n\nis not a clinical Test, continue import others files ?";
								if (new MessageBoxDialog(querry, "External Xml file !", MessageBoxButtons.OKCancel, MessageBoxIcon.Question).ShowDialog() == DialogResult.Cancel)
								{
									return;
								}
							}
							else
							{
								new MessageBoxDialog($"Select a clinical XML Files to import, not {ext}!", "External Xml file !", MessageBoxButtons.OK, MessageBoxIcon.Exclamation).ShowDialog();
								return;
							}
						}
					}

					// Posted to run after this handler returns, so the import and the reload
					// happen after the dialogs have closed.
					BeginInvoke((MethodInvoker)delegate
					{
						Test.Import(patient, fileNames);
						dsTestsRefresh();
					});
				}
				else
				{
					new MessageBoxDialog(StaticStrings.cantImportExternalTestInLocalDB, "Import error !", MessageBoxButtons.OK, MessageBoxIcon.Warning).ShowDialog();
					return;
				}
			}
		}

		private void ToolStripWidgetComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			var item = ((ToolStripWidgetComboBox)sender).SelectedItem;
			if (item != null)
			{
				if (((Item)item).Text == "Locked tests")
				{
					// Clears Islocked and TestHasData on every row of Tests. Islocked gets
					// whichever of '' and NULL AA yields for the OleDbSqlite test on
					// DBD.ExecMethod, and the list is then reloaded.
					var sql = $"UPDATE Tests SET Islocked = {(DBD.ExecMethod == OleDbMethod.OleDbSqlite).AA("''", "NULL")}, TestHasData = NULL";
					DBD.Execute(sql, OleDbMethod.OleDbSqlite);
					dsTestsRefresh();
				}
			}
		}

		public BioUserControlTypes BioUserControlType
		{
			get => _bioUserControlType;
			private set => _bioUserControlType = value;
		}

		public bool HasHidableInfoPanel => true;

		/// <summary>
		/// The test preview below the list.
		/// </summary>
		public bool InfoPanelVisible
		{
			get => !splitContainer.Panel2Collapsed;
			set => SetTestPreviewVisibility(value);
		}

		public bool VisibleAtStartup { get; set; } = true;

		public SendTo WhereToSend => lastSendToForPrint;

		public int GetWidth() => dgvTests.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) + dgvTests.RowHeadersWidth;

		public int GetHeight() => totalHeightToPrint;

		public int GetNbPages() => nbPagesToPrint;

		/// <summary>
		/// Returns null on failure and keeps the exception in SqlError for later messages.
		/// </summary>
		private EFcBioModel OpenDBContext()
		{
			try
			{
				return Ralralin.DB.DBSetupForm.GetAppDbContext();
			}
			catch (Exception ex)
			{
				SqlError = ex;
			}
			return null;
		}

		private string StartWithLikeDigitsOrDots(string s)
		{
			// Text starting with a dot becomes empty; any other text is returned as is.
			return s.StartsWith(".") ? "" : s;
		}

		private string GetExceptionSqlMessage(Exception ex, string originBdd)
		{
			// The connection text is cut from Initial Catalog on and loses its Password value; for
			// example, "Initial Catalog=db;User ID=u;Password=x" becomes "Initial Catalog=db;User
			// ID=u;" followed by the fixed Password= text.
			var connexion = PreferencesManager.CurrentConnexionString;
			int p1 = connexion.IndexOf("Initial Catalog", StringComparison.OrdinalIgnoreCase);
			int n1 = connexion.IndexOf("Persist Security Info", StringComparison.OrdinalIgnoreCase);
			int n2 = connexion.IndexOf("Password", StringComparison.OrdinalIgnoreCase);

			if (p1 == -1)
			{
				p1 = 0;
			}

			// When "Persist Security Info" comes before "Password" (or alone), the text is cut
			// at the first ';' after it, which drops whatever follows, including a later Password
			// key.
			if (n1 != -1 && (n2 == -1 || n1 < n2))
			{
				n1 = connexion.IndexOf(";", n1, StringComparison.OrdinalIgnoreCase);
				// Math.Max keeps the length from going below zero when no ';' follows the key or
				// the key lies before Initial Catalog, giving an empty piece instead of an
				// exception.
				connexion = connexion.Substring(p1, Math.Max(0, n1 - p1)) + "Password=??RalralinDB[]";
			}
			else if (n2 != -1)
			{
				connexion = connexion.Substring(p1, Math.Max(0, n2 - p1)) + "Password=??RalralinDB[]";
			}
			else
			{
				connexion = connexion.Substring(p1);
			}

			// get for "DataSource=", if not present, exepect we want to connect to
			p1 = connexion.IndexOf("data source", 0, StringComparison.OrdinalIgnoreCase);
			// Data source is searched for in the cut text only, so a key placed before Initial
			// Catalog is no longer found. Only the tests manager form gets the detailed message.
			if (BioUserControlType == BioUserControlTypes.ptTestsMngrForm)
			{
				int p2 = connexion.LastIndexOf(";", StringComparison.OrdinalIgnoreCase) + 1;
				int p3 = connexion.Length;

				if (p1 == -1)
				{
					// With no data source key, whatever follows the last ';' is put in front as
					// DataSource="...".
					connexion = $"DataSource=\"{connexion.Substring(p2, p3 - p2)}\"; " + connexion;
				}
				else
				{
					int p4 = connexion.IndexOf(";", p1, StringComparison.OrdinalIgnoreCase);
					if (p4 > 0)
					{
						connexion = $"{connexion.Substring(p1, p4 - p1)}; " + connexion;
					}
					else
					{
						connexion = $"{connexion.Substring(p1, p3 - p1)}; " + connexion;
					}
				}

				SqlError = ex;
				// The result starts with the origin, "SQL" and the exception message; SqlError is
				// overwritten with this exception.
				connexion = $"({originBdd}, SQL, {SqlError.Message}), " + connexion;
				return connexion;
			}
			// Other hosts get the generic failure text with the connection text in brackets.
			return StaticStrings.OperationFailed + " (" + connexion + ")" + $"\n(SQL, {ex.Message}).";
		}

		public void SetNameFirstNameColumnsOrder()
		{
			// Preference 0 puts the first name column just before the name column; any other value
			// puts the name column first.
			if (Preferences.Get<int>("PatientNameFirstNameOrder") == 0)
			{
				dgvTests.Columns["PatientFirstName"].DisplayIndex = dgvTests.Columns["PatientName"].DisplayIndex - 1;
			}
			else
			{
				dgvTests.Columns["PatientName"].DisplayIndex = dgvTests.Columns["PatientFirstName"].DisplayIndex - 1;
			}
		}

		private void ActionNoDbContextError()
		{
			if (EditTestUC != null)
			{
				EditTestUC.IsEditing = false;
			}
		}

		private void InitSqlCommandLabelStatus()
		{
			BackgroundImage = StaticResources.ImageResources.Blue;
		}

		private void OnNewDataBaseTestInfo(DataBaseInfoEventArgs e)
		{
			e.OriginatingUserControl = this;
			// Raised with a null sender, so handlers tell the source apart by
			// OriginatingUserControl.
			NewDataBaseTestInfo?.Invoke(null, e);
		}

		private void OnLastSqlCommandStatus(DataBaseInfoEventArgs e)
		{
			e.OriginatingUserControl = this;
			LastSqlCommandStatus?.Invoke(null, e);
		}

		private void UpdateLabelSqlStatus(bool ok)
		{
			if (ok)
			{
				BackgroundImage = StaticResources.ImageResources.Green;
				// A success also resets the loading display to 0.
				ShowLoading(0);
			}
			else
			{
				BackgroundImage = StaticResources.ImageResources.Red;
			}
		}

		/// <summary>
		/// Draws the listed tests, a line a test under the columns' titles, from vOffset on (a
		/// page height a page); the height of the list and its number of pages are kept.
		/// </summary>
		public void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
		{
			Rectangle bounds = e.MarginBounds;
			Font font = dgvTests.Font;
			// Each line is the font height rounded up plus 4 pixels of spacing.
			int lineHeight = (int)Math.Ceiling(font.GetHeight(g)) + 4;
			List<DataGridViewColumn> columns = dgvTests.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
			List<string[]> lines = new List<string[]> { columns.Select(c => c.HeaderText).ToArray() };
			lines.AddRange(dgvTests.Rows.Cast<DataGridViewRow>().Select(r => columns.Select(c => Convert.ToString(r.Cells[c.Index].FormattedValue)).ToArray()));
			// For example, a margin height of 900 and a 20-pixel line give 45 lines a page; 100
			// rows plus the header make 101 lines, so (101 + 44) / 45 = 3 pages.
			int linesPerPage = Math.Max(1, bounds.Height / lineHeight);
			totalHeightToPrint = lines.Count * lineHeight;
			nbPagesToPrint = (lines.Count + linesPerPage - 1) / linesPerPage;
			// Scales column widths so the whole grid width, including row headers, fits the margin
			// width; 1300 pixels on a 650-pixel margin gives 0.5.
			float scale = (float)bounds.Width / Math.Max(1, GetWidth());
			int first = vOffset / Math.Max(1, bounds.Height) * linesPerPage;
			for (int i = first; i < lines.Count && i < first + linesPerPage; i++)
			{
				float x = bounds.Left;
				for (int c = 0; c < columns.Count; c++)
				{
					float width = columns[c].Width * scale;
					g.DrawString(lines[i][c], font, Brushes.Black, new RectangleF(x, bounds.Top + (i - first) * lineHeight, width, lineHeight));
					x += width;
				}
			}
		}

		private void btnCompareTests_Click(object sender, EventArgs e)
		{
			// The message is shown, but the comparison still goes ahead.
			if (!Visible)
			{
				MessageBox.Show("shouldn't happen, really.", "you've lost your way hum");
			}

			// At least two selected rows are needed; their ids go to the CompareTests handlers
			// with a null sender.
			if (dgvTests.SelectedRows.Count >= 2)
			{
				TestsEventArgs e1 = new TestsEventArgs(GetSelectedTests());

				EventHandler<TestsEventArgs> compareTests = CompareTests;
				compareTests?.Invoke(null, e1);
			}
			else
			{
				new MessageBoxDialog(StaticStrings.Select2TestsMinimum, "Info", MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation).ShowDialog();
			}
		}

		private int VisibleColumnCount
		{
			get
			{
				int num = 0;

				foreach (DataGridViewColumn dataGridViewColumn in dgvTests.Columns)
				{
					if (dataGridViewColumn.Visible)
					{
						num++;
					}
				}

				return num;
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			try
			{
				// Snapshot of the grid's contents; if the conversion throws, the previous table is
				// kept.
				dataTable = dgvTests.ToDataTable();
			}
			catch (Exception)
			{
			}

			int visibleCount = VisibleColumnCount;

			foreach (DataGridViewColumn current in dgvTests.Columns)
			{
				// With a single visible column nothing is changed; otherwise every visible column
				// except the age column gets a translated header and a 1-pixel divider.
				if (current.Visible && visibleCount > 1)
				{
					try
					{
						if (current.HeaderText != "Age at the time of test")
						{
							current.HeaderText = TableColumnsUnitTranslator.ProperLanguageAndUnit(current.Name, "Tests", index: 1);
						}

						current.DividerWidth = 1;
					}
					catch (Exception)
					{
						// Errors stop in the debugger only when one is attached and are otherwise
						// ignored.
						if (Debugger.IsAttached)
						{
							Debugger.Break();
						}
					}
				}
			}

			// Runs after the headers are set, so VisibleChanged handlers see the new headers.
			base.OnVisibleChanged(e);
		}

		private void ResetFilteredTestsList()
		{
			if (bsDisplayedTests != null)
			{
				// Records the row count while the filter is still applied, then clears the filter
				// and reloads.
				nbTestsDisplayed = dgvTests.RowCount;
				bsDisplayedTests.Filter = "";
				dsTestsRefresh();
			}
		}

		public void DoPreview()
		{
			// Set before DoPrint, which reads it to choose the print document.
			lastSendToForPrint = SendTo.PrintPreview;
			DoPrint(SendTo.PrintPreview);
		}

		public void DoPrint(SendTo whereToSend)
		{
			// Depends on the last send target kept, not on whereToSend.
			var sendTo = lastSendToForPrint == SendTo.PrintPreview;

			PrintDocument printDocument = AppResources.PrintDocument(sendTo);

			if (printDocument == null)
			{
				return;
			}
			// The list is printed a page after the other, from the first at each printing.
			int page = 0;
			// Each printing starts again at page 0, so printing again from the preview does not
			// continue from the last page.
			printDocument.BeginPrint += (s, e) => page = 0;
			printDocument.PrintPage += (s, e) =>
			{
				PrintContents(e, e.Graphics, page++ * e.MarginBounds.Height);
				// PrintContents has just recomputed nbPagesToPrint, so this test uses the current
				// page count.
				e.HasMorePages = page < nbPagesToPrint;
			};

			if (whereToSend == SendTo.Printer)
			{
				printDocument.DefaultPageSettings.Landscape = false;
				// Printing to the printer is portrait and needs no selected patient.
				printDocument.Print();
				return;
			}

			// Targets other than the printer and the preview do nothing.
			if (whereToSend != SendTo.PrintPreview)
			{
				return;
			}

			printDocument.DefaultPageSettings.Landscape = false;

			// The preview is of the chosen patient's tests.
			if (!(cboPatients.SelectedData is Patient))
			{
				new MessageBoxDialog("Please select a patient.", StaticStrings.Info,
					MessageBoxButtons.OK, MessageBoxIcon.Warning).ShowDialog();
				return;
			}
			// The preview dialog is disposed once closed; its handlers call PrintContents for each
			// page shown.
			using (PrintPreviewDialog preview = new PrintPreviewDialog { Document = printDocument })
				preview.ShowDialog(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			// The snapshot table made in OnVisibleChanged is released together with the control.
			if (dataTable != null)
			{
				dataTable.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
