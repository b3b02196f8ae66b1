/*
 * Core of a test document. It owns the collections that describe one recording (channels, sensors,
 * markers, segments, variables, plans, graphs, measures, time events) and the timing state that
 * ties image indexes to seconds through VideoFrameRate. Views subscribe through changedEvent, and
 * most state changes (name, current time, sequence bounds, photo, variables) are broadcast with a
 * kDocChgReasons value. The current image and current time are updated together, and FixSequence
 * keeps the working sequence dbImag..fnImag inside the recording. Animation moves the current time
 * by animTimeStep, which follows the frame rate and is doubled or halved by the speed controls.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Xml;

using Ralralin.Application_Forms;
using Ralralin.B3D;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Measure;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.DocClasses.Pressures;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.AcquisitionForms;
using Ralralin.Document_Forms.BluetoothAcq;
using Ralralin.Document_Forms.Microstrain;
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses
{
	/// <summary>
	/// Tells the document's views what changed.
	/// </summary>
	public delegate void docChangeDlg(kDocChgReasons reason, object info);

	/// <summary>
	/// A test document: its markers' 2D/3D data, its channels and sensors, and what is defined on
	/// them (variables, plans, graphs, measures, time events), with the current time and the
	/// animation that moves it.
	/// </summary>
	public partial class CDocument : IDocument, IOrthogonalViewer
	{
		/// <summary>Area the document's curves are drawn in, in pixels.</summary>
		public Rectangle DrawingArea { get; set; }
		public const string DefNSUri = "http://www.ralralin.org/SagaDoc";
		public const string XmlElem_SagaDoc = "SagaDoc";
		public const string XmlElem_GraphsList = CGraphArray.XmlElem_CGraphArray;
		/// <summary>
		/// Size of syncOffsets: one offset per video, indexes 0 to 15.
		/// </summary>
		public const int MaxCamDoc = 16;
		public static string[] TimeEventCategories = new string[0];

		string name = "";
		string fileName;
		int testNumber;
		/// <summary>
		/// The defaults of 100 images per second make one image last 0.01 s.
		/// </summary>
		double videoFrameRate = 100.0;
		float imageRateBase = 100f;
		double imageTimeBase = 0.01;
		int nbImages;
		int currentImage;
		double currentTime;
		/// <summary>
		/// Working sequence bounds, first and last image index, both inclusive.
		/// </summary>
		int dbImag, fnImag;
		/// <summary>
		/// SetData3D sets nbf_o to the object count and nbf_v to the virtual count; Nbf_t is their
		/// sum.
		/// </summary>
		int nbf_o, nbf_v, nbf_i;
		double duration;
		int moviesOffset, movieStartTime;
		/// <summary>
		/// Per-video synchronization offsets in seconds, turned into image counts by GetDecalage.
		/// </summary>
		double[] syncOffsets = new double[MaxCamDoc];
		/// <summary>
		/// Video projectors keyed by video number; ReorderVideoProjectors renumbers them from 0.
		/// </summary>
		readonly Dictionary<int, IVideoProjector> projectors = new Dictionary<int, IVideoProjector>();
		readonly List<object> animatedViews = new List<object>();
		readonly StringCollection videoFileNames = new StringCollection();
		Image photo;
		/// <summary>
		/// volatile, so a read on any thread sees the latest write of the flag.
		/// </summary>
		volatile bool animationRunning;
		/// <summary>
		/// Seconds added or removed per animation step; starts at one frame period.
		/// </summary>
		double animTimeStep;
		/// <summary>
		/// Lock taken by WaitAnimSleepAndLock and released by UnlockAnimation.
		/// </summary>
		readonly object animLock = new object();

		/// <summary>
		/// Multicast delegate of the views. AddDocChangeDlg and RemoveDocChangeDlg add and remove
		/// one handler, while the DocChangeDlg setter replaces all of them.
		/// </summary>
		public docChangeDlg changedEvent;
		public UndoManager UndoMan { get; } = new UndoManager();

		/// <summary>
		/// Creates every container empty, so a fresh document has no null collection.
		/// </summary>
		public CDocument()
		{
			Infoman = new SessionPaths();
			Voies = new VoieVideo3DList(this);
			Data3DPath = new CData3DAccess(this, 0, 0, 0);
			Data2DPath = new CData2DAccess(this);
			CameraModels = new CALH2_ModelList();
			ChanelTab = new CChannelArray(this);
			BlueChannels = new BlueChannelsList(this);
			MicrostrainChannels = new MicrostrainChannels();
			WirelessSensors = new WlSensorList();
			ForcePlates = new CForcePlateArray();
			AddedDocuments = new List<AddedDocument>();
			Graphs = new CGraphArray();
			Variables = new CVarArray(this);
			dataRoot = new DataNode(this);
			Plans = new CPlanArray();
			TimeEvents = new CTimeEventArray(this);
			MarkersDef = new CMarkers();
			Segments = new CSegments();
			DynMeasures = new DynMeasures();
			StaticMeasures = new CMeasureArray();
			// Set here because the field initializer for the rate bypasses the VideoFrameRate
			// setter that keeps the step in line.
			animTimeStep = 1.0 / videoFrameRate;
		}

		public CDocument(string aName) : this()
		{
			name = aName;
		}

		#region Copy and changes
		/// <summary>
		/// A copy holding the document's definitions (variables, plans, graphs, markers, sticks,
		/// measures) and its data; elementsToCopy is kept for callers that select parts.
		/// </summary>
		public IDocument GetCopy(uint elementsToCopy)
		{
			// The copy takes the name, file, rate and counts, the 3D data from
			// Data3DPath.GetCopy(), a copy of each marker, and the variables rebound to the copy.
			CDocument doc = new CDocument(name);
			doc.fileName = fileName;
			doc.videoFrameRate = videoFrameRate;
			doc.nbImages = nbImages;
			doc.nbf_o = nbf_o;
			doc.nbf_v = nbf_v;
			doc.nbf_i = nbf_i;
			doc.Data3DPath = Data3DPath.GetCopy();
			doc.Data3DPresent = Data3DPresent;
			foreach (Marker m in MarkersDef)
				doc.MarkersDef.Add(m.Copy());
			doc.Variables.CopyVariables(Variables, doc);
			return doc;
		}

		public docChangeDlg DocChangeDlg
		{
			get { return changedEvent; }
			// Assigning replaces every subscriber at once.
			set { changedEvent = value; }
		}

		public void AddDocChangeDlg(docChangeDlg dlg)
		{
			changedEvent += dlg;
		}

		public void RemoveDocChangeDlg(docChangeDlg dlg)
		{
			changedEvent -= dlg;
		}

		public bool Changed { get; set; }
		/// <summary>
		/// Alias of Changed.
		/// </summary>
		public bool IsMustBeSavedFlag { get { return Changed; } set { Changed = value; } }

		/// <summary>
		/// Every variable, plan and graph pointing at oldVar now points at modifiedVar.
		/// </summary>
		public void FindAndUpdateVarDependencies(CVariable oldVar, CVariable modifiedVar)
		{
			// Compares references, not names, so only that exact old instance is replaced.
			foreach (CPlan plan in Plans)
			{
				if (plan.BaseVar == oldVar)
					plan.BaseVar = modifiedVar;
				if (plan.SavedVar == oldVar)
					plan.SavedVar = modifiedVar;
			}
			foreach (CGraph graph in Graphs)
				graph.ReplaceVariable(oldVar, modifiedVar);
		}

		public void BroadcastDocChanged(kDocChgReasons reason, object info)
		{
			// With no subscriber, nothing happens.
			changedEvent?.Invoke(reason, info);
		}

		/// <summary>Marks the document changed and tells the views its variables changed.</summary>
		public void UpdateVariablesChange()
		{
			Changed = true;
			BroadcastDocChanged(kDocChgReasons.AllDataChanged, Variables);
		}

		/// <summary>Tells the views the variables changed, then the graphs.</summary>
		public void UpdateVariablesAndGraphsChange()
		{
			// Order: AllDataChanged with the variables first, then MainGraphChanged.
			UpdateVariablesChange();
			BroadcastDocChanged(kDocChgReasons.MainGraphChanged, this);
		}

		public void ConfirmNewData(kDocChgReasons reason = kDocChgReasons.NewDataCollected)
		{
			Changed = true;
			// Each variable handles the new data before the views are told.
			foreach (CVariable v in Variables)
				v.OnNewDataCaptured();
			BroadcastDocChanged(reason, this);
		}

		/// <summary>
		/// Adds the variable to the document's list (replacing one of the same name) and tells
		/// the views.
		/// </summary>
		public static void InsertVariableAndNotifyAll(IDocument doc, CVariable variable)
		{
			((CDocument)doc).RegisterOrReplaceVariable(variable);
			doc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, variable);
		}

		public CVariable RegisterOrReplaceVariable(CVariable variable)
		{
			// The variable is bound to this document before it is stored.
			variable.Document = this;
			int index = Variables.GetIndexByName(variable.VarName);
			// For the same name, the variable takes the old one's slot, which keeps the list
			// order, and plans and graphs are moved to it.
			if (index >= 0)
			{
				CVariable old = Variables[index];
				Variables[index] = variable;
				FindAndUpdateVarDependencies(old, variable);
			}
			else
				Variables.Add(variable);
			Changed = true;
			return variable;
		}

		/// <summary>
		/// Registers (or replaces) an empty data variable of the given name and derivation order, for a
		/// computation to fill.
		/// </summary>
		public CVariable RegisterOrReplaceVariable(string varName, int derivationOrder = 0)
		{
			// The order is cast to DerivationOrders by its integer value.
			return RegisterOrReplaceVariable(new CImportedVar { VarName = varName, Deriv = (DerivationOrders)derivationOrder });
		}

		/// <summary>
		/// The name itself when no variable has it, else the name followed by the first free number.
		/// </summary>
		public string GetUniqueName(string baseName)
		{
			string name = baseName;
			// Numbering starts at 2. For example, with "Speed" and "Speed 2" taken, "Speed" gives
			// "Speed 3".
			for (int n = 2; Variables.GetIndexByName(name) >= 0; n++)
				name = baseName + " " + n;
			return name;
		}

		/// <summary>The 3D models built for the document's sensors.</summary>
		public List<B3DModelDefinition> B3dModelDefinitions { get; } = new List<B3DModelDefinition>();

		public void addB3dModelDefinition(B3DModelDefinition model)
		{
			B3dModelDefinitions.Add(model);
		}

		public CVariable GetVariableByNameEx(string varName)
		{
			return Variables.GetVarByName(varName);
		}

		public void AddGraph(CGraph graph)
		{
			graph.Doc = this;
			Graphs.Add(graph);
			Changed = true;
		}

		public void DeleteGraph(CGraph graph)
		{
			// Changed is set even when the graph was not in the list.
			Graphs.Remove(graph);
			Changed = true;
		}

		public void Repaint()
		{
			BroadcastDocChanged(kDocChgReasons.AllDataChanged, null);
		}
		#endregion

		#region Identity and containers
		[NotMapped]
		public bool CapturedVideoFilesPresent { get; set; }
		public DB.Test TestDoc { get; set; }
		public string DisplayName
		{
			// Name "Walk" and test number 3 give "Walk (3)"; a number of 0 or less shows the name
			// alone.
			get { return testNumber > 0 ? name + " (" + testNumber + ")" : name; }
		}
		public string Name
		{
			get { return name; }
			// Broadcasts NameChanged on every assignment, even with the same value.
			set { name = value; BroadcastDocChanged(kDocChgReasons.NameChanged, value); }
		}
		public int TestNumber
		{
			get { return testNumber; }
			set { testNumber = value; BroadcastDocChanged(kDocChgReasons.TestNumberChanged, value); }
		}
		public IDocumentContainer DocumentContainer { get; set; }
		public ISagaDocumentForm SagaDocumentContainer { get; set; }
		public ISagaDocumentForm FormDocument { get { return SagaDocumentContainer; } }

		public void ThisDocIsTheFrontDoc()
		{
			BroadcastDocChanged(kDocChgReasons.AllDataChanged, this);
		}

		public SessionPaths Infoman { get; private set; }
		public VoieVideo3DList Voies { get; private set; }
		public CData3DAccess Data3DPath { get; set; }
		/// <summary>
		/// Builds a new one-item list on every read.
		/// </summary>
		public List<Trajectory> Trajectories => new List<Trajectory> { new Trajectory(this) };
		public CData2DAccess Data2DPath { get; set; }
		public CALH2_WorldToCam0Ref WorldToCam0RefFrame { get; set; }
		public CALH2_ModelList CameraModels { get; set; }

		public bool AreCameraModelsHere(bool calh2Only = true)
		{
			// Without models the answer is false; with calh2Only, every model must be ready.
			if (CameraModels == null || CameraModels.Count == 0)
				return false;
			return !calh2Only || CameraModels.TrueForAll(m => m.ModelReady);
		}

		public SagaBoundingBox BBox { get; set; }
		public CChannelArray ChanelTab { get; set; }
		public GenicamHandler theGenicamHandler { get; } = new GenicamHandler();
		public BlueChannelsList BlueChannels { get; set; }
		/// <summary>
		/// 0 when there is no channel list.
		/// </summary>
		public int NbChannels { get { return BlueChannels != null ? BlueChannels.Count : 0; } }
		public BlueChannel Channel(int numChannel) { return BlueChannels[numChannel]; }

		/// <summary>
		/// Set once the document's window closes; the tool forms then leave it alone.
		/// </summary>
		public bool IsClosing { get; set; }
		public MicrostrainChannels MicrostrainChannels { get; set; }
		public WlSensorList WirelessSensors { get; set; }
		/// <summary>
		/// Analog means no video channel and at least one channel in ChanelTab.
		/// </summary>
		public bool IsAnalog { get { return Voies.Count == 0 && ChanelTab.Count > 0; } }
		public CForcePlateArray ForcePlates { get; private set; }
		public List<AddedDocument> AddedDocuments { get; private set; }
		public CGraphArray Graphs { get; private set; }
		private CCurve mainCurve;
		/// <summary>
		/// The graph chosen as the main one, else the first curve of the graphs; choosing it tells
		/// the views, which show it.
		/// </summary>
		public CCurve MainCurve
		{
			// A chosen curve that is no longer among the graphs falls back to the first CCurve of
			// the graphs, or to null when there is none.
			get { return mainCurve != null && Graphs.Contains(mainCurve) ? mainCurve : System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<CCurve>(Graphs)); }
			set { mainCurve = value; BroadcastDocChanged(kDocChgReasons.MainGraphChanged, this); }
		}
		public DocumentApp InApp { get; } = new DocumentApp();

		/// <summary>The open windows of the given type.</summary>
		public IEnumerable<System.Windows.Forms.Form> GetWindowsOfType(Type windowType)
		{
			// Materialized at once, so the result does not change as windows open or close
			// afterwards.
			return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<System.Windows.Forms.Form>(System.Windows.Forms.Application.OpenForms), windowType.IsInstanceOfType));
		}
		public CVarArray Variables { get; private set; }
		public DataNode dataRoot { get; private set; }
		public CPlanArray Plans { get; private set; }
		public CTimeEventArray TimeEvents { get; private set; }
		/// <summary>
		/// Builds a new object on every read.
		/// </summary>
		public DocEventsTimes DocEvents { get { return new DocEventsTimes(this); } }
		public CMarkers MarkersDef { get; private set; }
		public CMarkers Markers { get { return MarkersDef; } }
		public CSegments Segments { get; private set; }
		public CSegments Batons { get { return Segments; } }
		/// <summary>
		/// Tolerances of the segments (body) model, indexed by BodyModelFlagsIndex.
		/// </summary>
		public float[] SegmentsModelFlags { get; } = new float[Enum.GetValues(typeof(Computer3D.BodyModelFlagsIndex)).Length];
		/// <summary>
		/// The enum value, cast to int, indexes the array, which holds one slot per enum value.
		/// </summary>
		public float SegmentsModelFlagReadAccess(Computer3D.BodyModelFlagsIndex index) { return SegmentsModelFlags[(int)index]; }
		public CVarArray LineVarList { get { return Variables; } }
		public CTimeEventArray TimeEventArray { get { return TimeEvents; } }
		public WlSensorList WlSensors { get { return WirelessSensors; } }
		/// <summary>The wireless system in use: the document's own sensors.</summary>
		public CDocument activeWlSystem { get { return this; } }

		/// <summary>
		/// Bits telling which wireless data the document holds.
		/// </summary>
		public uint WirelessFlag { get; set; }
		public DynMeasures DynMeasures { get; private set; }
		public CMeasureArray StaticMeasures { get; private set; }
		public Footscan Footscan { get; set; }

		// What the document keeps of its test's record (Test.UpdateDoc fills them, Test.UpdateWith reads them).
		public DateTime DateTimeCreation { get; set; } = DateTime.Now;
		public int BTChannelCount { get; set; }
		// The rate, markers, cameras and force plates the document holds; the counts its record gives while it holds none.
		int camera3DCount, forcesPlatesCount;
		/// <summary>
		/// Loaded data comes first: the video channel count when there is any, else the stored
		/// count.
		/// </summary>
		public int Camera3DCount { get { return GetNbCamera() > 0 ? GetNbCamera() : camera3DCount; } set { camera3DCount = value; } }
		public int ADChannelCount { get; set; }
		public string Comment { get; set; }
		/// <summary>
		/// Same value as VideoFrameRate, narrowed to float; setting it also updates the animation
		/// step.
		/// </summary>
		public float Frequency { get { return (float)VideoFrameRate; } set { VideoFrameRate = value; } }
		/// <summary>
		/// Loaded force plates come first, else the stored count.
		/// </summary>
		public int ForcesPlatesCount { get { return ForcePlates.Count > 0 ? ForcePlates.Count : forcesPlatesCount; } set { forcesPlatesCount = value; } }
		public int Marker2DCount { get; set; }
		/// <summary>
		/// Alias of Nbf_o.
		/// </summary>
		public int Marker3DCount { get { return Nbf_o; } set { Nbf_o = value; } }
		public string PatientDisplayName { get; set; }
		public int Referent1Id { get; set; }
		public int? Referent2Id { get; set; }
		public Bitmap Thumbnail { get; set; }
		public int TestId { get; set; }
		public string TestDate { get; set; }
		public string TestTime { get; set; }
		public DB.TestType TestType { get; set; }
		public DB.Patient Patient { get; set; }
		public DB.CaptureView CaptureView { get; set; }
		public int CaptureViewTypeId { get; set; }
		public ICollection<DB.GaitRefTest> GaitRefTests { get; set; }
		public List<DB.SpatioTempParam> SpatioTempParams { get; set; }
		public List<DB.GlobalGaitParam> GlobalGaitParams { get; set; }
		public List<DB.FootSupport> FootSupports { get; set; }
		public DB.AssistiveDevice AssistiveDevice { get; set; }
		public DB.AmbulatoryAid AmbulatoryAid { get; set; }
		public DB.DocRecord DocRecord { get; set; }
		public DB.GaitReference GaitReference { get; set; }
		/// <summary>
		/// 0 when there is no record.
		/// </summary>
		public int DocRecordId { get { return DocRecord != null ? DocRecord.DocRecordId : 0; } }

		/// <summary>
		/// Videos the test recorded: the count its record gives while the files are not loaded.
		/// </summary>
		public int VideoCount { get; set; }
		public int GetVideosCount()
		{
			// Loaded file names take precedence over the record's count.
			return NbVideo > 0 ? NbVideo : VideoCount;
		}

		public float VideoFramerate { get { return (float)VideoFrameRate; } set { VideoFrameRate = value; } }

		public IVideoProjector FindProjector(int nuVideo)
		{
			// null for a number with no projector.
			return projectors.TryGetValue(nuVideo, out IVideoProjector p) ? p : null;
		}

		public IVideoProjector FindProjector(string cameraName)
		{
			// Returns the first projector with that camera name, in the dictionary's enumeration
			// order.
			foreach (var p in projectors.Values)
				if (p != null && p.CameraName == cameraName)
					return p;
			return null;
		}

		public void SetVideoProjector(int nuVideo, IVideoProjector videoProjector)
		{
			// Adds or replaces the projector for that number.
			projectors[nuVideo] = videoProjector;
		}

		public void ReorderVideoProjectors(string[] cameraNames)
		{
			// The projectors are collected before clearing, since FindProjector reads the
			// dictionary. A name with no projector leaves null in its place: names B, X, A give 0
			// to B, 1 to null, 2 to A.
			var found = new List<IVideoProjector>();
			foreach (string camName in cameraNames)
				found.Add(FindProjector(camName));
			projectors.Clear();
			for (int i = 0; i < found.Count; i++)
				projectors[i] = found[i];
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		public string GetDefaultExportFolder()
		{
			// With no file yet, the user's documents folder; otherwise the file's folder.
			return string.IsNullOrEmpty(fileName) ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : Path.GetDirectoryName(fileName);
		}
		#endregion

		#region Marker and stick files
		public bool LfM_markers(string fileName)
		{
			MarkersDef.LoadFromXml(fileName);
			// True only when at least one marker was loaded.
			return MarkersDef.Count > 0;
		}

		public bool LfM_segmt(string fileName)
		{
			Segments.LoadFromXml(fileName);
			// True only when at least one segment was loaded.
			return Segments.Count > 0;
		}

		public bool SfM_s_segmt(string fileName)
		{
			Segments.SaveXml(fileName);
			// Always reports true.
			return true;
		}

		public void AutoLoadImportedVariable()
		{
			string importFile = Variables.GetFirstAutoImportFileName();
			// Loads only when a name is given and the file exists.
			if (importFile != null && File.Exists(importFile))
				Variables.LoadDataVarFile(this, importFile);
		}

		public void SetVideoCaptureFileNames(StringCollection names)
		{
			// The names are copied into the document's own collection, so later changes to the
			// caller's collection do not reach it.
			videoFileNames.Clear();
			foreach (string s in names)
				videoFileNames.Add(s);
			// True when at least one name was given, whether or not the files exist.
			CapturedVideoFilesPresent = videoFileNames.Count > 0;
		}
		#endregion

		#region Data sizes and time
		public bool Data2DPresent { get; set; }
		public bool Data3DPresent { get; set; }
		public bool DataADPresent { get; set; }
		/// <summary>
		/// Sum of the object and virtual counts.
		/// </summary>
		public int Nbf_t { get { return nbf_o + nbf_v; } }
		public int Nbf_o { get { return nbf_o; } set { nbf_o = value; } }
		public int Nbf_v { get { return nbf_v; } set { nbf_v = value; } }
		public int Nbf_i { get { return nbf_i; } set { nbf_i = value; } }
		public CameraModelTye CameraModelType { get; set; }
		public int CameraModelVersion { get; set; }
		public double Duration
		{
			// An explicit duration is used when positive, else images over rate: 500 images at 100
			// per second give 5 s.
			get { return duration > 0 ? duration : nbImages / VideoFrameRate; }
			set { duration = value; }
		}
		public TimeSpan TriggerOffset { get; set; }

		/// <summary>
		/// Sets the 3D markers trajectories: nbIm images of the given markers, and the image count.
		/// </summary>
		public void SetData3D(CData3DAccess data, int nbObjects, int nbVirtual)
		{
			// The image count reset in SetNbImage makes the working sequence the whole recording;
			// the data is then announced with AllDataChanged.
			Data3DPath = data;
			nbf_o = nbObjects;
			nbf_v = nbVirtual;
			SetNbImage(data.NbImages);
			Data3DPresent = true;
			ConfirmNewData(kDocChgReasons.AllDataChanged);
		}

		public double cImTime(int Im)
		{
			// Image to seconds: image 250 at 100 per second is 2.5 s.
			return Im / VideoFrameRate;
		}

		public int cTimeIm(double time)
		{
			// Rounded to the nearest image: 0.014 s at 100 per second is image 1.
			return (int)Math.Round(time * VideoFrameRate);
		}

		public int GetNbImage()
		{
			return nbImages;
		}

		public void SetNbImage(int aNumberOfImages)
		{
			// A new image count resets the sequence to all images; with 0 images both bounds are
			// 0.
			nbImages = aNumberOfImages;
			dbImag = 0;
			fnImag = Math.Max(0, nbImages - 1);
		}

		public int GetDecalage(int nuvoie)
		{
			// With no offsets or an out-of-range video number, the offset is 0 images.
			if (syncOffsets == null || nuvoie < 0 || nuvoie >= syncOffsets.Length)
				return 0;
			return cTimeIm(syncOffsets[nuvoie]);
		}

		public int GetCurrentImage()
		{
			return currentImage;
		}

		public double GetCurrentTime()
		{
			return currentTime;
		}

		public void SetCurrentTime(double aTime, object timeSrcObj)
		{
			// Time and image are updated together, the image being the time rounded to the nearest
			// frame.
			currentTime = aTime;
			currentImage = cTimeIm(aTime);
			BroadcastDocChanged(kDocChgReasons.NewCurrentTime, timeSrcObj);
		}

		public void SetCurrentImage(int Im)
		{
			// Broadcast as NewCurrentIm with the image index rather than a source object.
			currentImage = Im;
			currentTime = cImTime(Im);
			BroadcastDocChanged(kDocChgReasons.NewCurrentIm, Im);
		}

		public void SetVideoTime(double aTime, object timeSrcObj)
		{
			// Same update as SetCurrentTime, broadcast as NewVideoTime.
			currentTime = aTime;
			currentImage = cTimeIm(aTime);
			BroadcastDocChanged(kDocChgReasons.NewVideoTime, timeSrcObj);
		}

		public void OffsetMovieStartTime(int offset)
		{
			movieStartTime += offset;
			BroadcastDocChanged(kDocChgReasons.QTOffsetChanged, offset);
		}

		public int ResetSequence(object info = null)
		{
			// Whole recording.
			return FixSequence(0, Math.Max(0, nbImages - 1), info);
		}

		public int FixSequenceStart(int ImP)
		{
			// Keeps the current end image.
			return FixSequence(ImP, fnImag);
		}

		public int FixSequenceEnd(int ImD)
		{
			// Keeps the current start image.
			return FixSequence(dbImag, ImD);
		}

		/// <summary>
		/// The working sequence: images ImP..ImD, kept inside the recording. Gives its length.
		/// </summary>
		public int FixSequence(int ImP, int ImD, object info = null)
		{
			// With 500 images, a request for 480..900 gives 480..499, length 20. A start above the
			// end pulls the end up to it: 300..100 gives 300..300, length 1.
			int last = Math.Max(0, nbImages - 1);
			dbImag = Math.Max(0, Math.Min(ImP, last));
			fnImag = Math.Max(dbImag, Math.Min(ImD, last));
			BroadcastDocChanged(kDocChgReasons.PDImagChanged, info);
			return fnImag - dbImag + 1;
		}

		public void FixSequence(double startTime, double endTime, object info = null)
		{
			FixSequence(cTimeIm(startTime), cTimeIm(endTime), info);
		}

		public int GetDBTime()
		{
			// Milliseconds of the sequence's first image.
			return ConvImageToTime(dbImag);
		}

		/// <summary>
		/// Direct setters, with no clamping or broadcast, unlike FixSequence.
		/// </summary>
		public int DBImag { get { return dbImag; } set { dbImag = value; } }
		public int FNImag { get { return fnImag; } set { fnImag = value; } }

		public int GetFNTime()
		{
			return ConvImageToTime(fnImag);
		}

		public int GetPD(out int ImP, out int ImD)
		{
			ImP = dbImag;
			ImD = fnImag;
			// Inclusive count of images.
			return ImD - ImP + 1;
		}

		public float ImageRateBase
		{
			get { return imageRateBase; }
			// The time base is kept as the inverse of the rate; a rate of 0 or less gives 0.
			set { imageRateBase = value; imageTimeBase = value > 0 ? 1.0 / value : 0.0; }
		}
		public double ImageTimeBase
		{
			get { return imageTimeBase; }
			set { imageTimeBase = value; }
		}

		/// <summary>
		/// Time in milliseconds of the image Im.
		/// </summary>
		public int ConvImageToTime(int Im)
		{
			// Image 3 at 120 per second gives 3000 / 120 = 25 ms.
			return (int)Math.Round(Im * 1000.0 / VideoFrameRate);
		}

		public int ConvTimeToImage(int time)
		{
			// 25 ms at 120 per second is image 3.
			return (int)Math.Round(time * VideoFrameRate / 1000.0);
		}

		public int ConvTimeToImage(double time)
		{
			// This overload takes seconds, not milliseconds.
			return cTimeIm(time);
		}

		public double VideoFrameRate
		{
			get { return videoFrameRate; }
			// A rate of 0 or less keeps the previous animation step.
			set { videoFrameRate = value; animTimeStep = value > 0 ? 1.0 / value : animTimeStep; }
		}
		public double VideoFramePeriod { get { return 1.0 / videoFrameRate; } }

		public int GetNbCamera()
		{
			return Voies.Count;
		}

		/// <summary>
		/// Counts the names, whether the files exist or not; CountVideoFiles counts the files found
		/// on disk.
		/// </summary>
		public int NbVideo { get { return videoFileNames.Count; } }

		public int CountVideoFiles()
		{
			int n = 0;
			foreach (string f in videoFileNames)
				if (File.Exists(f))
					n++;
			return n;
		}

		public string GetCurrentVideoFileName(int nuVideo)
		{
			return GetVideoFileName(nuVideo);
		}

		public string GetVideoFileName(int nuVideo)
		{
			// null outside the list.
			return nuVideo >= 0 && nuVideo < videoFileNames.Count ? videoFileNames[nuVideo] : null;
		}

		/// <summary>
		/// The document's video files that exist, read as rows of the test's BinFile table.
		/// </summary>
		public List<DB.DatasetBinFile> ListVideos
		{
			get
			{
				var videos = new List<DB.DatasetBinFile>();
				foreach (string f in videoFileNames)
					if (File.Exists(f))
					{
						// Every read of the property loads each whole file into memory.
						byte[] bytes = File.ReadAllBytes(f);
						videos.Add(new DB.DatasetBinFile { DocRecordId = DocRecordId, TestId = TestId, Nom = Path.GetFileName(f), Video = bytes, ByteCount = bytes.Length, Description = "Video", CrDate = File.GetCreationTime(f) });
					}
				return videos;
			}
		}

		/// <summary>
		/// The shortest of the videos' durations (the common part of the recordings).
		/// </summary>
		public double ComputeDuration(double[] durations)
		{
			// Durations of zero or less are ignored, and 0 is returned when none is positive. For
			// example, 12.4, 0 and 10.0 give 10.0.
			double d = double.MaxValue;
			foreach (double x in durations)
				if (x > 0 && x < d)
					d = x;
			return d == double.MaxValue ? 0.0 : d;
		}

		public int GetMoviesOffset()
		{
			return moviesOffset;
		}

		public int MoviesOffset { get { return moviesOffset; } set { moviesOffset = value; } }
		/// <summary>
		/// Setting broadcasts NewVideoSyncOffset with the new array.
		/// </summary>
		public double[] SyncOffsets { get { return syncOffsets; } set { syncOffsets = value; BroadcastDocChanged(kDocChgReasons.NewVideoSyncOffset, value); } }
		public int MovieStartTime { get { return movieStartTime; } set { movieStartTime = value; } }

		public bool CheckAndWaitNewVideo()
		{
			// Blocks the calling thread, polling every 50 ms while the flag is set; then true only
			// when every listed file exists.
			while (VideoFilesInPreparation)
				Thread.Sleep(50);
			return CountVideoFiles() == NbVideo;
		}

		public bool VideoFilesInPreparation { get; set; }

		/// <summary>The video shows its group's recording (saved by its file name only).</summary>
		public bool VisibleByUserAsGroupVideo { get; set; }

		/// <summary>The documents a video view jumps to: the reference video, the one compared with it, its group's video.</summary>
		public CDocument ReferenceDocument { get; set; }
		public CDocument ComparedDocument { get; set; }
		public CDocument GroupDocument { get; set; }
		public IDocument RefDoc() => ReferenceDocument;
		public IDocument CompareDoc() => ComparedDocument;
		public IDocument GroupDoc() => GroupDocument;

		/// <summary>The open documents this one is listed in (set by the list), where it is found by Unique.</summary>
		public Application_classes.CDocumentList Base { get; set; }
		/// <summary>
		/// A new 32-digit hexadecimal identifier per instance, written out by PutTo.
		/// </summary>
		public string Unique { get; } = Guid.NewGuid().ToString("N");

		const string XmlAttr_DocUid = "DOC_UID", XmlAttr_DocName = "DOC_NAME", XmlAttr_DocFile = "DOC_FILE";

		/// <summary>Writes which document a view shows, as attributes of the view's element.</summary>
		public void PutTo(XmlWriter writer)
		{
			// Written as attributes of the element already open; a null file name is written as
			// empty text.
			writer.WriteAttributeString(XmlAttr_DocUid, Unique);
			writer.WriteAttributeString(XmlAttr_DocName, Name);
			writer.WriteAttributeString(XmlAttr_DocFile, FileName ?? "");
		}

		/// <summary>
		/// Adds the three attribute names to the XML dictionary.
		/// </summary>
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			dictionary.Add(XmlAttr_DocUid);
			dictionary.Add(XmlAttr_DocName);
			dictionary.Add(XmlAttr_DocFile);
		}
		#endregion

		#region Animation
		public void AddAnimatedView(object animatedObject)
		{
			// Each object is listed once.
			if (!animatedViews.Contains(animatedObject))
				animatedViews.Add(animatedObject);
		}

		public void RemoveAnimatedView(object animatedObject)
		{
			animatedViews.Remove(animatedObject);
		}

		public void AnimRunOrStop()
		{
			// Toggles the flag and sends the new state as the broadcast's info.
			animationRunning = !animationRunning;
			BroadcastDocChanged(kDocChgReasons.EnterStopAnimation, animationRunning);
		}

		public bool AnimSuspended { get; set; }

		public void AnimIncreaseSpeed()
		{
			// Doubling the step doubles the time jump per step, for example from 0.01 s to 0.02 s.
			animTimeStep *= 2.0;
		}

		public void AnimDecreaseSpeed()
		{
			animTimeStep /= 2.0;
		}

		public void WaitAnimSleepAndLock()
		{
			// Blocks until the lock is free; the same thread must later call UnlockAnimation, as
			// Monitor requires.
			Monitor.Enter(animLock);
		}

		public void UnlockAnimation()
		{
			// Releases only when the calling thread holds the lock, so any other call does
			// nothing.
			if (Monitor.IsEntered(animLock))
				Monitor.Exit(animLock);
		}

		public bool IsAnimationRunning()
		{
			return animationRunning;
		}

		public void AnimChangeStep(double newTimeStep)
		{
			animTimeStep = newTimeStep;
		}

		public void SignalAnimBackward()
		{
			AnimBackward();
		}

		public void Backward(float time)
		{
			// Stops at time 0.
			SetCurrentTime(Math.Max(0.0, currentTime - time), this);
		}

		public void AnimBackward()
		{
			Backward((float)animTimeStep);
			// Sent after the time change, so the views receive NewCurrentTime first.
			BroadcastDocChanged(kDocChgReasons.AnimBackward, this);
		}

		public void SignalAnimForward()
		{
			AnimForward();
		}

		public void Forward(float time)
		{
			double t = currentTime + time;
			// Past the end, the time is clamped to Duration, animation stops, and
			// EndSequenceReached is sent before the new time.
			if (t > Duration)
			{
				t = Duration;
				animationRunning = false;
				BroadcastDocChanged(kDocChgReasons.EndSequenceReached, this);
			}
			SetCurrentTime(t, this);
		}

		public void AnimForward()
		{
			Forward((float)animTimeStep);
			BroadcastDocChanged(kDocChgReasons.AnimForward, this);
		}

		object externAnimSrc;

		public void SignalExternRunOrStop(bool play, object src)
		{
			// A play request records its source and a stop forgets it; the state toggles only when
			// it differs from the request.
			externAnimSrc = play ? src : null;
			if (play != animationRunning)
				AnimRunOrStop();
		}

		public void SignalExternAnimViewClosing(object src)
		{
			// Animation stops only when the closing view was driving it; the view leaves the
			// animated list in every case.
			if (externAnimSrc == src)
			{
				externAnimSrc = null;
				// Set directly, with no EnterStopAnimation broadcast.
				animationRunning = false;
			}
			RemoveAnimatedView(src);
		}

		public bool IsExternSrcAnimObj(object testSrc)
		{
			return externAnimSrc != null && externAnimSrc == testSrc;
		}

		public bool ScreenVideoInProgress { get; set; }
		#endregion

		#region Photo and overlay
		public void SetPhoto(Image aPhoto)
		{
			photo = aPhoto;
			BroadcastDocChanged(kDocChgReasons.NewPhoto, aPhoto);
		}

		public void SetPhoto(string photoFileName)
		{
			Infoman.PhotoFile = photoFileName;
			// A missing file clears the photo, though its path is still stored.
			SetPhoto(File.Exists(photoFileName) ? Image.FromFile(photoFileName) : null);
		}

		public Image Photo { get { return photo; } }

		OverlayInfo overlayInfo;

		public OverlayInfo GetScreenVideoOverlayInfo(double time, bool rebuild = false)
		{
			// The test's photo, patient, date, hour and comment; the time of the frame.
			if (overlayInfo == null || rebuild)
				overlayInfo = new OverlayInfo(VideoFrameRate, new List<string> { PatientDisplayName ?? Name, TestDate, TestTime }) { Image1 = Photo, Image2 = Photo, Comment = Comment };
			// The cached overlay is reused across frames and only its time is refreshed; rebuild
			// picks up a changed patient, date, comment or photo.
			overlayInfo.Time = time;
			return overlayInfo;
		}
		#endregion

	}
	/// <summary>
	/// The acquisition device of a document's analog channels and its settings.
	/// </summary>
	public class GenicamHandler
	{
		/// <summary>
		/// Settings of the acquisition device, read through AcquisitionSettings.
		/// </summary>
		public class Settings
		{
			/// <summary>
			/// Full-scale input range (V): the channels read from -FullScaleRange to +FullScaleRange.
			/// </summary>
			public double FullScaleRange { get; set; } = 10.0;
		}

		public Settings AcquisitionSettings { get; } = new Settings();
	}
}
