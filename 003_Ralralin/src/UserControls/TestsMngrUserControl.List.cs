namespace Ralralin.UserControls
{
	using DB;
	using Microsoft.EntityFrameworkCore;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	/// <summary>
	/// The tests list: the tests of the database, kept to the selected patient and to the filter
	/// text, with the current test's preview below.
	/// </summary>
	public partial class TestsMngrUserControl
	{
		private List<Test> storedTests = new List<Test>();
		private string textFilter;
		private PictureBox picTestPreview;

		/// <summary>
		/// The columns of the list, by the test property each shows.
		/// </summary>
		private static readonly string[] listColumns = { "TestId", "PatientName", "PatientFirstName", "DateTimeCreation", "Reference", "Comment", "VideoCount" };

		/// <summary>
		/// The rows of a look-up table of the database in use: the patients, with their names.
		/// </summary>
		private static IEnumerable<object> ReadLookUpTable(IxlaLix.TablesLkUp table)
		{
			using (EFcBioModel dbContext = DBSetupForm.GetAppDbContext())
				return dbContext.Patient.Include(p => p.Person).ToList();
		}

		/// <summary>
		/// Reads the tests of the database with their patients and shows those the filter keeps.
		/// A database that can't be read is reported through LastSqlCommandStatus.
		/// </summary>
		private void dsTestsRefresh()
		{
			ShowLoading(1);
			InitSqlCommandLabelStatus();
			try
			{
				using (EFcBioModel dbContext = OpenDBContext())
				{
					if (dbContext == null)
						throw SqlError;
					storedTests = dbContext.Test.Include(t => t.Patient).ThenInclude(p => p.Person).Include(t => t.TestType).Include(t => t.DocRecord)
						.OrderByDescending(t => t.DateTimeCreation).ToList();
				}
			}
			catch (Exception ex)
			{
				ActionNoDbContextError();
				UpdateLabelSqlStatus(false);
				ShowLoading(0);
				OnLastSqlCommandStatus(new DataBaseInfoEventArgs(GetExceptionSqlMessage(ex, "Tests"), 3));
				return;
			}
			UpdateLabelSqlStatus(true);
			// The patient box offers the patients stored since it was last read.
			cboPatients.Init(IxlaLix.TablesLkUp.Patient);
			dsFilter(textFilter);
			OnNewDataBaseTestInfo(new DataBaseInfoEventArgs($"{nbTestsDisplayed} / {storedTests.Count} tests", 1));
		}

		/// <summary>
		/// Shows the tests of the selected patient (all tests when none is selected) whose
		/// patient, reference or comment hold the filter text; a null filter keeps the last one.
		/// </summary>
		private void dsFilter(string filter)
		{
			if (filter != null)
				textFilter = filter;
			Patient patient = cboPatients.SelectedData as Patient;
			IEnumerable<Test> tests = storedTests;
			if (patient != null)
				tests = tests.Where(t => t.Patient?.PatientId == patient.PatientId);
			if (!string.IsNullOrEmpty(textFilter))
				tests = tests.Where(t => ((t.Patient?.FullName ?? "") + " " + t.Reference + " " + t.Comment)
					.IndexOf(textFilter, StringComparison.OrdinalIgnoreCase) >= 0);

			if (dgvTests.Columns.Count == 0)
			{
				dgvTests.AutoGenerateColumns = false;
				foreach (string name in listColumns)
					dgvTests.Columns.Add(new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = TableColumnsUnitTranslator.ProperLanguageAndUnit(name, "Tests", index: 1) });
			}
			if (bsDisplayedTests == null)
			{
				bsDisplayedTests = new BindingSource();
				bsDisplayedTests.CurrentChanged += (s, e) => display();
			}
			bsDisplayedTests.DataSource = tests.ToList();
			// Given its source anew, the grid reads the rows' values again.
			dgvTests.DataSource = null;
			dgvTests.DataSource = bsDisplayedTests;
			nbTestsDisplayed = bsDisplayedTests.Count;
			display();
		}

		/// <summary>
		/// Applies the filter again, after reading the database again when asked.
		/// </summary>
		private void RefreshFilter(bool reload)
		{
			if (reload)
				dsTestsRefresh();
			else
				dsFilter(null);
		}

		/// <summary>
		/// Shows the current test's photo and name in the preview.
		/// </summary>
		private void display()
		{
			test = bsDisplayedTests?.Current as Test;
			if (picTestPreview == null || splitContainer.Panel2Collapsed)
				return;
			picTestPreview.Image = test?.PhotoToDisplay;
			toolTip.SetToolTip(picTestPreview, test?.DisplayName3);
		}

		private void SetTestPreviewVisibility(bool visible)
		{
			if (picTestPreview == null)
			{
				picTestPreview = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Name = "picTestPreview" };
				splitContainer.Panel2.Controls.Add(picTestPreview);
			}
			splitContainer.Panel2Collapsed = !visible;
			display();
		}

		/// <summary>
		/// The wait cursor while a reading is under way (from 1 to 99 percent).
		/// </summary>
		private void ShowLoading(int percent)
		{
			UseWaitCursor = percent > 0 && percent < 100;
		}

		/// <summary>
		/// The ids of the selected tests, in the list's order.
		/// </summary>
		private List<int> GetSelectedTests()
		{
			return dgvTests.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index)
				.Select(r => r.DataBoundItem as Test).Where(t => t != null).Select(t => t.TestId).ToList();
		}

		/// <summary>
		/// Opens the current test.
		/// </summary>
		private void btnViewTest_Click(object sender, EventArgs e)
		{
			if (bsDisplayedTests?.Current is Test current)
				OpenTest?.Invoke(this, new TestEventArgs(TestEventKinds.Open, current));
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			RefreshFilter(true);
		}

		/// <summary>
		/// Edits the current test's definition in its own window; the list is read again when the
		/// editing ends.
		/// </summary>
		private void btnEditTest_Click(object sender, EventArgs e)
		{
			if (!(bsDisplayedTests?.Current is Test current) || !ManageableUserYoungerThan())
				return;
			EditTestUC = new TestDefUserControl(true) { Dock = DockStyle.Fill };
			Form window = new Form { Text = btnEditTest.Text + " " + current.TestId, Size = new System.Drawing.Size(900, 640) };
			// The test's host tells the control that the test is being edited.
			TestUserControl host = new TestUserControl { TestType = TestType.InEdition, Dock = DockStyle.Fill };
			host.Controls.Add(EditTestUC);
			window.Controls.Add(host);
			EditTestUC.EditingEnded += (s, a) => { window.Close(); dsTestsRefresh(); };
			window.FormClosed += (s, a) => EditTestUC = null;
			window.Show(FindForm());
			EditTestUC.EditTest(current.TestId);
		}

		/// <summary>
		/// Deletes the current test from the database once the user confirms.
		/// </summary>
		private void btnDeleteTest_Click(object sender, EventArgs e)
		{
			if (!(bsDisplayedTests?.Current is Test current)
				|| MessageBox.Show(this, current.ToString(), btnDeleteTest.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				return;
			using (EFcBioModel dbContext = DBSetupForm.GetAppDbContext())
				dbContext.DeleteTest(current.TestId);
			dsTestsRefresh();
		}

		/// <summary>
		/// The list is previewed, and printed from the preview.
		/// </summary>
		private void btnPrint_Click(object sender, EventArgs e)
		{
			DoPreview();
		}

		/// <summary>
		/// Writes the selected tests with their patients (or, as the user chooses, the whole
		/// database) to a SQLite file, which the Database menu's import reads back.
		/// </summary>
		private void btnExport_Click(object sender, EventArgs e)
		{
			List<int> ids = GetSelectedTests();
			DialogResult which = ids.Count == 0 ? DialogResult.No
				: MessageBox.Show(this, $"Export the {ids.Count} selected tests? (No: the whole database)", btnExport.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (which == DialogResult.Cancel)
				return;
			using (SaveFileDialog dialog = new SaveFileDialog { Title = btnExport.Text, Filter = $"SQLite database (*{DBSetup.SQLiteExtension})|*{DBSetup.SQLiteExtension}" })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				// The file the user agreed to replace is written anew.
				System.IO.File.Delete(dialog.FileName);
				DBExchange.DatabasesExportFolder = System.IO.Path.GetDirectoryName(dialog.FileName);
				using (DBExchange exchange = new DBExchange(System.IO.Path.GetFileNameWithoutExtension(dialog.FileName), null)
				{
					ExportMode = which == DialogResult.Yes ? DBExportModes.Tests : DBExportModes.WholeDB,
					Ids = ids,
					DisplayMessage = (text, buttons, icon) => MessageBox.Show(this, text, btnExport.Text, buttons, icon) == DialogResult.OK,
				})
					exchange.Export(DBSetupForm.GetAppDbContext);
			}
		}
	}
}
