/*
 * Hosts FSR gait processing for a test. On a root document change it loads left and right FSR
 * support parameters from the document, or fresh defaults, into static fields shared by every
 * instance of this control, and hands the selected side's set to its contact subcontrol.
 * DoGaitAnalysis first runs a preprocessing pass over each FSR measurement node and only then asks
 * a GaitFSRMethodsDataContext for the result. drawCommonLinesPictureBox renders foot-support
 * intervals and a legend into PNG files that two picture boxes load by path. The document handler
 * is detached while it runs and reattached at its end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;



using NLog;
using static NLog.LogLevel;

using static System.Drawing.Color;
using static Ralralin.DocClasses.kDocChgReasons;
using static Ralralin.DocClasses.Gait.Side;
using static Ralralin.DocClasses.Gait.FootContactWindow;
using static Ralralin.DocClasses.kDocChgReasons;
using static System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;
using unvell.D2DLib;
using FootSupport = Ralralin.DocClasses.Gait.FootSupport;
using Side = Ralralin.DocClasses.Gait.Side;


namespace Ralralin.UserControls
{
    public partial class GaitSpatioTemporalFSRUserControl : UserControl
    {
        #region Events
        public event EventHandler<GaitSpatioTemporalEventArgs> GaitSpatioTemporalAnalysisEnded;
        #endregion

        #region Members
        private Test test;
        private IDocument doc;
        private Form docch = null;
        /// <summary>
        /// Static, so every instance shares these; DocChanged replaces them on each root change,
        /// with XML parameter index 1 as the left set and 2 as the right.
        /// </summary>
        private static GaitSupportParamFSR gaitSupportParamLeft = null;
        private static GaitSupportParamFSR gaitSupportParamRight = null;

        /// <summary>
        /// Static settings shared by every instance of this control; the format flag is passed to
        /// the analysis context in DoGaitAnalysis.
        /// </summary>
        private static bool oldDelsysFormat = false;
        private static int maxTimeBetweenFootContacts = 6000;
        private static int separationFilterOrder = 1;
        private static int generalFilterOrder = 1;

        private Color leftColor = SlateBlue;
        private Color rightColor = IndianRed;
        private List<FootContactWindow> fcsLeft = new List<FootContactWindow>();
        private List<FootContactWindow> fcsRight = new List<FootContactWindow>();
        #endregion

        #region ctor
        /// <summary>
        /// Works on an empty CDocument and leaves test null; DocChanged reads test.Comment only
        /// when measurements exist, because || stops at the first true check.
        /// </summary>
        public GaitSpatioTemporalFSRUserControl()
        {
            InitializeComponent();
            doc = new CDocument();
            DocChanged(dcrdataRoot, null);
        }

        public GaitSpatioTemporalFSRUserControl(Test test)
        {
            InitializeComponent();
            this.test = test;
            doc = test.Document;

            DocChanged(dcrdataRoot, null);
        }
        #endregion

        /// <summary>
        /// Detaches the document handler so the document stops calling into this control, then
        /// closes the child form unless it is already disposed, and disposes it.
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
        /// Unsubscribes first and resubscribes at the end, so edits made here (such as adding
        /// Process_FSR) do not re-enter this handler, and repeated calls keep a single subscription
        /// from this method. Only dcrdataRoot does any work.
        /// </summary>
        private void DocChanged(kDocChgReasons reason, object obj)
        {
            if (doc == null)
                return;

            doc.DocChangeDlg -= DocChanged;

            GaitSupportParamFSR tmpLeft;
            GaitSupportParamFSR tmpRight;


            switch (reason)
            {
                case dcrdataRoot :
                    // Missing or empty measurements, or a test whose comment carries the
                    // empty-test marker, get fresh default parameters instead of stored ones.
                    doc.dataRoot.GetChildArray(out CVarArray mesdata, "measurements");

                    // No measurements OR it's an empty test
                    if (mesdata == null || mesdata.ArraySize == 0 || test.Comment == "[Is an EMPTY TEST]")
                    {
                        tmpLeft = new GaitSupportParamFSR();
                        tmpRight = new GaitSupportParamFSR();
                    }
                    else
                    {
                        // Load  or Create new
                        tmpLeft = GaitSupportParamFSR.GetXmlProcessingValues(doc.dataRoot, 1);
                        // Index 1 loads the left set and 2 the right; if either is absent a
                        // Process_FSR child is added to the root, and the ?? below still supplies
                        // defaults.
                        tmpRight = GaitSupportParamFSR.GetXmlProcessingValues(doc.dataRoot, 2);

                        if (tmpLeft == null || tmpRight == null)
                        {
                            doc.dataRoot.NewChild("Process_FSR");
                        }
                    }
                    
                    gaitSupportParamLeft = tmpLeft ?? new GaitSupportParamFSR();
                    gaitSupportParamRight = tmpRight ?? new GaitSupportParamFSR();

                    // Only the contact control of the selected side (0 left, 1 right) receives its
                    // parameters; any other index assigns neither.
                    switch (diagramSubjectComboBox.SelectedIndex)
                    {
                        case 0:
                            gaitContactLeftUserControl.gaitSupportParam = gaitSupportParamLeft;
                            break;
                        case 1:
                            gaitContactRightUserControl.gaitSupportParam = gaitSupportParamRight;
                            break;
                    }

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
        /// Preprocesses the selected diagram for the left side only; ignored while another side is
        /// selected.
        /// </summary>
        private void gaitContactUserControl_ExecuteIntervalTreeAnalysis(object sender, PSTsContactVarDetectorChangedEventArg e)
        {
            if (diagramSubjectComboBox.SelectedIndex != 0)
                return;

            PreprocessSelCourse(0,diagramSelCBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Same as the left handler, but acts only while the right side (index 1) is selected.
        /// </summary>
        private void gaitContactUserControl_ExecuteSDetector(object sender, PSTsContactVarDetectorChangedEventArg e)
        {
            if (diagramSubjectComboBox.SelectedIndex != 1)
                return;

            PreprocessSelCourse(1, diagramSelCBox.SelectedItem.ToString());
        }

        private void wlSensorListView_ItemChecked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns null without a document. Preprocessing runs first so the analysis works on
        /// preprocessed measurement nodes.
        /// </summary>
        public GaitSpatioTemporalEventArgs DoGaitAnalysis()
        {
            if (doc == null) return null;

            // Run detector
            PreprocessFsrDatas();

            // Analyse
            var context = new GaitFSRMethodsDataContext(oldDelsysFormat);

            return context.DoGaitAnalysis(doc.dataRoot, runStatisticsCheckbox.Checked);
        }

        /// <summary>
        /// Merges all support lists, returns when there are none, and draws each support as a
        /// rectangle outline from MinAbsTime to MaxAbsTime, using raw time values as x pixels, 2 *
        /// lineThickness tall around the vertical middle.
        /// </summary>
        private void drawCommonLinesPictureBox(List<List<FootSupport>> fcs, Side side)
        {
            int desiredWidth = 300;

            int lineThickness = 5;

            var allFootContacts = new List<FootSupport>();

            fcs.ForEach(a => allFootContacts.AddRange(a));

            if (allFootContacts.Count == 0)
                return;

            var minFC = allFootContacts.Min(a => a.MinAbsTime);

            // A negative earliest time changes the width: minFC = -400 gives 300 - 118 + 200 =
            // 382; minFC = -1000 gives 300 - 295 + 200 = 205, which the next line rounds down to
            // the even 204.
            desiredWidth += minFC < 0 ? (int)(0.295 * minFC) + 200 : 0;
            desiredWidth = ((desiredWidth / 2) * 2);

            // Clears the old image before the new one is loaded from the file path set below.
            commonHorizontalLinesPictureBox.Image = null;

            var drawingBoardLines = new png.PngDrawToBoard(desiredWidth, commonHorizontalLinesPictureBox.Height);
            drawingBoardLines.FillBackground(WhiteSmoke);

            fcs.ForEach(fc => fc.ForEach(a =>
            {
                drawingBoardLines.Freehand
                    .MoveTo((int)a.MinAbsTime, (commonHorizontalLinesPictureBox.Height / 2) + lineThickness)
                    .LineTo((int)a.MinAbsTime, (commonHorizontalLinesPictureBox.Height / 2) - lineThickness)
                    .LineTo((int)a.MaxAbsTime, (commonHorizontalLinesPictureBox.Height / 2) - lineThickness)
                    .LineTo((int)a.MaxAbsTime, (commonHorizontalLinesPictureBox.Height / 2) + lineThickness)
                    .LineTo((int)a.MinAbsTime, (commonHorizontalLinesPictureBox.Height / 2) + lineThickness)
                    .Stroke(side == Side.Left ? rightColor : leftColor);
            }));

            // The board is completed before its FinalImageFileName is handed to the picture box,
            // and disposed only after that.
            drawingBoardLines.Complete();

            commonHorizontalLinesPictureBox.ImageLocation = drawingBoardLines.FinalImageFileName;

            drawingBoardLines.Dispose();

            // Builds the legend: four captioned rows spaced 150 apart, each followed by a line to
            // the right edge in its colour, for this foot, reduction, +/- SD and the other foot.
            var draw = new png.PngDrawToBoard(commonHorizontalLinesPictureBox.Width, drawFootContactLeftPictureBox.Height);
            draw.FillBackground(WhiteSmoke);

            draw.FontHeight = 12;
            draw.FontName = "Verdana";

            draw.RelX = draw.RelY = 20;
            draw.Freehand.SkipDxF(-8);

            draw.DrawText(side == Side.Left ? "Left foot" : "Right foot", Black);
            draw.Step.LineStyle(1).Skip(0, 10).LineTo(draw.MaxRight, draw.RelY).Stroke(DarkOrange);

            draw.Freehand.SkipDyF(150);

            draw.DrawText("Reduction", Black);
            draw.Step.LineStyle(1).Skip(0, 10).LineTo(draw.MaxRight, draw.RelY).Stroke(Blue);

            draw.Freehand.SkipDyF(150);

            draw.DrawText("+/- SD", Black);
            draw.Step.LineStyle(1).Skip(0, 10).LineTo(draw.MaxRight, draw.RelY).Stroke(BlueViolet);

            draw.Freehand.SkipDyF(150);

            draw.DrawText(side == Side.Left ? "Right foot" : "Left foot", Black);
            draw.Step.LineStyle(1).Skip(0, 10).LineTo(draw.MaxRight, draw.RelY).Stroke(DarkGray);

            draw.Complete();

            drawAreasPictureBox.ImageLocation = draw.FinalImageFileName;

            draw.Dispose();
        }

        public void CollectProcessSettings()
        {
        }

        #region Preferences

        public static string XmlCat_GaitProcessFSR { get { return "GaitProcessFSR"; } }

        public static void LoadGaitProcessSettings(XmlReader reader)
        {
        }

        public static void SaveGaitProcessSettings(XmlWriter writer)
        {
        }

        #endregion

        #region "Reduce Debugging"

        
        /// <summary>
        /// Handles each child node of Measurements that has descendants with the FSR series name
        /// below and skips the rest; a new context is made per node, and PreprocessPseudos runs
        /// before getRelPulseTrain on that node.
        /// </summary>
        private void PreprocessFsrDatas()
        {
            (doc.dataRoot.GetChildOfType("Measurements") as DataNode).ChildNodes.ForEach(rdr =>
            {
                if (rdr.GetDescendantsListNames("Delsys DTS FSR Series S3").Count == 0) return;
                
                var GxR = new GaitFSRMethodsDataContext(false);
                PreprocessPseudos(rdr);
                GxR.getRelPulseTrain(rdr);
            });
        }
        #endregion
    }
}
