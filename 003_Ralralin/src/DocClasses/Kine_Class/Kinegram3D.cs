/*
 * Extends Kinegram for 3D documents: it adds context-menu entries that open graphs for markers,
 * segments, wireless sensors and force plates, and it draws force plates, sensor poses and
 * calibrated cameras over the base drawing. Every graph entry follows one path. A menu item
 * carries its element plus an Info value, its Click handler builds CVariable objects, and
 * ShowVariableGraph gathers them into a CVarArray that it passes to ShowGraph. Draw first clears,
 * then stores, the screen positions (ScreenPoint, ScreenBounds) of cameras, plates and sensors,
 * and GetPointedCamera reads those positions, so camera picking follows the last drawn frame.
 * Beside the view class sit Marker3DRenameInfo and two UndoCommand subclasses for marker
 * renumbering.
 */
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
using VELDENOR;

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
            // The base entries come first, so the separator and the deletion entry always end up
            // at the bottom of the menu.
            base.BuildMarkerMenu(menu, marker, markerClick);
            // When the click found no marker, the base menu stays as it is, because the deletion
            // entry needs a marker to carry.
            if (marker == null)
                return;
            // A new separator is made on every build and stored in the field, so the field only
            // ever refers to the most recent menu's separator.
            KinegramContextMenuSeparator1 = new ToolStripSeparator();
            menu.Items.Add(KinegramContextMenuSeparator1);
            // The item carries its marker, so delMarkerMenuItem_Click knows which marker to remove
            // without asking for the cursor position again.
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
            // The broadcast comes after the base has renumbered, so listeners see the new number;
            // the renamed marker is passed as the change's subject.
            base.SetMarkerNumber(markerToRename, marker);
            thisDoc.BroadcastDocChanged(kDocChgReasons.Marker3DRenamed, markerToRename);
        }

        /// <summary>
        /// One graph a coordinate of the marker against time, and one of the three.
        /// </summary>
        protected override void AddMarkerGraphsSubMenu(ToolStripMenuItem OpenMarkerGraphMenuItem, Marker marker)
        {
            // There is one entry per Marker3DGraphType value, in the enum's declared order, and
            // the value's name is the entry text; a value added to the enum gets an entry here
            // without further code.
            foreach (Marker3DGraphType graphType in Enum.GetValues(typeof(Marker3DGraphType)))
            {
                // Info keeps the graph type on the item itself.
                var menuItem = new MarkerMenuItem(marker, graphType.ToString()) { Info = graphType };
                // The lambda captures this iteration's marker and graphType, so each entry builds
                // its own variable only when clicked. A marker named Knee with XYZt gives a graph
                // named "Knee XYZt".
                menuItem.Click += (sender, e) => ShowVariableGraph(marker.Name + " " + graphType, new[] { CreateMarkerVariable(marker, graphType) }, marker);
                OpenMarkerGraphMenuItem.DropDownItems.Add(menuItem);
            }
        }

        /// <summary>Opens the graph of variables of the kinegram's elements (those it has).</summary>
        void ShowVariableGraph(string graphName, System.Collections.Generic.IEnumerable<CVariable> variables, params Marker[] path)
        {
            // Null markers are filtered out because segment callers pass GetMarkerByNumber
            // results, which can be null. Sensor and plate graphs pass no markers, so their path
            // list is empty.
            var varArray = new CVarArray(graphName, null, path.Where(m => m != null).ToList(), null);
            // Null variables are skipped. WlChannelVariable returns null for a missing channel, so
            // a sensor with fewer channels still opens a graph of the ones it has.
            foreach (CVariable variable in variables.Where(v => v != null))
                varArray.Add(variable);
            // The graphs list is created on first use, before any graph is shown.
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
            // XYZt collects all three coordinates from the marker against the document. Any other
            // graph type's numeric value, cast to short, becomes the Axis, so the enum's numbering
            // decides which coordinate is graphed.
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
            // The handler returns quietly when the sender is not a MarkerMenuItem or carries no
            // marker.
            if (!(sender is MarkerMenuItem menu) || menu.Marker == null)
                return;
            // The undo step is registered before the removal, while the marker is still in
            // thisDoc.Markers; deletion is filed under the RenumMarker undo type.
            thisDoc.UndoMan.RegisterUndoRedo(thisDoc, UndoManager.UndoType.RenumMarker);
            thisDoc.Markers.Remove(menu.Marker);
            // Repaint makes the views redraw without the removed marker.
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
            // The base-built item is relabelled and given a click handler instead of a submenu.
            // The handler only acts when that item is a BatonMenuItem carrying a baton.
            openStickGraphMenuItem.Text = "Open " + baton.NameStick + " graph";
            openStickGraphMenuItem.Click += openStickMenuItem_Click;
        }

        private void openStickMenuItem_Click(object sender, EventArgs e)
        {
            // Both end markers are looked up by number and passed as the graph's path; an end that
            // resolves to null is dropped in ShowVariableGraph.
            if (sender is BatonMenuItem menu && menu.Baton != null)
                ShowVariableGraph(menu.Baton.NameStick, new[] { CreateStickVariable(menu.Baton) },
                    thisDoc.Markers.GetMarkerByNumber(menu.Baton.Number1), thisDoc.Markers.GetMarkerByNumber(menu.Baton.Number2));
        }

        /// <summary>
        /// The distance between the segment's two markers.
        /// </summary>
        private CDistanceVar CreateStickVariable(Baton baton)
        {
            // The ?. operator leaves a marker name null when no marker has that number, instead of
            // throwing.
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

        /// <summary>
        /// The sensor's graph entry opens the graphs of its channels.
        /// </summary>
        protected override void BuildWlSensorMenu(ContextMenuStrip menu, WlSensor sensor)
        {
            base.BuildWlSensorMenu(menu, sensor);
            // The last item the base added is taken to be the graph entry, so this relies on the
            // base putting that entry last. The cast throws InvalidCastException if the last item
            // is not a ToolStripMenuItem.
            openWlSensorGraphMenuItem = (ToolStripMenuItem)menu.Items[menu.Items.Count - 1];
            AddWlSensorGraphsSubMenu(openWlSensorGraphMenuItem, sensor);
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
            // The sender argument is unboxed to a Color, so whoever raises this event must pass a
            // Color as the sender; the EventArgs go on as the info.
            System.Drawing.Color colorTmp = (System.Drawing.Color)a;

            OnWlSensorColorChanged(colorTmp, b);
        }
        /// <summary>
        /// One entry for each quantity the sensor measures: acceleration, magnetic field, rotation.
        /// </summary>
        protected void AddWlSensorGraphsSubMenu(ToolStripMenuItem openGraphMenuItem, WlSensor sensor)
        {
            // Each row ties a menu text to the channel types that make the quantity available and
            // to the method that opens its graph.
            var quantities = new (string text, WlChannelTypes[] types, Action<WlSensor> open)[]
            {
                ("Acceleration", WlSensor.acceleroTypes, openWlSensorAccellGraphMenuItem_Click),
                ("Magnetic field", WlSensor.magnetoTypes, openWlSensorMagneticFieldGraphMenuItem_Click),
                ("Rotation", WlSensor.quaternionTypes, openWlSensorQuatRotGraphMenuItem_Click),
            };
            // A quantity is offered only when the sensor has at least one channel whose Type is in
            // its list. A sensor with accelerometer channels only gets a single Acceleration
            // entry, and a sensor with no matching channels gets an empty submenu.
            foreach (var quantity in quantities.Where(q => sensor.Any(c => q.types.Contains(c.Type))))
            {
                // Info holds the opener delegate, so one click handler serves all three entries.
                var menuItem = new WlSensorMenuItem(sensor, quantity.text) { Info = quantity.open };
                menuItem.Click += openWlSensorVariableMenuItem_Click;
                openGraphMenuItem.DropDownItems.Add(menuItem);
            }
        }

        private void openWlSensorVariableMenuItem_Click(object sender, EventArgs e)
        {
            // The handler calls the stored opener with the item's sensor; an item whose Info is
            // not an Action<WlSensor> does nothing.
            if (sender is WlSensorMenuItem menu && menu.Info is Action<WlSensor> open)
                open(menu.Sensor);
        }

        private void openWlSensorQuatRotGraphMenuItem_Click(WlSensor sensor)
        {
            // The four components are requested in Qw, Qx, Qy, Qz order. Select is lazy, so the
            // variables are made only when ShowVariableGraph enumerates them.
            ShowVariableGraph(sensor.Name + " rotation", new[] { WlSensorGraphType.Qw, WlSensorGraphType.Qx, WlSensorGraphType.Qy, WlSensorGraphType.Qz }.Select(t => CreateWlSensorQuatRotVariable(sensor, t)));
        }

        private void openWlSensorAccellGraphMenuItem_Click(WlSensor sensor)
        {
            // X, Y and Z here are taken from the sensor's accelerometer channels by
            // CreateWlSensorVariable.
            ShowVariableGraph(sensor.Name + " acceleration", new[] { WlSensorGraphType.X, WlSensorGraphType.Y, WlSensorGraphType.Z }.Select(t => CreateWlSensorVariable(sensor, t)));
        }

        private void openWlSensorMagneticFieldGraphMenuItem_Click(WlSensor sensor)
        {
            // The same X, Y and Z values as for acceleration are reused;
            // CreateWlSensorMagneticFieldVariable routes them to the magnetometer channels
            // instead.
            ShowVariableGraph(sensor.Name + " magnetic field", new[] { WlSensorGraphType.X, WlSensorGraphType.Y, WlSensorGraphType.Z }.Select(t => CreateWlSensorMagneticFieldVariable(sensor, t)));
        }

        /// <summary>The acceleration along X, Y or Z.</summary>
        private CVariable CreateWlSensorVariable(WlSensor sensor, WlSensorGraphType type)
        {
            // The distance of type from X in the enum is the position among the accelerometer
            // channels, so X itself takes the first one.
            return WlChannelVariable(sensor, WlSensor.acceleroTypes, type - WlSensorGraphType.X);
        }

        /// <summary>The quaternion's Qw, Qx, Qy or Qz.</summary>
        private CVariable CreateWlSensorQuatRotVariable(WlSensor sensor, WlSensorGraphType type)
        {
            // The distance of type from Qw picks the quaternion channel, so Qw itself takes the
            // first one in ChannelIndex order.
            return WlChannelVariable(sensor, WlSensor.quaternionTypes, type - WlSensorGraphType.Qw);
        }

        /// <summary>The magnetic field along X, Y or Z.</summary>
        private CVariable CreateWlSensorMagneticFieldVariable(WlSensor sensor, WlSensorGraphType type)
        {
            // As for acceleration, the distance from X picks the position, here among the
            // magnetometer channels.
            return WlChannelVariable(sensor, WlSensor.magnetoTypes, type - WlSensorGraphType.X);
        }

        /// <summary>
        /// The document's variable of the sensor's channel of the types that comes component-th in their order;
        /// one is made when the document has none. Null when the sensor has no such channel.
        /// </summary>
        private CVariable WlChannelVariable(WlSensor sensor, WlChannelTypes[] types, int component)
        {
            // Channels of the given types are sorted by ChannelIndex and the component-th one is
            // taken. With channels at indexes 4, 5 and 6 and component 1, the one at 5 is chosen.
            // ElementAtOrDefault gives null instead of throwing when component is negative or past
            // the end.
            WlChannel channel = sensor.Where(c => types.Contains(c.Type)).OrderBy(c => c.ChannelIndex).ElementAtOrDefault(component);
            if (channel == null)
                return null;
            // A variable the document already holds for this channel is reused, so the same
            // channel does not get a second variable from this path.
            CWlChannelVar variable = thisDoc.Variables.OfType<CWlChannelVar>().FirstOrDefault(v => v.Channel == channel);
            if (variable == null)
            {
                variable = new CWlChannelVar { Document = thisDoc };
                // The last argument is the channel's position in the sensor's own enumeration
                // order, which can differ from the ChannelIndex used for sorting above.
                variable.Init(channel.GetDisplayStr(), channel, null, sensor.ToList().IndexOf(channel));
            }
            return variable;
        }

        protected override FootSupport GetPointedFootSupport(Point cursorPosition)
        {
            return base.GetPointedFootSupport(cursorPosition);
        }

        protected override CForcePlate GetPointedForcePlate(Point cursorPosition)
        {
            return base.GetPointedForcePlate(cursorPosition);
        }

        /// <summary>
        /// The plate's graphs: its forces, moments and centre of pressure.
        /// </summary>
        protected override void BuildForcePlateMenu(ContextMenuStrip menu, CForcePlate fp)
        {
            base.BuildForcePlateMenu(menu, fp);
            // The submenu is filled before the entry joins the menu, and the entry goes after all
            // base entries.
            openFPGraphMenuItem = new ToolStripMenuItem("Open force plate graph");
            AddFPGraphsSubMenu(openFPGraphMenuItem, fp);
            menu.Items.Add(openFPGraphMenuItem);
        }

        protected void AddFPGraphsSubMenu(ToolStripMenuItem OpenFPGraphMenuItem, CForcePlate fp)
        {
            // There is one entry per FPGraphType value, the grouped Fxyz, Mxyz and Axy included;
            // Info keeps the type for the shared click handler.
            foreach (FPGraphType graphType in Enum.GetValues(typeof(FPGraphType)))
            {
                var menuItem = new FPMenuItem(fp, graphType.ToString()) { Info = graphType };
                menuItem.Click += BuilFPVriableMenuItem_Click;
                OpenFPGraphMenuItem.DropDownItems.Add(menuItem);
            }
        }

        /// <summary>
        /// Fxyz, Mxyz and Axy open the graph of their components, the others that of their one variable.
        /// </summary>
        private void BuilFPVriableMenuItem_Click(object sender, EventArgs e)
        {
            // The handler returns when the sender is not an FPMenuItem or its Info is not an
            // FPGraphType.
            if (!(sender is FPMenuItem menu) || !(menu.Info is FPGraphType graphType))
                return;
            // The grouped values are handled first. For the rest, the enum's order picks the kind:
            // values below Fxyz are forces, values below Mxyz are moments, and all later values
            // are centre-of-pressure positions. Forces must therefore precede Fxyz, moments must
            // lie between Fxyz and Mxyz, and positions must follow Mxyz.
            if (graphType == FPGraphType.Fxyz)
                openForceFPGraphMenuItem_Click(menu.FP);
            else if (graphType == FPGraphType.Mxyz)
                openMomentFPGraphMenuItem_Click(menu.FP);
            else if (graphType == FPGraphType.Axy)
                openPositionFPGraphMenuItem_Click(menu.FP);
            else
                ShowVariableGraph(menu.FP.Name + " " + graphType, new CVariable[] { graphType < FPGraphType.Fxyz ? CreateFPForceVariable(menu.FP, graphType)
                    : graphType < FPGraphType.Mxyz ? (CVariable)CreateFPMomentVariable(menu.FP, graphType) : CreateFPPositionVariable(menu.FP, graphType) });
        }

        private void openForceFPGraphMenuItem_Click(CForcePlate fp)
        {
            // Enum ToString supplies the suffix, so a plate named Left gets the graph "Left Fxyz".
            ShowVariableGraph(fp.Name + " " + FPGraphType.Fxyz, new[] { FPGraphType.Fx, FPGraphType.Fy, FPGraphType.Fz }.Select(t => CreateFPForceVariable(fp, t)));
        }

        private CForcePFVar CreateFPForceVariable(CForcePlate fp, FPGraphType graphType)
        {
            // The distance from Fx is the component passed to CreateFPVar, together with the
            // plate's number and the force kind. The cast throws if CreateFPVar returns a
            // different variable type.
            return (CForcePFVar)CVarArray.CreateFPVar(thisDoc, fp.GetNumberOfFP(), graphType - FPGraphType.Fx, VarGenConst.force, new VarGenParam(0, 0));
        }


        private void openMomentFPGraphMenuItem_Click(CForcePlate fp)
        {
            ShowVariableGraph(fp.Name + " " + FPGraphType.Mxyz, new[] { FPGraphType.Mx, FPGraphType.My, FPGraphType.Mz }.Select(t => CreateFPMomentVariable(fp, t)));
        }

        private CMomentPFVar CreateFPMomentVariable(CForcePlate fp, FPGraphType graphType)
        {
            // The distance from Mx is the component for the moment kind; the cast to CMomentPFVar
            // follows the same rule as for forces.
            return (CMomentPFVar)CVarArray.CreateFPVar(thisDoc, fp.GetNumberOfFP(), graphType - FPGraphType.Mx, VarGenConst.moment, new VarGenParam(0, 0));
        }

        private void openPositionFPGraphMenuItem_Click(CForcePlate fp)
        {
            // Only Ax and Ay exist, so the centre-of-pressure graph has two curves.
            ShowVariableGraph(fp.Name + " " + FPGraphType.Axy, new[] { FPGraphType.Ax, FPGraphType.Ay }.Select(t => CreateFPPositionVariable(fp, t)));
        }

        /// <summary>The centre of pressure along X or Y.</summary>
        private CPositionPFVar CreateFPPositionVariable(CForcePlate fp, FPGraphType graphType)
        {
            // The distance from Ax is the component for the cof kind, so Ax takes component 0.
            return (CPositionPFVar)CVarArray.CreateFPVar(thisDoc, fp.GetNumberOfFP(), graphType - FPGraphType.Ax, VarGenConst.cof, new VarGenParam(0, 0));
        }

        /// <summary>Half the size of a camera drawn.</summary>
        const float CameraSize = 6;

        /// <summary>
        /// Returns -1 rather than 0 because 0 is a valid camera index, so -1 is the value that
        /// means no camera is under the cursor. The cameras are picked where the view drew them.
        /// </summary>
        protected override int GetPointedCamera(Point cursorPosition)
        {
            // The loop condition rechecks thisDoc and Voies on each pass, so a null document or a
            // null camera list returns -1 without error.
            for (int i = 0; thisDoc?.Voies != null && i < thisDoc.Voies.Count; i++)
            {
                // ScreenPoint is null for a camera that the last Draw did not draw, so such a
                // camera cannot be picked.
                PointF? p = thisDoc.Voies[i].ScreenPoint;
                // The hit box is a 12-pixel square, twice CameraSize, centred on the drawn point
                // and taller than the 12x6 mark drawn. A cursor at (105, 98) picks a camera drawn
                // at (100, 100). Where boxes overlap, the first camera in list order wins.
                if (p != null && Math.Abs(cursorPosition.X - p.Value.X) <= CameraSize && Math.Abs(cursorPosition.Y - p.Value.Y) <= CameraSize)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The camera, and where its calibration puts it.
        /// </summary>
        protected override void BuildCameraMenu(ContextMenuStrip menu, int cameraIndex)
        {
            // cameraIndex is used directly as a list index, so callers must pass an index
            // GetPointedCamera found, never its -1.
            VoieVideo3D camera = thisDoc.Voies[cameraIndex];
            VectorD center = OpticalCenter(camera.model);
            // The ?? applies to camera.Name alone, so an unnamed camera at index 0 shows "Camera
            // 1". Both items are disabled and only show information.
            camMenuItem = new ToolStripMenuItem(camera.Name ?? "Camera " + (cameraIndex + 1)) { Enabled = false };
            // The {0:0} format rounds each coordinate to a whole number.
            cameraPositionMenuItem = new ToolStripMenuItem(string.Format("Optical center {0:0}, {1:0}, {2:0}", center[0], center[1], center[2])) { Enabled = false };
            menu.Items.Add(camMenuItem);
            menu.Items.Add(cameraPositionMenuItem);
        }

        /// <summary>
        /// Where a calibrated camera stands: the point its projection's left block maps to minus its last column;
        /// null for a camera not calibrated.
        /// </summary>
        static VectorD OpticalCenter(CALH2_Model model)
        {
            // A projection matrix P sends the camera centre C to zero: M·C + p4 = 0, where M is
            // the left 3x3 block and p4 the last column. M·C = -p4 is solved for that reason.
            MatrixD p = model.BuildCameraCalibMatrix();
            var center = new VectorD(-p[0, 3], -p[1, 3], -p[2, 3]);
            // LU.Solve's boolean decides between the vector and null, so a singular left block
            // counts as not calibrated.
            return LU.Solve(p.GetSubMatrix(0, 0, 3, 3), center) ? center : null;
        }

        /// <summary>The document's calibrated cameras (their model ready), with where they stand.</summary>
        System.Collections.Generic.IEnumerable<(VoieVideo3D camera, VectorD center)> Cameras()
        {
            // A null document gives an empty sequence. Cameras whose model is not ready, or whose
            // centre could not be solved, are dropped. The query is lazy, so each enumeration
            // rebuilds every calibration matrix and centre.
            return (thisDoc?.Voies ?? Enumerable.Empty<VoieVideo3D>()).Where(v => v.model.ModelReady).Select(v => (v, OpticalCenter(v.model))).Where(c => c.Item2 != null);
        }

        /// <summary>The cameras and the ends of the force plates stay in view.</summary>
        protected override System.Collections.Generic.IEnumerable<double[]> FixedScenePoints()
        {
            // Only calibrated cameras with a solved centre contribute points.
            foreach (var camera in Cameras())
                yield return camera.center;
            foreach (CForcePlate fp in thisDoc.ForcePlates)
            {
                // Each plate, visible or not, adds its two ends: the origin plus and minus half
                // its length along X, at the origin's Y and Z. A plate of length 600 at (0, 0, 0)
                // adds (-300, 0, 0) and (300, 0, 0).
                PointD origin = fp.GetOrigine();
                yield return new[] { origin.X - fp.itsLength / 2.0, origin.Y, origin.Z };
                yield return new[] { origin.X + fp.itsLength / 2.0, origin.Y, origin.Z };
            }
        }

        /// <summary>
        /// The stick figure, then the document's force plates, its sensors where they are at the image, and its
        /// calibrated cameras; each keeps where it was drawn, for the hit tests.
        /// </summary>
        public override void Draw(Graphics g, Rectangle area, int im)
        {
            // The base draws first, so the plates, sensors and cameras are painted on top of the
            // stick figure.
            base.Draw(g, area, im);
            if (thisDoc == null)
                return;
            // Every stored screen position is cleared before any drawing, so an element that is
            // hidden, lost or undrawn this frame cannot be picked at its old place. This also
            // happens when ToScreen is null.
            foreach (VoieVideo3D camera in thisDoc.Voies)
                camera.ScreenPoint = null;
            foreach (CForcePlate fp in thisDoc.ForcePlates)
                fp.ScreenBounds = RectangleF.Empty;
            foreach (WlSensor sensor in thisDoc.WlSensors)
                sensor.ScreenBounds = RectangleF.Empty;
            // ToScreen takes a scene X and Z and ignores Y, so everything below is drawn in the
            // X-Z plane.
            if (ToScreen == null)
                return;
            foreach (CForcePlate fp in thisDoc.ForcePlates.Where(p => p.Visible))
            {
                PointD origin = fp.GetOrigine();
                // Both ends of a plate are projected at the origin's Z, so a plate appears as a
                // bar along X.
                PointF a = ToScreen(origin.X - fp.itsLength / 2.0, origin.Z), b = ToScreen(origin.X + fp.itsLength / 2.0, origin.Z);
                // The bounds span the two projected ends with a 3-pixel margin on every side, and
                // the same rectangle is both filled and kept for hit tests.
                fp.ScreenBounds = RectangleF.FromLTRB(a.X - 3, a.Y - 3, b.X + 3, b.Y + 3);
                g.FillRectangle(Brushes.Gray, fp.ScreenBounds);
            }
            // The image's time is divided by 1000 and then multiplied by each sensor's
            // DataFrequency to find that sensor's pose sample.
            double time = thisDoc.ConvImageToTime(im) / 1000.0;
            foreach (WlSensor sensor in thisDoc.WlSensors.Where(s => s.Visible && s.Poses.Count > 0))
            {
                // The sample index is rounded, then clamped to the pose list. With time 2.5 and
                // DataFrequency 100, the index is 250. An index past the end uses the last pose
                // and a negative one uses the first, so the Poses.Count > 0 filter above is what
                // keeps this from failing.
                WlPose pose = sensor.Poses[Math.Max(0, Math.Min(sensor.Poses.Count - 1, (int)Math.Round(time * sensor.DataFrequency)))];
                // A lost pose is skipped, leaving the sensor's bounds empty for this frame.
                if (pose.PoseLost)
                    continue;
                PointF p = ToScreen(pose.X, pose.Z);
                // The sensor is drawn as an 8x8 square centred on the projected pose, and that
                // square is also its hit area.
                sensor.ScreenBounds = new RectangleF(p.X - 4, p.Y - 4, 8, 8);
                g.FillRectangle(Brushes.Orange, sensor.ScreenBounds);
            }
            foreach (var camera in Cameras())
            {
                // The centre's X and Z (indexes 0 and 2) go through the same X-Z projection as the
                // plates and sensors.
                PointF p = ToScreen(camera.center[0], camera.center[2]);
                // The point is stored so that GetPointedCamera can hit-test it.
                camera.camera.ScreenPoint = p;
                // The mark is 2*CameraSize wide and CameraSize high, 12x6 pixels, centred on the
                // stored point.
                g.FillRectangle(Brushes.DarkBlue, p.X - CameraSize, p.Y - CameraSize / 2, 2 * CameraSize, CameraSize);
            }
        }

        private string GetProtocol(string qCMENat)
        {
            return null;
        }

        protected override void BuildKineContextMenu(ContextMenuStrip menu, Point cursorPosition)
        {
            base.BuildKineContextMenu(menu, cursorPosition);
        }

        protected override void AddElementToAnimMenuEntries(ToolStripMenuItem elementsToAnimMenuItem)
        {
            base.AddElementToAnimMenuEntries(elementsToAnimMenuItem);
        }

        protected override void DoOnContextMenuOpening(ContextMenuStrip menu)
        {
            base.DoOnContextMenuOpening(menu);
        }


        public override bool RenumAvailable
        {
            get
            {
                // This view always reports renumbering as available.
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
    /// Plain holder of an image index with a marker's old and new numbers.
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
    /// Keeps a document, a renumbering value (renNum), an image range (fromIm, toIm) and a
    /// single-marker renumber command. Only the five-argument constructor stores the range and the
    /// command.
    /// </summary>
    public class UndoCmd_RenameSequence3D : Utility_classes.UndoCommand
    {
        IDocument _doc;

        UndoCmd_SetMarker3DNumber _undoCmd_SetMarker3DNumber;
        private int renNum;
        int fromIm;
        int toIm;
        public UndoCmd_RenameSequence3D(IDocument doc, int renIm, UndoCmd_SetMarker3DNumber undoCmd_SetMarker3DNumber)
          {
           _doc = doc;
            renNum = renIm;
        }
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
        /// Keeps the document, the marker being renumbered, the marker whose number it takes, and
        /// the 3D user control; it exposes the first two through MarkerToRename and MarkerRenaming.
        /// </summary>
        public UndoCmd_SetMarker3DNumber(IDocument doc, int Im,  Marker markerToRename, Marker marker, Kine3DUserControl kineForm)
        {
            _doc = doc;
            _markerToRename = markerToRename;

            _movMarker = marker;

            // The rename info is created here and the field is never reassigned in this class.
            _marker3DRenInfo = new Marker3DRenameInfo();

            kine3DForm = kineForm;
        }
    
        private void DoOnBeltSwitched(object sender, EventArgs e)
        {

        }
    

        public override void Do()
        {
        }
        public void DoTheDo(int Im)
        {
        }

        public override void Undo()
        {
        }
        public void DoTheUndo(int Im)
        {
        }

        public override void Redo()
        {
            // Redo runs the same steps as Do.
            Do();
        }

        /// <summary>
        /// Done only tests that a rename info exists, and the constructor always creates one.
        /// </summary>
        public bool Done { get {   return _marker3DRenInfo != null;   } }

        public override string GetText() { return "renum marker"; }
    }
}
