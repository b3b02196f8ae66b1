/*
 * Hosts IMU gait processing for a test. On a root document change it loads left and right IMU
 * support parameters and several processing presets from the document into static state shared by
 * every instance, and gives both contact subcontrols the document's wireless sensors.
 * ParameterShow pushes values from the numeric inputs into both parameter sets and drives stance
 * or 3D previews for the feet, or pelvic marker selection for the spine view. DoGaitAnalysis
 * preprocesses contacts when needed, empties the world-foot sensor arrays, runs the analysis and
 * displays its result. The static settings and side colours are also read from and written to
 * preferences XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Ralralin.B3D;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.Utility_classes;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.WirelessSensor;

using NLog;
using static NLog.LogLevel;

using static System.Drawing.Color;
using static Ralralin.DocClasses.kDocChgReasons;
using static Ralralin.DocClasses.Gait.GaitSpatioTemporalAnalysis;
using static Ralralin.DocClasses.Gait.FootContactWindow;
using static Ralralin.DocClasses.Gait.Side;
using static Ralralin.DocClasses.Gait.GaitContactType;
using static Ralralin.DocClasses.kDocChgReasons;
using static Ralralin.WirelessSensor.WlSensor.WlSensorType;
using static System.Windows.Forms.Application;
using static System.Environment;
using Timer = System.Windows.Forms.Timer;

using GkID = Ralralin.DocClasses.Gait.GaitSpatioTemporalDLA.kID;
using unvell.D2DLib.WinForm;
using unvell.D2DLib;

namespace Ralralin.UserControls
{
    public partial class GaitSpatioTemporalIMUUserControl : UserControl
    {

        #region Events

        public event EventHandler<GaitSpatioTemporalEventArgs> GaitSpatioTemporalAnalysisEnded;

        #endregion

        #region Members
        private Test test;
        private IDocument doc;
        private Form docch = null;
        private WlSensor leftWorldfootSensor;
        private WlSensor rightWorldfootSensor;

        /// <summary>
        /// Static, so every instance shares the parameter sets and the settings below; DocChanged
        /// replaces the sets on each root change.
        /// </summary>
        private static GaitSupportParamIMU gaitSupportParamLeft = null;
        private static GaitSupportParamIMU gaitSupportParamRight = null;
        private static bool firstGaitWayAnalysisOnly = true;
        private static bool correctXFootprintPos = true;
        private static bool useMaxAccAsDetector = true;
        private static int travelSensorAxis = 0;
        private static int maxTimeBetweenFootContacts = 0;
        private static int stanceThresholdTimeMs = 0;
        private static bool usePseudoVelocities = false;
        private static bool endContactFirstFitDetector = true;
        private static Color leftColor = ForestGreen;
        private static Color rightColor = IndianRed;
        private Color commontHorlinesColor = Color.Empty;
        /// <summary>
        /// Both lists are indexed by diagramSubjectComboBox.SelectedIndex and grown on demand in
        /// calculateStride.
        /// </summary>
        private List<List<FootContactWindow>> allSignalAnalysisdWindows = new List<List<FootContactWindow>>();      // 2D arrays needed also for time normalization!
        private List<List<FootContactWindow>> allfcwsVelY = new List<List<FootContactWindow>>();
        private GkID ID_HarleyComboBox = GkID.PARAMETER_VEL_ABS_PATTERN;
        private CVarArray measurements;
        #endregion

        #region Properties
        /// <summary>
        /// Setters are private where only DocChanged and LoadGaitProcessSettings assign the value.
        /// </summary>
        public static bool FirstGaitWayAnalysisOnly { get { return firstGaitWayAnalysisOnly; } private set { firstGaitWayAnalysisOnly = value; } }
        public static bool CorrectXFootprintPos { get { return correctXFootprintPos; } private set { correctXFootprintPos = value; } }
        public static int TravelSensorAxis { get { return travelSensorAxis; } set { travelSensorAxis = value; } }
        public static bool UseMaxAccAsDetector { get { return useMaxAccAsDetector; } set { useMaxAccAsDetector = value; } }
        public static bool EndContactFirstFitDetector { get { return endContactFirstFitDetector; } set { endContactFirstFitDetector = value; } }
        public static Color LeftColor { get { return leftColor; } private set { leftColor = value; } }
        public static Color RightColor { get { return rightColor; } private set { rightColor = value; } }
        #endregion

        #region ctor
        public GaitSpatioTemporalIMUUserControl()
        {
            InitializeComponent();

            // Works on an empty CDocument and leaves test null; test.Comment is read in DocChanged
            // only when measurements exist.
            doc = new CDocument();
            DocChanged(dcrdataRoot, null);
        }

        public GaitSpatioTemporalIMUUserControl(Test test)
        {
            InitializeComponent();
            this.test = test;
            doc = test.Document;

            DocChanged(dcrdataRoot, null);
        }
        #endregion

        /// <summary>
        /// Detaches the document handler, then closes the child form unless it is already disposed,
        /// and disposes it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (doc != null)
                    doc.DocChangeDlg -= DocChanged;

                if (docch != null)
                {
                    if (!docch.IsDisposed)
                        docch.Close();

                    docch.Dispose();
                    docch = null;
                }
            }

            base.Dispose(disposing);
        }

        private void docChanged(IDocument aufrufer)
        {
            if (doc == null)
                return;

            DocChanged(dcrdataRoot, aufrufer);
        }

        /// <summary>
        /// Unsubscribes first and resubscribes at the end, so edits made while handling do not
        /// re-enter and repeated calls keep a single subscription from this method. Only
        /// dcrdataRoot does any work.
        /// </summary>
        private void DocChanged(kDocChgReasons reason, object obj)
        {
            if (doc == null)
                return;

            doc.DocChangeDlg -= DocChanged;

            GaitSupportParamIMU tmpLeft;
            GaitSupportParamIMU tmpRight;

            switch (reason)
            {
                case dcrdataRoot:

                    // Because || stops at the first true check, test.Comment is read only when
                    // measurements exist; missing or empty measurements or the empty-test marker
                    // give fresh defaults.
                    doc.dataRoot.GetChildArray(out CVarArray mesdata, "measurements");

                    // No measurements OR it's an empty test
                    if (mesdata == null || mesdata.ArraySize == 0 || test.Comment == "[Is an EMPTY TEST]")
                    {
                        tmpLeft = new GaitSupportParamIMU();
                        tmpRight = new GaitSupportParamIMU();
                    }
                    else
                    {
                        // Load  or Create new
                        tmpLeft = GaitSupportParamIMU.GetXmlProcessingValues(doc.dataRoot, 1);
                        // Index 1 loads the left set and 2 the right; a null from either is
                        // replaced by defaults below.
                        tmpRight = GaitSupportParamIMU.GetXmlProcessingValues(doc.dataRoot, 2);
                    }

                    gaitSupportParamLeft = tmpLeft ?? new GaitSupportParamIMU();
                    gaitSupportParamRight = tmpRight ?? new GaitSupportParamIMU();
                    // Both contact controls get the same sensor collection.
                    gaitContactLeftUserControl.Sensors = gaitContactRightUserControl.Sensors = doc.WirelessSensors;

                    // Each preset falls back to the current static value, so preferences loaded
                    // from XML act as defaults; FirstGaitWayAnalysisOnly instead falls back to
                    // true. Document keys differ in case from the preferences keys, for example
                    // correctXFootprintPos against CorrectXFootprintPos.
                    FirstGaitWayAnalysisOnly = doc.dataRoot.GetChildPreset("FirstGaitWayAnalysisOnly", true);
                    
                    CorrectXFootprintPos = doc.dataRoot.GetChildPreset("correctXFootprintPos", CorrectXFootprintPos);

                    TravelSensorAxis = doc.dataRoot.GetChildPreset("TravelSensorAxis", TravelSensorAxis);

                    UseMaxAccAsDetector = doc.dataRoot.GetChildPreset("useMaxAccAsDetector", UseMaxAccAsDetector);

                    EndContactFirstFitDetector = doc.dataRoot.GetChildPreset("endContactFirstFitDetector", EndContactFirstFitDetector);

                    // Resets the subject selection to the left side after every root reload.
                    diagramSubjectComboBox.SelectedIndex = 0;

                    break;

                case dcrdataChanged:
                    break;

                case dcrdataUndone:
                    break;

                case dcrdataRedone:
                    break;
            }

            doc.DocChangeDlg += DocChanged;
        }

        /// <summary>
        /// For the foot model it clears both previews, optionally shows stance, optionally renders
        /// the 3D model, and always ends with a full DoGaitAnalysis. For the spine model it only
        /// picks which marker each side paints and updates the scale factor; no analysis runs.
        /// </summary>
        private void ParameterShow(GaitSupportParamIMU parameterSet, Model3DParts model)
        {
            switch (model)
            {
                case Model3DParts.Foot:
                
                    gaitContactLeftUserControl.ClearShown();
                    gaitContactRightUserControl.ClearShown();
                    // The scale factor from the numeric input goes into both parameter sets, so
                    // left and right use the same value.
                    if (PresearchShowSensorStanceAngleCheckBox.Checked )
                    {
                        // Stance
                        gaitSupportParamLeft.ScaleFactorAngleToAcc = gaitSupportParamRight.ScaleFactorAngleToAcc = (int)ScaleFactorAngleToAccNumeric.Value;
                        gaitContactLeftUserControl.gaitSupportParam = gaitSupportParamLeft;
                        gaitContactRightUserControl.gaitSupportParam = gaitSupportParamRight;

                        gaitContactLeftUserControl.StanceShow3DModel(TravelSensorAxis);       
                        gaitContactRightUserControl.StanceShow3DModel(TravelSensorAxis);
                    }

                    // Stance threshold and maximum gap between contacts are copied to both sides
                    // only on this branch; otherwise the sets keep their previous values for
                    // these.
                    if (render3DModelCheckBox.Checked)
                    {
                        // discribe settings
                        gaitSupportParamLeft.StanceThresholdTimeMs = gaitSupportParamRight.StanceThresholdTimeMs = (int)stanceThresholdTMsNumeric.Value;
                        gaitSupportParamLeft.MaxTimeBetweenFootContacts = gaitSupportParamRight.MaxTimeBetweenFootContacts = (int)maxTimeBetweenCycles.Value;

                        // 3D Model
                        gaitContactLeftUserControl.gaitSupportParam = gaitSupportParamLeft;
                        gaitContactRightUserControl.gaitSupportParam = gaitSupportParamRight;

                        gaitContactLeftUserControl.RenderModel3D(TravelSensorAxis);
                        gaitContactRightUserControl.RenderModel3D(TravelSensorAxis);
                    }
                    else
                    {
                        gaitContactLeftUserControl.gaitSupportParam = gaitSupportParamLeft;
                        gaitContactRightUserControl.gaitSupportParam = gaitSupportParamRight;
                    }

                    DoGaitAnalysis();          
                    break;

                case Model3DParts.Spinn:

                    // With one marker selected, the side named by its text (Left Pelvic, otherwise
                    // right) paints that item's index and the other side paints none (-1). With
                    // two, the indices are fixed at 0 left and 1 right. With none or more than
                    // two, both sides get -1.
                    switch (spinnMarkerListView.SelectedItems.Count)
                    {
                        case 1: 
                            var idx = spinnMarkerListView.SelectedItems[0].Index;
                            if (spinnMarkerListView.SelectedItems[0].Text == "Left Pelvic")
                            {
                                gaitContactLeftUserControl.PrePaintAngle = idx;
                                gaitContactRightUserControl.PrePaintAngle = -1;
                            }
                            else
                            {
                                gaitContactLeftUserControl.PrePaintAngle = -1;
                                gaitContactRightUserControl.PrePaintAngle = idx;
                            }; break;
                        case 2:
                            
                            gaitContactLeftUserControl.PrePaintAngle = 0;
                            gaitContactRightUserControl.PrePaintAngle = 1; break;

                        default:
                            gaitContactLeftUserControl.PrePaintAngle = -1;
                            gaitContactRightUserControl.PrePaintAngle = -1;
                            break;
                    }

                    gaitSupportParamLeft.ScaleFactorAngleToAcc = gaitSupportParamRight.ScaleFactorAngleToAcc = (int)ScaleFactorAngleToAccNumeric.Value;

                    gaitContactLeftUserControl.gaitSupportParam = gaitSupportParamLeft;
                    gaitContactRightUserControl.gaitSupportParam = gaitSupportParamRight;

                    break;
            }
        }


        /// <summary>
        /// doc must be set here. Contacts are preprocessed only when the left world-foot sensor
        /// array is missing at the path below; this local has the same name as the field but is
        /// separate from it.
        /// </summary>
        public void DoGaitAnalysis()
        {
            var context = new GaitMethodsDataContext("Ralralin");

            var leftWorldfootSensor = doc.dataRoot.GetChild("Measurements/Process_IMU/CKL2/WorldfootSensor") as CVarArray;
            if (leftWorldfootSensor == null)
                PreprocessAllContacts();

            var dataRootLeft = getSensor(DocClasses.Gait.Side.Left, WorldFoot);
            var dataRootRight = getSensor(DocClasses.Gait.Side.Right, WorldFoot);
            // Both world-foot arrays are emptied before each run, and parameters are pushed before
            // the analysis reads doc.dataRoot.
            dataRootLeft.ArraySize = dataRootRight.ArraySize = 0;
            
            ChangeGaitSupportParameter();

            var result = context.DoGaitAnalysis(doc.dataRoot);

            // Contacts are shown with ComputationMode.None, and the lines come from the result's
            // FootSupports.
            displayFootContacts(ComputationMode.None);
            displayLines(result.FootSupports);
        }

        /// <summary>
        /// Uses the given windows unless sensorIdx is the X or Y marker index; then windows are
        /// recomputed from the sensor with the max-acceleration or zero-velocity detector, chosen
        /// by UseMaxAccAsDetector. Fails when there is no window list or the first list has fewer
        /// than two windows; otherwise it stores only the first two windows of the first list for
        /// the selected subject.
        /// </summary>
        private bool calculateStride(List<List<FootContactWindow>> allFootContacts, WlSensor dataRoot, int sensorIdx, bool correctWithXAxis, double samplingTime_s)
        {
            // Calculate Windows 
            List<List<FootContactWindow>> fcwsVelY = allFootContacts;         

            if (sensorIdx == IMU_MARKER_IDX_X || sensorIdx == IMU_MARKER_IDX_Y)
            {
                fcwsVelY = getFootContactWindowList(dataRoot, sensorIdx, UseMaxAccAsDetector ? MaxAccTBBC : GyrZeroVelocityContactTBBC, samplingTime_s, correctWithXAxis);       // e.g. Gyr-Y-Axes (max "pitch" or longitudinal orientation!
            }

            if (fcwsVelY.Count == 0 || fcwsVelY[0].Count < 2) return false;

            // Pads with empty lists so the selected index exists: with SelectedIndex 2 and an
            // empty list, three lists are added and index 2 is then replaced.
            while (allSignalAnalysisdWindows.Count <= diagramSubjectComboBox.SelectedIndex)
                allSignalAnalysisdWindows.Add(new List<FootContactWindow>());

            allSignalAnalysisdWindows[diagramSubjectComboBox.SelectedIndex] = new List<FootContactWindow> { fcwsVelY[0][0], fcwsVelY[0][1] };

            // allfcwsVelY receives the same two windows as allSignalAnalysisdWindows.
            if (allfcwsVelY != null)
            {
                while (allfcwsVelY.Count <= diagramSubjectComboBox.SelectedIndex)
                    allfcwsVelY.Add(new List<FootContactWindow>());

                allfcwsVelY[diagramSubjectComboBox.SelectedIndex] = new List<FootContactWindow> { fcwsVelY[0][0], fcwsVelY[0][1] };
            }

            return true;
        }

        /// <summary>
        /// Maps both the control-style name and the peak label to the short pattern name; any other
        /// input returns null, which callers must handle.
        /// </summary>
        private static string MapPatternName(string n)
        {
            switch (n)   // mapping
            {
                case "PatternsIMUUserControl_PGyr":
                case "Peaks PGyr":
                    return "PGyr";

                case "PatternsIMUUserControl_Acc":
                case "Peaks Acc":
                    return "Acc";

                case "PatternsIMUUserControl_Jerk":
                case "Peaks Jerk":
                    return "Jerk";
            }

            return null;
        }


        #region presearch spinn
        /// <summary>
        /// Checking the box locks the marker list and tints the box AliceBlue; unchecking
        /// re-enables the list with a LightGray background.
        /// </summary>
        private void HandleSpinnOrientationIsCorrect()
        {
            spinnMarkerListView.Enabled = !PresearchSpinnMarkerOrientationCheckBox.Checked;

            if (PresearchSpinnMarkerOrientationCheckBox.Checked == true)
                PresearchSpinnMarkerOrientationCheckBox.BackColor = Color.AliceBlue;
            else
                PresearchSpinnMarkerOrientationCheckBox.BackColor = Color.LightGray;
        }
        #endregion

        public void CollectProcessSettings()
        {
        }

        #region Preferences

        /// <summary>
        /// The same category name is used for reading and writing, so Load finds what Save wrote.
        /// </summary>
        public static string XmlCat_GaitProcessIMU { get { return "GaitProcessIMU"; } }
        /// <summary>
        /// Each value is read with the current static value passed as the default; key names must
        /// match those in SaveGaitProcessSettings.
        /// </summary>
        public static void LoadGaitProcessSettings(XmlReader reader)
        {
            XmlHelper.Read(reader, XmlCat_GaitProcessIMU, o =>
            {
                FirstGaitWayAnalysisOnly = (bool)XmlHelper.GetValue(reader, bool.TryParse, "FirstGaitWayAnalysisOnly", FirstGaitWayAnalysisOnly);
                TravelSensorAxis = (int)XmlHelper.GetValue(reader, Int32.TryParse, "TravelSensorAxis", TravelSensorAxis);
                UseMaxAccAsDetector = (bool)XmlHelper.GetValue(reader, bool.TryParse, "UseMaxAccAsDetector", UseMaxAccAsDetector);
                EndContactFirstFitDetector = (bool)XmlHelper.GetValue(reader, bool.TryParse, "EndContactFirstFitDetector", EndContactFirstFitDetector);
                CorrectXFootprintPos = (bool)XmlHelper.GetValue(reader, bool.TryParse, "CorrectXFootprintPos", CorrectXFootprintPos);



                LeftColor = XmlHelper.GetValue(reader, XmlHelper.TryParseColor, "ColorLeft", LeftColor);
                RightColor = XmlHelper.GetValue(reader, XmlHelper.TryParseColor, "ColorRight", RightColor);

                return true;
            });
        }

        /// <summary>
        /// Writes the same five flags plus both side colours; the colours live only in preferences,
        /// not in the document presets.
        /// </summary>
        public static void SaveGaitProcessSettings(XmlWriter writer)
        {
            XmlHelper.Write(writer, XmlCat_GaitProcessIMU, () =>
            {
                XmlHelper.WriteValue(writer, "FirstGaitWayAnalysisOnly", FirstGaitWayAnalysisOnly);
                XmlHelper.WriteValue(writer, "TravelSensorAxis", TravelSensorAxis);
                XmlHelper.WriteValue(writer, "UseMaxAccAsDetector", UseMaxAccAsDetector);
                XmlHelper.WriteValue(writer, "EndContactFirstFitDetector", EndContactFirstFitDetector);
                XmlHelper.WriteValue(writer, "CorrectXFootprintPos", CorrectXFootprintPos);
                

                XmlHelper.WriteValue(writer, "ColorLeft", LeftColor);
                XmlHelper.WriteValue(writer, "ColorRight", RightColor);
            });
        }

        #endregion

        #region Reduce Debugging

        void OnZoomOperationSelectedIndexChanged(Object sender, EventArgs e)
        {
        }

#endregion
    }
}
