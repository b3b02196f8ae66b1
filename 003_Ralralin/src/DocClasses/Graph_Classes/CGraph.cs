using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using Ralralin.DocClasses.Variable_Classes;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.AD_Classes;

using Ralralin.Utility_classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.Graph_Forms;
using Ralralin.Document_Forms.GraphDefForms;

namespace Ralralin.DocClasses.Graph_Classes
{
	/// <summary>
	/// Class in charge of a graph view in a 2d document or a 3d document
	/// </summary>
	public class CGraph
	{
		#region Events
		// not used
		public event EventHandler<GraphEventArgs> GraphChanged;
		#endregion

		/// <summary>
		/// Assigned in the constructor and by Copy or SetDocument; the time-event methods cast it
		/// to CDocument, so for them it has to be a CDocument.
		/// </summary>
		protected IDocument thisDoc;					// pointer to document which owns the graph
		protected int version;							// version of the graph loaded in memory
		protected Control mainShowingControl;			// main control of the graph
		protected EventHandler<BindingListChangeEventArgs> TimeEventsChangeHandler;

		/// <summary>
		/// Raised by SetUpUse(true) and lowered by SetUpUse(false); PrepareToHandleTE and
		/// StopHandleTE act only while it is above zero.
		/// </summary>
		protected int inUse;							// count of users of the graph
		/// <summary>
		/// Balanced by SetInEdit and ReduceEditDependent; the dirty state saved on the 0 to 1 step
		/// is put back when it returns to 0.
		/// </summary>
		protected int inEdit;							// count of users not ReadOnly only

		// Time Events Management	
		protected TEsdisplayedMode timeEventsDisplayedMode; // displayed mode for time events
		protected List<TimeEventCategory> timeEventCategories; // list of the applicable categories

		protected int Debut;							// display window begin (in images)
		protected int Fin;								// display window end (in images)
		protected double tDebut;						// same in seconds
		protected double tFin;

		protected int currTimeEventNumber;				// number of the time event being given a new position or... a new image index
		protected int TEPointedIdx;						// cursor pointed on time event to associate to time event
		protected float initialTEPointedTime;			// to set back initial position of pointed time event in graph

		protected TimeEvent TEpointed;					// time event at position TEPointedTime

		protected CGraphContainer itsContainer;			// The 'CGraphContainer : Panel' which is registered in the 'GraphsEnvironnment.CurrGraphContainers' observable collection
		#region Object own members
		public const string XmlElem_CGraph = "CGraph";
		#endregion

		#region Data per execution
		// used when executing the document
		protected Graphics currGraphics;				// graphical ctxt to use
		protected bool externChange;
		#region Graph content book keeping purpose
		protected bool dirty;
		/// <summary>
		/// Dirty state captured when the first editor opens, so closing the last editor puts the
		/// graph back to that state.
		/// </summary>
		protected bool wasDirty;
		#endregion

		#region Contains... Values
		public const int kContains_2Dand3D = 0;
		public const int kContains_Only2D = 1;
		public const int kContains_OnlyAD = 2;
		public const int kContains_Only3D = 3;
		#endregion
		#endregion

		#region Protected members

		// Protected members
        private string name;	// name of the graph

		private GraphTypes graphType; // type of the graph as enumeration
		private Control showingControl;		// the view defining the graph dims


		//[ 1.6.3 (30628) ] Save environment 1 when saving SAGA file - The graph editor must remember its reference - so it can be saved to the file
		private GraphEditor graphEditor;
		#endregion

		#region Flow controls
		// To have generic flow controls in classes which derive from CGraph - see methods in this class
		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdcDest,
			int nXDest, int nYDest, int nWidth, int nHeight,
			IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

		[DllImport("User32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);
		[DllImport("User32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		#endregion
		#region Construction/Destruction
		public CGraph()
		{
			#region Initialize the drawing objects
			InitMoveables();
			#endregion
		}

		/// <summary>
		/// CGraph Constructor owned by the 'CXYGraph' class
		/// </summary>
		/// <param name="aDoc">The document object</param>
		public CGraph(IDocument aDoc)
		{
			// Every other field set below depends on aDoc.
			thisDoc = aDoc;																			// 1 - Allocation:		Set the referenced document

			// The graph keeps the file version it was built for; Copy overwrites it with the
			// source graph's version, and GetFromVersionFile overwrites it again when a file is
			// read.
			version = CBaseXML.Xml_CurrentVersion;															// 2 - Initialization:	Set the document version

			// The mode is set before the category list exists, and directly on the field, so that
			// UpdateTEcategories, which reads the list, does not run yet.
			timeEventsDisplayedMode = TEsdisplayedMode.All;											// 3 - Configuration:	Default: Display ALL time event categories
			timeEventCategories = new List<TimeEventCategory>();

			// Set through the property, so the private showingControl starts as null; Draw
			// dereferences it, so it must be assigned before Draw runs with a graphics context.
			MainShowingControl = null;																// Initialization:		The shown control
			inUse = 0;																				// Initialization:		In use count = 0
			inEdit = 0;																				// Initialization:		In edit count = 0
		}
		#endregion
		private void ReduceVariables()
		{

		}

		public virtual void CleanDrawingObjects()
		{

		}
		/// <summary>
		/// The new graph shares thisDoc; Copy(CGraph) then copies the name and, through
		/// CopyOwnMembers, the time-event settings.
		/// </summary>
		public virtual CGraph Copy()
		{
			// Create the new graph
			CGraph newGraph = new CGraph(thisDoc);
			// Lets it copy itself
			newGraph.Copy(this);

			return newGraph;
		}

		/// <summary>
		/// Copy graph members from another graph
		/// </summary>
		/// <param name="aGraph"></param>
		public virtual void Copy(CGraph aGraph)
		{
			thisDoc = aGraph.thisDoc;
			version = aGraph.version;

			Name = aGraph.Name;

			// let set class specific members
			CopyOwnMembers(aGraph);
		}
		/// <summary>
		/// The category list is rebuilt from the source graph and not shared: the items are added
		/// one by one into this graph's own list.
		/// </summary>
		public virtual void CopyOwnMembers(CGraph theGraph)
		{
			// The mode is copied through the field, because the mode setter would recalculate it
			// from the list, which is still being filled.
			if (timeEventCategories != null)
				timeEventCategories.Clear();

			// Copy time event display criteria
			timeEventsDisplayedMode = theGraph.timeEventsDisplayedMode;
			foreach (TimeEventCategory aTEC in theGraph.timeEventCategories)
				timeEventCategories.Add(aTEC);
		}

		/// <summary>
		/// Property to get the graph editor
		/// </summary>
		public virtual GraphEditor Editor { get => graphEditor; set => graphEditor = value; }

		#region Propriétés
		/// <summary>
		///  Set and get the showing control associated to the graph
		/// </summary>
		public Control MainShowingControl { get => showingControl; set => showingControl = value; }

		public GraphTypes GraphType { get => graphType; protected set => graphType = value; }

		public string Name { get => name; set => name = value; }

		/// <summary>
		/// A locked graph keeps its definition.
		/// </summary>
		bool locked;
		public bool GetLockFlag() { return locked; }
		public void SetLockFlag(bool lockFlag) { locked = lockFlag; }

		public string TypeName => CGraph.GetTypeName(GraphType);

		/// <summary>
		/// Property to set or get the graph container reference
		/// </summary>
		public CGraphContainer Container { get => itsContainer; set => itsContainer = value; }

		public virtual Size MinimumSize => new Size(0, 0);

		#endregion

		#region Broadcasting and changes
		/// <summary>
		/// Broadcast messages when the Graph changes
		/// </summary>
		/// <param name="reason"></param>
		/// <param name="info"></param>
		public void Broadcast_GraphChanged(GraphChangeReasons reason = GraphChangeReasons.unkown, Object info = null)
		{
		}
		#endregion

		#region Document Handling and version matters
		/// <summary>
		/// The document which owns the graph
		/// </summary>
		public IDocument Doc
		{
			get { return thisDoc; }
			set { thisDoc = value; }
		}

		/// <summary>
		/// A variable of the graph is replaced by its edited version.
		/// </summary>
		public virtual void ReplaceVariable(CVariable oldVar, CVariable newVar)
		{
		}

		/// <summary>
		///  Requests the graph doc
		/// </summary>
		/// <returns></returns>
		public IDocument GetDocument()
		{
			return thisDoc;
		}

		/// <summary>
		/// Set the document of the graph
		/// </summary>
		/// <param name="doc"></param>
		public void SetDocument(CDocument doc)
		{
			thisDoc = doc;
		}
		#endregion

		#region Changes
		/// <summary>
		/// To manage graph modifications
		/// </summary>
		/// <param name="hasChanged"></param>
		public virtual void SetChanged(bool hasChanged)
		{
			dirty = hasChanged;
		}

		/// <summary>
		/// reverses the dirty state of the graph
		/// </summary>
		public void ToggleChanged()
		{
			dirty = !dirty;
		}

		/// <summary>
		/// To access the graoh changed state
		/// </summary>
		/// <returns></returns>
		public bool GetChanged()
		{
			return dirty;
		}
		#endregion

		#region Request org change
		/// <summary>
		/// Gets the variables list object which deals with the graph - Overidden by CXYGraph to request the var list when it is a XYGraph
		/// </summary>
		/// <returns></returns>
		public virtual CVarArray GetItsVarList()
		{
			return null;
		}
		#endregion

		#region Management of menu per use
		/// <summary>
		/// Action on graph when being edited
		/// </summary>
		/// <param name="editor"></param>
		public virtual void SetInEdit(GraphEditor editor)
		{
			// Only the first of nested edits records the state; later ones must not overwrite it
			// with changes made during the edit.
			if (inEdit == 0)
			{
				//	Initializations
				wasDirty = dirty;
			}
			inEdit++;
		}

		#endregion

		#region Management of menu per use
		/// <summary>
		/// Action on graph when no more being edited
		/// </summary>
		public virtual void ReduceEditDependent()
		{
			// Nothing stops the count from going below zero; each call must be matched by an
			// earlier SetInEdit, or the saved state is never put back.
			inEdit--;
			//	Definitively out of edit? go back to initial documents state
			if (inEdit == 0)
				this.SetChanged(wasDirty);
		}
		#endregion

		#region Generic purpose members
		/// <summary>
		/// Increments/Decrements the use count of the graph and manages all what is necessary
		/// </summary>
		/// <param name="usage"></param>
		public virtual void SetUpUse(bool usage)
		{
			if (usage)
				inUse++;
			else
			{
				// Dropping the last user clears the dirty flag. As with inEdit, a call without a
				// matching increment drives the count negative.
				inUse--;
				if (inUse == 0)
				{
					dirty = false;
				}
			}
		}


		/// <summary>
		/// Cleans the group of variable which is held by the graph
		/// </summary>
		/// <param name="clearDependencies"></param>
		public virtual void CleanUpUse(bool clearDependencies)
		{
			CVarArray aVarList;

			aVarList = GetItsVarList();
			if (aVarList != null)
				aVarList.CleanUp();
		}

		/// <summary>
		/// To Know how many variables we have here...
		/// </summary>
		/// <returns></returns>
		public virtual int HowManyVarInGraph()
		{
			return 0;
		}

		/// <summary>
		/// To know what kind of variable is here
		/// </summary>
		/// <returns></returns>
		public virtual int ContainImportVar()
		{
			return (kContains_OnlyAD);
		}

		/// <summary>
		/// To Know it the graph contains only import variables
		/// </summary>
		/// <returns></returns>
		public virtual bool ContainOnlyImportVar()
		{
			return true;
		}


		/// <summary>
		/// To know what kind of variable is here
		/// </summary>
		/// <returns></returns>
		public virtual int ContainAnalogVar()
		{
			return (kContains_OnlyAD);
		}

		/// <summary>
		/// To know what kind of variable is here
		/// </summary>
		/// <returns></returns>
		public virtual int ContainForcePlateVar()
		{
			return (kContains_OnlyAD);
		}

		/// <summary>
		/// To verify if a graph contains x, y or z marker coordinates
		/// </summary>
		/// <param name="f2DEtOu3D"></param>
		/// <returns></returns>
		public virtual int ContainMarkerVar(int f2DEtOu3D)
		{
			return 0;
		}
		/// <summary>
		/// To know if a graph depends on 3d coordonnates changed
		/// </summary>
		/// <returns></returns>
		public virtual bool DependOn_3DCoordChanged()
		{
			return true;
		}

		/// <summary>
		/// To know if a graph depends on 2d coordonnates changed
		/// </summary>
		/// <returns></returns>
		public virtual bool DependOn_2DCoordChanged()
		{
			return true;
		}

		/// <summary>
		/// To know if a graph depends on AD values changed
		/// </summary>
		/// <returns></returns>
		public virtual bool DependOn_ADValuesChanged()
		{
			return true;
		}
		/// <summary>
		/// To know if a graph depends on a certain force plate
		/// </summary>
		/// <param name="aFP"></param>
		/// <returns></returns>
		public virtual bool DependOn_FP(CForcePlate aFP)
		{
			return true;
		}

		public virtual double GetGraphRate()
		{
			return 0;
		}

		public static string GetNameProperty() { return "CGraph.Name"; }

		#endregion

		public override string ToString()
		{
			return Name + TypeName;
		}

		#region Type string management
		public static string GetTypeName(GraphTypes graphType)
		{
			string typeName;

			switch (graphType)
			{
				case GraphTypes.kVary_Varx:
					{
						typeName = "2D1 (xy)";
						break;
					}
				case GraphTypes.kKines3D:
					{
						typeName = "3D (x,y,z)";
						break;
					}
				default:
					{
						typeName = "";
						break;
					}
			}
			return typeName;
		}
		#endregion
		#region Drawing management
		/// <summary>
		/// Drawing preparation : to be overridden
		/// </summary>
		public virtual void DoBeforeDrawing() { }



		/// <summary>
		/// 	Calculate the time window so that periods 'P'and 'D' (in graph points) can be seen complete
		/// </summary>
		/// <param name="P">pré-time</param>
		/// <param name="D">post_time</param>
		public virtual void CALGRA(int P, int D)		// CALGRA: routine de calcul fenêtre window display at a period level
		{

		}

		/// <summary>
		/// Execution of the graph drawing
		/// </summary>
		/// <param name="aGraphics"></param>
		public virtual void DrawGraph(Graphics aGraphics)
		{
			// Draw in backbuffer
			Rectangle clientRect = new Rectangle(new Point(0, 0), itsContainer.Bounds.Size);
			DrawBackground(clientRect);
		}

		/// <summary>
		/// Execution of the graph drawing
		/// </summary>
		/// <param name="aGraphics"></param>
		public virtual void PrintGraph(Graphics aGraphics)
		{

		}
		/// <summary>
		/// Views drawing management
		/// </summary>
		public virtual void Draw()
		{
			if (currGraphics == null) return;
			// Clear the drawing
			DrawBackground(new Rectangle(new Point(0, 0), MainShowingControl.Size));
		}

		/// <summary>
		/// Back ground drawing
		/// </summary>
		/// <param name="aRect"></param>
		protected virtual void DrawBackground(Rectangle aRect)
		{
		}
		#endregion

		/// <summary>
		/// Update the graph at a certain time
		/// Redefined by CXYGraph and Graph03D
		/// </summary>
		/// <param name="CurrentTime"></param>
		/// <param name="timeSrcObj"></param>
		public virtual void UpdateCurrentTime(double CurrentTime, Object timeSrcObj)
		{

		}

		#region Time window
		public virtual void SetTimeWindow(int P, int D)
		{
			this.Debut = P;
			this.Fin = D;
		}

		public virtual void GetTimeWindow(out int P, out int D)
		{
			P = this.Debut;
			D = this.Fin;
		}

		public virtual bool IsInTimeWindow(int index) { return true; }

		public virtual double GetMinPeriod() { return 0; }
		public virtual double GetMaxPeriod() { return 0; }

		public virtual bool IsInTimeWindow(double time) { return true; }
		#endregion

		#region Bitmap and wmf managements
		protected Bitmap Image { get; set; }

		/// <summary>
		/// p is the upper left corner of the offScreen image used as backBuffer offScreen to display the graph
		/// Initialy located at 0,0,
		/// </summary>
		/// <param name="oldBitmap">Image from which parts need to be extracted in backgroundBitmap</param>
		/// <param name="x"></param> 
		/// <param name="y"></param>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		/// <returns></returns>
		protected Bitmap GetBitmap(Bitmap oldBitmap, int x, int y, int dx, int dy)
		{
			// A plain copy of the source rectangle from (x, y) into (0, 0) of the new bitmap.
			Bitmap newBitmap = new Bitmap(dx, dy);
			using (Graphics theGraphics = Graphics.FromImage(newBitmap))
				theGraphics.DrawImage(oldBitmap, new Rectangle(0, 0, dx, dy), new Rectangle(x, y, dx, dy), GraphicsUnit.Pixel);
			return newBitmap;
		}

		public virtual void FillMovie()
		{

		}
		#endregion


		#region NEW - Document xml writing
		/// <summary>
		/// Adding the 'CGraph' Xml element to Sag file reader, reads if necessary
		/// </summary>
		/// <param name="dictionary"></param>
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			dictionary.AddKeys(new string[] { XmlElem_CGraph, "Name", "Type" });
		}
		#endregion

		#region NEW - FileIO
		/// <summary>
		/// Serializes the 'CGraph' XML element from the '*.SAG' xml file
		/// </summary>
		/// <param name="reader">The XML Saga file reader</param>
		public virtual void LoadFromXml(XmlReader reader)
		{
			reader.ReadToFollowing(XmlElem_CGraph);
			name = reader.GetAttribute("Name");
			graphType = (GraphTypes)XmlConvert.ToInt32(reader.GetAttribute("Type") ?? "0");
		}
		/// <summary>
		/// Serializes the 'CGraph' Xml element in a 'Movia Saga file (*.sag)' XML writer
		/// </summary>
		/// <param name="writer">The XML Saga file writer</param>
		public virtual void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement(XmlElem_CGraph);
			writer.WriteAttributeString("Name", name ?? "");
			writer.WriteAttributeString("Type", XmlConvert.ToString((int)graphType));
			writer.WriteEndElement();
		}
		/// <summary>
		/// Plugin to read data from a .Saga file for a particular graph
		/// Needed to write it with a static because i needed to access old code for backward compatibility
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="theDoc"></param>
		/// <returns></returns>
		public static CGraph GetaGraph(CSagaFile stream, CDocument theDoc, int version)
		{
			// The graphs of the saga files are multi-variable graphs.
			CGraph graph = new CMultiVarGraph(theDoc);
			graph.GetFromVersionFile(version);
			graph.GetFrom(stream);
			return graph;
		}

		public void GetFromVersionFile(int vers)
		{
			version = vers;
		}

		/// <summary>
		/// Methd to get graph data from a Saga (.sag) file
		/// </summary>
		/// <param name="stream"></param>
		public virtual void GetFrom(CSagaFile stream)
		{
			name = stream.ReadString((int)VarType.NAME_TYPE) ?? name;
		}
		#endregion



		#region Moveables Management

		/// <summary>
		/// if result is false, the double click is not to be taken into account
		/// </summary>
		/// <param name="where"></param>
		/// <returns></returns>
		public virtual bool OnDoubleClick(Point where)
		{
			return true;
		}

		#region Main moveable management
		/// <summary>
		/// Initialize moveable per graph
		/// </summary>
		public virtual void InitMoveables() { }

		public virtual void ShowMovables() { }

		public virtual void HideMovables(){ }
		#endregion

		#region Main actions
		public virtual void MouseDown(Point mousePos) { }
		public virtual void MouseMove(Point mousePos) { }
		public virtual void MouseUp(Point mousePos) { }
		#endregion
		#region Special moveables
		/// <summary>
		/// To detect if a given point is time window moveables area (for detections of alt keys pressed)
		/// 1 - The full height left graph posiiton
		///	2 - The full height right graph position
		///	3 - The left low height position (xMax = yMax = 1)
		///	4 - The left middle height position (xMax = yMax = 2)
		///	5 - The left high height position (xMax = yMax = 3)
		///	6 - The right low height position (xMax = yMax = 10)
		///	7 - The right middle height position (xMax = yMax = 25)
		///	8 - The right hgh height position (xMax = yMax = 69)
		/// </summary>
		/// <param name="where"></param>
		/// <returns></returns>
		public virtual float IsPtInTimeWindow(Point where) { return 0f; }
		#region Retic Management
		public virtual double GetReticTime() { return 0; }
		public virtual void SetReticTime(double time) { }

		public virtual int GetReticIndex() { return 0; }
		public virtual int GetReticIm() { return 0; }
		public virtual void SetReticIndex(int index) { }

		protected virtual void HideRetic() { }
		#endregion
		#endregion
		#endregion
		#region NEW - Time Events
		public void PrepareToHandleTE()
		{
			// Subscriptions are made only for a graph in use, and StopHandleTE follows the same
			// rule, so the use count must not change between the two calls or the handler stays
			// attached.
			if (this.inUse > 0)
			{
				InitTE();
				if (this.thisDoc.TimeEvents != null)
					this.thisDoc.TimeEvents.BindingListChange += TimeEventsChangeHandler;
			}
		}

		public void StopHandleTE()
		{
			if (this.inUse > 0)
			{
				CleanTimeEventDrawings();
				if (this.thisDoc.TimeEvents != null)
					this.thisDoc.TimeEvents.BindingListChange -= TimeEventsChangeHandler;
			}
		}

		/// <summary>
		/// Handler called when document time events list changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void TimeEvents_ListChanged(object sender, BindingListChangeEventArgs e)
		{
			switch (e.ListChangedType)
			{
				// a new time event is added
				case ListChangedType.ItemAdded:
					{
						HandleNewTE((TimeEvent)e.NewValue);
						break;
					}
				// a time event is removed
				case ListChangedType.ItemDeleted:
					{
						HandleRemoveTE((TimeEvent)e.RemovedValue);
						break;
					}
				// all time events received
				case ListChangedType.Reset:
					{
						// Erase all first
						CleanTimeEventDrawings();
						// then... let display them
						InitTE();
						break;
					}
			}
		}

		/// <summary>
		/// Initialize ClTE print zone drawing
		/// </summary>
		protected virtual void InitTE()
		{
			// An empty list adds nothing; no event drawings are created.
			if (this.thisDoc.TimeEvents != null)
			{
				foreach (TimeEvent aTE in this.thisDoc.TimeEvents)
				{
					HandleNewTE(aTE);
				}
			}
		}

		/// <summary>
		/// One new time event to handle
		/// </summary>
		/// <param name="aTimeEvent"></param>
		protected virtual void HandleNewTE(TimeEvent aTimeEvent)
		{

		}

		public virtual void HandleRemoveTE(TimeEvent aTimeEvent)
		{
		}
		protected virtual void HandleDeleteAllTE()
		{
		}

		public virtual void ExchangeTwoTE(Point theTwoTE)
		{
		}
		#endregion

		#region NEW - Time Events Categories
		/// <summary>
		/// To know if graph wants TEs to be part of its view
		/// </summary>
		public bool wantsTimeEventsVisible { get => true; }

		/// <summary>
		/// Gets the 'display' state of a time event
		/// </summary>
		/// <param name="timeEvent">The one we are interested to know about state</param>
		/// <returns>The state</returns>
		public bool IsTimeEventVisible(TimeEvent timeEvent)
		{
			// Visibility depends only on list membership; the displayed mode is not checked here.
			return timeEventCategories.Exists(c => c.Equals(timeEvent.Category));
		}
		#region Mode of display (1 option on tool bar)
		public TEsdisplayedMode TimeEventsDisplayedMode
		{
			get => timeEventsDisplayedMode;
			set
			{
				timeEventsDisplayedMode = value;
				UpdateTEcategories();
			}
		}


		public bool TEcategoriesNoneSelected { get => timeEventsDisplayedMode == TEsdisplayedMode.None; }
		public bool TEcategoriesAllSelected { get => timeEventsDisplayedMode == TEsdisplayedMode.All; }

		/// <summary>
		/// Update the 'TimeEventsDisplayMode' according to the selected categories
		/// </summary>
		public void UpdateTEcategories()
		{
			// The mode follows the count: 0 categories gives None, the same number as the
			// document's category list gives All, and anything else gives ByCategories. For
			// example, 3 of 5 categories gives ByCategories. Duplicate entries in the list are
			// counted.
			timeEventsDisplayedMode = timeEventCategories.Count == 0 ? TEsdisplayedMode.None
						: timeEventCategories.Count == CDocument.TimeEventCategories.Length ? TEsdisplayedMode.All
						: TEsdisplayedMode.ByCategories;
		}
		private void SelectAllTEcategories(bool select)
		{

		}
		#endregion

		#region Filter of TE (list in TE combu)
		/// <summary>
		/// Gets the list of selected categories for the display
		/// </summary>
		public List<TimeEventCategory> SelectedTEcategories { get => timeEventCategories; }
		#endregion
		#endregion
		/// <summary>
		/// Time events drawings : to be implemented by graph
		/// </summary>
		public virtual void ShowTimeEvents() { }

		/// <summary>
		/// Time events drawings : to be implemented by graph - clean TE drawings - not showable...
		/// </summary>
		public virtual void CleanTimeEventDrawings() { }

		/// <summary>
		/// Hide all time events...
		/// </summary>
		public void HideAllTimeEvents()
		{
			int i;
			// Counts down from Count to 1, so HideTimeEvent receives 1-based numbers, never 0.
			for (i = thisDoc.TimeEvents.Count; i > 0; i--)
			{
				HideTimeEvent(i);
			}
		}
		private void ShowAllTimeEvents()
		{

		}

		/// <summary>
		/// Time events management
		/// </summary>
		/// <param name="onlyShow"></param>
		public virtual void ShowTimeEventsByCategory(bool onlyShow = false)
		{

		}

		/// <summary>
		/// Time events management
		/// </summary>
		/// <param name="TimeEventNumber"></param>
		public virtual void HideTimeEvent(int TimeEventNumber)
		{

		}

		/// <summary>
		/// Time events management
		/// </summary>
		/// <param name="TimeEventNumber"></param>
		public virtual void ShowTimeEvent(int TimeEventNumber, bool refresh = false) { }

		public virtual float GetCurrTimeEventTime() { return 0; }

		/// <summary>
		/// Time events management
		/// </summary>
		/// <param name="TimeEventNumber"></param>
		public virtual void RefreshTimeEvent(int TimeEventNumber) { }

		/// <summary>
		/// Time events management
		/// </summary>
		/// <param name="TimeEventNumber"></param>
		public virtual void RefreshTimeEventPos(int TimeEventNumber) { }

		/// <summary>
		/// Detects if cursor is on time event
		/// </summary>
		/// <param name="where"></param>
		/// <returns></returns>
		public virtual int IsPointOnTimeEvent(Point where) { return 0; }

		/// <summary>
		/// Time events mouse down
		/// </summary>
		/// <param name="where"></param>
		public virtual void SetTimeEventPos(TimeEvent timeEvent, Point where)
		{
		}

		public virtual void SetTimeEventEndPos(TimeEvent timeEvent)
		{
		}

		#region New time event
		/// <summary>
		/// Put new time event in time event list
		/// </summary>
		public virtual void NewTimeEvent() { }
		#endregion

		#region NEW - Document Variable Change
		public virtual void UpdateOnVarDefChanges(CVariable oldVar, CVariable modifiedVar)
		{

		}
		#endregion

		#region NEW - Context menu management
		/// <summary>
		/// Called by container 
		/// </summary>
		/// <param name="menu"></param>
		/// <param name="cursorPosition"></param>
		public virtual void BuildContextMenu(ContextMenuStrip menu, Point cursorPosition)
		{
			// The menu appears where the cursor is.
			Point itsMenuOrg = cursorPosition;

			// Build the menu itself
			BuildContextMenu(menu);

			// Actual display of the menu context
			try
			{
				// menu.Show is called with the int coordinates.
				menu.Show(itsMenuOrg.X, itsMenuOrg.Y);    // Beware of a bug in System.Windows.Forms.ContextMenuStrip.Show(): we need to send the parameter as an 'int' and not as a 'uint'
			}
			#region Exception Management
			catch (SystemException e)
			{
				throw new Exception("Erreur dans l'affichage du menu contextuel (appriopriate graph)\n" + e.Message);
			}
			#endregion
		}
		/// <summary>
		/// Request for context menu per graph on a graph docuemnt - Base graph : no context menu
		/// </summary>
		/// <param name="menu"></param>
		public virtual void BuildContextMenu(ContextMenuStrip menu)
		{
		}

		#region Handlers
		// Menu Events Handlers (for items management)
		// Pointer
		private void PointerMenuItem_Click(Object sender, EventArgs e) { }
		// Zoom
		private void ZoomMenuItem_Click(Object sender, EventArgs e) { }
		#endregion
		#endregion

		#region Graph edition mode
		public virtual void EditGraph()
		{
			// Open the graph editor window
			GraphEditor aEditor = CreateEditor();

			// sets reference of the graph editor for serialization purpose
			Editor = aEditor;
			Editor.SetGraph(this);
		}

		/// <summary>
		/// base class doesn't allow editing...
		/// </summary>
		protected virtual GraphEditor CreateEditor()
		{
			return null;
		}
		#endregion
	}
}
