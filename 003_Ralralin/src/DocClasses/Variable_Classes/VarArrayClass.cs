/*
 * Keeps the ordered list of a document's variables. It selects them, looks them up by name, and
 * counts them by kind. It builds new variables from the document's analog channels, force plates
 * and markers, giving each a name no other variable in the list already uses. It reads columns of
 * a delimited text file as imported variables. It writes the values of all variables as a
 * tab-separated table sampled at the fastest variable's period. It saves and reloads the list as
 * binary or text XML, where each variable sits in an element named after its runtime class, and
 * loading recreates that class by reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor;
namespace Ralralin.DocClasses.Variable_Classes
{
	public partial class CVarArray : Ralralin.Utility_classes.BindingList<CVariable>
	{
    private IDocument document;
    private int firstParam;
    private int secondParam;
    private int thirdParam;
    private int fourthParam;
    private static TableMode defaultTableMode = new TableMode(true);
    public NumberFormatInfo dislayFormat;
    /// <summary>
    /// The line ExportVarValues built last; it is null when GetOneLine dropped that line.
    /// </summary>
    private string lineBuffer;
    /// <summary>
    /// Number of data lines, not counting header lines, that the last ExportVarValues call wrote.
    /// </summary>
    public int ExportCount;
    private static string testNameKey = "TEST NAME";
    private static string importPathKey = "IMPORT PATH";
    private static string firstImportedFileKey = "FIRST IMPORTED FILE";
    private static string timeEventsCountKey = "TIME EVENTS COUNT";
    private static string timeKey = "TIME";
    /// <summary>
    /// Column titles, compared after trimming and upper-casing, that LoadDataVarFile treats as time
    /// or frame columns and does not import.
    /// </summary>
    private static string[] timeHeaders = new string[] { "TIME", "TEMPS" };
    private static string msecKey = "MSEC";
    private static string[] frameHeaders = new string[] { "FRAME", "NUMBER", "INDEX" };
    private static string unitKey = "UNIT";
    /// <summary>
    /// Dictionary shared by all instances. LoadFromXml(byte[]) or ToXmlBinary fills it through
    /// CompleteDictionary the first time it is needed, so binary data written with the default
    /// dictionary reads back with the same one.
    /// </summary>
    private static XmlDictionary xmlDictionary = null;

    public void CleanUp()
    {
        foreach (CVariable v in this)
            v.CleanUp();
    }

    public void SetUpUse(bool usage) {
        foreach (CVariable v in this)
            v.SetUpUse(usage);
    }
    public bool LoadDataVarFile(CDocument thisDoc, string fileName) {
        // A text file of imported values: one column a variable; each column becomes a variable
        // holding its values.
        if (!System.IO.File.Exists(fileName))
            return false;
        // Every line after the first counts as a data row, blank lines included.
        string[] lines = System.IO.File.ReadAllLines(fileName);
        // A header line and at least one data row are needed; otherwise nothing is added.
        if (lines.Length < 2)
            return false;
        // The header line decides the separator for the whole file: a tab if the header contains
        // one, otherwise a semicolon.
        char sep = lines[0].IndexOf('\t') >= 0 ? '\t' : ';';
        string[] headers = lines[0].Split(sep);
        for (int c = 0; c < headers.Length; c++)
        {
            // A column titled, for example, " time " or "Frame" is skipped.
            if (Array.IndexOf(timeHeaders, headers[c].Trim().ToUpperInvariant()) >= 0 || Array.IndexOf(frameHeaders, headers[c].Trim().ToUpperInvariant()) >= 0)
                continue;
            var values = new List<float>();
            for (int l = 1; l < lines.Length; l++)
            {
                string[] cells = lines[l].Split(sep);
                float v;
                // Cells are parsed in the invariant culture, so decimals must use a point. A
                // missing or unreadable cell becomes NaN, so every variable gets exactly one value
                // per data row.
                values.Add(c < cells.Length && float.TryParse(cells[c], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : float.NaN);
            }
            CImportedVar imported = new CImportedVar();
            imported.Document = thisDoc;
            imported.VarName = headers[c].Trim();
            imported.Data.AddRange(values);
            // A header already used by another variable is renamed, for example "Knee" becomes
            // "Knee (2)".
            ValidImportedVarName(imported);
            Add(imported);
        }
        // The document spans at least the images of the rows read.
        if (thisDoc.GetNbImage() < lines.Length - 1)
            thisDoc.SetNbImage(lines.Length - 1);
        return true;
    }
    public const string XmlElem_CVarArray = "VariablesList";
    public IDocument Document { get { return document; } }
    /// <summary>Number of variables; setting it drops those past the new size.</summary>
    public int ArraySize { get { return Count; } set { while (Count > value) RemoveAt(Count - 1); } }
    public CVarArray(IDocument doc) {
        document = doc;
    }
    /// <summary>
    /// The new list keeps this list's document, and each element is the variable's own Copy().
    /// </summary>
    public CVarArray Copy() {
        CVarArray copy = new CVarArray(document);
        foreach (CVariable v in this)
            copy.Add(v.Copy());
        return copy;
    }
    /// <summary>
    /// Replaces the whole content with copies of source's variables and moves each copy onto
    /// theDoc.
    /// </summary>
    public void CopyVariables(CVarArray source, CDocument theDoc) {
        Clear();
        foreach (CVariable v in source)
        {
            CVariable copy = v.Copy();
            copy.Document = theDoc;
            Add(copy);
        }
    }
    public string[] GetVariablesNames() {
        string[] names = new string[Count];
        for (int i = 0; i < Count; i++)
            names[i] = this[i].VarName;
        return names;
    }
    public void RemoveList(CVarArray variables) {
        foreach (CVariable v in variables)
            Remove(v);
    }
    /// <summary>
    /// The check runs after each Add, so a name repeated inside variables is also added only once.
    /// </summary>
    public void AddRangeWoDuplicate(IEnumerable<CVariable> variables) {
        foreach (CVariable v in variables)
            if (GetIndexByName(v.VarName) < 0)
                Add(v);
    }
    /// <summary>
    /// Without getCopy, the returned list holds the same instances as this one, so changes made
    /// through it affect these variables.
    /// </summary>
    public CVarArray GetSelectedVariables(bool getCopy = false) {
        CVarArray selected = new CVarArray(document);
        foreach (CVariable v in this)
            if (v.Selected)
                selected.Add(getCopy ? v.Copy() : v);
        return selected;
    }
    public void SelectAllVar(bool select) {
        foreach (CVariable v in this)
            v.Selected = select;
    }
    /// <summary>
    /// Names must match exactly. Every variable not named is deselected, not just left as it was.
    /// </summary>
    public void SelectVariables(string[] varNames) {
        foreach (CVariable v in this)
            v.Selected = Array.IndexOf(varNames, v.VarName) >= 0;
    }
    public string[] GetSelectedVarNames() {
        var names = new List<string>();
        foreach (CVariable v in this)
            if (v.Selected)
                names.Add(v.VarName);
        return names.ToArray();
    }
    /// <summary>
    /// The result follows the order of varNames. Unknown names are skipped, and a repeated name
    /// yields the same instance twice.
    /// </summary>
    public CVarArray GetVariablesFromNames(string[] varNames) {
        CVarArray found = new CVarArray(document);
        foreach (string name in varNames)
        {
            CVariable v = GetVarByName(name);
            if (v != null)
                found.Add(v);
        }
        return found;
    }
    public void OnNewDataCaptured() {
        foreach (CVariable v in this)
            v.OnNewDataCaptured();
    }
    /// <summary>
    /// Only angle variables hold plan references, so the other variables are left untouched.
    /// </summary>
    public void UpdatePlanPtrs(CPlanArray thePlansList) {
        foreach (CVariable v in this)
            if (v is CAngleVar angle)
                angle.UpdatePlanPtr(thePlansList);
    }
    /// <summary>
    /// Compares the exact runtime class name, so an instance of a subclass is not counted under its
    /// base's kind.
    /// </summary>
    public int CountVarOfType(VariableTypes SearchedType) {
        int n = 0;
        foreach (CVariable v in this)
            if (v.GetType().Name == TypeNameOf(SearchedType))
                n++;
        return n;
    }
    public int CountAnalogVar() {
        return FindAll(v => v.IsAnalog()).Count;
    }
    public int CountBlueChannelVar() {
        return FindAll(v => v is CBluetoothAngleVar).Count;
    }
    public int CountFPVar(CForcePlate aFP) {
        return FindAll(v => v.IsForcePlateVar() && ((CForcePlateVar)v).GetFP() == aFP).Count;
    }
    /// <summary>
    /// Any nonzero value other than 1 counts marker variables that are not CCoor2DVar, so 2 gives
    /// the 3D ones as long as markers are only 2D or 3D.
    /// </summary>
    public int CountMarkerVar(int f2DEtOu3D) {
        // 0 counts every marker variable, 1 the 2D ones, 2 the 3D ones.
        return FindAll(v => v.IsMarkerVar() && (f2DEtOu3D == 0 || (f2DEtOu3D == 1) == (v is CCoor2DVar))).Count;
    }
    /// <summary>
    /// Returns the first exact, case-sensitive match, or -1 when none exists.
    /// </summary>
    public int GetIndexByName(string searchedName) {
        return FindIndex(v => v.VarName == searchedName);
    }
    /// <summary>Removes the variable of that name, if there is one.</summary>
    public bool RemoveByName(string name) {
        int index = GetIndexByName(name);
        if (index < 0)
            return false;
        RemoveAt(index);
        return true;
    }
    /// <summary>Sorts the variables by name (ordinal order).</summary>
    public void SortDataByName() {
        Sort((v1, v2) => string.CompareOrdinal(v1.VarName, v2.VarName));
    }
    public CVariable GetVarByName(string SearchedName) {
        return Find(v => v.VarName == SearchedName);
    }
    public CVariable GetCopyByIndex(int index) {
        // Null for an index out of range instead of an exception.
        return index >= 0 && index < Count ? this[index].Copy() : null;
    }
    public CVariable GetCopyByName(string SearchedName) {
        return GetVarByName(SearchedName)?.Copy();
    }
    public string GetName(int index) {
        return index >= 0 && index < Count ? this[index].VarName : null;
    }
    public void ValidVarName(CVariable theVariable) {
        // A name already used by another variable gets the first free number: "Knee" becomes
        // "Knee (2)".
        string baseName = string.IsNullOrEmpty(theVariable.VarName) ? "Variable" : theVariable.VarName;
        string name = baseName;
        int n = 1;
        // The variable itself is excluded, so it may already be in the list. Tracing "Knee" when
        // "Knee" and "Knee (2)" exist: n becomes 2 and then 3, giving "Knee (3)". A null or empty
        // name starts from "Variable".
        while (Exists(v => v != theVariable && v.VarName == name))
            name = baseName + " (" + (++n) + ")";
        theVariable.VarName = name;
    }
    public void ValidImportedVarName(CVariable theVariable) {
        ValidVarName(theVariable);
    }
    /// <summary>
    /// One variable per analog channel of the document.
    /// </summary>
    public void GenerateADVariables(IDocument doc, VarGenParam varGenParam) {
        // Channels come in document order, and each new name is made unique before the variable is
        // added.
        for (int nuChannel = 0; nuChannel < doc.ChanelTab.Count; nuChannel++)
        {
            CAnalogVar v = CreateADVar(doc, varGenParam, nuChannel);
            ValidVarName(v);
            Add(v);
        }
    }
    public CAnalogVar CreateADVar(IDocument doc, VarGenParam varGenParam, int nuChannel) {
        CADChannel channel = doc.ChanelTab[nuChannel];
        CAnalogVar v = new CAnalogVar();
        v.Document = doc;
        v.ChannelNumber = (short)channel.ChannelNum;
        // An unnamed channel 4 becomes "Channel 4".
        v.VarName = string.IsNullOrEmpty(channel.Name) ? "Channel " + channel.ChannelNum : channel.Name;
        v.Color = varGenParam.CurveColor;
        return v;
    }
    /// <summary>
    /// For each force plate, a variable per quantity (VarGenConst.force/moment/cof) and axis
    /// (VarGenConst.axeX/Y/Z) asked for.
    /// </summary>
    public void GenerateFPVariables(IDocument doc, int fmc, int axes, VarGenParam varGenParam) {
        // Bits of axes are mapped to axis numbers 0, 1, 2 in this order.
        int[] axisFlags = { VarGenConst.axeX, VarGenConst.axeY, VarGenConst.axeZ };
        foreach (CForcePlate fp in doc.ForcePlates)
            foreach (int FoMoPo in new[] { VarGenConst.force, VarGenConst.moment, VarGenConst.cof })
                for (int axis = 0; axis < 3; axis++)
                    if ((fmc & FoMoPo) != 0 && (axes & axisFlags[axis]) != 0)
                        AddNewFPVar(doc, fp.GetNumberOfFP(), axis, FoMoPo, varGenParam);
    }
    public void AddNewFPVar(IDocument doc, int FPNum, int axis, int FoMoPo, VarGenParam varGenParam) {
        CForcePlateVar v = CreateFPVar(doc, FPNum, axis, FoMoPo, varGenParam);
        // Nothing is added for a plate number the document lacks.
        if (v == null)
            return;
        ValidVarName(v);
        Add(v);
    }
    /// <summary>
    /// The force, moment or centre of pressure (FoMoPo: VarGenConst.force, moment or cof) of the
    /// plate along the axis; null for a plate the document lacks.
    /// </summary>
    public static CForcePlateVar CreateFPVar(IDocument doc, int FPNum, int axis, int FoMoPo, VarGenParam varGenParam) {
        // Plates are matched by their own number, not by their position in doc.ForcePlates.
        CForcePlate fp = doc.ForcePlates.Find(p => p.GetNumberOfFP() == FPNum);
        if (fp == null)
            return null;
        CForcePlateVar v;
        // Any FoMoPo other than moment or cof yields a force variable.
        if (FoMoPo == VarGenConst.moment)
            v = new CMomentPFVar { VarName = CMomentPFVar.MakeVarName(fp, axis) };
        else if (FoMoPo == VarGenConst.cof)
            v = new CPositionPFVar { VarName = CPositionPFVar.MakeVarName(fp, axis) };
        else
            v = new CForcePFVar { VarName = CForcePFVar.MakeVarName(fp, axis) };
        v.Document = doc;
        v.SetNumberOfFP((short)FPNum);
        v.SetAxis((short)axis);
        v.Color = varGenParam.CurveColor;
        return v;
    }
    public void GenerateMrkVariables(IDocument doc, int axes, int derivs, int order, VarGenParam varGenParam, bool useMarkerColor = false) {
        // One coordinate variable per marker, axis (VarGenConst.axeX/Y/Z) and derivation
        // (VarGenConst.valeur/vitesse/acceler) asked for.
        GenerateMarkersVariables(doc, 3, axes, derivs, useMarkerColor, (m, a, d) => CreateCoord3DVar(doc, m, a, d, varGenParam));
    }
    /// <summary>
    /// The variables create makes for each marker, axis of the first nbAxes and derivation asked for, in the
    /// markers' colours when useMarkerColor is set.
    /// </summary>
    private void GenerateMarkersVariables(IDocument doc, int nbAxes, int axes, int derivs, bool useMarkerColor, Func<int, int, DerivationOrders, CVariable> create) {
        // The flag arrays turn loop positions into bits. Axis a and derivation d are tested
        // against axes and derivs, and d is then cast to DerivationOrders.
        int[] axisFlags = { VarGenConst.axeX, VarGenConst.axeY, VarGenConst.axeZ };
        int[] derivFlags = { VarGenConst.valeur, VarGenConst.vitesse, VarGenConst.acceler };
        // Variables are added marker by marker, then axis, then derivation.
        for (int m = 0; m < doc.MarkersDef.Count; m++)
            for (int a = 0; a < nbAxes; a++)
                for (int d = 0; d < 3; d++)
                    if ((axes & axisFlags[a]) != 0 && (derivs & derivFlags[d]) != 0)
                    {
                        CVariable v = create(m, a, (DerivationOrders)d);
                        // The marker's colour overrides the CurveColor that create set.
                        if (useMarkerColor)
                            v.Color = doc.MarkersDef[m].Color;
                        ValidVarName(v);
                        Add(v);
                    }
    }
    public CCoor3DVar CreateCoord3DVar(IDocument doc, int MarkerIndex, int axis, DerivationOrders deriv, VarGenParam varGenParam) {
        Markers_Classes.Marker marker = doc.MarkersDef[MarkerIndex];
        CCoor3DVar v = new CCoor3DVar();
        v.Document = doc;
        v.MarkerName = marker.Name;
        v.Axis = (short)axis;
        v.Deriv = deriv;
        // The suffix is the axis letter plus " v" for velocity or " a" for acceleration, so axis 1
        // with kVitesse adds " Y v". An axis outside 0 to 2 throws on the index into "XYZ".
        v.VarName = CCoor3DVar.MakeVarName(marker, axis) + " " + "XYZ"[axis] + (deriv == DerivationOrders.kVitesse ? " v" : deriv == DerivationOrders.kAccelere ? " a" : "");
        v.Color = varGenParam.CurveColor;
        return v;
    }
    /// <summary>
    /// One image coordinate variable per marker seen by the camera nucam (from 1), axis
    /// (VarGenConst.axeX/Y) and derivation (VarGenConst.valeur/vitesse/acceler) asked for.
    /// </summary>
    public void GenerateMrk2DVariables(IDocument doc, int nucam, int axes, int derivs, int order, VarGenParam varGenParam, bool useMarkerColor = false) {
        GenerateMarkersVariables(doc, 2, axes, derivs, useMarkerColor, (m, a, d) => CreateCoord2DVar(doc, nucam, m, a, d, varGenParam));
    }
    public CCoor2DVar CreateCoord2DVar(IDocument doc, int nucam, int MarkerIndex, int axis, DerivationOrders deriv, VarGenParam varGenParam) {
        Markers_Classes.Marker marker = doc.MarkersDef[MarkerIndex];
        CCoor2DVar v = new CCoor2DVar();
        v.Document = doc;
        v.MarkerName = marker.Name;
        v.BuildCoord2DVar(nucam, marker.Number, axis, deriv);
        // Same suffix rule with the camera added, for example " C2 X a" for camera 2, axis 0,
        // acceleration.
        v.VarName = CCoor2DVar.MakeVarName(marker, nucam, axis) + " C" + nucam + " " + "XY"[axis] + (deriv == DerivationOrders.kVitesse ? " v" : deriv == DerivationOrders.kAccelere ? " a" : "");
        v.Color = varGenParam.CurveColor;
        return v;
    }
    /// <summary>
    /// Writes the values of the variables over the images from..to to a tab-separated text file:
    /// the header, then one line a sample of the fastest variable.
    /// </summary>
    public void ExportVarValues(string fileName, int from, int to) {
        TableMode aTableMode = TableMode.GetFromPref();
        double periode;
        // Samples follow the fastest variable only when its period is shorter than one video
        // image; otherwise they follow the video rate.
        bool ThereIsAnalog = GetMinPeriod(out periode) >= 0 && periode < 1.0 / document.VideoFrameRate;
        if (!ThereIsAnalog)
            periode = 1.0 / document.VideoFrameRate;
        // For example, from 0 to 100 at 100 images per second with a fastest period of 0.001 s
        // gives round(1/0.001) + 1 = 1001 samples, both ends included.
        int nbEch = (int)Math.Round((to - from) / document.VideoFrameRate / periode) + 1;
        ExportCount = 0;
        using (var writer = new System.IO.StreamWriter(fileName))
        {
            writer.WriteLine(GetHeader(aTableMode));
            for (int i = 0; i < nbEch; i++)
            {
                // A null line is skipped and not counted in ExportCount.
                lineBuffer = GetOneLine(i, ThereIsAnalog, nbEch, periode, from, aTableMode);
                if (lineBuffer != null)
                {
                    writer.WriteLine(lineBuffer);
                    ExportCount++;
                }
            }
        }
    }
    public void ExportVarValues2(string fileName, int from, int to) { }
    /// <summary>
    /// With LargeHeader, the result spans three lines: the test name, the column names, and the
    /// units, with "MSEC" under the time column and an empty cell for a null unit.
    /// </summary>
    public string GetHeader(TableMode aTableMode) {
        var header = new List<string>();
        if (aTableMode.TimeWanted)
            header.Add(timeKey);
        foreach (CVariable v in this)
            header.Add(v.VarName);
        string line = string.Join("\t", header);
        if (aTableMode.LargeHeader)
        {
            var units = new List<string>();
            if (aTableMode.TimeWanted)
                units.Add(msecKey);
            foreach (CVariable v in this)
                units.Add(v.Unit ?? "");
            line = testNameKey + "\t" + document.Name + Environment.NewLine + line + Environment.NewLine + unitKey + "\t" + string.Join("\t", units);
        }
        return line;
    }
    public string GetFirstAutoImportFileName() { return null; }
    public string GetDefaultImportFolder() { return null; }
    /// <summary>
    /// The time events: their count, then one line an event with its name and time.
    /// </summary>
    public string GetTEsBloc() {
        var bloc = new System.Text.StringBuilder();
        // A null event list is written as a count of zero. The block ends without a trailing
        // newline.
        int count = document.TimeEvents == null ? 0 : document.TimeEvents.Count;
        bloc.Append(timeEventsCountKey).Append('\t').Append(count);
        for (int i = 0; i < count; i++)
            bloc.AppendLine().Append(document.TimeEvents[i].Name).Append('\t').Append(document.TimeEvents[i].time.ToString(CultureInfo.InvariantCulture));
        return bloc.ToString();
    }
    /// <summary>
    /// Line of the sample index after the image from: its time in milliseconds and the value of
    /// each variable at that time; null for a line with no value when empty lines are skipped.
    /// </summary>
    public string GetOneLine(int index, bool ThereIsAnalog, int nbEch, double periode, int from, TableMode aTableMode) {
        // Time in seconds from the start image, stepping by periode. It is written rounded to
        // whole milliseconds.
        double time = from / document.VideoFrameRate + index * periode;
        var cells = new List<string>();
        if (aTableMode.TimeWanted)
            cells.Add(Math.Round(time * 1000.0).ToString(CultureInfo.InvariantCulture));
        bool anyValue = false;
        // Invariant number format with the table's decimal character, so only the separator
        // changes.
        var format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        format.NumberDecimalSeparator = aTableMode.DecimalChar.ToString();
        foreach (CVariable v in this)
        {
            double value;
            // Each variable converts the time to its own sample before computing its value. A
            // failed computation or NaN gives an empty cell or the replacement string, so the
            // columns stay aligned.
            if (v.Calvar(v.cTimEch(time), out value) && !double.IsNaN(value))
            {
                cells.Add(Math.Round(value, aTableMode.precision).ToString(format));
                anyValue = true;
            }
            else
                cells.Add(aTableMode.EmptyString ? "" : aTableMode.ReplacementString);
        }
        // The time cell does not count as a value.
        if (!anyValue && aTableMode.SkipEmptyLines)
            return null;
        return string.Join("\t", cells);
    }
    public void InitAllVar(int P, int D) {
        foreach (CVariable v in this)
            v.InitVar();
    }
    /// <summary>
    /// Returns the index of the variable with the shortest period; ties keep the first. An empty
    /// list gives -1 with minPeriod 0 instead of double.MaxValue.
    /// </summary>
    public int GetMinPeriod(out double minPeriod) {
        minPeriod = double.MaxValue;
        int index = -1;
        for (int i = 0; i < Count; i++)
            if (this[i].GetPeriod() < minPeriod)
            {
                minPeriod = this[i].GetPeriod();
                index = i;
            }
        if (index < 0)
            minPeriod = 0.0;
        return index;
    }
    /// <summary>
    /// Periods of zero or less are never chosen, so -1 with maxPeriod 0 means no variable has a
    /// positive period.
    /// </summary>
    public int GetMaxPeriod(out double maxPeriod) {
        maxPeriod = 0.0;
        int index = -1;
        for (int i = 0; i < Count; i++)
            if (this[i].GetPeriod() > maxPeriod)
            {
                maxPeriod = this[i].GetPeriod();
                index = i;
            }
        return index;
    }
    public void SeekUnits(System.IO.StreamReader sr, StringCollection unitsCol, out float time) { time = 0f; }
    protected void AddVarUnits(StringCollection unitsCol) { }
    protected bool ReadOneDataVarLine(System.IO.StreamReader sr, out float time) { time = 0f; return true; }
    /// <summary>
    /// With no document, 0 is returned.
    /// </summary>
    public int ConvTimeToImage(double time) {
        return document != null ? document.ConvTimeToImage(time) : 0;
    }
    public int ConvImageToTime(int Im) {
        return document != null ? document.ConvImageToTime(Im) : 0;
    }
    /// <summary>
    /// Class name of the variables of a kind.
    /// </summary>
    internal static string TypeNameOf(VariableTypes type)
    {
        // Used by CountVarOfType to compare against GetType().Name. Kinds not listed fall back to
        // the enum member's name.
        switch (type)
        {
            case VariableTypes.kCOOR3D: return "CCoor3DVar";
            case VariableTypes.kCOOR2D: return "CCoor2DVar";
            case VariableTypes.kANG2V: return "CAng2vVar";
            case VariableTypes.kANG1P: return "CAngRefPlanVar";
            case VariableTypes.kANGP2: return "CAngAnyPlanVar";
            case VariableTypes.kANGAXE: return "CAngAxeVar";
            case VariableTypes.kDISTANCE: return "CDistanceVar";
            case VariableTypes.kPOSITION: return "CDisplacementVar";
            case VariableTypes.kANALOG: return "CAnalogVar";
            case VariableTypes.kFORCE: return "CForcePFVar";
            case VariableTypes.kMOMENT: return "CMomentPFVar";
            case VariableTypes.kAPPLIC: return "CPositionPFVar";
            case VariableTypes.kEULER: return "CEulerAngVar";
            case VariableTypes.kV_ROT_A: return "CEulerAngSpeedVar";
            case VariableTypes.kEULERPARAM: return "CEulerParamVar";
            case VariableTypes.kEULERSPEED: return "CEulerSpeedVar";
            case VariableTypes.kInheritedVar: return "CInheritedVar";
            case VariableTypes.kIMPORTEDVAR: return "CImportedVar";
            case VariableTypes.kTWOVARCOMBI: return "CTwoVarCombiVar";
            case VariableTypes.kEventVar: return "CEventVar";
            case VariableTypes.kWlChannel: return "CWlChannelVar";
            case VariableTypes.kWlInertial: return "CWlInertialVar";
            case VariableTypes.kWlInterSensorOrVar: return "CWlInterSensorOrVar";
            case VariableTypes.kWlInter3DPartOrVar: return "CWlInter3DPartOrVar";
            case VariableTypes.kWl3DPartDataVar: return "CWl3DPartDataVar";
            default: return type.ToString();
        }
    }

    public static void CompleteDictionary(XmlDictionary dictionary) {
        // Adds the list's element name and the keys of seven variable classes. Names not in the
        // dictionary are written out in full by the binary writer.
        dictionary.AddKeys(new string[] { XmlElem_CVarArray });
        CDistanceVar.CompleteDictionary(dictionary);
        CCoor3DVar.CompleteDictionary(dictionary);
        CDisplacementVar.CompleteDictionary(dictionary);
        CAng2vVar.CompleteDictionary(dictionary);
        CAngAxeVar.CompleteDictionary(dictionary);
        CAngRefPlanVar.CompleteDictionary(dictionary);
        CAngAnyPlanVar.CompleteDictionary(dictionary);
    }
    public bool LoadFromXml(byte[] xmlData, bool replaceExisting = false) {
        if (xmlDictionary == null)
        {
            xmlDictionary = new XmlDictionary();
            CompleteDictionary(xmlDictionary);
        }
        // The data must have been written with the same dictionary, as ToXmlBinary does by
        // default.
        using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(xmlData, 0, xmlData.Length, xmlDictionary, XmlDictionaryReaderQuotas.Max))
        {
            // Returns false without touching the list when the root element is not the variable
            // list.
            if (CBaseXML.GetXmlElemName(reader) != XmlElem_CVarArray)
                return false;
            // Without replaceExisting, the loaded variables are appended after the current ones.
            if (replaceExisting)
                Clear();
            ReadVariables(reader);
        }
        return true;
    }

    /// <summary>
    /// Each variable is an element named after its class, holding the elements of its class and
    /// of its bases; an unknown class is skipped. A variable that writes its whole self in an
    /// element of its own leaves the list's element bare, and reads from its own.
    /// </summary>
    void ReadVariables(XmlReader reader)
    {
        if (reader.IsEmptyElement)
            return;
        reader.Read();
        while (!reader.EOF && reader.NodeType != XmlNodeType.EndElement)
        {
            if (reader.NodeType != XmlNodeType.Element)
            {
                reader.Read();
                continue;
            }
            // The element name is resolved as a class in CVariable's namespace and assembly. This
            // is the name PutTo wrote, so only such classes survive a round trip.
            Type type = typeof(CVariable).Assembly.GetType(typeof(CVariable).Namespace + "." + reader.LocalName);
            if (type == null || !typeof(CVariable).IsAssignableFrom(type) || type.IsAbstract)
            {
                reader.Skip();
                continue;
            }
            // The true argument allows a non-public parameterless constructor.
            CVariable v = (CVariable)Activator.CreateInstance(type, true);
            // Set before loading so that the variable's own LoadFromXml can already reach the
            // document.
            v.Document = document;
            using (XmlReader sub = reader.ReadSubtree())
            {
                sub.MoveToContent();
                // An element with neither attributes nor emptiness is stepped into, so the
                // variable reads from its first child. Otherwise it reads the class element
                // itself.
                if (!sub.HasAttributes && !sub.IsEmptyElement)
                {
                    sub.Read();
                    sub.MoveToContent();
                }
                v.LoadFromXml(sub);
            }
            // Once the subtree reader is disposed, the outer reader is on the variable's end tag,
            // or on the element itself if it was empty. This moves it to the next sibling.
            reader.Read();
            Add(v);
        }
    }
    public void LoadFromXml(string fileName) {
        if (!System.IO.File.Exists(fileName))
            return;
        using (XmlReader reader = XmlReader.Create(fileName))
        {
            // Finds the first list element anywhere in the file, such as the one SaveXml nests
            // under its root. A missing file or element leaves the list unchanged.
            if (!reader.ReadToFollowing(XmlElem_CVarArray))
                return;
            // Unlike the binary overload, loading from a file always replaces the current
            // variables.
            Clear();
            ReadVariables(reader);
        }
    }
    public byte[] ToXmlBinary(XmlDictionary dictionary = null) {
        if (dictionary == null)
        {
            if (xmlDictionary == null)
            {
                xmlDictionary = new XmlDictionary();
                CompleteDictionary(xmlDictionary);
            }
            dictionary = xmlDictionary;
        }
        var xmlStream = new System.IO.MemoryStream();
        // The writer is disposed before ToArray, so everything it buffered is in the stream.
        using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(xmlStream, dictionary))
            PutTo(writer);
        return xmlStream.ToArray();
    }

    public void PutTo(XmlWriter writer)
    {
        writer.WriteStartElement(XmlElem_CVarArray);
        foreach (CVariable v in this)
        {
            // The runtime class name becomes the element name, which is how ReadVariables knows
            // which class to create.
            writer.WriteStartElement(v.GetType().Name);
            v.PutTo(writer);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }
    public void SaveXml(string fileName) {
        using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
        {
            // Wraps the list in a document root carrying the current version attribute.
            // LoadFromXml(string) finds the list inside that root.
            writer.WriteStartElement(CBaseXML.XmlElem_SagaDoc);
            writer.WriteAttributeString(CBaseXML.XmlElem_VersionType, CBaseXML.Xml_CurrentVersionString);
            PutTo(writer);
            writer.WriteEndElement();
        }
    }
    public bool Upgrade() { return true; }
    public void FillDropDownMenuWithVariables(ToolStripDropDownMenu dropDownMenu, EventHandler menuItemClick = null, ToolStripDropDownMenu childDropDownMenu = null, EventHandler onDropDownOpening = null) { }
}

	public struct TransformRec
	{
    public kOpOnVar Operand;
    public kTransformOp TransformOp;
    public double S0;
    public double S1;
    public double V0;
    public double V1;
    public double offset;
    public double facteur;
    public double diviseur;
    public const string XmlElem_TransformRec = "VariablePostProcessing";
    public bool ComputeVariance;
    public double VarianceWinWidth;
    public TransformRec(kOpOnVar anOpOnVar, kTransformOp aTransformOp) : this() { }
    public static void CompleteDictionary(XmlDictionary dictionary) { }
    public void LoadFromXml(XmlReader reader) { }
    public void PutTo(XmlWriter writer) { }
}

	public struct VarValuePoint
	{
    public int Idx;
    public double Value;
    public VarValuePoint(int idx, double value = 1.7976931348623157E+308) : this() { }
    public override string ToString() { return null; }
}

}
