using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Ralralin.Application_classes;
using Ralralin.Application_Forms;
using Ralralin.DB;
using Ralralin.DB.Forms;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.AcquisitionForms;
using Ralralin.UserControls;
using Ralralin.Utility_classes;

namespace Ralralin
{
	/// <summary>
	/// The main window: the menus, the workspace (tabs, the first one listing the tests of the
	/// database), the open documents (each in its document window) and printing.
	/// </summary>
	public class MoviaForm : Form, IApplicationForm
	{
		private readonly MenuStrip mainMenu = new MenuStrip();
		private readonly StatusStrip statusStrip = new StatusStrip();
		private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
		private readonly CustomTableLayoutPanel workspaceLayout = new CustomTableLayoutPanel { Dock = DockStyle.Fill };
		private readonly Panel tabsPanel = new Panel { Dock = DockStyle.Fill };
		private readonly TabControlBio tabControl = new TabControlBio { Dock = DockStyle.Fill };
		private BioTabPage testsPage;
		private TestsMngrUserControl testsManager;

		/// <summary>
		/// The graphs' context menu, shown where the menu strip is.
		/// </summary>
		public ContextMenuStrip contextMenuStrip_Graph = new ContextMenuStrip();

		private readonly CDocumentList docList;
		private readonly UndoManager undoManager = new UndoManager();
		private readonly PrintDocument printDocument = new PrintDocument();
		private readonly List<OverlayInfo> exportedFrames = new List<OverlayInfo>();
		private bool videoExportBegun;
		private bool videoComparisonExportBegun;
		private bool loaded;

		public MoviaForm()
		{
			Text = Utilities.GetProductName();
			Size = new Size(1024, 720);
			StartPosition = FormStartPosition.CenterScreen;
			KeyPreview = true;
			docList = new CDocumentList(this);
			BuildMenu();
			statusStrip.Items.Add(statusLabel);
			tabsPanel.Controls.Add(tabControl);
			workspaceLayout.Controls.Add(tabsPanel);
			Controls.Add(workspaceLayout);
			Controls.Add(statusStrip);
			Controls.Add(mainMenu);
			MainMenuStrip = mainMenu;
			contextMenuStrip_Graph.Location = mainMenu.Location;
			printDocument.PrintPage += PrintDocument_PrintPage;
			Preferences.PreferencesChanged += (s, e) => testsManager?.OnPreferencesChanged(e);
		}

		/// <summary>
		/// Builds the workspace: the tests tab, and the tab the program starts on.
		/// </summary>
		public bool Initialize()
		{
			testsManager = new TestsMngrUserControl(BioUserControlTypes.ptVideoForm) { Dock = DockStyle.Fill };
			testsManager.OpenTest += (s, e) => OpenTest(e.TestTargeted ?? s as Test);
			testsManager.TestOpeningEvent += (s, e) => OpenTest(e.TestTargeted ?? s as Test);
			testsManager.CompareTests += (s, e) => CompareTests(e.TestsIds);
			testsManager.NewDataBaseTestInfo += (s, e) => ShowStatus(e);
			testsManager.LastSqlCommandStatus += (s, e) => ShowStatus(e);
			testsPage = new BioTabPage("Tests");
			testsPage.Controls.Add(testsManager);
			tabControl.TabPages.Add(testsPage);

			BioTabPage startPage = tabControl.AddTabPage();
			startPage.Text = Program.StartTabName;
			startPage.CreateMultiViewersHost();
			startPage.MultiViewersHost.Visible = true;
			tabControl.SelectedTab = startPage;
			RestoreWorkspace(startPage);
			tabControl.SelectedIndexChanged += TabControl_SelectedIndexChanged;
			tabControl.TabPageDeleted += (s, e) => WorkSpace.OnWorkSpaceModified();
			tabControl.TabPageMoved += (s, e) => WorkSpace.OnWorkSpaceModified();

			Load += (s, e) => { loaded = true; Program.LogStart(); };
			// Once the window is up, the database is checked (its setup shown when there is none to
			// use), unless the user chose to skip that query.
			Shown += (s, e) =>
			{
				if (!Properties.Settings.Default.SkipStartingQuery && DBSetupForm.CheckDatabaseSetup())
					OnDatabaseSelected();
			};
			return true;
		}

		/// <summary>
		/// The tabs saved with the workspace come back in their order, the start page taking the
		/// first one, with each hosted control in its place: empty (its document is not open at
		/// start) and marked with its kind. From then on the workspace records the window's tabs.
		/// </summary>
		private void RestoreWorkspace(BioTabPage startPage)
		{
			List<(string Tab, ControlsTableLayout Layout)> tabs = WorkSpace.LoadedTabs ?? new List<(string Tab, ControlsTableLayout Layout)>();
			WorkSpace.LoadedTabs = null;
			for (int i = 0; i < tabs.Count; i++)
			{
				BioTabPage page = i == 0 ? startPage : tabControl.AddTabPage();
				page.Text = tabs[i].Tab;
				page.CreateMultiViewersHost();
				page.MultiViewersHost.Visible = true;
				foreach (ControlLayout controlLayout in tabs[i].Layout.SelectMany(row => row).OrderBy(cl => cl.CellPosition.Row).ThenBy(cl => cl.CellPosition.Column))
				{
					EmptyHostableCtrl empty = new EmptyHostableCtrl { Kind = controlLayout.Kind, Text = controlLayout.Name, Size = new Size(640, 360) };
					empty.Closing += (s, e) => { page.MultiViewersHost.Controls.Remove(empty); WorkSpace.OnWorkSpaceModified(); empty.Dispose(); };
					page.AddControl(empty);
				}
				if (page.Text == Program.StartTabName)
					tabControl.SelectedTab = page;
			}
			WorkSpace.RecordTabs = RecordTabs;
			WorkSpace.Tabs = RecordTabs();
		}

		/// <summary>
		/// Each tab with a viewers host, and the kinds of its hosted controls with their titles,
		/// one a row in the order they were hosted.
		/// </summary>
		private List<(string Tab, ControlsTableLayout Layout)> RecordTabs()
		{
			if (IsDisposed || Disposing)
				return null;
			List<(string Tab, ControlsTableLayout Layout)> tabs = new List<(string Tab, ControlsTableLayout Layout)>();
			foreach (BioTabPage page in tabControl.TabPages.OfType<BioTabPage>().Where(p => p.MultiViewersHost != null))
			{
				ControlsTableLayout layout = new ControlsTableLayout();
				int row = 0;
				foreach (Control control in page.MultiViewersHost.Controls.Cast<Control>().Reverse())
					if ((control as IHostableControl ?? control.Controls.OfType<IHostableControl>().FirstOrDefault()) is IHostableControl hosted)
						layout.PutOnTableLayout(new ControlLayout(hosted.Kind, control.Text, new TableLayoutPanelCellPosition(0, row++), 1, 1));
				tabs.Add((page.Text, layout));
			}
			return tabs;
		}

		private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabControl.SelectedTab == null)
				return;
			if (tabControl.SelectedTab == testsPage && DBSetupForm.DBSettings.SqlEngine != null)
				testsManager.UpdateContents();
			Program.StartTabName = tabControl.SelectedTab.Text;
			WorkSpace.OnWorkSpaceModified();
		}

		private void ShowStatus(DataBaseInfoEventArgs e)
		{
			statusLabel.Text = e.Text;
			statusLabel.ForeColor = e.Color;
		}

		#region Menu
		private void BuildMenu()
		{
			ToolStripMenuItem file = new ToolStripMenuItem("&File") { Name = "fileMenu" };
			file.DropDownItems.Add(new ToolStripMenuItem("&Open document file...", null, (s, e) => DoImportDocFile()) { Name = "openDocMenuItem" });
			file.DropDownItems.Add(new ToolStripMenuItem("&New tab", null, (s, e) => { tabControl.AddTabPage(true).CreateMultiViewersHost(); WorkSpace.OnWorkSpaceModified(); }) { Name = "newTabMenuItem" });
			file.DropDownItems.Add(new ToolStripSeparator());
			file.DropDownItems.Add(new ToolStripMenuItem("Page set&up...", null, (s, e) => DoPageSetup()) { Name = "pageSetupMenuItem" });
			file.DropDownItems.Add(new ToolStripMenuItem("Print pre&view", null, (s, e) => DoPreview(GetFrontPrintable())) { Name = "previewMenuItem" });
			file.DropDownItems.Add(new ToolStripMenuItem("&Print...", null, (s, e) => DoPrint(GetFrontPrintable(), SendTo.printer)) { Name = "printMenuItem" });
			file.DropDownItems.Add(new ToolStripSeparator());
			file.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, (s, e) => Close()) { Name = "exitMenuItem" });

			ToolStripMenuItem edit = new ToolStripMenuItem("&Edit") { Name = "editMenu" };
			edit.DropDownItems.Add(new ToolStripMenuItem("&Undo", null, (s, e) => FrontUndoManager.Undo(), Keys.Control | Keys.Z) { Name = "undoMenuItem" });
			edit.DropDownItems.Add(new ToolStripMenuItem("&Redo", null, (s, e) => FrontUndoManager.Redo(), Keys.Control | Keys.Y) { Name = "redoMenuItem" });

			ToolStripMenuItem database = new ToolStripMenuItem("&Database") { Name = "databaseMenu" };
			database.DropDownItems.Add(new ToolStripMenuItem("&Setup...", null, (s, e) => ShowDBSetup()) { Name = "dbSetupMenuItem" });
			database.DropDownItems.Add(new ToolStripMenuItem("&Tests", null, (s, e) => tabControl.SelectedTab = testsPage) { Name = "testsMenuItem" });
			database.DropDownItems.Add(new ToolStripMenuItem("Pat&ients", null, (s, e) => ShowEntities(MainEntitiesTypes.Patient, "Patients")) { Name = "patientsMenuItem" });
			database.DropDownItems.Add(new ToolStripMenuItem("Ope&rators", null, (s, e) => ShowEntities(MainEntitiesTypes.Operator, "Operators")) { Name = "operatorsMenuItem" });
			database.DropDownItems.Add(new ToolStripMenuItem("New &patient...", null, (s, e) => ShowPersonDefinition(new PersonDefUserControl())) { Name = "newPatientMenuItem" });
			database.DropDownItems.Add(new ToolStripMenuItem("New &operator...", null, (s, e) => ShowPersonDefinition(new OperatorDefUserControl())) { Name = "newOperatorMenuItem" });
			database.DropDownItems.Add(new ToolStripMenuItem("&Import files...", null, (s, e) => ShowImport()) { Name = "importFilesMenuItem" });
			database.DropDownItems.Add(new ToolStripMenuItem("Import a d&atabase...", null, (s, e) => ImportDatabase()) { Name = "importDatabaseMenuItem" });
			database.DropDownItems.Add(new ToolStripMenuItem("&Lists...", null, (s, e) => { using (DBListsManagerForm form = new DBListsManagerForm()) form.ShowDialog(this); }) { Name = "dbListsMenuItem" });
			database.DropDownItems.Add(new ToolStripMenuItem("&Gait references...", null, (s, e) => { using (GaitRefBuilderForm form = new GaitRefBuilderForm()) form.ShowDialog(this); }) { Name = "gaitRefMenuItem" });

			ToolStripMenuItem tools = new ToolStripMenuItem("&Tools") { Name = "toolsMenu" };
			tools.DropDownItems.Add(new ToolStripMenuItem("&Preferences...", null, (s, e) => ShowPreferencesForm(PrefCategories.Generalities)) { Name = "preferencesMenuItem" });
			tools.DropDownItems.Add(new ToolStripMenuItem("&Capture sequencer...", null, (s, e) => ShowCaptureSequencer()) { Name = "captureSequencerMenuItem" });
			tools.DropDownItems.Add(new ToolStripMenuItem("C&ameras", null, (s, e) => ShowCameras()) { Name = "camerasMenuItem" });
			tools.DropDownItems.Add(new ToolStripMenuItem("Camera a&ttributes...", null, (s, e) => new CameraAttributesForm { Owner = this }.Show()) { Name = "cameraAttributesMenuItem" });
			tools.DropDownItems.Add(new ToolStripMenuItem("Video &overlay...", null, (s, e) => new VideoScreenOverlaySetupForm { Owner = this }.Show()) { Name = "videoOverlayMenuItem" });

			ToolStripMenuItem help = new ToolStripMenuItem("&Help") { Name = "helpMenu" };
			help.DropDownItems.Add(new ToolStripMenuItem("&About...", null, (s, e) => { using (AboutForm about = new AboutForm()) about.ShowDialog(this); }) { Name = "aboutMenuItem" });

			mainMenu.Items.AddRange(new ToolStripItem[] { file, edit, database, tools, help });
		}

		private UndoManager FrontUndoManager => GetFrontIDocumentForm()?.UndoMgr ?? undoManager;

		private void ShowDBSetup()
		{
			using (DBSetupForm dbSetupForm = new DBSetupForm())
				dbSetupForm.ShowDialog(this);
			if (DBSetupForm.DBSettings.SqlEngine != null)
				OnDatabaseSelected();
		}

		private void OnDatabaseSelected()
		{
			testsManager.Init();
			testsManager.UpdateContents();
		}

		/// <summary>
		/// Shows a control in a window of its own, owned by the main window.
		/// </summary>
		public Form ShowInWindow(Control control, string text)
		{
			Form window = new Form { Text = text, Size = new Size(800, 600), Owner = this };
			control.Dock = DockStyle.Fill;
			window.Controls.Add(control);
			window.Show();
			return window;
		}

		/// <summary>
		/// Lists the patients (or operators) of the database; a double-click opens one for editing.
		/// </summary>
		private void ShowEntities(MainEntitiesTypes type, string text)
		{
			DbMainEntitiesViewerUserControl viewer = new DbMainEntitiesViewerUserControl(type);
			viewer.PatientDoubleClick += (s, e) => ShowPersonDefinition(new PersonDefUserControl(), e.PatientOnTest, viewer);
			viewer.ReferentDoubleClick += (s, e) => ShowPersonDefinition(new OperatorDefUserControl(), e.Referent, viewer);
			ShowInWindow(viewer, text);
			viewer.UpdateContents();
		}

		/// <summary>
		/// A new patient (or operator), or the stored one given, is defined in its window, which
		/// closes once it is saved or cancelled; the list it was opened from is read again.
		/// </summary>
		private void ShowPersonDefinition(Control personDefinition, object person = null, DbMainEntitiesViewerUserControl list = null)
		{
			Form window = ShowInWindow(personDefinition, "Person");
			EventHandler<EditingEndedEventArgs> ended = (s, e) => { window.Close(); list?.UpdateContents(); };
			if (personDefinition is PersonDefUserControl patient)
			{
				using (EFcBioModel db = DataBase())
					patient.SetHelpers(db);
				patient.EditingEnded += ended;
				if (person is Patient stored)
					patient.EditPerson(stored);
				else
					patient.NewPerson();
			}
			else if (personDefinition is OperatorDefUserControl referent)
			{
				referent.EditingEnded += ended;
				if (person is Referent stored)
					referent.EditPerson(stored);
				else
					referent.NewPerson();
			}
		}

		/// <summary>
		/// The import control asks for its files to be imported: each opens as a document, and with
		/// the create-test option is stored as a test of the patient chosen in the tests list.
		/// </summary>
		private void ShowImport()
		{
			ImportUserControl import = new ImportUserControl();
			import.FilesMustBeImported += (s, e) =>
			{
				foreach (string fileName in e.FilesToImport)
					if (ImportDocFile(fileName) is DocumentForm documentForm)
					{
						e.FileImported = fileName;
						if (e.CreateTestOn1fileImport && NewTestOf(documentForm.Document))
							documentForm.SaveTest();
					}
				testsManager.UpdateContents();
			};
			ShowInWindow(import, "Import");
		}

		/// <summary>
		/// Reads the SQLite file of a database (one the tests list exported) into the database in
		/// use.
		/// </summary>
		private void ImportDatabase()
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Import a database", Filter = $"SQLite database (*{DBSetup.SQLiteExtension})|*{DBSetup.SQLiteExtension}" })
			{
				if (openFileDialog.ShowDialog(this) != DialogResult.OK)
					return;
				using (DBImport import = new DBImport { DstDbContextDlg = DataBase, DisplayMessage = (text, buttons, icon) => MessageBox.Show(this, text, Text, buttons, icon) == DialogResult.OK })
					import.Import(() => new AppDbContextSQLite(openFileDialog.FileName), DBImportModes.WholeDB, null, true, true, true);
			}
			testsManager.UpdateContents();
		}

		/// <summary>
		/// Hosts a document's control in the workspace: in the current tab when it has a viewers
		/// host, else in a new tab.
		/// </summary>
		public void HostControl(Control control)
		{
			BioTabPage page = tabControl.SelectedTab as BioTabPage;
			if (page == null || page.MultiViewersHost == null)
			{
				page = tabControl.AddTabPage(true);
				page.CreateMultiViewersHost();
			}
			page.MultiViewersHost.Visible = true;
			page.AddControl(control);
			tabControl.SelectedTab = page;
			WorkSpace.OnWorkSpaceModified();
		}
		#endregion

		#region Documents
		/// <summary>
		/// Opens a document in its own window, or brings forward the window that has it.
		/// </summary>
		public DocumentForm OpenDocument(CDocument document)
		{
			if (document.DocumentContainer is DocumentForm opened)
			{
				opened.Activate();
				return opened;
			}
			docList.Add(document);
			DocumentForm documentForm = new DocumentForm(document) { Owner = this };
			documentForm.Activated += (s, e) => docList.FrontDoc = document;
			documentForm.FormClosed += (s, e) => docList.Remove(document);
			documentForm.Show();
			docList.FrontDoc = document;
			return documentForm;
		}

		private void OpenTest(Test test)
		{
			if (test == null)
				return;
			if (test.Document == null)
			{
				test.UpdateDoc();
				test.Document.TestNumber = test.TestId;
				using (EFcBioModel db = DataBase())
				{
					test.LoadDefinitions(db);
					test.LoadData(db);
					test.Document.PatientDisplayName = test.Document.PatientDisplayName ?? db.GetPatientFullName(db.Test.Where(t => t.TestId == test.TestId).Select(t => t.Patient.PatientId).FirstOrDefault());
				}
			}
			test.Document.TestDoc = test;
			ShowStoredGaitReport(test);
			test.DocumentContainer = OpenDocument(test.Document);
		}

		/// <summary>
		/// A test opening (its document not yet in a window) shows the gait results stored with it
		/// in the workspace.
		/// </summary>
		private void ShowStoredGaitReport(Test test)
		{
			if (test.Document.DocumentContainer != null)
				return;
			GaitReportUserControl report = new GaitReportUserControl(test) { Text = test.Document.Name, Size = new Size(640, 360) };
			if (test.LoadGaitAnalysis())
				HostControl(report);
			else
				report.Dispose();
		}

		/// <summary>
		/// A capture records a new test of the patient chosen in the tests list: a document without
		/// a test, or whose test is saved, is given one; false when no patient is chosen.
		/// </summary>
		public bool NewTestOf(CDocument document)
		{
			if (document.TestDoc != null && document.TestDoc.TestId == 0)
				return true;
			Patient patient = testsManager.SelectedPatient;
			if (patient == null)
			{
				MessageBox.Show(this, "Choose the patient in the tests list.", Text);
				return false;
			}
			document.TestDoc = new Test(patient, document.Comment, (byte[])null) { Document = document, DocumentContainer = document.DocumentContainer };
			return true;
		}

		private void CompareTests(List<int> testsIds)
		{
			using (EFcBioModel db = DataBase())
			{
				List<Test> tests = testsIds.Select(id => db.Test.Find(id)).Where(t => t != null).ToList();
				tests.ForEach(OpenTest);
				// The first test is the reference of the others, the one it is compared with.
				for (int i = 1; i < tests.Count; i++)
				{
					tests[i].Document.ReferenceDocument = tests[0].Document;
					tests[0].Document.ComparedDocument = tests[i].Document;
				}
				HostControl(new CompareTestsUserControl(tests) { Text = "Compare" });
			}
		}

		/// <summary>
		/// Opens a data file of variables as a new document.
		/// </summary>
		public bool DoImportDocFile()
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Open document file", Filter = "All files (*.*)|*.*" })
			{
				if (openFileDialog.ShowDialog(this) != DialogResult.OK)
					return false;
				return ImportDocFile(openFileDialog.FileName) != null;
			}
		}

		public DocumentForm ImportDocFile(string fileName)
		{
			Program.ImportCancelled = false;
			CDocument document = new CDocument(System.IO.Path.GetFileNameWithoutExtension(fileName));
			if (string.Equals(System.IO.Path.GetExtension(fileName), ".c3d", StringComparison.OrdinalIgnoreCase))
				return OpenDocument(ReadC3D(document, fileName));
			if (!document.Variables.LoadDataVarFile(document, fileName) || Program.ImportCancelled)
			{
				MessageBox.Show(this, fileName, "The file holds no variables", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}
			return OpenDocument(document);
		}

		/// <summary>
		/// Gives the document the markers of a C3D file: their names, and their 3D positions at
		/// the file's frame rate (a point not seen at a frame is a bad marker).
		/// </summary>
		private static CDocument ReadC3D(CDocument document, string fileName)
		{
			Document_Forms.ImportExport.C3DReader c3d = Document_Forms.ImportExport.C3DReader.Read(fileName);
			string[] labels = c3d.PointLabels;
			int nbMarkers = c3d.Header.nbPts, nbFrames = c3d.Points.Length;
			document.VideoFrameRate = c3d.Header.videoFreq;
			for (short n = 0; n < nbMarkers; n++)
				document.MarkersDef.Add(new DocClasses.Markers_Classes.Marker((short)(n + 1), labels != null && n < labels.Length ? labels[n].Trim() : "M" + (n + 1)) { Index = n });
			DocClasses.DataAccess.CData3DAccess data = new DocClasses.DataAccess.CData3DAccess(document, nbFrames, nbMarkers, 0);
			for (int frame = 0; frame < nbFrames; frame++)
				for (int n = 0; n < nbMarkers; n++)
				{
					float[] p = c3d.Points[frame][n];
					data.Set3DCoordinatesAtIm(frame, n, p == null ? DocClasses.DataAccess.SPoint3D.BadMarker : new DocClasses.DataAccess.SPoint3D(p[0], p[1], p[2]));
				}
			document.SetData3D(data, nbMarkers, 0);
			Document_Forms.ImportExport.EVENT_PARAMS events = c3d.GetEvents();
			for (events.Used = 1; events.Used <= events.labels.Count; events.Used++)
				document.TimeEvents.AddC3DEvents(events);
			ReadC3DAnalogs(document, c3d);
			return document;
		}

		/// <summary>
		/// The analog channels of a C3D file become the document's channels: their labels, units and rate,
		/// and their samples, (stored - OFFSET) * SCALE * GEN_SCALE: the stored values less the offset are kept on
		/// 16 bits, times the largest power of 2 that keeps them there, and the sensitivity gives back their value.
		/// </summary>
		private static void ReadC3DAnalogs(CDocument document, Document_Forms.ImportExport.C3DReader c3d)
		{
			string[] labels = c3d.GetStrings("ANALOG:LABELS"), units = c3d.GetStrings("ANALOG:UNITS");
			float[] rate = c3d.GetValues("ANALOG:RATE"), scales = c3d.GetValues("ANALOG:SCALE"), offsets = c3d.GetValues("ANALOG:OFFSET"), genScale = c3d.GetValues("ANALOG:GEN_SCALE");
			DocClasses.AD_Classes.CChannelArray channels = document.ChanelTab;
			channels.AddUpTo(c3d.Header.nbADChannels);
			foreach (DocClasses.AD_Classes.CADChannel channel in channels)
			{
				int c = channel.ChannelNum;
				channel.Name = c < labels.Length ? labels[c] : channel.Name;
				channel.Unit = c < units.Length ? units[c] : "";
				channel.Frequency = (int)Math.Round(rate.Length > 0 ? rate[0] : c3d.Header.videoFreq * c3d.Header.ADto3DFreqRatio);
				channel.nbIm = c3d.Analogs.Length;
			}
			channels.ReserveRequiredSize();
			foreach (DocClasses.AD_Classes.CADChannel channel in channels)
			{
				int c = channel.ChannelNum;
				double[] stored = c3d.Analogs.Select(samples => samples[c] - (c < offsets.Length ? offsets[c] : 0.0)).ToArray();
				double max = stored.Length > 0 ? stored.Max(Math.Abs) : 0, step = max > 0 ? Math.Pow(2, Math.Floor(Math.Log(short.MaxValue / max, 2))) : 1;
				channel.Sensitivity = (c < scales.Length ? scales[c] : 1) * (genScale.Length > 0 ? genScale[0] : 1.0) / step;
				channel.Buffer = stored.Select(v => (short)Math.Round(v * step)).ToArray();
			}
		}

		public IDocumentContainer GetFrontIDocumentForm()
		{
			return docList.FrontDoc?.DocumentContainer;
		}

		public CDocument FrontDoc => docList.FrontDoc;

		public Test FrontTest => docList.FrontDoc?.TestDoc;

		public CDocumentList DocList => docList;

		public UndoManager UndoManager => undoManager;

		public EFcBioModel DataBase()
		{
			return DBSetupForm.GetAppDbContext();
		}
		#endregion

		public Form GetApplicationForm()
		{
			return this;
		}

		public bool Loaded => loaded;

		/// <summary>
		/// Escape stops an import in progress.
		/// </summary>
		public void DoOnKeyPress(KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
			{
				Program.ImportCancelled = true;
				e.Handled = true;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			DoOnKeyPress(e);
			base.OnKeyPress(e);
		}

		#region Video export
		public StringCollection VideoFileNames { get; set; } = new StringCollection();

		public StringCollection AltVideoFileNames { get; set; } = new StringCollection();

		public bool VideoExportBegun => videoExportBegun;

		public bool VideoComparisonExportBegun => videoComparisonExportBegun;

		/// <summary>
		/// Keeps a frame of the video being exported.
		/// </summary>
		public void PushFrame(OverlayInfo overlayInfo)
		{
			if (videoExportBegun || videoComparisonExportBegun)
				exportedFrames.Add(overlayInfo);
		}
		#endregion

		#region Preferences and capture sequencer
		public PreferencesForm PreferencesForm { get; set; }

		public void ShowPreferencesForm(PrefCategories prefCategory, int subCategory = 0)
		{
			if (PreferencesForm == null || PreferencesForm.IsDisposed)
				PreferencesForm = new PreferencesForm { Owner = this };
			PreferencesForm.SelectCategory(prefCategory, subCategory);
			PreferencesForm.Show();
			PreferencesForm.Activate();
		}

		public CaptureSequencerForm CaptureSequencer { get; set; }

		public void ShowCaptureSequencer()
		{
			if (CaptureSequencer == null || CaptureSequencer.IsDisposed)
			{
				CaptureSequencer = new CaptureSequencerForm { Owner = this };
				CaptureSequencer.RegisterAppForm(this);
			}
			CaptureSequencer.Show();
			CaptureSequencer.Activate();
		}
		#endregion

		private GenICameraManager cameraManager;

		/// <summary>
		/// Lists the cameras and shows each one's live image in the workspace; a camera's panel
		/// menu sets it up.
		/// </summary>
		public void ShowCameras()
		{
			if (cameraManager == null)
				cameraManager = new GenICameraManager();
			else
				cameraManager.StopCapture(true);
			if (cameraManager.RefreshCameraList() == 0)
			{
				MessageBox.Show(this, "No camera found.", Text);
				return;
			}
			CameraInfoList cameras = cameraManager.GetCameraListInfo(false);
			cameraManager.CloseAndCreateAgain();
			// the cameras whose settings were saved start with them
			CameraSettingsList saved = System.IO.File.Exists(BioConfig.GenICamSettingsFileName) ? CameraSettingsList.CreateFromXml(BioConfig.GenICamSettingsFileName) : null;
			if (saved != null)
				foreach (CameraSettings settings in cameraManager.UpdateSettings(null))
				{
					int index = saved.FindMatch(settings.cameraInfo);
					if (index >= 0)
						saved[index].CopyTo(settings, false);
				}
			for (int nuCamera = 0; nuCamera < cameras.Count; nuCamera++)
			{
				GenICamera camera = cameraManager.CreateNextCamera(cameras, false);
				HostControl(new GenICamPanel(camera, nuCamera, false) { Size = new Size(640, 480) });
				camera.AllowedToDisplay = true;
			}
			cameraManager.StartLiveCapture();
		}

		#region Printing
		public bool PrintInfo { get => Preferences.Printing.printInfo; set => Preferences.Printing.printInfo = value; }
		public bool PrintPhoto { get => Preferences.Printing.printPhoto; set => Preferences.Printing.printPhoto = value; }
		public bool PrintComment { get => Preferences.Printing.printComment; set => Preferences.Printing.printComment = value; }
		public bool PrintBorder { get => Preferences.Printing.printBorder; set => Preferences.Printing.printBorder = value; }

		public PrinterSettings PrinterSettings => printDocument.PrinterSettings;

		public PageSettings PageSettings => printDocument.DefaultPageSettings;

		public PageSettings GetDefaultPageSettings()
		{
			return printDocument.DefaultPageSettings;
		}

		public DialogResult DoPageSetup()
		{
			using (PageSetupDialog pageSetupDialog = new PageSetupDialog { Document = printDocument })
				return pageSetupDialog.ShowDialog(this);
		}

		private IPrintableContents printedContents;
		private int printedPage;

		/// <summary>
		/// What the front window prints: the document window, else the tests list.
		/// </summary>
		private object GetFrontPrintable()
		{
			return (object)(GetFrontIDocumentForm() as IPrintableContents) ?? testsManager;
		}

		public void DoPreview(object printableContents, object requester = null)
		{
			DoPrint(printableContents, SendTo.PrintPreview, requester);
		}

		public void DoPrint(object printableContents, SendTo whereToSend, object requester = null)
		{
			printedContents = printableContents as IPrintableContents;
			if (printedContents == null)
				return;
			printedPage = 0;
			printDocument.DocumentName = (requester as Form)?.Text ?? Text;
			if (whereToSend == SendTo.PrintPreview || whereToSend == SendTo.Screen)
			{
				using (PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog { Document = printDocument })
					printPreviewDialog.ShowDialog(this);
			}
			else
			{
				printDocument.PrinterSettings.PrintToFile = whereToSend == SendTo.file;
				using (PrintDialog printDialog = new PrintDialog { Document = printDocument, UseEXDialog = true })
					if (printDialog.ShowDialog(this) == DialogResult.OK)
						printDocument.Print();
			}
		}

		/// <summary>
		/// Prints the contents one page height after the other.
		/// </summary>
		private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			printedContents.PrintContents(e, e.Graphics, printedPage * e.MarginBounds.Height);
			printedPage++;
			e.HasMorePages = printedPage < printedContents.GetNbPages();
		}
		#endregion

		/// <summary>
		/// The scroll information of the front document window: the range and position of its
		/// horizontal (bar 0) or vertical (bar 1) scroll, a and b the first and last positions in view.
		/// </summary>
		public bool GetWindowScrollInfo(int bar, bool redraw, out int min, out int pos, out int a, out int b, out int flags)
		{
			ScrollProperties scroll = null;
			if (GetFrontIDocumentForm()?.FindForm() is Form front)
				scroll = bar == 0 ? (ScrollProperties)front.HorizontalScroll : front.VerticalScroll;
			min = scroll?.Minimum ?? 0;
			pos = scroll?.Value ?? 0;
			a = pos;
			b = pos + (scroll?.LargeChange ?? 0);
			flags = 0;
			return scroll != null;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The document windows close first; one that refuses keeps the program open.
			foreach (DocumentForm documentForm in OwnedForms.OfType<DocumentForm>().ToList())
			{
				documentForm.Close();
				if (!documentForm.IsDisposed)
				{
					e.Cancel = true;
					return;
				}
			}
			cameraManager?.Dispose();
			base.OnFormClosing(e);
		}
	}
}
