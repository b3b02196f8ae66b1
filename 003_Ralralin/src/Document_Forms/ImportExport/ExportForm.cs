/*
 * Lets the user write a document's variables to a text file over a time range. Its options live in
 * static fields, so they outlive each form and can be saved to and loaded from XML. RegisterDoc
 * binds the form to a document, builds its variable array with GenerateVar, restores the controls
 * from the static settings and follows changes to the document's variable list. Control handlers
 * copy each change into the statics. On Export, ApplyOptions and RecordSettings capture the rest
 * of the control state before the variables and range are chosen and ExportValues writes them.
 * LoadSettings and SaveSettings read and write the statics inside one ExportVariables element, and
 * GetFromTime, GetToTime and LastExportedVarNames expose them without a form.
 */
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
		private static bool sm_keepSettings = false;
		private static string sm_settingsFileName = "";

		/// <summary>
		/// Kept so the same handler can be detached from the document in RegisterDoc and Dispose;
		/// it is null until the first document is registered.
		/// </summary>
		private EventHandler<BindingListChangeEventArgs> m_evListChanged;    // Binding list event handler 

		/// <summary>
		/// The settings below are static, so every ExportForm shares them and they survive from one
		/// form to the next; handlers write them as controls change, and InitSettings puts them
		/// back into a new form.
		/// </summary>
		private static bool sm_smoothEmg = false;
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
		/// Degree and width set aside while Default parameters is checked and given back when it is
		/// unchecked; before any check they hold the preference values.
		/// </summary>
		private static int sm_savedSmoothDegree = Preferences.Variables.gSmoothDegrePref;
		private static int sm_savedSmoothWidth = Preferences.Variables.gSmoothWidthPref;

		/// <summary>
		/// Built by GenerateVar: the constructor fills it for the front document, and RegisterDoc
		/// and RefreshVarList rebuild it.
		/// </summary>
		private BizVar m_dVarArray;   // Array of variables of the loaded document
		private int m_dDocZoomFactor;

		/// <summary>
		/// Names of the exported variables; null until first set, and every reader treats null as
		/// no names.
		/// </summary>
		private static string[] sm_lastExportedVarNames;

		private static bool sm_exportAllVars = true;
		private static bool sm_exportAllColumns = true;
		private static bool sm_showEventLatency = true;
		private static bool sm_showCountAndMax = true;
		private static bool sm_showExtraIntervals = true;
		private static bool sm_neutralEventColor = true;
		/// <summary>
		/// Whether each end of the range is the document's beginning or end, a typed time or an
		/// event; together with sm_lastFromTime and sm_lastToTime, in milliseconds, they drive
		/// GetFromTime and GetToTime.
		/// </summary>
		private static TimeMarks sm_fromMark = TimeMarks.beginning;
		private static TimeMarks sm_toMark = TimeMarks.end;

		/// <summary>
		/// The chosen file name and its folder; only the folder is saved to XML, so the name lasts
		/// only while the program runs.
		/// </summary>
		private static string sm_exportFileName;
		private static string sm_exportFolder;
		private static int sm_lastFromTime;
		private static int sm_lastToTime;

		public ExportForm()
		{
			InitializeComponent();
			// FrontDoc may be null, and the ?. also covers a missing main application; GenerateVar
			// then returns an empty array, so Count stays 0 until a document is registered.
			m_dVarArray = GenerateVar(Program.MainApplication?.FrontDoc);   // Initialze var array from current doc
		}

		/// <summary>
		/// The automatic name is refreshed before the enabled state, because the Export button
		/// depends on the file name text.
		/// </summary>
		private void OnDocChanged(object sender, EventArgs e)
		{
			UpdateFileName();
			UpdateControls();
		}

		/// <summary>
		/// aDoc must not be null, since its Variables are used below. Detaching the old handler
		/// first keeps a previously registered document from refreshing this form after the switch.
		/// </summary>
		public override void RegisterDoc(CDocument aDoc)
		{
			if (thisDoc != null && m_evListChanged != null)
				thisDoc.Variables.BindingListChange -= m_evListChanged;
			base.RegisterDoc(aDoc);
			// The variables exported are those of the document whose window opened the form.
			if (m_dVarArray.Document != aDoc)
				m_dVarArray = GenerateVar(aDoc);
			m_evListChanged = OnVarListChanged;
			aDoc.Variables.BindingListChange += m_evListChanged;
			Text = "Export variables of " + aDoc.Name;
			// InitSettings must run before OnDocChanged. It sets Automatic name from the
			// remembered file name, and when the box keeps its value no CheckedChanged event
			// fires, so OnDocChanged is what builds the automatic name.
			InitSettings();
			OnDocChanged(this, EventArgs.Empty);
		}

		private void OnTakeVarClick(object sender, EventArgs e)
		{
			// The variables selected in the document become the exported ones.
			sm_lastExportedVarNames = thisDoc.Variables.GetSelectedVarNames();
			// Unchecking All variables makes the export use the names just taken, and
			// FillVarColumns then checks exactly their boxes.
			ckShowAllVars.Checked = false;
			FillVarColumns();
		}

		/// <summary>
		/// Returns true, with a and b taken from the window scroll info, only when the preference
		/// bases exports on the chart view; otherwise both are -1 and the caller leaves its range
		/// alone.
		/// </summary>
		private bool GetChartViewRange(out int a, out int b)
		{
			if (Preferences.Variables.gExportVariablesBaseFrom == ExportVariablesBaseFrom.ChartView)
			{
				int y, flags;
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

		/// <summary>
		/// Export runs in a fixed order: ApplyOptions stores the controls and the checked variable
		/// boxes, RecordSettings stores the From/To choice, and only then are the statics read to
		/// pick the variables and times.
		/// </summary>
		private void OnExportExcelClick(object sender, EventArgs e)
		{
			ApplyOptions();
			RecordSettings();
			// With All variables unchecked, only the remembered names are looked up, and a null
			// list counts as empty; an empty result or an empty file name ends the export without
			// writing anything.
			BizVar vars = sm_exportAllVars ? m_dVarArray : m_dVarArray.GetVariablesFromNames(sm_lastExportedVarNames ?? new string[0]);
			string fileName = ExportFileName;
			if (vars.Count == 0 || string.IsNullOrEmpty(fileName))
				return;
			int from = GetFromTime(thisDoc), to = GetToTime(thisDoc);
			int a, b;
			// A chart view range replaces only the ends left at beginning or end. With From at
			// time 2000 and To at end, from stays 2000 and to becomes b.
			if (GetChartViewRange(out a, out b))
			{
				if (sm_fromMark == TimeMarks.beginning)
					from = a;
				if (sm_toMark == TimeMarks.end)
					to = b;
			}
			ExportValues(thisDoc, vars, fileName, from, to);
			// Annotations are appended after the values already written, followed by a newline.
			if (sm_exportAnnotations)
				System.IO.File.AppendAllText(fileName, vars.GetTEsBloc() + Environment.NewLine);
			// The names actually exported are remembered, so after exporting all variables every
			// box comes back checked once All variables is unchecked.
			sm_lastExportedVarNames = vars.GetVariablesNames();
			sm_exportFileName = fileName;
			// UpdateFileName reuses this folder for automatic names.
			sm_exportFolder = System.IO.Path.GetDirectoryName(fileName);
		}

		/// <summary>
		/// Writes the variables' values from one time to the other to the file.
		/// </summary>
		public static void ExportValues(IDocument doc, BizVar vars, string fileName, int fromTime, int toTime)
		{
			// Times arrive in milliseconds and are turned into image indices; InitAllVar and
			// ExportVarValues both receive the same image range.
			int from = doc.ConvTimeToImage(fromTime), to = doc.ConvTimeToImage(toTime);
			vars.InitAllVar(from, to);
			vars.ExportVarValues(fileName, from, to);
		}

		/// <summary>The files the variables are exported to.</summary>
		public const string FileFilter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";

		private void UpdateControls()
		{
			bool hasDoc = thisDoc != null;
			// Export is enabled only with a document, at least one variable and a non-empty file
			// name; automatic naming makes the name box read-only.
			btmXLS.Enabled = hasDoc && m_dVarArray.Count > 0 && !string.IsNullOrEmpty(txtfilename.Text);
			btmTakeVar.Enabled = hasDoc;
			txtfilename.ReadOnly = ckAutoName.Checked;
			UpdateSmoothControls();
		}

		private void OnSaveAsClick(object sender, EventArgs e)
		{
			// The dialog starts from the current name; Cancel leaves the name and settings
			// unchanged.
			using (var dlg = new SaveFileDialog { Filter = FileFilter, FileName = txtfilename.Text })
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				// Automatic naming is turned off so the chosen name is kept and stays editable.
				ckAutoName.Checked = false;
				SetFileName(dlg.FileName);
			}
		}

		private void OnFileNameChanged(object sender, EventArgs e)
		{
			// Typed text becomes the remembered name only when automatic naming is off; with it
			// on, SetFileName has already stored the name.
			if (!ckAutoName.Checked)
				sm_exportFileName = txtfilename.Text;
			UpdateControls();
		}

		private void OnAutoNameChanged(object sender, EventArgs e)
		{
			UpdateFileName();
			UpdateControls();
		}

		private void UpdateFileName()
		{
			// The automatic name is the document's name in the export folder.
			if (!ckAutoName.Checked || thisDoc == null)
				return;
			// Example: a document named Trial gives Trial.txt in the last export folder, or in the
			// document's default export folder if none has been used yet.
			string folder = string.IsNullOrEmpty(sm_exportFolder) ? thisDoc.GetDefaultExportFolder() : sm_exportFolder;
			SetFileName(System.IO.Path.Combine(folder, thisDoc.Name + ".txt"));
		}

		/// <summary>
		/// The labels follow Default parameters alone; the degree and width boxes also need their
		/// own smoothing box checked, and the limit boxes follow only their checkboxes.
		/// </summary>
		private void UpdateSmoothControls()
		{
			EnableSmoothControls(!ckDefaultParam.Checked);
			upSmoothDegre.Enabled = upSmoothWidth.Enabled = cbSmooth.Checked && !ckDefaultParam.Checked;
			udEmgSmoothDegre.Enabled = udEmgSmoothWidth.Enabled = ckSmoothEmg.Checked && !ckDefaultParam.Checked;
			udLimitSmoothPoints.Enabled = ckLimitSmoothPoints.Checked;
			udLimitChartViewWidthToPrintedAxisWidthPX.Enabled = ckLimitChartViewWidthToPrintedAxisWidthPX.Checked;
		}

		private void OnSmoothEmgChanged(object sender, EventArgs e)
		{
			sm_smoothEmg = ckSmoothEmg.Checked;
			UpdateSmoothControls();
		}

		private void OnSmoothChanged(object sender, EventArgs e)
		{
			sm_smoothVars = cbSmooth.Checked;
			UpdateSmoothControls();
		}

		private void OnPolarityChanged(object sender, EventArgs e)
		{
			sm_polarityChange = cbPolrity.Checked;
		}

		private void OnDefaultParamChanged(object sender, EventArgs e)
		{
			// The default parameters put the preference degree and width in place, keeping the chosen
			// ones aside to be given back when the box is unchecked.
			sm_useDefaultParams = ckDefaultParam.Checked;
			if (sm_useDefaultParams)
			{
				sm_savedSmoothDegree = (int)upSmoothDegre.Value;
				sm_savedSmoothWidth = (int)upSmoothWidth.Value;
				// Setting Value fires OnSmoothDegreeChanged and OnSmoothWidthChanged, which store
				// the same numbers again; a value outside a box's 0 to 10000 range would throw.
				upSmoothDegre.Value = sm_varSmoothDegree = Preferences.Variables.gSmoothDegrePref;
				upSmoothWidth.Value = sm_varSmoothWidth = Preferences.Variables.gSmoothWidthPref;
			}
			else
			{
				upSmoothDegre.Value = sm_varSmoothDegree = sm_savedSmoothDegree;
				upSmoothWidth.Value = sm_varSmoothWidth = sm_savedSmoothWidth;
			}
			UpdateSmoothControls();
		}

		private void OnAnnotChanged(object sender, EventArgs e)
		{
			sm_exportAnnotations = cbAnnot.Checked;
		}

		private void FillVarColumns()
		{
			// One box a variable of the document, checked when it is among the exported ones.
			ClearVarColumns();
			if (m_dVarArray == null)
				return;
			for (int i = 0; i < m_dVarArray.Count; i++)
			{
				string name = m_dVarArray[i].VarName;
				// Eight boxes fill each column: box i goes to column i / 8 and row i % 8, so i =
				// 10 lands at (126, 60). GetVarColumnName uses the same numbering.
				pColumsProp.Controls.Add(new CheckBox
				{
					Text = name,
					Name = name,
					Checked = sm_lastExportedVarNames != null && sm_lastExportedVarNames.Contains(name),
					Location = new System.Drawing.Point(6 + (i / 8) * 120, 18 + (i % 8) * 21),
					Size = new System.Drawing.Size(116, 20)
				});
			}
		}

		private void FillHashColumns()
		{
		}

		private void OnLimitSmoothPointsChanged(object sender, EventArgs e)
		{
			sm_limitSmoothPoints = ckLimitSmoothPoints.Checked;
			UpdateSmoothControls();
		}

		private void OnLimitChartViewWidthChanged(object sender, EventArgs e)
		{
			sm_limitChartViewWidth = ckLimitChartViewWidthToPrintedAxisWidthPX.Checked;
			UpdateSmoothControls();
		}

		private void OnNeutralEventChanged(object sender, EventArgs e)
		{
			sm_neutralEventColor = ckNeutralEvent.Checked;
		}

		private void OnShowEvLatencyChanged(object sender, EventArgs e)
		{
			sm_showEventLatency = ckShowEvLatency.Checked;
		}

		private void OnShowExtraIntervalsChanged(object sender, EventArgs e)
		{
			sm_showExtraIntervals = ckShowExtraIntervals.Checked;
		}

		private void FillImportColumns()
		{
		}

		private void ClearVarColumns()
		{
			// The controls are copied to an array first, so disposing them does not change the
			// collection being enumerated; Clear then empties whatever is left.
			foreach (Control c in pColumsProp.Controls.Cast<Control>().ToArray())
				c.Dispose();
			pColumsProp.Controls.Clear();
		}

		private void ClearHashColumns()
		{
		}

		private string GetVarColumnName(int column, int row)
		{
			// The index matches the layout of FillVarColumns: column 1, row 2 gives box 10, and an
			// index past the last box gives null.
			int index = column * 8 + row;
			return index < pColumsProp.Controls.Count ? pColumsProp.Controls[index].Text : null;
		}

		private void SaveVarColumns()
		{
			// With no boxes shown, the remembered names are kept rather than replaced by an empty
			// list.
			if (pColumsProp.Controls.Count == 0)
				return;
			sm_lastExportedVarNames = pColumsProp.Controls.OfType<CheckBox>().Where(c => c.Checked).Select(c => c.Text).ToArray();
		}

		private void SaveHashColumns()
		{
		}

		private void SaveImportColumns()
		{
		}

		/// <summary>
		/// Copies every control into the statics in one pass, including the checked variable boxes
		/// through SavePropertyPage; both Export and closing rely on it.
		/// </summary>
		private void ApplyOptions()
		{
			SavePropertyPage();
			sm_smoothVars = cbSmooth.Checked;
			sm_varSmoothDegree = (int)upSmoothDegre.Value;
			sm_varSmoothWidth = (int)upSmoothWidth.Value;
			sm_smoothEmg = ckSmoothEmg.Checked;
			sm_emgSmoothDegree = (int)udEmgSmoothDegre.Value;
			sm_emgSmoothWidth = (int)udEmgSmoothWidth.Value;
			sm_useDefaultParams = ckDefaultParam.Checked;
			sm_polarityChange = cbPolrity.Checked;
			sm_exportAnnotations = cbAnnot.Checked;
		}

		/// <summary>
		/// Variables come in a fixed order: EMG ones, then the others that are neither imported nor
		/// combined, then the imported or combined ones. A null document gives an empty array that
		/// still refers to null.
		/// </summary>
		public static BizVar GenerateVar(IDocument doc)
		{
			BizVar vars = new BizVar(doc);
			if (doc == null)
				return vars;
			AddEmgVars(vars, doc);
			AddContinuousVars(vars, doc);
			AddUserVars(vars, doc);
			return vars;
		}

		private static void AddEmgVars(BizVar vars, IDocument doc)
		{
			vars.AddRangeWoDuplicate(doc.Variables.Where(v => v.IsEmgVar));
		}

		private static void AddContinuousVars(BizVar vars, IDocument doc)
		{
			vars.AddRangeWoDuplicate(doc.Variables.Where(v => !v.IsEmgVar && !v.IsImportedVar() && !v.IsCombinedVar()));
		}

		private static void AddUserVars(BizVar vars, IDocument doc)
		{
			// A variable that is EMG and also imported or combined matches both this filter and
			// the EMG one, so AddRangeWoDuplicate receives it twice.
			vars.AddRangeWoDuplicate(doc.Variables.Where(v => v.IsImportedVar() || v.IsCombinedVar()));
		}

		/// <summary>
		/// Each loader handles only its own element names and leaves any other node where it is; a
		/// matched ReadElementContentAs call moves the reader past the element. The names across
		/// the four loaders are all distinct, so each element goes to exactly one loader.
		/// </summary>
		private static void LoadPropertySettings(XmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "ExportAllVars": sm_exportAllVars = reader.ReadElementContentAsBoolean(); break;
				case "ExportAllColumns": sm_exportAllColumns = reader.ReadElementContentAsBoolean(); break;
				case "ShowEventLatency": sm_showEventLatency = reader.ReadElementContentAsBoolean(); break;
				case "ShowCountAndMax": sm_showCountAndMax = reader.ReadElementContentAsBoolean(); break;
				case "ShowExtraIntervals": sm_showExtraIntervals = reader.ReadElementContentAsBoolean(); break;
				case "NeutralEventColor": sm_neutralEventColor = reader.ReadElementContentAsBoolean(); break;
				// Names are split on tabs and empty entries are dropped: an empty element gives an
				// empty array rather than null, and the text A, tab, B gives two names.
				case "ExportedVariables": sm_lastExportedVarNames = reader.ReadElementContentAsString().Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries); break;
			}
		}

		private static void SavePropertySettings(XmlWriter writer)
		{
			writer.WriteElementString("ExportAllVars", XmlConvert.ToString(sm_exportAllVars));
			writer.WriteElementString("ExportAllColumns", XmlConvert.ToString(sm_exportAllColumns));
			writer.WriteElementString("ShowEventLatency", XmlConvert.ToString(sm_showEventLatency));
			writer.WriteElementString("ShowCountAndMax", XmlConvert.ToString(sm_showCountAndMax));
			writer.WriteElementString("ShowExtraIntervals", XmlConvert.ToString(sm_showExtraIntervals));
			writer.WriteElementString("NeutralEventColor", XmlConvert.ToString(sm_neutralEventColor));
			// With no names remembered an empty element is written, which loads back as an empty
			// array.
			writer.WriteElementString("ExportedVariables", string.Join("\t", sm_lastExportedVarNames ?? new string[0]));
		}

		/// <summary>
		/// ckShowAllVars and ckShowFromTo have no change handlers, so their state reaches the
		/// statics only through SavePropertyPage.
		/// </summary>
		private void LoadPropertyPage()
		{
			ckShowAllVars.Checked = sm_exportAllVars;
			ckShowFromTo.Checked = sm_exportAllColumns;
			ckShowEvLatency.Checked = sm_showEventLatency;
			ckShowCountAndMax.Checked = sm_showCountAndMax;
			ckShowExtraIntervals.Checked = sm_showExtraIntervals;
			ckNeutralEvent.Checked = sm_neutralEventColor;
		}

		private void SavePropertyPage()
		{
			sm_exportAllVars = ckShowAllVars.Checked;
			sm_exportAllColumns = ckShowFromTo.Checked;
			sm_showEventLatency = ckShowEvLatency.Checked;
			sm_showCountAndMax = ckShowCountAndMax.Checked;
			sm_showExtraIntervals = ckShowExtraIntervals.Checked;
			sm_neutralEventColor = ckNeutralEvent.Checked;
			SaveVarColumns();
		}

		private void OnShowCountAndMaxChanged(object sender, EventArgs e)
		{
			sm_showCountAndMax = ckShowCountAndMax.Checked;
		}

		/// <summary>
		/// Rebuilds the array and the boxes from scratch; the box checks come from
		/// sm_lastExportedVarNames, not from the boxes being replaced.
		/// </summary>
		private void RefreshVarList()
		{
			m_dVarArray = GenerateVar(thisDoc);
			FillVarColumns();
			UpdateControls();
		}

		private void OnVarListChanged(object sender, BindingListChangeEventArgs e)
		{
			// Runs on every change the document reports to its variable list, so the page follows
			// added or removed variables.
			RefreshVarList();
		}

		private void OnVarsPageEnter(object sender, EventArgs e)
		{
			RefreshVarList();
		}

		private string GetHashColumnName(int column, int row)
		{
			return null;
		}

		public static string[] LastExportedVarNames {
			get { return sm_lastExportedVarNames; }
		}

		private static void LoadOptionSettings(XmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "UseDefaultParams": sm_useDefaultParams = reader.ReadElementContentAsBoolean(); break;
				case "PolarityChange": sm_polarityChange = reader.ReadElementContentAsBoolean(); break;
				case "ExportAnnotations": sm_exportAnnotations = reader.ReadElementContentAsBoolean(); break;
				// An empty saved folder reads back as an empty string, which UpdateFileName treats
				// the same as no folder.
				case "ExportFolder": sm_exportFolder = reader.ReadElementContentAsString(); break;
			}
		}

		private static void SaveOptionSettings(XmlWriter writer)
		{
			writer.WriteElementString("UseDefaultParams", XmlConvert.ToString(sm_useDefaultParams));
			writer.WriteElementString("PolarityChange", XmlConvert.ToString(sm_polarityChange));
			writer.WriteElementString("ExportAnnotations", XmlConvert.ToString(sm_exportAnnotations));
			// A null folder is written as an empty element.
			writer.WriteElementString("ExportFolder", sm_exportFolder ?? "");
		}

		private void LoadOptionPage()
		{
			cbSmooth.Checked = sm_smoothVars;
			// Values loaded from XML must lie in the boxes' 0 to 10000 range, since NumericUpDown
			// rejects anything else.
			upSmoothDegre.Value = sm_varSmoothDegree;
			upSmoothWidth.Value = sm_varSmoothWidth;
			ckSmoothEmg.Checked = sm_smoothEmg;
			udEmgSmoothDegre.Value = sm_emgSmoothDegree;
			udEmgSmoothWidth.Value = sm_emgSmoothWidth;
			// This is set after the degree and width. When it changes the box,
			// OnDefaultParamChanged keeps the loaded values aside and, if checked, replaces them
			// with the preference values; a new form's box starts unchecked, so a true setting
			// takes that path.
			ckDefaultParam.Checked = sm_useDefaultParams;
			cbPolrity.Checked = sm_polarityChange;
			cbAnnot.Checked = sm_exportAnnotations;
			ckLimitSmoothPoints.Checked = sm_limitSmoothPoints;
			ckLimitChartViewWidthToPrintedAxisWidthPX.Checked = sm_limitChartViewWidth;
			UpdateSmoothControls();
		}

		private void OnHashPageEnter(object sender, EventArgs e)
		{
		}

		private void OnImportsPageEnter(object sender, EventArgs e)
		{
		}

		private void OnSmoothDegreeChanged(object sender, EventArgs e)
		{
			sm_varSmoothDegree = (int)upSmoothDegre.Value;
		}

		private void OnSmoothWidthChanged(object sender, EventArgs e)
		{
			sm_varSmoothWidth = (int)upSmoothWidth.Value;
		}

		private void OnEmgSmoothDegreeChanged(object sender, EventArgs e)
		{
			sm_emgSmoothDegree = (int)udEmgSmoothDegre.Value;
		}

		private void OnEmgSmoothWidthChanged(object sender, EventArgs e)
		{
			sm_emgSmoothWidth = (int)udEmgSmoothWidth.Value;
		}

		private string GetImportColumnName(int column, int row)
		{
			return null;
		}

		private static void LoadSmoothSettings(XmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "SmoothVars": sm_smoothVars = reader.ReadElementContentAsBoolean(); break;
				case "VarSmoothDegree": sm_varSmoothDegree = reader.ReadElementContentAsInt(); break;
				case "VarSmoothWidth": sm_varSmoothWidth = reader.ReadElementContentAsInt(); break;
				case "SmoothEmg": sm_smoothEmg = reader.ReadElementContentAsBoolean(); break;
				case "EmgSmoothDegree": sm_emgSmoothDegree = reader.ReadElementContentAsInt(); break;
				case "EmgSmoothWidth": sm_emgSmoothWidth = reader.ReadElementContentAsInt(); break;
				case "LimitSmoothPoints": sm_limitSmoothPoints = reader.ReadElementContentAsBoolean(); break;
				case "LimitChartViewWidth": sm_limitChartViewWidth = reader.ReadElementContentAsBoolean(); break;
			}
		}

		private static void SaveSmoothSettings(XmlWriter writer)
		{
			writer.WriteElementString("SmoothVars", XmlConvert.ToString(sm_smoothVars));
			writer.WriteElementString("VarSmoothDegree", XmlConvert.ToString(sm_varSmoothDegree));
			writer.WriteElementString("VarSmoothWidth", XmlConvert.ToString(sm_varSmoothWidth));
			writer.WriteElementString("SmoothEmg", XmlConvert.ToString(sm_smoothEmg));
			writer.WriteElementString("EmgSmoothDegree", XmlConvert.ToString(sm_emgSmoothDegree));
			writer.WriteElementString("EmgSmoothWidth", XmlConvert.ToString(sm_emgSmoothWidth));
			writer.WriteElementString("LimitSmoothPoints", XmlConvert.ToString(sm_limitSmoothPoints));
			writer.WriteElementString("LimitChartViewWidth", XmlConvert.ToString(sm_limitChartViewWidth));
		}

		private string ExportFileName {
			// The text box is the only source of the export name; an automatic name is there too
			// once UpdateFileName has run.
			get { return txtfilename.Text; }
		}

		private void OnLimitSmoothPointsValueChanged(object sender, EventArgs e)
		{
			sm_limitSmoothPoints = ckLimitSmoothPoints.Checked;
		}

		private void OnLimitChartViewWidthValueChanged(object sender, EventArgs e)
		{
			sm_limitChartViewWidth = ckLimitChartViewWidthToPrintedAxisWidthPX.Checked;
		}

		private void EnableSmoothControls(bool enabled)
		{
			lbSmoothDegre.Enabled = lbSmoothWidth.Enabled = enabled;
			lbEmgSmoothDegre.Enabled = lbEmgSmoothWidth.Enabled = enabled;
		}

		private void SetFileName(string fileName)
		{
			// Setting Text also raises OnFileNameChanged, which refreshes the enabled state.
			txtfilename.Text = fileName;
			sm_exportFileName = fileName;
		}

		private static void LoadTimeSettings(XmlReader reader)
		{
			switch (reader.LocalName)
			{
				// Enum.Parse takes the names that SaveTimeSettings writes with ToString; an
				// unknown name throws.
				case "FromMark": sm_fromMark = (TimeMarks)Enum.Parse(typeof(TimeMarks), reader.ReadElementContentAsString()); break;
				case "ToMark": sm_toMark = (TimeMarks)Enum.Parse(typeof(TimeMarks), reader.ReadElementContentAsString()); break;
				case "FromTime": sm_lastFromTime = reader.ReadElementContentAsInt(); break;
				case "ToTime": sm_lastToTime = reader.ReadElementContentAsInt(); break;
			}
		}

		private static void SaveTimeSettings(XmlWriter writer)
		{
			writer.WriteElementString("FromMark", sm_fromMark.ToString());
			writer.WriteElementString("ToMark", sm_toMark.ToString());
			writer.WriteElementString("FromTime", XmlConvert.ToString(sm_lastFromTime));
			writer.WriteElementString("ToTime", XmlConvert.ToString(sm_lastToTime));
		}

		/// <summary>
		/// Stores the control state on close so the next form opens with it; the From/To choice is
		/// recorded only on Export, through RecordSettings.
		/// </summary>
		public override void DoOnClosing()
		{
			ApplyOptions();
			base.DoOnClosing();
		}

		/// <summary>
		/// Name of the XML element that wraps all the export settings in SaveSettings and
		/// LoadSettings.
		/// </summary>
		public static string CategoryName {
			get { return "ExportVariables"; }
		}

		protected override void InitSettings()
		{
			// The recorded marks and times put the From/To boxes back as they were.
			fromTimeMode = sm_fromMark;
			toTimeMode = sm_toMark;
			fromTime = sm_lastFromTime;
			toTime = sm_lastToTime;
			fromBeginningRadioButton.Checked = fromTimeMode == TimeMarks.beginning;
			fromTimeRadioButton.Checked = fromTimeMode == TimeMarks.Time;
			fromTERadioButton.Checked = fromTimeMode == TimeMarks.TE;
			toEndRadioButton.Checked = toTimeMode == TimeMarks.end;
			toTimeRadioButton.Checked = toTimeMode == TimeMarks.Time;
			toTERadioButton.Checked = toTimeMode == TimeMarks.TE;
			// Clamping keeps a stored time outside 0 to Maximum from making NumericUpDown throw:
			// -5 becomes 0, and a time above Maximum becomes Maximum.
			FromNumericUpDown.Value = Math.Min(FromNumericUpDown.Maximum, Math.Max(0, fromTime));
			ToNumericUpDown.Value = Math.Min(ToNumericUpDown.Maximum, Math.Max(0, toTime));
			// Automatic naming is on only when no file name is remembered; otherwise the
			// remembered name is shown.
			ckAutoName.Checked = string.IsNullOrEmpty(sm_exportFileName);
			if (!ckAutoName.Checked)
				txtfilename.Text = sm_exportFileName;
			LoadPropertyPage();
			LoadOptionPage();
			FillVarColumns();
		}

		protected override void RecordSettings()
		{
			// An event mark is recorded as the time of its event (seconds, kept in milliseconds), so the static range can be read
			// without the form.
			fromTimeMode = fromTimeRadioButton.Checked ? TimeMarks.Time : fromTERadioButton.Checked ? TimeMarks.TE : TimeMarks.beginning;
			toTimeMode = toTimeRadioButton.Checked ? TimeMarks.Time : toTERadioButton.Checked ? TimeMarks.TE : TimeMarks.end;
			fromTEName = fromTEComboBox.SelectedItem as string;
			toTEName = toTEComboBox.SelectedItem as string;
			// Typed times are kept as entered; an event mark whose event is not found in the
			// document keeps the typed value.
			fromTime = (int)FromNumericUpDown.Value;
			toTime = (int)ToNumericUpDown.Value;
			var fromTE = fromTEName == null ? null : thisDoc?.TimeEvents?.FindByName(fromTEName);
			var toTE = toTEName == null ? null : thisDoc?.TimeEvents?.FindByName(toTEName);
			if (fromTimeMode == TimeMarks.TE && fromTE != null)
				fromTime = (int)Math.Round(fromTE.Time * 1000.0);
			if (toTimeMode == TimeMarks.TE && toTE != null)
				toTime = (int)Math.Round(toTE.Time * 1000.0);
			sm_fromMark = fromTimeMode;
			sm_toMark = toTimeMode;
			sm_lastFromTime = fromTime;
			sm_lastToTime = toTime;
			// Clears the modified flag once the statics hold the form's choice.
			MModified = false;
		}

		/// <summary>
		/// Reads from the current node until EOF or the end tag of the ExportVariables element,
		/// which is left unread. Non-element nodes and the wrapping start tag are stepped over one
		/// Read at a time.
		/// </summary>
		public static void LoadSettings(XmlReader reader)
		{
			while (!reader.EOF && !(reader.LocalName == CategoryName && reader.NodeType == XmlNodeType.EndElement))
			{
				if (reader.NodeType != XmlNodeType.Element || reader.LocalName == CategoryName)
				{
					reader.Read();
					continue;
				}
				string name = reader.LocalName;
				LoadPropertySettings(reader);
				LoadOptionSettings(reader);
				LoadSmoothSettings(reader);
				LoadTimeSettings(reader);
				// An element that no loader knew is still current, so Skip moves past it and its
				// content; without this the loop would stop on it forever. A loader that consumed
				// its element may leave the next element to a later loader in the same pass.
				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == name)
					reader.Skip();
			}
		}

		public static void SaveSettings(XmlWriter writer)
		{
			// All four groups go inside one element; WriteFullEndElement writes an explicit end
			// tag, the one LoadSettings stops at.
			writer.WriteStartElement(CategoryName);
			SavePropertySettings(writer);
			SaveOptionSettings(writer);
			SaveSmoothSettings(writer);
			SaveTimeSettings(writer);
			writer.WriteFullEndElement();
		}

		/// <summary>
		/// aDoc must be a CDocument when the mark is beginning, because of the cast; for any other
		/// mark the recorded time is returned without using the document.
		/// </summary>
		public static int GetFromTime(IDocument aDoc)
		{
			// Times in milliseconds: the beginning is the start of the document's sequence.
			return sm_fromMark == TimeMarks.beginning ? aDoc.ConvImageToTime(((CDocument)aDoc).DBImag) : sm_lastFromTime;
		}

		/// <summary>
		/// The same rule applies at the other end: end maps to the document's FNImag through the
		/// same cast, and any other mark returns the recorded to-time.
		/// </summary>
		public static int GetToTime(IDocument aDoc)
		{
			return sm_toMark == TimeMarks.end ? aDoc.ConvImageToTime(((CDocument)aDoc).FNImag) : sm_lastToTime;
		}

		protected override void Dispose(bool disposing)
		{
			// Detaching the handler keeps the document's variable list from holding and calling a
			// disposed form.
			if (disposing && thisDoc != null && m_evListChanged != null)
				thisDoc.Variables.BindingListChange -= m_evListChanged;
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
