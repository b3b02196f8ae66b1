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
	/// <summary>
	/// Ordered list of CVariable items, kept in the project's own BindingList base.
	/// </summary>
	public class CVarArray : Ralralin.Utility_classes.BindingList<CVariable>
	{
    private IDocument document;
    private int firstParam;
    private int secondParam;
    private int thirdParam;
    private int fourthParam;
    /// <summary>
    /// Static, so every CVarArray shares this one TableMode instance.
    /// </summary>
    private static TableMode defaultTableMode = new TableMode(true);
    public NumberFormatInfo dislayFormat;
    private string lineBuffer;
    public int ExportCount;
    /// <summary>
    /// The keys below are fixed upper-case strings, shared by all instances.
    /// </summary>
    private static string testNameKey = "TEST NAME";
    private static string importPathKey = "IMPORT PATH";
    private static string firstImportedFileKey = "FIRST IMPORTED FILE";
    private static string timeEventsCountKey = "TIME EVENTS COUNT";
    private static string timeKey = "TIME";
    /// <summary>
    /// Two spellings are listed for the time column header, so either one can be matched.
    /// </summary>
    private static string[] timeHeaders = new string[] { "TIME", "TEMPS" };
    private static string msecKey = "MSEC";
    /// <summary>
    /// Three alternative words are listed for a frame column header.
    /// </summary>
    private static string[] frameHeaders = new string[] { "FRAME", "NUMBER", "INDEX" };
    private static string unitKey = "UNIT";
    /// <summary>
    /// Static and null until assigned; shared by every instance.
    /// </summary>
    private static XmlDictionary xmlDictionary = null;

    public void SetUpUse(bool usage) { }
    public bool LoadDataVarFile(CDocument thisDoc, string fileName) { return true; }
    /// <summary>
    /// XML element name for the variable list. Renaming it changes the element written and expected
    /// in saved files.
    /// </summary>
    public const string XmlElem_CVarArray = "VariablesList";
    public IDocument Document { get { return null; } }
    public CVarArray(IDocument doc) { }
    public CVarArray Copy() { return null; }
    public void CopyVariables(CVarArray source, CDocument theDoc) { }
    public string[] GetVariablesNames() { return null; }
    public void RemoveList(CVarArray variables) { }
    public void AddRangeWoDuplicate(IEnumerable<CVariable> variables) { }
    /// <summary>
    /// By default the selected variables are returned without copies.
    /// </summary>
    public CVarArray GetSelectedVariables(bool getCopy = false) { return null; }
    public void SelectAllVar(bool select) { }
    public void SelectVariables(string[] varNames) { }
    public string[] GetSelectedVarNames() { return null; }
    public CVarArray GetVariablesFromNames(string[] varNames) { return null; }
    public void OnNewDataCaptured() { }
    public void UpdatePlanPtrs(CPlanArray thePlansList) { }
    public int CountVarOfType(VariableTypes SearchedType) { return 0; }
    public int CountAnalogVar() { return 0; }
    public int CountBlueChannelVar() { return 0; }
    public int CountFPVar(CForcePlate aFP) { return 0; }
    public int CountMarkerVar(int f2DEtOu3D) { return 0; }
    public int GetIndexByName(string searchedName) { return 0; }
    public CVariable GetVarByName(string SearchedName) { return null; }
    public CVariable GetCopyByIndex(int index) { return null; }
    public CVariable GetCopyByName(string SearchedName) { return null; }
    public string GetName(int index) { return null; }
    public void ValidVarName(CVariable theVariable) { }
    public void ValidImportedVarName(CVariable theVariable) { }
    public void GenerateADVariables(IDocument doc, VarGenParam varGenParam) { }
    public CAnalogVar CreateADVar(IDocument doc, VarGenParam varGenParam, int nuChannel) { return null; }
    public void GenerateFPVariables(IDocument doc, int fmc, int axes, VarGenParam varGenParam) { }
    public void AddNewFPVar(IDocument doc, int FPNum, int axis, int FoMoPo, VarGenParam varGenParam) { }
    public static CForcePlateVar CreateFPVar(IDocument doc, int FPNum, int axis, int FoMoPo, VarGenParam varGenParam) { return null; }
    /// <summary>
    /// Marker colours are off unless the caller asks for them.
    /// </summary>
    public void GenerateMrkVariables(IDocument doc, int axes, int derivs, int order, VarGenParam varGenParam, bool useMarkerColor = false) { }
    public CCoor3DVar CreateCoord3DVar(IDocument doc, int MarkerIndex, int axis, DerivationOrders deriv, VarGenParam varGenParam) { return null; }
    public void GenerateMrk2DVariables(IDocument doc, int nucam, int axes, int derivs, int order, VarGenParam varGenParam, bool useMarkerColor = false) { }
    public CCoor2DVar CreateCoord2DVar(IDocument doc, int nucam, int MarkerIndex, int axis, DerivationOrders deriv, VarGenParam varGenParam) { return null; }
    public void ExportVarValues(string fileName, int from, int to) { }
    public void ExportVarValues2(string fileName, int from, int to) { }
    public string GetHeader(TableMode aTableMode) { return null; }
    public string GetFirstAutoImportFileName() { return null; }
    public string GetDefaultImportFolder() { return null; }
    public string GetTEsBloc() { return null; }
    public string GetOneLine(int index, bool ThereIsAnalog, int nbEch, double periode, int from, TableMode aTableMode) { return null; }
    public void InitAllVar(int P, int D) { }
    /// <summary>
    /// The out value must be assigned on every path. Here it is 0.0 and the return is 0.
    /// </summary>
    public int GetMinPeriod(out double minPeriod) { minPeriod = 0.0; return 0; }
    /// <summary>
    /// Same contract as GetMinPeriod: maxPeriod is assigned 0.0 and the return is 0.
    /// </summary>
    public int GetMaxPeriod(out double maxPeriod) { maxPeriod = 0.0; return 0; }
    /// <summary>
    /// The out parameter time is always assigned, here to 0.
    /// </summary>
    public void SeekUnits(IvanStreamReader sr, StringCollection unitsCol, out float time) { time = 0f; }
    protected void AddVarUnits(StringCollection unitsCol) { }
    protected bool ReadOneDataVarLine(IvanStreamReader sr, out float time) { time = 0f; return true; }
    public int ConvTimeToImage(double time) { return 0; }
    public int ConvImageToTime(int Im) { return 0; }
    public static void CompleteDictionary(XmlDictionary dictionary) { }
    /// <summary>
    /// Unless replaceExisting is true, the current list is not asked to be replaced.
    /// </summary>
    public bool LoadFromXml(byte[] xmlData, bool replaceExisting = false) { return true; }
    public void LoadFromXml(string fileName) { }
    public byte[] ToXmlBinary(XmlDictionary dictionary = null) { return null; }
    public void SaveXml(string fileName) { }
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
    /// <summary>
    /// XML element name for one TransformRec. Changing it changes the saved format.
    /// </summary>
    public const string XmlElem_TransformRec = "VariablePostProcessing";
    public bool ComputeVariance;
    public double VarianceWinWidth;
    /// <summary>
    /// The call to this() zero-fills every field before the body runs. A struct constructor must
    /// assign all fields, and this covers the ones the body leaves unset.
    /// </summary>
    public TransformRec(kOpOnVar anOpOnVar, kTransformOp aTransformOp) : this() { }
    public static void CompleteDictionary(XmlDictionary dictionary) { }
    public void LoadFromXml(XmlReader reader) { }
    public void PutTo(XmlWriter writer) { }
}

	public struct VarValuePoint
	{
    public int Idx;
    public double Value;
    /// <summary>
    /// The default value is double.MaxValue, so a point made with only an index compares above any
    /// finite measurement. The call to this() zero-fills the fields first.
    /// </summary>
    public VarValuePoint(int idx, double value = 1.7976931348623157E+308) : this() { }
    public override string ToString() { return null; }
}

}
