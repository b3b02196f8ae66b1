using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public partial class CurvesUserControl : UserControl, IHostableControl, IPrintableContents
    {
        private EventHandler myLostFocusHandler;
        private DocClasses.IDocument docFromMyHost;
        private DocClasses.Graph_Classes.CCurve myCurve;
        private Document_Forms.Graph_Forms.CGraphContainer curveGraph;
        private Document_Forms.Graph_Forms.CVarValue valueControl;

        private int _oriX, _oriY;
        private int[] xPositionOfMouseDown;
        private int[] yPositionOfMouseDown;
        private bool isMouseDown;
        private bool isMouseHovering;
        private bool _doWrite;
        private int nrHorGraphs;
        private ControlKind kind;

        private bool mouseDown;
        private System.Threading.Mutex myMutex;

        private bool _isActive;
        private double maxCurveLength;
        private SendTo whereToSend;



        private System.Windows.Forms.ContextMenuStrip advtContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem allesAnzeigenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem einpassenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private string reportDiv;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripContainer CurveToolStripContainer;
        private System.Windows.Forms.ToolStrip previousToolStrip;
        private System.Windows.Forms.ToolStripLabel emgViewstToolStripLabel;
        private System.Windows.Forms.ToolStripButton UserslotquantoolStripButton;
        private System.Windows.Forms.ToolStrip VelocityTimescaletoolStrip;
        private System.Windows.Forms.ToolStripButton AddChannelstoolStripButton;
        private System.Windows.Forms.ToolStripButton LessChannelstoolStripButton;
        private System.Windows.Forms.ToolStripSeparator ChannelsplittertoolStripSeparator;
        private System.Windows.Forms.ToolStripButton MorechannelstoolStripButton;
        private System.Windows.Forms.ToolStripButton LesschannelstoolStripButton;
        private System.Windows.Forms.ToolStrip GridstoolStrip;
        private System.Windows.Forms.ToolStripButton SupergridtoolStripButton;
        private System.Windows.Forms.ToolStripSeparator SupergridsplittertoolStripSeparator;
        private System.Windows.Forms.ToolStripSeparator linewidthsplittertoolStripSeparator;
        private System.Windows.Forms.ToolStripButton ZoomoutfromverticalalltoolStripButton;
        private System.Windows.Forms.ToolStripButton ZoominfromverticalalltoolStripButton;
        private System.Windows.Forms.ToolStripButton VerticalshiftzeromultitoolStripButton;
        private System.Windows.Forms.ToolStripButton VerticalshiftzeroindividualtoolStripButton;
        private System.Windows.Forms.ToolStripButton VerticalautozoominsinglechanneltoolStripButton;
        private System.Windows.Forms.ToolStripButton VerticalautozoomallchannelstoolStripButton;
        private System.Windows.Forms.ToolStripLabel GraphselectortoolStripLabel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripSeparator TimeandvelocitysplittertoolStripSeparator;
        private System.Windows.Forms.ToolStripSeparator Defaultssplitter;
        private System.Windows.Forms.ToolStripButton defaultsettingstoolStripButton;
        private System.Windows.Forms.ToolStripDropDownButton DefaultAndRefreshStripDown;
        private System.Windows.Forms.ToolStripSplitButton TimeselectortoolStripSplitButton;
        private System.Windows.Forms.ContextMenuStrip TimemodeoptioncontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem HoursmintoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AbsolutedatetimetoolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton GraphTypeChooserContextMenuSplit;
        private System.Windows.Forms.ContextMenuStrip GraphTypeChooserStrip;
        private System.Windows.Forms.ToolStripMenuItem ShowEMG;
        private System.Windows.Forms.ToolStripMenuItem ShowAcceleration;
        private System.Windows.Forms.ToolStripMenuItem ShowVelocity;
        private System.Windows.Forms.ToolStripButton AddrightvelocitytoolStripButton5;
        private System.Windows.Forms.ToolStripSplitButton rangecursorToolStripSplitButton;
        private System.Windows.Forms.ToolStripButton rangesawToolStripSplitButton;

        /// <summary>
        /// Event raised while closing a window.
        /// This event gives subscribers the chance to save the contents of the window.
        /// </summary>
        public event EventHandler Closing;

        public CurvesUserControl()
        {
            initRegisteredViewTypes.InitUpdatState();

            Properties.Settings.Default.DefaultTimeScaleBottom = 8.0;
            Properties.Settings.Default.DefaultTimeScaleTop = 12.0;
            Properties.Settings.Default.DefaultTimeScaleLeft = 10.0;
            Properties.Settings.Default.DefaultTimeScaleRight = 10.0;
            InitializeComponent();

            Application_classes.Preferences.PreferencesChanged += new EventHandler<Ralralin.Application_classes.PreferencesChangedEventArgs>(CurvesUserControl_PreferencesChanged);

        }

        private string MaybeShorten(string inp)
        {
            return inp;
        }
        public void InitView(DocClasses.Graph_Classes.CCurve curve, List<System.ValueTuple<string, object>> additionalParameters = null)
        {
            int i;
            Document_Forms.CHostingForm myHost;

            if (curveGraph != null)
            {
                throw new InvalidOperationException("Der Kurvenbereich ist bereits initialisiert!");
            }

            HumanMonitor humoniPanel = new HumanMonitor();
            RhythmischeLeseubung.TimeProgress TimesgressPanel = new RhythmischeLeseubung.TimeProgress();
            if (additionalParameters != null)
            {
                HumanMonitor humoniPanel0 = (HumanMonitor)additionalParameters.Find((x) => { return x.Item1 == "HumanMonitorPanel"; }).Item2;
                if (humoniPanel0 != null)
                {
                    humoniPanel = humoniPanel0;
                }
                RhythmischeLeseubung.TimeProgress TimesgressPanel0 = (RhythmischeLeseubung.TimeProgress)additionalParameters.Find((x) => { return x.Item1 == "TimeProgressPanel"; }).Item2;
                if (TimesgressPanel0 != null)
                {
                    TimesgressPanel = TimesgressPanel0;
                }
            }

            myMutex = new System.Threading.Mutex();

            // Construct GUI elements.
            predefinedButtonLists.MakeButtonListsFor(curve);
            ToolStripSplitButton_Main.getInstance().SetCurrentContextMenuStrip(
                kSAScharfDalcroze.isActive
                ? Ralralin.DocClasses.PrintingGraphGenerator.Instance.CurrentLayoutType
                : DocClasses.esPrintLayoutType.InDesign);

            myCurve = curve;
            MainToolStrip.AddButtonListToolStrip(predefinedButtonLists.primaryButtonList, emgViewstToolStripLabel);
            MainToolStrip.AddButtonListToolStrip(predefinedButtonLists.secondaryButtonList, VelocityTimescaletoolStrip);
            MainToolStrip.AddButtonListToolStrip(predefinedButtonLists.tertiaryButtonList, GridstoolStrip);

            kind = ControlKind.GraphDefaultLayout;

            nrHorGraphs = 8;

            curveGraph = MyTheGraph;
            curveGraph.Kind = kind;

            Document_Forms.Graph_Forms.CMepBackPlotWindow.GetInstance().ClearBindings();

            curveGraph.Graph.MaxtChooserRange = new System.Windows.Point(0, 0);
            for (i = 0; i < 16; i++)
            {
                Curve.ChannelIDs.SetType(i, DocClasses.Graph_Classes.eChannelTypes.EMG);
                curveGraph.Graph.ChannelList[i].RelativeDataPosition = 1.0;
                curveGraph.Graph.ChannelList[i].AbsoluteDataPosition = 75.0;
            }

            FillupNodelistForSplitButton();

            switch (curve.XAchsisType)
            {
                case CGraphTimeUnit.TimeType.GraphTimePoint:
                    HoursmintoolStripMenuItem.Checked = true;
                    AbsolutedatetimetoolStripMenuItem.Checked = false;
                    MyTheGraph.Graph.BarWidthInSec = 60;
                    MyTheGraph.Graph.AxisBottom.IncludeAxisLabels = false;
                    break;
                case CGraphTimeUnit.TimeType.GraphTimeAbsoluteDateTime:
                    HoursmintoolStripMenuItem.Checked = false;
                    AbsolutedatetimetoolStripMenuItem.Checked = true;
                    MyTheGraph.Graph.BarWidthInSec = 3600;
                    MyTheGraph.Graph.AxisBottom.IncludeAxisLabels = true;
                    break;
                default:
                    break;
            }

            // If we belong to a child window, subscribe to its window 'loses active' event,
            // else subscribe to our parents 'loses active' evt.
            myHost = this.ParentForm as Document_Forms.CHostingForm;
            if (myHost == null)
            {
                this.ParentForm.Closing += myParentLosingActive;
            }
            else
            {
                myHost.LosingActivation += new EventHandler(myParentLosingActive);
            }

            curveGraph.Graph.HumanMonitor = humoniPanel;
            curveGraph.Graph.Timesgress = TimesgressPanel;
            if (curveGraph.Graph.HumanMonitor != null)
            {
                foreach (var item in curveGraph.Graph.HumanMonitor.Children)
                {
                    if (item as Basler.Pylon.PylonVideoView != null) curveGraph.Graph.VideoView = (Basler.Pylon.PylonVideoView)item;
                }
            }

            docFromMyHost = myHost != null ? myHost.doc : null;
            if (docFromMyHost != null)
            {
                Application_classes.AppDocument appDoc = docFromMyHost as Application_classes.AppDocument;
                if (appDoc != null)
                {
                    appDoc.PylonVideoView = curveGraph.Graph.VideoView;
                }
                DocClasses.Graph_Classes.GraphEngine.ConfigureLocalZoomRange((DocClasses.Graph_Classes.IGraphData)curve);
                docFromMyHost.DocChangeDlg += DocChangeHandler;
                BindCurve(curve);
                if (curveGraph.Graph.Curve != curve)
                {
                    curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();
                    UpdateZoomIcons();
                }

                if (kSAScharfDalcroze.kTempDokument != null)
                {
                    PrepareTempDocument();
                    Ralralin.Document_Forms.CDataView view = new Ralralin.Document_Forms.CDataView();
                    view.Text = "Temptes";
                    view.WindowState = FormWindowState.Maximized;
                    if (kSAScharfDalcroze.kTempDokument.Views == null)
                    {
                        kSAScharfDalcroze.kTempDokument.Views = new List<Ralralin.Document_Forms.CDataView>();
                    }
                    kSAScharfDalcroze.kTempDokument.Views.Add(view);
                    view.Document = kSAScharfDalcroze.kTempDokument;
                    ShowTempDocument();
                }

                if (!isPrintControl)
                {
                    this.MyTheGraph.Graph.ColorScheme = CGlobalGraphSettingsManager.getInstance().DefaultGraphSettings.ColorSchemeForGraphControls;
                }
                ApplyTimeScale();

                System.ComponentModel.IBindingList lCurve = curveGraph.Graph.Curve.XAxis.GetBindingList();
                if (lCurve != null)
                {
                    lCurve.ListChanged += new System.ComponentModel.ListChangedEventHandler((sender, e) => kModZoom(sender, new Ralralin.Utility_classes.BindingListChangeEventArgs(e)));
                }
                lCurve = curveGraph.Graph.GetChannels().GetBindingList();
                if (lCurve != null)
                {
                    lCurve.ListChanged += new System.ComponentModel.ListChangedEventHandler((sender, e) => kModZoom(sender, new Ralralin.Utility_classes.BindingListChangeEventArgs(e)));
                }
            }

            var t = new DocClasses.Graph_Classes.GraphToolBoxInteraction();
            t.SendTo = eToolBox.Unknown;
            if (Application_classes.UserPref.Instance != null)
            {
                var prefs = Application_classes.UserPref.Instance;
                t.TimescaleLeftSec = curveGraph.Graph.MaxtChooserRange.X;
                t.TimescaleRightSec = curveGraph.Graph.MaxtChooserRange.Y;

                t.Highlight = new List<int>();
                for (i = 0; i < 16; ++i)
                {
                    if (prefs.REihenfolge[i] >= 0)
                        t.Highlight.Add(prefs.REihenfolge[i]);
                }

                if (prefs.EEMG_STOPPVALUE >= 0.0)
                {
                    t.AbsoluteMarkerSec = new List<double>();
                    t.AbsoluteMarkerSec.Add(prefs.EEMG_STOPPVALUE);
                }
            }
            this.curveGraph.Graph.ToolBoxInformations.Add(t);
            this.curveGraph.Graph.DrawGraph(true);

            this.curveGraph.Graph.ToolBoxInformations.Remove(t);

            if (t.AbsoluteMarkerSec != null)
            {
                Application_classes.UserPref.Instance.EEMG_STOPPVALUE = t.AbsoluteMarkerSec.ElementAt(0);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void CurveGraph_GraphZoomChanged(object sender, DocClasses.Graph_Classes.GraphEventArgs e)
        {
        }

        private void taskControlBar1_LostFocus(object sender, EventArgs e)
        {
            CurveVerticalAutozoomAllChannels();
        }

        private void slideBarCustom1_Scroll(object sender, EventArgs e)
        {
            int myTextHeight = 0;
            MyTheGraph.ChannelOffsetChanged(new Point(0, CCommonUtilities.NotLessThan0(((TrackBar)sender).Value)-myTextHeight));
        }
    }
}
