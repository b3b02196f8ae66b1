using Ralralin.Application_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using BizVar = Ralralin.DocClasses.Variable_Classes.CVarArray;

namespace Ralralin.Document_Forms.ImportExport
{
	/// <summary>
	/// Provides a form to export variables
	/// </summary>
	public partial class ExportForm : Ralralin.Document_Forms.FromToForm
	{
		/// <summary>
		/// These settings are static, so every ExportForm instance shares them and a value changed
		/// in one dialog is still in place when the next one opens.
		/// </summary>
		private static bool sm_keepSettings = false;
		private static string sm_settingsFileName = "";

		/// <summary>
		/// Kept as a field so the same delegate instance can be detached from the binding list
		/// later.
		/// </summary>
		private EventHandler<BindingListChangeEventArgs> m_evListChanged;    // Binding list event handler 

		private static bool sm_smoothEmg = false;
		/// <summary>
		/// The smoothing degree and width defaults are read from Preferences when the class is
		/// first used, so later preference changes do not reach these fields.
		/// </summary>
		private static int sm_emgSmoothDegree = Preferences.Variables.gSmoothDegrePref;
		private static int sm_emgSmoothWidth = Preferences.Variables.gSmoothWidthPref;
		private static bool sm_limitChartViewWidth = true;
		private static bool sm_limitSmoothPoints = true;
		private static bool sm_smoothVars = false;
		private static int sm_varSmoothDegree = Preferences.Variables.gSmoothDegrePref;
		private static int sm_varSmoothWidth = Preferences.Variables.gSmoothWidthPref;
		private static bool sm_useDefaultParams = true;
		private static bool sm_polarityChange = false;
		private static bool sm_exportAnnotations = false;
		/// <summary>
		/// A separate saved degree and width pair, starting from the same preference defaults as
		/// the smoothing fields above.
		/// </summary>
		private static int sm_savedSmoothDegree = Preferences.Variables.gSmoothDegrePref;
		private static int sm_savedSmoothWidth = Preferences.Variables.gSmoothWidthPref;

		/// <summary>
		/// Holds the variables of the document that was current at construction, not of any
		/// document registered afterwards.
		/// </summary>
		private BizVar m_dVarArray;   // Array of variables of the loaded document
		private int m_dDocZoomFactor;

		/// <summary>
		/// Shared across instances and kept after the form closes.
		/// </summary>
		private static string[] sm_lastExportedVarNames;

		private static bool sm_exportAllVars = true;
		private static bool sm_exportAllColumns = true;
		private static bool sm_showEventLatency = true;
		private static bool sm_showCountAndMax = true;
		private static bool sm_showExtraIntervals = true;
		private static bool sm_neutralEventColor = true;
		/// <summary>
		/// The export range defaults to running from the beginning mark to the end mark.
		/// </summary>
		private static TimeMarks sm_fromMark = TimeMarks.beginning;
		private static TimeMarks sm_toMark = TimeMarks.end;

		private static string sm_exportFileName;
		private static string sm_exportFolder;
		/// <summary>
		/// Last export range, held as ints in the same units as the chart-view range.
		/// </summary>
		private static int sm_lastFromTime;
		private static int sm_lastToTime;

		public ExportForm()
		{
			InitializeComponent();
			// The variable array is built once, from whatever document is current when the form is
			// created.
			m_dVarArray = GenerateVar(Program.MainApplication?.FrontDoc);   // Initialze var array from current doc
		}

		private void OnDocChanged(object sender, EventArgs e)
		{
		}

		public override void RegisterDoc(CDocument aDoc)
		{
		}

		private void OnTakeVarClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Returns the time range shown in the chart view when exports are based on it. On false, a
		/// and b are -1 and must not be read as times.
		/// </summary>
		private bool GetChartViewRange(out int a, out int b)
		{
			// Only the chart-view base yields a range; any other base reports -1 for both ends and
			// returns false, so callers must check the result before using a or b.
			if (Preferences.Variables.gExportVariablesBaseFrom == ExportVariablesBaseFrom.ChartView)
			{
				int y, flags;
				// Of the scroll values returned, only a and b reach the caller; the first value, y
				// and flags are discarded.
				Program.MoviaFormInstance.GetWindowScrollInfo(1, false, out _, out y, out a, out b, out flags);

				return true;
			}
			else
			{
				a = -1;
				b = -1;
				return false;
			}
		}

		private void OnExportExcelClick(object sender, EventArgs e)
		{
		}

		private void UpdateControls()
		{
		}

		private void OnSaveAsClick(object sender, EventArgs e)
		{
		}

		private void OnFileNameChanged(object sender, EventArgs e)
		{
		}

		private void OnAutoNameChanged(object sender, EventArgs e)
		{
		}

		private void UpdateFileName()
		{
		}

		private void UpdateSmoothControls()
		{
		}

		private void OnSmoothEmgChanged(object sender, EventArgs e)
		{
		}

		private void OnSmoothChanged(object sender, EventArgs e)
		{
		}

		private void OnPolarityChanged(object sender, EventArgs e)
		{
		}

		private void OnDefaultParamChanged(object sender, EventArgs e)
		{
		}

		private void OnAnnotChanged(object sender, EventArgs e)
		{
		}

		private void FillVarColumns()
		{
		}

		private void FillHashColumns()
		{
		}

		private void OnLimitSmoothPointsChanged(object sender, EventArgs e)
		{
		}

		private void OnLimitChartViewWidthChanged(object sender, EventArgs e)
		{
		}

		private void OnNeutralEventChanged(object sender, EventArgs e)
		{
		}

		private void OnShowEvLatencyChanged(object sender, EventArgs e)
		{
		}

		private void OnShowExtraIntervalsChanged(object sender, EventArgs e)
		{
		}

		private void FillImportColumns()
		{
		}

		private void ClearVarColumns()
		{
		}

		private void ClearHashColumns()
		{
		}

		private string GetVarColumnName(int column, int row)
		{
			return null;
		}

		private void SaveVarColumns()
		{
		}

		private void SaveHashColumns()
		{
		}

		private void SaveImportColumns()
		{
		}

		private void ApplyOptions()
		{
		}

		/// <summary>
		/// Static, so the variable array can be built for any document without an open form.
		/// </summary>
		public static BizVar GenerateVar(IDocument doc)
		{
			return null;
		}

		private static void AddEmgVars(BizVar vars, IDocument doc)
		{
		}

		private static void AddContinuousVars(BizVar vars, IDocument doc)
		{
		}

		private static void AddUserVars(BizVar vars, IDocument doc)
		{
		}

		private static void LoadPropertySettings(XmlReader reader)
		{
		}

		private static void SavePropertySettings(XmlWriter writer)
		{
		}

		private void LoadPropertyPage()
		{
		}

		private void SavePropertyPage()
		{
		}

		private void OnShowCountAndMaxChanged(object sender, EventArgs e)
		{
		}

		private void RefreshVarList()
		{
		}

		private void OnVarListChanged(object sender, BindingListChangeEventArgs e)
		{
		}

		private void OnVarsPageEnter(object sender, EventArgs e)
		{
		}

		private string GetHashColumnName(int column, int row)
		{
			return null;
		}

		public static string[] LastExportedVarNames { get { return null; } }

		private static void LoadOptionSettings(XmlReader reader)
		{
		}

		private static void SaveOptionSettings(XmlWriter writer)
		{
		}

		private void LoadOptionPage()
		{
		}

		private void OnHashPageEnter(object sender, EventArgs e)
		{
		}

		private void OnImportsPageEnter(object sender, EventArgs e)
		{
		}

		private void OnSmoothDegreeChanged(object sender, EventArgs e)
		{
		}

		private void OnSmoothWidthChanged(object sender, EventArgs e)
		{
		}

		private void OnEmgSmoothDegreeChanged(object sender, EventArgs e)
		{
		}

		private void OnEmgSmoothWidthChanged(object sender, EventArgs e)
		{
		}

		private string GetImportColumnName(int column, int row)
		{
			return null;
		}

		private static void LoadSmoothSettings(XmlReader reader)
		{
		}

		private static void SaveSmoothSettings(XmlWriter writer)
		{
		}

		private string ExportFileName { get { return null; } }

		private void OnLimitSmoothPointsValueChanged(object sender, EventArgs e)
		{
		}

		private void OnLimitChartViewWidthValueChanged(object sender, EventArgs e)
		{
		}

		private void EnableSmoothControls(bool enabled)
		{
		}

		private void SetFileName(string fileName)
		{
		}

		private static void LoadTimeSettings(XmlReader reader)
		{
		}

		private static void SaveTimeSettings(XmlWriter writer)
		{
		}

		public override void DoOnClosing()
		{
		}

		public static string CategoryName { get { return null; } }

		protected override void InitSettings()
		{
		}

		protected override void RecordSettings()
		{
		}

		public static void LoadSettings(XmlReader reader)
		{
		}

		public static void SaveSettings(XmlWriter writer)
		{
		}

		public static int GetFromTime(IDocument aDoc)
		{
			return 0;
		}

		public static int GetToTime(IDocument aDoc)
		{
			return 0;
		}

		protected override void Dispose(bool disposing)
		{
		}
	}
}
