using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;

using Ralralin;
using Ralralin.UserControls;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.AcquisitionForms;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.Utility_classes;
using Ralralin.DB;
using Ralralin.DocClasses.DataAccess;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Kine_Class
{
    public class Kinegram3D : Kinegram
    {
        private ToolStripSeparator KinegramContextMenuSeparator1;
        private MarkerMenuItem setMarkerNumMenuItem;
        private UndoCmd_SetMarker3DNumber undoCmd_SetMarker3DNumber;
        private ToolStripSeparator StickContextMenuSeparator1;
        private ToolStripMenuItem openStickGraphMenuItem;
        private WlSensorMenuItem setWirelessSensorTypeItem;
        private ToolStripMenuItem computeSidesMatchItem;
        private ToolStripSeparator WlSensorContextMenuSeparator1;
        private ToolStripMenuItem openWlSensorGraphMenuItem;
        private ToolStripMenuItem rotBeltMenuItem;
        private ToolStripMenuItem sensorColorMenuItem;
        private ToolStripMenuItem show3DPointsMenuItem;
        private ToolStripSeparator fpContextMenuSeparator1;
        private ToolStripMenuItem openFPGraphMenuItem;
        private ToolStripMenuItem computeFlowMenuItem;
        private ToolStripMenuItem blockFPCoveringMenuItem;
        private ToolStripMenuItem allowFPCoveringMenuItem;
        private ToolStripMenuItem voltage12VisibleMenuItem;
        private ToolStripMenuItem voltage48VisibleMenuItem;
        private ToolStripMenuItem voltage60VisibleMenuItem;
        private ToolStripMenuItem camMenuItem;
        private ToolStripMenuItem resetVisibilityItem;
        private ToolStripMenuItem wireframeVisibleMenuItem;
        private ToolStripMenuItem clipSlopeVisibleMenuItem;
        private ToolStripMenuItem flangesVisibleMenuItem;
        private ToolStripMenuItem texturesVisibleMenuItem;
        private ToolStripMenuItem montageEtapesVisibleMenuItem;
        private ToolStripMenuItem normalesVisibleMenuItem;
        private ToolStripMenuItem cameraPositionMenuItem;
        private ToolStripMenuItem objetVisibleMenuItem;
        private ToolStripMenuItem pivotWithRefVisibleMenuItem;
        private ToolStripMenuItem segmentsWithPivotVisibleMenuItem;

        public Kinegram3D() : base()
        {
        }

        public Kinegram3D(IDocument aDoc) : base(aDoc)
        {
        }

        // The 3D view shows the markers, segments, sensors and plates where the kinegram drew them (the renderer draws
        // no scene of its own): they are picked there.
        protected override Marker GetPointedMarker(Point cursorPosition)
        {
            return base.GetPointedMarker(cursorPosition);
        }

        protected override Marker GetPointedMarkerTrajectory(Point cursorPosition)
        {
            return base.GetPointedMarkerTrajectory(cursorPosition);
        }

        /// <summary>
        /// The marker's graphs and renaming, then its deletion.
        /// </summary>
        protected override void BuildMarkerMenu(ContextMenuStrip menu, Marker marker, bool markerClick)
        {
            base.BuildMarkerMenu(menu, marker, markerClick);
            if (marker == null)
                return;
            KinegramContextMenuSeparator1 = new ToolStripSeparator();
            menu.Items.Add(KinegramContextMenuSeparator1);
            var delMarkerMenuItem = new MarkerMenuItem(marker, "Delete marker");
            delMarkerMenuItem.Click += delMarkerMenuItem_Click;
            menu.Items.Add(delMarkerMenuItem);
        }

        protected override void AddRenameMarkerMenuItems(ToolStripMenuItem renumMarkerMenuItem, Marker markerToRename, bool negativeNumbers)
        {
            base.AddRenameMarkerMenuItems(renumMarkerMenuItem, markerToRename, negativeNumbers);
        }

        public override void SetMarkerNumber(Marker markerToRename, Marker marker)
        {
            base.SetMarkerNumber(markerToRename, marker);
            thisDoc.BroadcastDocChanged(kDocChgReasons.Marker3DRenamed, markerToRename);
        }

        /// <summary>
        /// One graph a coordinate of the marker against time, and one of the three.
        /// </summary>
        protected override void AddMarkerGraphsSubMenu(ToolStripMenuItem OpenMarkerGraphMenuItem, Marker marker)
        {
            foreach (Marker3DGraphType graphType in Enum.GetValues(typeof(Marker3DGraphType)))
            {
                var menuItem = new MarkerMenuItem(marker, graphType.ToString()) { Info = graphType };
                menuItem.Click += (sender, e) => ShowVariableGraph(marker.Name + " " + graphType, CreateMarkerVariable(marker, graphType), marker);
                OpenMarkerGraphMenuItem.DropDownItems.Add(menuItem);
            }
        }

        /// <summary>Opens the graph of one variable of the kinegram's elements.</summary>
        void ShowVariableGraph(string graphName, CVariable variable, params Marker[] path)
        {
            var varArray = new CVarArray(graphName, null, path.Where(m => m != null).ToList(), null);
            varArray.Add(variable);
            if (graphs == null)
                graphs = new System.Collections.Generic.List<Graph_Classes.CCurve>();
            ShowGraph(graphName, varArray);
        }

        private void computePxMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void addTrajectory(Marker marker)
        {
   
        }


        /// <summary>
        /// The marker's coordinates: all three sampled from the document's 3D data, or the one of the axis.
        /// </summary>
        private CCoor3DVar CreateMarkerVariable(Marker marker, Marker3DGraphType graphType)
        {
            if (graphType == Marker3DGraphType.XYZt)
                return marker.CollectCoordinates(thisDoc);
            return new CCoor3DVar { MarkerName = marker.Name, Axis = (short)graphType, Document = thisDoc };
        }
        protected override void setMarkerNumMenuItem_Click(object sender, EventArgs e)
        {
            base.setMarkerNumMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Takes the marker out of the document (an undo step keeps it).
        /// </summary>
        private void delMarkerMenuItem_Click(object sender, EventArgs e)
        {
            if (!(sender is MarkerMenuItem menu) || menu.Marker == null)
                return;
            thisDoc.UndoMan.RegisterUndoRedo(thisDoc, UndoManager.UndoType.RenumMarker);
            thisDoc.Markers.Remove(menu.Marker);
            thisDoc.Repaint();
        }

        protected override Baton GetPointedBaton(Point cursorPosition)
        {
            return base.GetPointedBaton(cursorPosition);
        }

        protected override void BuildSegmentMenu(ContextMenuStrip menu, Baton baton)
        {
            base.BuildSegmentMenu(menu, baton);
        }

        /// <summary>
        /// The segment's graph is that of its length.
        /// </summary>
        protected override void AddSticksGraphsSubMenu(ToolStripMenuItem openStickGraphMenuItem, Baton baton)
        {
            openStickGraphMenuItem.Text = "Open " + baton.NameStick + " graph";
            openStickGraphMenuItem.Click += openStickMenuItem_Click;
        }

        private void openStickMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is BatonMenuItem menu && menu.Baton != null)
                ShowVariableGraph(menu.Baton.NameStick, CreateStickVariable(menu.Baton),
                    thisDoc.Markers.GetMarkerByNumber(menu.Baton.Number1), thisDoc.Markers.GetMarkerByNumber(menu.Baton.Number2));
        }

        /// <summary>
        /// The distance between the segment's two markers.
        /// </summary>
        private CDistanceVar CreateStickVariable(Baton baton)
        {
            return new CDistanceVar
            {
                Marker1Name = thisDoc.Markers.GetMarkerByNumber(baton.Number1)?.Name,
                Marker2Name = thisDoc.Markers.GetMarkerByNumber(baton.Number2)?.Name,
                Document = thisDoc,
            };
        }

        protected override WlSensor GetPointedWlSensor(Point cursorPosition)
        {
            return base.GetPointedWlSensor(cursorPosition);
        }

        protected override void BuildWlSensorMenu(ContextMenuStrip menu, WlSensor sensor)
        {
            base.BuildWlSensorMenu(menu, sensor);
        }

        private void setWirelessSensorTypeItem_Click(ContextMenuStrip menu, WlSensor sensor)
        {
        
        }

        private void sensorColorMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void rotBeltMenuItem_Click(object sender, EventArgs e)
        {
        }

        protected virtual void OnWlSensorColorChanged(Color color, object info)
        {
        }
        private void sensorColor_Changed(object a, EventArgs b)
        {
            System.Drawing.Color colorTmp = (System.Drawing.Color)a;

            OnWlSensorColorChanged(colorTmp, b);
        }
        protected void AddWlSensorGraphsSubMenu(ToolStripMenuItem openGraphMenuItem, WlSensor sensor)
        {
        }

        private void openWlSensorVariableMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void openWlSensorQuatRotGraphMenuItem_Click(WlSensor sensor)
        {
        }

        private void openWlSensorAccellGraphMenuItem_Click(WlSensor sensor)
        {
        }

        private void openWlSensorMagneticFieldGraphMenuItem_Click(WlSensor sensor)
        {
        }

        private CVariable CreateWlSensorVariable(WlSensor sensor, WlSensorGraphType type)
        {
            return null;
        }

        private CVariable CreateWlSensorQuatRotVariable(WlSensor sensor, WlSensorGraphType type)
        {
            return null;
        }

        private CVariable CreateWlSensorMagneticFieldVariable(WlSensor sensor, WlSensorGraphType type)
        {
            return null;
        }

        protected override FootSupport GetPointedFootSupport(Point cursorPosition)
        {
            return base.GetPointedFootSupport(cursorPosition);
        }

        protected override CForcePlate GetPointedForcePlate(Point cursorPosition)
        {
            return base.GetPointedForcePlate(cursorPosition);
        }

        protected override void BuildForcePlateMenu(ContextMenuStrip menu, CForcePlate fp)
        {
            base.BuildForcePlateMenu(menu, fp);
        }

        protected void AddFPGraphsSubMenu(ToolStripMenuItem OpenFPGraphMenuItem, CForcePlate fp)
        {

        }

        private void BuilFPVriableMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void openForceFPGraphMenuItem_Click(CForcePlate fp)
        {
        }

        private CForcePFVar CreateFPForceVariable(CForcePlate fp, FPGraphType graphType)
        {
            return null;
        }


        private void openMomentFPGraphMenuItem_Click(CForcePlate fp)
        {
        }

        private CMomentPFVar CreateFPMomentVariable(CForcePlate fp, FPGraphType graphType)
        {
            return null;
        }

        private void openPositionFPGraphMenuItem_Click(CForcePlate fp)
        {
        }

        private CPositionPFVar CreateFPPositionVariable(CForcePlate fp, FPGraphType graphType)
        {
            return null;
        }

        /// <summary>
        /// Returns -1 rather than 0 because 0 is a valid camera index, so -1 is the value that
        /// means no camera is under the cursor. The view draws no camera.
        /// </summary>
        protected override int GetPointedCamera(Point cursorPosition)
        {
            return -1;
        }

        protected override void BuildCameraMenu(ContextMenuStrip menu, int cameraIndex)
        {
        }

        private string GetProtocol(string qCMENat)
        {
            return null;
        }

        /// <summary>
        /// Calls the base class so the shared kinegram entries are kept in the menu.
        /// </summary>
        protected override void BuildKineContextMenu(ContextMenuStrip menu, Point cursorPosition)
        {
            base.BuildKineContextMenu(menu, cursorPosition);
        }

        protected override void AddElementToAnimMenuEntries(ToolStripMenuItem elementsToAnimMenuItem)
        {
            base.AddElementToAnimMenuEntries(elementsToAnimMenuItem);
        }

        /// <summary>
        /// Calls the base class so its menu preparation still runs before the menu opens.
        /// </summary>
        protected override void DoOnContextMenuOpening(ContextMenuStrip menu)
        {
            base.DoOnContextMenuOpening(menu);
        }


        /// <summary>
        /// Always true, so renumbering is offered in this 3D view whatever the document state.
        /// </summary>
        public override bool RenumAvailable
        {
            get
            {
                return true;
            }
        }
        protected override void ApplyRenumToSequenceMenuItem_Click(object sender, EventArgs e)
        {
            base.ApplyRenumToSequenceMenuItem_Click(sender, e);
        }
        public void DoApplyRenumToSequence()
        {
          

        }

        private void applyOffsetBelowMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void applyRenumMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void BuildRenumContextMenu(ContextMenuStrip menu)
        {

        }

  
        private void signOnEventMenuItem_Click(object sender, System.EventArgs e)
        {
   
        }
        private void openCmdLineMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void computeFlowMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void blockFPCoveringMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void allowFPCoveringMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void ImageOptionsClick(ContextMenuStrip cms)
        {
        }
        private void camBarVisibleMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void resetImageOptionsMenuItemClicked(object sender, System.EventArgs e)
        {
        }
        private void resetVisibilityItem_Click(object sender, EventArgs e) {
        }
        private void surLeSolVisibleMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void grilleVisibleMenuItem_Click(object sender, System.EventArgs e)
        {
           
        }
        private void wireframeVisibleMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void BuildObjectVisibilityMenu(ContextMenuStrip cms)
        {
        }
        private void setCameraPositionItem_Click(object sender, System.EventArgs e)
        {
        }
        public void CameraHasPositionChanged()
        {
        }
        private void krObjVisibleMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void sutrucVisibleMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void sutricVisibleMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void pivotWithRefVisibleMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        private void segmentsWithPivotVisibleMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        protected override void DisableTrajectoriesMenuItem_Click(object sender, EventArgs e)
        {
            base.DisableTrajectoriesMenuItem_Click(sender, e);
        }

        protected override void EnableTrajectoriesMenuItem_Click(object sender, EventArgs e)
        {
            base.EnableTrajectoriesMenuItem_Click(sender, e);
        }
    }
    /// <summary>
    /// Records one marker rename in one frame: Im is the frame, and oldNumber and newNumber are the
    /// marker numbers before and after the rename.
    /// </summary>
    public class Marker3DRenameInfo
    { public int Im;
        public int oldNumber;
        public int newNumber;
        public Marker3DRenameInfo()
        {
           
        }
    }
    /// <summary>
    /// Undo command that applies a marker renumbering across frames, holding the single-frame
    /// command it came from.
    /// </summary>
    public class UndoCmd_RenameSequence3D : Utility_classes.UndoCommand
    {
        IDocument _doc;

        UndoCmd_SetMarker3DNumber _undoCmd_SetMarker3DNumber;
        private int renNum;
        int fromIm;
        int toIm;
        /// <summary>
        /// Keeps only the document and renIm. fromIm and toIm stay at their default of 0, and the
        /// single-frame command argument is not stored.
        /// </summary>
        public UndoCmd_RenameSequence3D(IDocument doc, int renIm, UndoCmd_SetMarker3DNumber undoCmd_SetMarker3DNumber)
          {
           _doc = doc;
            renNum = renIm;
        }
          /// <summary>
          /// Stores the frame range fromIm to toIm and the single-frame command, so the rename can
          /// be repeated over that range.
          /// </summary>
          public UndoCmd_RenameSequence3D(IDocument doc, int fromIm, int toIm, int renIm, UndoCmd_SetMarker3DNumber undoCmd_SetMarker3DNumber)
        {
            _doc = doc;
            renNum = renIm;
            this.fromIm = fromIm;
            this.toIm = toIm;
            _undoCmd_SetMarker3DNumber = undoCmd_SetMarker3DNumber;
        }


        public override void Do()
        {

        }
        public override void Undo()
        {

  
        }

        public override void Redo()
        {
 
        }

        public override string GetText() { return "renum markers sequence"; }
    }
    /// <summary>
    /// Undo command for renaming one 3D marker. It keeps the renamed marker, the marker whose
    /// number it takes, and the rename record.
    /// </summary>
    public class UndoCmd_SetMarker3DNumber : Utility_classes.UndoCommand
    {
        private IDocument _doc;
        private CData3DAccess _data3DAccess;
        private Marker _markerToRename;
        private Marker _movMarker;

        private Kine3DUserControl kine3DForm;
        public Marker3DRenameInfo Marker3DRenInfo { get { return _marker3DRenInfo; } }
        public Marker MarkerToRename { get { return _markerToRename; } }
        public Marker MarkerRenaming { get { return _movMarker; } }
        private Marker3DRenameInfo _marker3DRenInfo;
        private bool NeedToTransferDataToKinegram;
        /// <summary>
        /// The Im argument is not stored. The frame is supplied again through DoTheDo and
        /// DoTheUndo.
        /// </summary>
        public UndoCmd_SetMarker3DNumber(IDocument doc, int Im,  Marker markerToRename, Marker marker, Kine3DUserControl kineForm)
        {
            _doc = doc;
            _markerToRename = markerToRename;

            _movMarker = marker;

            // Always assigned here, so Done is true from construction on unless the record is
            // cleared later.
            _marker3DRenInfo = new Marker3DRenameInfo();

            kine3DForm = kineForm;
        }
    
        private void DoOnBeltSwitched(object sender, EventArgs e)
        {

        }
    

        public override void Do()
        {
        }
        /// <summary>
        /// Frame-specific form of Do. The sequence command can call it once for each frame.
        /// </summary>
        public void DoTheDo(int Im)
        {
        }

        public override void Undo()
        {
        }
        /// <summary>
        /// Frame-specific form of Undo, the counterpart to DoTheDo for a given frame.
        /// </summary>
        public void DoTheUndo(int Im)
        {
        }

        /// <summary>
        /// Redo repeats Do, so Do must be able to run again after Undo with the same result.
        /// </summary>
        public override void Redo()
        {
            Do();
        }

        /// <summary>
        /// Tests only whether a rename record exists, not whether the rename has actually been
        /// applied.
        /// </summary>
        public bool Done { get {   return _marker3DRenInfo != null;   } }

        public override string GetText() { return "renum marker"; }
    }
}
