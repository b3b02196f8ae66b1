using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using unvell.D2DLib;
using unvell.D2DLib.WinForm;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.UserControls;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using Ralralin.Utility_classes;
using Ralralin.CaptureUserControls.FeedbackControlEditors;

namespace Ralralin.CaptureUserControls
{
    partial class GaugeControl :  D2DControl, IFeedbackGauge
    {
        #region Member variables
        protected DBGraphics? graphicsBackground = null;
        protected DBGraphics? graphicsGauge = null;

        protected bool m_NeedToReBuildBackground = false;
        protected Color m_GaugeForeColor;
        protected Color m_GaugeBackColor;
        protected BorderTypes m_BorderType = BorderTypes.Single;
        protected IDocument iDocument;
        protected string m_VarName;
        protected CVariable? m_Var = null;
        protected double curvalue;

        protected int m_gaugewidth;
        protected int m_gaugeheight;
        protected int scalex;
        protected int scaley;
        protected bool bInitedVars = false;

        public SolidBrush ForeColorBrush = null;
        public Pen PenGaugeForeColor = null;
        public Pen PenGaugeDisk = null;
        protected bool bSynchroiseTheScan = false;
        protected Mutex mut;
        #endregion

        ControlKind m_Kind = ControlKind.Undefined;
        public IDocument Document { get => iDocument; }
        public ControlKind Kind { get => m_Kind; set => m_Kind = value; }

        FeedbackControlEditor m_VariableEditor = null;
        bool m_bDisplayCurrentValue = true;

        #region Init 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GaugeControl()
        {
            Kind = ControlKind.Gauge;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GaugeControl(IDocument doc, List<(string Key, object Value)> init = null) : base()
        {
            Kind = ControlKind.Gauge;

            iDocument = doc;
            BackColor = Color.Transparent;
            Init(init);
            ContextMenuStrip = CreateContextMenu();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init(List<(string Key, object Value)> init = null)
        {
            GaugeForeColor = Color.Red;
            GaugeBackColor = Color.White;
            m_gaugewidth = 25;
            m_gaugeheight = 75;
            // One gauge unit a pixel: a zero scale makes the drawing transform singular.
            scalex = scaley = 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyInit(List<(string Key, object Value)> init)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (graphicsBackground != null)
            {
                Utility_functions.Utility.DisposeGraphics(ref graphicsBackground);
                graphicsBackground = null;
            }
            if (graphicsGauge != null)
            {
                Utility_functions.Utility.DisposeGraphics(ref graphicsGauge);
                graphicsGauge = null;
            }
            base.Dispose(disposing);
        }

        #endregion
        public CVariable Variable { get => m_Var; set => m_Var = value; }

        public virtual FeedbackControlEditor Editor { get => m_VariableEditor; set => m_VariableEditor = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IFeedbackControl Clone()
        {
            return new GaugeControl(iDocument);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Clone(IFeedbackControl fb)
        {
            if (fb is GaugeControl gauge)
            {
                gauge.m_gaugewidth = m_gaugewidth;
                gauge.m_gaugeheight = m_gaugeheight;
                gauge.scalex = scalex;
                gauge.scaley = scaley;

                if (!string.IsNullOrEmpty(VarName))
                    gauge.VarName = this.VarName;

                gauge.m_GaugeBackColor = m_GaugeBackColor;
                gauge.m_GaugeForeColor = m_GaugeForeColor;


            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {



        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitInternal()
        {

        }

        public bool IsCreated { get => true; }
        public bool IsDynamic
        {
            get => true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Draw(Graphics g)
        {
#if MICRECORD
                lock (Recorder.RecordingThread.SyncObject)
#endif
            {
                RectangleF rectdest = new RectangleF(0, 0, this.Width, this.Height);

                if (m_NeedToReBuildBackground
                    || (graphicsBackground != null
                    && (
                    Width != graphicsBackground.Width || Height != graphicsBackground.Height)
                    )
                )
                {
                    ReBuildBackground();
                }
                if (graphicsBackground != null && graphicsBackground.bitmap != null)
                {
                    g.DrawImage(graphicsBackground.bitmap, rectdest);
                }
                else
                {
                    g.Clear(this.BackColor);
                    g.DrawRectangle(new Pen(Color.Black),
                        new Rectangle(0, 0, (int)rectdest.Width, (int)rectdest.Height)
                    );
                }




                if (m_Var != null)
                {

                    if (graphicsGauge == null)
                        MakeGauge();
                    if (graphicsGauge != null && graphicsGauge.bitmap != null)
                        g.DrawImage(graphicsGauge.bitmap, rectdest);



                    DrawGaugeValue(g);

                    if (m_FlightSystemMessage != null && m_FlightSystemMessage.Text != "")
                    {
                        int w = 0;
                        int maxw = Math.Min(this.Width - 20, (int)rectdest.Width);
                        StringFormat sf = new StringFormat(StringFormat.GenericTypographic)
                        {
                            FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip
                        };

                        if (m_FlightSystemMessage.Blink == false || m_FlightSystemMessage.BlinkOn)
                        {

                            SizeF size = g.MeasureString(m_FlightSystemMessage.Text, m_FlightSystemMessage.font, maxw, sf);


                            switch (m_FlightSystemMessage.HorizontalPosition)
                            {
                                case GaugeMessage.MessagePosition.center:
                                    w = (int)size.Width / 2;
                                    break;
                                case GaugeMessage.MessagePosition.right:
                                    w = (int)size.Width / 2;
                                    break;
                                case GaugeMessage.MessagePosition.left:
                                    w = (int)size.Width / 2;
                                    break;
                            }
                            g.DrawString(m_FlightSystemMessage.Text, m_FlightSystemMessage.font, new SolidBrush(m_FlightSystemMessage.color),
                                 -w + rectdest.Width / 2,
                                this.Height - (float)size.Height - 5
                                , sf
                                );
                        }
                    }

#if DEBUG
                    Font debugfont;

                    debugfont = new Font("Courier new", 6);


                    if (Editor != null && Editor.DebugHaveToDisplayIndex())
                        g.DrawString($"{Editor.DebugID}", debugfont, new SolidBrush(Color.Black),
                            (float)(this.Left + Width / 3),
                            (float)(this.Bottom - 20)
                            );

#endif

                }
            }
        }

        public bool SameBackColorAsForm
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        public bool CanTakePhoto { get => true; }
        public Bitmap Photo => null;



        public bool HasSubMenu { get => true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSubMenuTo(ToolStripMenuItem custommenu)
        {
            ToolStripMenuItem displayValueMenu = new ToolStripMenuItem(
    "Display current value"
    , null
    , new EventHandler(
        (s, a) =>
        {
            DisplayCurrentValue = !DisplayCurrentValue;
        })
    , "Display current value"
    )
            {
                Checked = DisplayCurrentValue
            };
            custommenu.DropDownItems.Add(displayValueMenu);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            this.m_NeedToReBuildBackground = true;
        }

        protected int gaugeDoubleClickRow = -1;
        protected int gaugeDoubleClickColumn = -1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDoubleClick(EventArgs e)
        {
            if (this.Parent is UserControl parent)
            {
                // to force bindins??? to be evaluated
                var a1 = parent.DataBindings;

                //vérifier le mode d'affichage
                if (AppState.Parameters.Vars != null && AppState.Parameters.Vars.LayoutDisplayMode == LayoutDisplayMode.Dynamic)
                    AppState.Parameters.Vars.LayoutDisplayMode = LayoutDisplayMode.Static;


                if (gaugeDoubleClickRow == -1 || gaugeDoubleClickColumn == -1)
                {
                    var layoutMatrix = (parent as IFeedbackSystem)?.layoutMatrix;

                    if (layoutMatrix != null)
                    {
                        for (int preturnCount = 0; gaugeDoubleClickRow == -1 && (preturnCount < layoutMatrix.rowCount); preturnCount++)
                            for (int pcolumnCount = 0; gaugeDoubleClickColumn == -1 && pcolumnCount < layoutMatrix.columnCount; ++pcolumnCount)
                            {
                                if (parent.Controls.IndexOfKey(layoutMatrix.Name(preturnCount, pcolumnCount)) != -1)

                                    if (parent.Controls[layoutMatrix.Name(preturnCount, pcolumnCount)].Controls.IndexOfKey(Name) != -1)
                                    {
                                        gaugeDoubleClickRow = preturnCount;
                                        gaugeDoubleClickColumn = pcolumnCount;

                                    }
                            }
                    }
                }

                if (gaugeDoubleClickColumn != -1 && this.Document != null && this.Document is TestDocument doc)
                {
                    IFeedbackControl testctrl;
                    if (!(doc as TestDocument).GraphControlsList.ContainsKey($"grph{gaugeDoubleClickRow}-{gaugeDoubleClickColumn}"))
                    {
                        testctrl = new PlotControl();
                        testctrl.Init(doc, null);
                        testctrl.Location = new Point(0, 0);
                        testctrl.Size = parent.Controls[$"while{gaugeDoubleClickRow}-{gaugeDoubleClickColumn}"].Size;
                        (testctrl as PlotControl).KeepSquare = true;
                        doc.GraphControlsList.Add($"grph{gaugeDoubleClickRow}-{gaugeDoubleClickColumn}", testctrl as PlotControl);

                        testctrl.VarName = this.VarName;
                    }
                    else
                    {
                        testctrl = doc.GraphControlsList[$"grph{gaugeDoubleClickRow}-{gaugeDoubleClickColumn}"];
                    }



                    parent.Controls[$"while{gaugeDoubleClickRow}-{gaugeDoubleClickColumn}"].Controls.Clear();
                    parent.Controls[$"while{gaugeDoubleClickRow}-{gaugeDoubleClickColumn}"].Controls.Add(testctrl as PlotControl);
                }

            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenEditor()
        {
            if (Editor == null)
            {

                if (VarName == null)
                    VarName = "";

                Editor = CreateEditor();
            }


            Editor.ShowEditor(this);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual FeedbackControlEditor CreateEditor()
        {
            return new FeedbackGaugeControlEditor();
        }
        public Color CurveColor
        {
            get => GaugeForeColor;
            set
            {
                GaugeForeColor = value;
            }
        }
        #region paint procedure
        public BorderTypes BorderType
        {
            get => m_BorderType; set
            {
                if (value != m_BorderType)
                {
                    m_NeedToReBuildBackground = true;
                    m_BorderType = value;
                }
            }
        }

        #endregion
        #region Gauge


        //HelloWorld
        private bool hasHelloworld = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void MakeGauge()
        {

            if (bInitedVars == false)
            {
                if (graphicsBackground != null && hasHelloworld)
                {
                    using Graphics g = graphicsBackground.g;
                    GraphicsState state = g.Save();
                    g.MultiplyTransform(new System.Drawing.Drawing2D.Matrix(
                        (float)scalex, 0
                        , 0, -(float)scaley,
                    0, 0));
                    g.Restore(state);
                }
                bInitedVars = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CalculateGauge()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void BuildBackgroundGauge(Graphics g_external = null)
        {
            Graphics g;

            Rectangle rect = new Rectangle(0, 0, Width, Height);

            bool bDisposeBackgroundGraphic = false;
            if (g_external != null)
            {
                g = g_external;
            }
            else
            {
                bDisposeBackgroundGraphic = true;
                graphicsBackground = new DBGraphics(Width, Height, 96, false);

                if (graphicsBackground != null)
                {
                    g = graphicsBackground.g;
                }
                else g = null;
            }


            if (g != null)
            {
                g.Clear(this.BackColor);

                Pen PenGaugeBorder = new Pen(this.m_GaugeForeColor, 3);
                using SolidBrush BrushGaugeBackColor = new SolidBrush(m_GaugeBackColor);
                switch (this.m_BorderType)
                {
                    case BorderTypes.None:
                        {
                            break;
                        }
                    case BorderTypes.Single:
                        {
                            g.DrawRectangle(
                            PenGaugeBorder,
                            0, 0,
                            this.Width, this.Height);
                            break;
                        }
                    case BorderTypes.Double:
                        {
                            g.DrawRectangle(
                            PenGaugeBorder,
                            0,
                            0,
                            this.Width,
                            this.Height
                            );
                            g.FillRectangle(
                                BrushGaugeBackColor,
                                this.Bounds
                                );
                            g.DrawRectangle(
                            PenGaugeBorder,
                            3, 3,
                            this.Width - 6, this.Height - 6
                            );

                            break;
                        }
                    case BorderTypes.Volume:
                        {
                            g.FillRectangle(
                                BrushGaugeBackColor,
                                0,
                                0,
                                (float)g.ClipBounds.Width,
                                (float)g.ClipBounds.Height
                                );
                            g.FillPolygon(
                            BrushGaugeBackColor,
                              new PointF[]
                            {
                    new PointF(0, 0),
                    new PointF(5, 5),
                    new PointF(this.m_gaugewidth, 5),
                    new PointF(this.m_gaugewidth, this.m_gaugeheight),
                    new PointF(5, this.m_gaugeheight),
                    new PointF(0, this.m_gaugeheight)
                            }

                            );
                            g.FillPolygon(
                                BrushGaugeBackColor,
                                new PointF[]
                            {
                    new PointF(this.m_gaugewidth, 0),
                    new PointF(this.m_gaugewidth, 5),
                    new PointF(this.Width, 5),
                    new PointF(this.Width, this.Height),
                    new PointF(this.m_gaugewidth, this.Height),
                    new PointF(this.m_gaugewidth, this.m_gaugeheight)
                        }

                                );
                            break;
                        }
                }

                PenGaugeBorder.Dispose();

                GraphicsState state = g.Save();
                Matrix mat = new Matrix((float)scalex, 0, 0, -(float)scaley, 0, 0);
                g.MultiplyTransform(mat);



                if (hasHelloworld && PenGaugeForeColor != null)
                    g.DrawString("Hello world ! ", Font, PenGaugeForeColor.Brush,
                        (float)0, (-(float)(this.m_gaugeheight) *
                        (float)1.1 - (Font != null ? Font.Height : 0))
                        );


                g.Restore(state);
                if (bDisposeBackgroundGraphic)
                {
                    Utility_functions.Utility.DisposeGraphics(ref g);
                }

            }
            m_NeedToReBuildBackground = false;


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ReBuildBackground()
        {
            BuildBackgroundGauge();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DrawGaugeValue(Graphics g)
        {
            // The current value is written in the middle of the gauge when it is asked for.
            if (DisplayCurrentValue)
                using (SolidBrush brush = new SolidBrush(m_GaugeForeColor))
                using (StringFormat centered = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    g.DrawString(Value.ToString("0.###"), Font, brush, new RectangleF(0, 0, Width, Height), centered);
        }

        #endregion
        #region Interfaces
        public string VarName
        {
            get => m_VarName;
            set
            {
                if (IsDynamic == false && value == "t")
                    return;

                if (m_VarName != value)
                {

                    m_VarName = value;



                    m_Var = AppState.Parameters.Vars.FindExact(m_VarName);
                    if (m_Var == null && true == AppState.isFieldMode && value == "t")
                    {
                        SubstituedVariable solV = new SubstituedVariable("t", SubstituedVariable.UnitKind.Unsigned, 0);
                        VarDefinitions._Vars.Add(solV);
                        solV.Code = VarDefinitions._Vars.IndexOf(m_VarName);
                        m_Var = solV;
                    }

                    if (m_Var != null)
                    {
                        Value = m_Var.Value;
                        MaxAccessibleRange = m_Var.GaugeMax;
                        MinAccessibleRange = m_Var.GaugeMin;
                        bound = m_Var.Bound;

                    }
                    ReinitVariables();
                    bInitedVars = false;
                    MakeGauge();
                    UpdateGauge();

                    Invalidate();

                    OnVariableChanged();
                    if (Editor != null && Editor is FeedbackGaugeControlEditor vedit)
                    {
                        vedit.UpdateDisplay();
                    }
                    if (VarName == "t")
                    {
                        BorderType = BorderTypes.None;//no border for time var
                        DisplayCurrentValue = false;//no number too
                    }
                    else
                    {
                        BorderType = BorderTypes.Single;
                        DisplayCurrentValue = true;
                    }


                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnPrepareToScan()
        {
            if ((IsDynamic == false) && (doc == null) && (sequenceListForRecording == null) && Variable != null && CaptureUserControls.Capture.ScanController.NScan > 0)
            {
                sequenceListForRecording = new Scan_Test_Sequence_Classes.VariableSequences(Variable, CaptureUserControls.Capture.ScanController.NScan);

                sequenceListForRecording.OnPrepareToScan();

            }



        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnStopToScan()
        {
            lock (Recorder.RecordingThread.SyncObject)
            {
                if (sequenceListForRecording != null && CaptureUserControls.Capture.CaptureForm.AcquisitionStarted)
                {
                    RadioGaugeControl.OnEndScan(sequenceListForRecording);

                    doc.Variables[Variable.Code].InsertVariableSequence(sequenceListForRecording);
                }

                sequenceListForRecording = null;

            }



        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PrepareToRecordSequences(int index)
        {
            if ((IsDynamic == false) && (doc == null) && Variable != null && CaptureUserControls.Capture.ScanController.NScan == 0)
            {
                if (sequenceListForRecording == null)
                    sequenceListForRecording = new Scan_Test_Sequence_Classes.VariableSequences(Variable);
                sequenceListForRecording.PrepareToAddSequence(index);

            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RecordSequence(int index)
        {
            if (sequenceListForRecording != null && Variable != null)
            {

                if ($"{RadioGaugeControl.varEnvHorizEF1.Name}-{RadioGaugeControl.varEnvHorizEF2.Name}" == Variable.Name)
                {
                    int nrbvalues = sequenceListForRecording.Count(index) < doc.Variables[RadioGaugeControl.varEnvHorizEF1.Code].Count(index)
          ? sequenceListForRecording.Count(index) : doc.Variables[RadioGaugeControl.varEnvHorizEF1.Code].Count(index);
                    for (int i = 0; i < nrbvalues; i++)
                    {
                        sequenceListForRecording.AddTo(
                            doc.Variables[RadioGaugeControl.varEnvHorizEF1.Code].GetValue(index, i) -
                            doc.Variables[RadioGaugeControl.varEnvHorizEF2.Code].GetValue(index, i)
                            , index
                            );


                    }


                }

                else
                {
                    sequenceListForRecording.AddTo(Variable.Value, index);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnNewDataScanned(int index, bool first)
        {
            if (doc == null && first)
            {
                MinAccessibleRange = double.MaxValue;

                MaxAccessibleRange = double.MinValue;
            }


            if (Variable != null)
            {
                {
                    SetValueAccordingRangeSetting(Variable.Value);

                    if (Variable.Name == RadioGaugeControl.varEnvHorizEF1.Name)
                    {

                        try
                        {
                            SetValueAccordingRangeSetting(
                                Variable.Value - AppState.Parameters.Vars[VarDefinitions._Vars.IndexOf($"{RadioGaugeControl.varEnvHorizEF2.Name}_from_radio_{VarName}")].Value
                                );
                        }
                        catch (Exception exc)
                        { }
                    }

                    if (Variable.Name == RadioGaugeControl.varEnvHorizEF2.Name)
                    {

                        try
                        {
                            SetValueAccordingRangeSetting(
                                Variable.Value - AppState.Parameters.Vars[VarDefinitions._Vars.IndexOf($"{RadioGaugeControl.varEnvHorizEF1.Name}_from_radio_{VarName}")].Value
                                );
                        }
                        catch (Exception exc)
                        { }
                    }
                }
            }

            if (doc != null && Variable != null)
            {
                Variable.OnNewDataScanned(index);


                double max = Double.MinValue;
                double min = Double.MaxValue;

                for (int i = 0; i < Variable.Count(index); i++)
                {
                    if (Variable.GetValue(index, i) > max)
                        max = Variable.GetValue(index, i);

                    if (Variable.GetValue(index, i) < min)
                        min = Variable.GetValue(index, i);


                }
                CVariable m_PlotVar = AppState.Parameters.Vars.FindExact(m_VarName);
                if (m_VarName == RadioGaugeControl.varEnvHorizEF1.Name
                    || m_VarName == RadioGaugeControl.varEnvHorizEF2.Name)
                    m_PlotVar = AppState.Parameters.Vars.FindExact(m_PlotVar.Name + "_from_");

                if (m_PlotVar == null)
                    return;

                if (m_PlotVar.GaugeDrawingMinMaxMode == VarDefinitions.GaugeDrawingMinMaxMode.Realtime)
                {
                    if (MinAccessibleRange <= min && MaxAccessibleRange >= max)
                    {


                    }
                    else
                    {
                        if (MinAccessibleRange > min)
                            MinAccessibleRange = min;

                        if (MaxAccessibleRange < max)
                            MaxAccessibleRange = max;


                        UpdateGauge();
                    }

                }


            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PrepareToRecordRadioSequences(int index)
        {
            if (doc == null && (sequenceListForRecording != null))
            {
                sequenceListForRecording.PrepareToAddSequence(index);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RecordRadioSequence(int index, int radioindex)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnNewRadioDataScanned(int index, int radioindex, bool first)
        {
            if (doc == null && first == true)
            {
                MinAccessibleRange = double.MaxValue;
                MaxAccessibleRange = double.MinValue;
            }
            double max = Double.MinValue;
            double min = Double.MaxValue;
            if (doc != null)
                for (int i = 0; i < doc.Variables[Variable.Code].Count(index); i++)
                {
                    if (doc.Variables[Variable.Code].GetValue(index, i) > max)
                        max = doc.Variables[Variable.Code].GetValue(index, i);

                    if (doc.Variables[Variable.Code].GetValue(index, i) < min)
                        min = doc.Variables[Variable.Code].GetValue(index, i);
                }

            if (doc != null && doc.Variables[Variable.Code].GaugeDrawingMinMaxMode == VarDefinitions.GaugeDrawingMinMaxMode.Realtime)
            {
                if (MinAccessibleRange <= min && MaxAccessibleRange >= max)
                {
                    // aumoins une rayon


                }
                else
                {

                    if (MinAccessibleRange > min)
                        MinAccessibleRange = min;

                    if (MaxAccessibleRange < max)
                        MaxAccessibleRange = max;



                    UpdateGauge();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnNewMicrostrainDataScanned(int index, bool first)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnNewWirelessChannelDataScanned(int index, bool first)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void SetValue(double v)
        {
            if (v != Value)
            {
                Value = v;
                if (doc == null)
                {
                    lock (Recorder.RecordingThread.SyncObject)
                    {
                        UpdateGauge();
                    }
                    Invalidate();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool CanUpdateGauge()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void UpdateGauge()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void ReinitVariables()
        {
        }
        public virtual int AnalogGaugeCount { get { return 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsAnalogGauge()
        {
            return false;
        }

        public virtual int RadioGaugeCount { get { return 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsRadioGauge()
        {
            return false;
        }

        public virtual int MicrostrainGaugeCount { get { return 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsMicrostrainGauge()
        {
            return false;
        }
        public virtual int WirelessGaugeCount { get { return 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsWirelessGauge()
        {
            return false;
        }

        public bool DisplayCurrentValue { get => m_bDisplayCurrentValue; set => m_bDisplayCurrentValue = value; }

        #endregion
        #region Requirements

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateOnVarDefChanges(CVariable new_var, CVariable old_var)
        {
            OnVarDefChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnVarDefChanged()
        {
        }

        #endregion
        #region managePostChanges

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            m_NeedToReBuildBackground = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            m_NeedToReBuildBackground = true;
        }
        #endregion
        #region manage Graphics
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void DrawGaugeLimit(Graphics g)
        {
            if (g != null)
            {

                GraphicsState state = g.Save();
                g.MultiplyTransform(
                    new Matrix((float)scalex, 0, 0, -(float)scaley, 0, 0)
                    );
                Pen PenRed = new Pen(Color.Red, 4);
                g.DrawLine(PenRed, (int)0, (int)this.m_gaugeheight, (int)this.m_gaugewidth, (int)this.m_gaugeheight);
                PenRed.Dispose();
                g.Restore(state);
            }

        }

        #endregion


        #region xml
        #region static XML keys
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddXmlKeys(XmlDictionary d)
        {
            d.Add("gW");
            d.Add("gH");
            d.Add("varName");
            d.Add("hasVartd");
        }
        #endregion
        #region XML  PutTo GetFrom
        /*<GaugeControl>
                <gW>4555</gW>
                <gH>23333</gH>
                <varName>NE</varName>
                <hasVartd>0</hasVartd>
            </GaugeControl>*/


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement("GaugeControl"); //<GaugeControl>
            {
                writer.WriteElementString("varName", VarName); //<varName>NE</varName>
                writer.WriteEndElement(); //</GaugeControl>
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static void GetFrom(XmlReader reader, List<(string Key, object Value)> init)
        {/*<gW>4555</gW>
    <gH>23333</gH>
    <varName>NE</varName>
    <hasVartd>0</hasVartd>
<gauge_style>0</gauge_style>
    <bkup_color>-1</bkup_color>
    <fore_color>-16777216</fore_color>
    <display_max>0</display_max>
    <gauge_max>0</gauge_max>
    <gauge_min>0</gauge_min>
    <gauge_mode>0</gauge_mode>
  </GaugeControl>  <gW>45</gW>*/
            switch (reader.Name)
            {

                case "gW":
                    init.Add(("gW", int.Parse(reader.ReadElementContentAsString())));
                    break;
                case "gH":
                    init.Add(("gH", int.Parse(reader.ReadElementContentAsString())));
                    break;
                case "varName":
                    init.Add(("varName", reader.ReadElementContentAsString()));
                    break;
                case "hasVartd":
                    init.Add(("hasVartd", reader.ReadElementContentAsString().Trim() is string s && (s == "1" || (s != "0" && bool.Parse(s)))));
                    break;
            }

        }
        #endregion
        #endregion


    }


}
