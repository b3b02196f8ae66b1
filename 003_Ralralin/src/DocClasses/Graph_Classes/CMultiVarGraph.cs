using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms.GraphDefForms;
using Ralralin.Utility_classes;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

namespace Ralralin.DocClasses.Graph_Classes
{
    /// <summary>
    /// Graph showing several variables together, with optional shared scale and shared Y axis.
    /// </summary>
    public class CMultiVarGraph : CCurve
    {
        // Amplitude synchronization
        public bool SameYAxis;
        public bool SameScale;

        // Coordinate to variable
        Point[] startVar = null;
        Point[] endVar = null;
        Rectangle[] varRect = null;

        private int P;
        private int D;
        private int xEventStartIndexes;

        private int ZeroMarkerX;
        private int ZeroMarkerIndexX;
        
        // Variable positions
        private int[] YMaxVar;

        // Display scale informations
        List<int> timeScaleWindows = new List<int>();
        List<int> timeScaleEnds;
        int lastX;
        bool display;

        // Bitmaps when synchro
        private Bitmap[] bufBitmaps;

        private List<Bitmap> partABitmaps = new List<Bitmap>();
        private List<Bitmap> partBBitmaps = new List<Bitmap>();

        // Draw Background;
        Pen drawPen;
        Pen basePen;
        Color BaseColor;
        Color markerMainColor;
        Color markerPlusColor;

        // Defines XML node and attribute names
        public const string XmlElem_CMultiVarGraph = "CMultiVarGraph";
        public const string XmlElem_SameYAxis = "SameYAxis";
        public const string XmlElem_SameScale = "SameScale";
        public const string XmlElem_VariablesList = "VariablesList";
        public const string XmlElem_VariableName = "VariableName";

        /// <summary>
        /// Constructors
        /// </summary>
        public CMultiVarGraph() : base()
        {
        }

        public CMultiVarGraph(IDocument aDoc) : base(aDoc)
        {
        }

        /// <summary>
        /// Connects each non-null variable once, registering this graph as observer and change
        /// listener before adding it; null or empty lists give an empty graph.
        /// </summary>
        public CMultiVarGraph(IDocument doc, List<CVariable> varList, String name = null) : base(doc)
        {
            if (varList != null && varList.Count > 0)
            {
                // Copy variable references from graph
                foreach (CVariable v in varList)
                {
                    // Check if variable already connected, if not connect graph to it
                    if (v != null && v.IndexOf(this) < 0 && GetScaleIndex(GetScales(Doc.Variables)) >= 0)
                    {
                        // Do graph connection
                        v.AddObserver(this);
                        v.VariableChanged += Variable_VariableChanged;
                        this.Add(v);
                    }
                }
            }
        }

        /// <summary>
        /// Clean drawing objects after a change on the document.
        /// </summary>
        public override void CleanDrawingObjects()
        {
        }

        /// <summary>
        /// Copies through the overload below so subclass fields follow the base ones.
        /// </summary>
        public override CGraph Copy()
        {
            // Create new Graph
            CMultiVarGraph aGraph = new CMultiVarGraph(Doc);
            Copy(aGraph);
            return aGraph;
        }

        /// <summary>
        /// graph must be a CMultiVarGraph, or the cast throws after the base copy is done.
        /// </summary>
        public override void Copy(CGraph graph)
        {
            base.Copy(graph);
            CMultiVarGraph multiVarGraph = (CMultiVarGraph)graph;

            // Now copy graph attributes
            multiVarGraph.SameYAxis = SameYAxis;
            multiVarGraph.SameScale = SameScale;
        }

        // Create and returns a two variable graph without any adding and dynamic update
        public static CMultiVarGraph Build_2varGraph(IDocument doc, CVariable variable1, CVariable variable2, String name)
        {
            // Both variables go to the constructor, which skips nulls and repeats.
            List<CVariable> curveVars = new List<CVariable> { variable1, variable2 };
            CMultiVarGraph multiVarGraph = new CMultiVarGraph(doc, curveVars, name);

            return multiVarGraph;
        }

        // Update after a modification of the size of the graph
        public override Size MinimumSize
        {
            get { return new Size(100, 100); }
        }

        /// <summary>
        /// Resets colors and pens and sizes the per-variable arrays to the current Count, so it
        /// must run again after variables are added or removed.
        /// </summary>
        public override void DoBeforeDrawing()
        {
            // Basic Pen & Color
            BaseColor = ColorTranslator.FromHtml("#202020");
            markerPlusColor = markerMainColor = BaseColor;
            basePen = new Pen(BaseColor, 1)
            {
                DashPattern = new float[] { 4, 4 },
                DashStyle = DashStyle.Solid
            };

            // Coordinates to variables
            startVar = new Point[Count];
            endVar = new Point[Count];
            varRect = new Rectangle[Count];
            bufBitmaps = new Bitmap[Count];
        }

        private Pen pen_mainMarker
        {
            get
            {
                // A single variable uses the base color; the pen is 5 wide when mark 1's start
                // equals its end, otherwise 1.
                Pen res = new Pen(List.Count == 1 ? BaseColor : markerMainColor, (timeCursor != null && timeCursor.Mark1.tMs == timeCursor.Mark1.tMe) ? 5 : 1);
                return res;
            }
        }

        private Pen pen_plusMarker
        {
            get
            {
                // With more than one variable the plus marker uses markerPlusColor only while the
                // main color equals the base color.
                Pen res = new Pen((List.Count == 1) ? BaseColor : (markerMainColor == BaseColor) ? markerPlusColor : markerMainColor , (timeCursor != null && timeCursor.Mark1.tMs == timeCursor.Mark1.tMe) ? 5 : 1);
                return res;
            }
        }

        /// <summary>
        /// Main drawing function
        /// </summary>
        /// <param name="P">Vertical down margin</param>
        /// <param name="D">Vertical Up margin</param>
        public override void CALGRA(int P, int D)
        {
            // Draws the grid, works out each variable's time window and display rectangle, then
            // draws each curve directly or from per-variable bitmaps.
            int glX;

            // Keep margins for later drawing
            this.P = P;
            // Margins are kept so DrawContent can redraw with the same values.
            this.D = D;
            
            // Origin of X-axis
            glX = ((bool) Doc.options[(int)(graphOptEnum.graph_Option1)] ? 40 : 0);

            // Draw parular graph representation
            DrawingRect = new Rectangle(glX, P + 1, Doc.DrawingArea.Width - 2 - glX, Doc.DrawingArea.Height - P - D - 1);

            // Draws trame grid
            TRAGRAPH(P, D);


            // With a time cursor, one window is kept per variable, or a single shared window when
            // the scale is shared and the view is separated.
            if (timeCursor != null)
            {
                // Create new time window?
                int limitDisplay = (SameScale && showOption == ShowOption_Separated) ? 1 : (Count);


                // Animation case (time cursor)
                while (timeScaleWindows.Count < limitDisplay)
                {
                    timeScaleWindows.Add(0);
                    timeScaleEnds.Add(DrawingRect.Width);
                    TimeScaleEnds = DrawingRect.Width;
                }

                for (int i = 0; i < limitDisplay; i++)
                {
                    // Drawing with marker
                    int posMark1 = AbsoluteTimeToPosition((List.Count == 1) ? timeCursor.Mark1.tMs : timeCursor.Mark1.tMe);
                    int posMark2 = AbsoluteTimeToPosition(timeCursor.Mark2.tMe);

                    // Default scale
                    if (GetReticTime() < timeScaleWindows[i] + GetStartValueMs() ||
                        GetReticTime() > timeScaleEnds[i])
                    {
                        TimeScaleWindows = Math.Min(TimeScaleEnds, posMark1);
                        timeScaleEnds[i] = Math.Min(TimeScaleEnds, posMark2);
                        display = true;
                    }
                    else
                    {
                        if (GetReticTime() >= timeScaleEnds[i])
                        {
                            display = false;
                            break;
                        }


                        // Center on marker, show only available
                        timeScaleWindows[i] = posMark1;
                        timeScaleEnds[i] = posMark2;
                    }
                }
            }
            else
            {
                // Full screen
                TimeScaleWindows = 0;
                TimeScaleEnds = DrawingRect.Width;
            }

            // Apply clipping constraints
            CurveGrid cGrid = new CurveGrid(new Rectangle(), 5, 0, 5, 0, true, 5, 0, 5, 0);

            // Need to find the graph if SameScale == true !
            // Otherwise, GetMaxAmp of each variable !
            if (SameScale)
                Yaxis = GetMaxAmp();

            if (SameYAxis)
                YMaxVar = new int[] { 0};
            else
                YMaxVar = new int[Count];

            // Each variable's MaxAmp comes from its operator result when one exists, otherwise
            // from the buffer maximum divided by 2^ResolutionScale.
            foreach (CVariable v in List)
            {
                Operator_Class.LibRes operatorRes = v.Operator.Apply();
                int i = List.IndexOf(v);
                if (operatorRes.buf != null)
                    v.MaxAmp = Operator_Class.MaxAmp(operatorRes);
                else
                    v.MaxAmp = v.Buffer.MaxAmp / ((long)1 << v.ResolutionScale);

                if (!SameYAxis)
                    YMaxVar[i] = v.MaxAmp;
                //calculate gaps between variable and voltage axis
                if (i == 0)
                {
                    ZeroMarkerX = startVar[0].X;
                }
                else
                {
                    CVariable var = List[0];
                    cGrid.right = v.Time2Index((uint)var.TimeToMs((int)var.Time2Index(var.Length))) * Doc.DrawingArea.Width / var.Length;
                }
            }

            // Get display area for each curve
            foreach (CVariable v in List)
            {
                Rectangle clip = DrawingRect;
                int i = List.IndexOf(v);

                // Adjust display area, always < original CRect
                if (timeScaleWindows.Count > 0 && i < timeScaleWindows.Count)
                {
                    varRect[i] = new Rectangle(timeScaleWindows[i] + DrawingRect.X, clip.Y, timeScaleEnds[i] - timeScaleWindows[i], clip.Height);
                }
            }

            // Draw curve ( after all, auto-scaling compatible) 
            if (List.Count() != 1 || Template != CCurve.TemplateOption.ShowIntervals)
            {
                //Display separated interval graph 
                foreach (CVariable v in List)
                {
                    int i = List.IndexOf(v);

                    // Avoid glitches with graph border
                    Rectangle clip = varRect[i], OtherRect;
                    clip.Inflate(-2, -1);		// make curve fit into rect
                    clip.Offset(0, -1);				// double ajustment of vertical offset.

                    CCurveDrawer curveDrawer;

                    // Draw current region

                    if (SameScale && showOption == ShowOption_Separated)
                    {
                        // Draw Graph
                        Graphics global = Graphics.FromHwnd(Doc.DrawingWindow.Handle);
                        (Doc.DrawingWindow as DrawingWindow).PostingBitmap();

                        Bitmap bmp;

                        // Bitmaps are cached per variable index; the array grows one slot at a
                        // time until index i fits.
                        if (i <= 0xFFFF && i < bufBitmaps.Length && bufBitmaps[i] != null)
                            bmp = bufBitmaps[i];
                        else
                        {
                            if (i <= 0xFFFF)
                            {
                                while (bufBitmaps.Length <= i)
                                {
                                    Bitmap[] bufs = new Bitmap[bufBitmaps.Length + 1];

                                    for (int j = 0; j < bufBitmaps.Length; ++j)
                                        bufs[j] = bufBitmaps[j];

                                    bufBitmaps = bufs;
                                }

                                bufBitmaps[i] = List[i].DrawGraph(Doc.tipographie.GetScaleByteArray(), false, cGrid, null, DrawingRect.Size, i);

                                // A zero-width bitmap is treated as no bitmap.
                                if (bufBitmaps[i] != null && bufBitmaps[i].Width == 0)
                                    bufBitmaps[i] = null;
                            }

                            bmp = bufBitmaps[i];
                        }

                        // Plot on specific parties !
                        if (i == 0)
                        {
                            // Create new group
                            int valFIX = DrawingRect.Width;

                            if (DrawingRect.Right >= Doc.DrawingArea.Right)
                                valFIX = Doc.DrawingArea.Width - DrawingRect.Left;

                            if (i == List.Count - 1)
                                valFIX = Doc.DrawingArea.Width;

                            // A window is inserted at the front for the first variable and removed
                            // again after the last one, so timeScaleWindows ends as long as it
                            // started.
                            timeScaleWindows.Insert(0, 0);
                            timeScaleEnds.Insert(0, valFIX);
                            lastX = TimeScaleEnds;
                        }

                        // Display after
                        if (Yaxis == 0x01)
                        {
                            if (partABitmaps.Count > Count)
                            {
                                //Clear old post intervals
                                foreach (Bitmap bm in partABitmaps)
                                    bm.Dispose();
                                partABitmaps = new List<Bitmap>();
                            }

                            // Avoid idx breaks cause by drag & drop
                            while (partABitmaps.Count <= i)
                                partABitmaps.Add(null);

                            while (partBBitmaps.Count <= i)
                                partBBitmaps.Add(null);


                            partABitmaps[i] = CBaseTools.FragmentBitmap(0, timeScaleEnds[0], false);
                            partBBitmaps[i] = CBaseTools.FragmentBitmap(timeScaleEnds[0], Doc.DrawingArea.Width, false);


                            Doc.DrawingWindow.Refresh();

                            lastX = TimeScaleEnds;
                        }
                        else
                        {
                            Rectangle RectPart = new Rectangle(0, 0, DrawingRect.Width, DrawingRect.Height);


                            switch (Yaxis)
                            {
                                case 0x00:
                                    global.DrawImageUnscaledAndClipped(bmp, DrawingRect);
                                    break;
                                case 0x01:
                                    break;
                                case 0x10:
                                    global.DrawImage(bmp, DrawingRect, RectPart, GraphicsUnit.Pixel);
                                    break;
                            }
                        }

                        // Just after
                        if (i == List.Count - 1)
                        {
                            // When fewer fragments than variables exist, both fragment lists are
                            // rebuilt from a single pair.
                            if (partABitmaps.Count < Count)
                            {
                                //Clear old post intervals
                                foreach (Bitmap bm in partABitmaps)
                                    bm.Dispose();

                                partBBitmaps = new List<Bitmap>();

                                partABitmaps = new List<Bitmap>();
                                partABitmaps.Add(CBaseTools.FragmentBitmap(0, timeScaleEnds[0], false));
                                partBBitmaps.Add(CBaseTools.FragmentBitmap(timeScaleEnds[0], Doc.DrawingArea.Width, false));

                                Doc.DrawingWindow.Refresh();

                                lastX = TimeScaleEnds;
                            }

                            Doc.Draw(global, true);
                            Doc.DrawingWindow.Invalidate();
                            timeScaleWindows.RemoveAt(0);
                        }

                        // Save Part
                        Doc.SetYAXIS(Yaxis);
                        Doc.SetYMax(List[0].MaxAmp);
                    }
                    else
                    {
                        // Direct Drawing
                        curveDrawer = new CCurveDrawer(this, v, P, D);
                        curveDrawer.DrawCurve();
                    }

                    // Restore curve coordinates
                    OtherRect = varRect[i];
                    OtherRect.Inflate(0, +1);
                    varRect[i] = OtherRect;
                }
            }
            else
            {
                if (List.Count() == 1)
                {
                    foreach (CVariable v in List)
                    {
                        // Avoid glitches with graph border
                        Rectangle clip = varRect[List.IndexOf(v)];
                        clip.Inflate(-2, -1);       // make curve fit into rect
                        clip.Offset(0, -1);             // double ajustment of vertical offset.

                        // Draw Graph
                        CCurveDrawer curveDrawer = new CCurveDrawer(this, v, P, D);
                        curveDrawer.DrawCurve();

                        // Restore curve coordinates
                        Rectangle OtherRect = varRect[List.IndexOf(v)];
                        OtherRect.Inflate(0, +1);
                        varRect[List.IndexOf(v)] = OtherRect;
                    }
                }
                else
                {
                    //Display interval that is overlapping the graph  
                    // Adjust display area, always < original CRect
 
                    foreach (CVariable v in List)
                    {
                        Rectangle clip = varRect[List.IndexOf(v)];
                        clip.Inflate(-2, -1);       // make curve fit into rect
                        clip.Offset(0, -1);             // double ajustment of vertical offset.

                        //Create interval for part of graph
                        List<TimeEvent> SELECTLIST = new List<TimeEvent>();
                        // Only time events starting inside the visible window, from the scroll
                        // position to one drawing area width further, are kept.
                        int mventX = (int)Doc.ScrollPos;
                        int varwidthX = (int)(v.graph as CMultiVarGraph).Doc.DrawingArea.Width;

                        for (int T = 0; T < Doc.TimeEvents.Count; ++T)
                        {

                            if ((Doc.TimeEvents[T].Start > v.Time2Ms(mventX)) && (Doc.TimeEvents[T].Start < v.Time2Ms((uint)(mventX + varwidthX))))
                            SELECTLIST.Add(Doc.TimeEvents[T]);
                        }

                        // Absolute Position 
                        if (Yaxis == 1)
                        {
                            Graphics Global = Graphics.FromHwnd(this.Doc.DrawingWindow.Handle);
                            Bitmap SourceBitmap = (new Bitmap(partABitmaps[0]));
                            Bitmap ReferenceBitmap = (new Bitmap(partBBitmaps[0]));

                            int widthXX = (int)(v.graph as CMultiVarGraph).Doc.DrawingArea.Width;
                            int valTimeXX = (int)v.Ms2Time((int)v.TimeStamp.Duration);
                            bool isCorrectWithMagnXX = valTimeXX > widthXX;

                            int mag3 = (int)(valTimeXX - widthXX);
                            int mag2 = (int)((isCorrectWithMagnXX ? (valTimeXX / double.MaxValue * mag3) : 0));

                            if (SELECTLIST != null)
                                foreach (TimeEvent TE in SELECTLIST)
                                {
                                    int _tX = (int)v.Ms2Time((int)TE.Start + (int)TE.Duration) - mventX,
                                        _eX = (int)v.Ms2Time((int)TE.Start) - mventX;
                                    int _xRes = mag3 >= 0 ? ((int)(_eX + _tX)) : _tX - mventX;


                                    if (_xRes > timeScaleWindows[0])
                                    {
                                        int _width = mag3 > 0 ? ((int)(_xRes + mag2 - timeScaleWindows[0])) : (_xRes - timeScaleWindows[0]);

                                        int ___x = _xRes - mag2,
                                            ___y = 0,
                                            ___width = _width,
                                            ___height = Doc.DrawingArea.Height;

                                        Rectangle TE_RECT = new Rectangle(
                                            DrawingRect.X + ___x,
                                            ___y,
                                            ___width,
                                            ___height
                                        );
                                        Global.DrawImage(ReferenceBitmap, TE_RECT, ___x, ___y, ___width, ___height, GraphicsUnit.Pixel);
                                        Doc.Draw(Global);
                                    }
                                }
                            // The front window is removed once per variable in this loop.
                            timeScaleWindows.RemoveAt(0);
                            ReferenceBitmap.Dispose();
                            SourceBitmap.Dispose();
                        }
                    }
                }
            }
        }

        // Draws graph with the current margins
        protected override void DrawContent()
        {
            // Redraws with the margins saved by the last CALGRA call.
            CALGRA(P, D);
        }

        // Print Poster Graph
        public override void PrintGraph(Graphics aGraphics)
        {

            // Draw Background
            this.Doc.BackColor = Color.White;
            Graphics G = Graphics.FromImage(bmp_TRAGRAPH);
            G.FillRectangle(Brushes.White, 0, 0, bmp_TRAGRAPH.Width, bmp_TRAGRAPH.Height);
            this.Doc.Draw(G);

            aGraphics.DrawImageUnscaled(bmp_TRAGRAPH, DrawingRect.Left, DrawingRect.Top);

            // The background is drawn even when the graph has no variables.
            if (this.Count <= 0) return;

            // This function is called only at printing time, so to draw any graph we only have to 
            // create a fake GraphDisplayInfo with screen = bmp rect, cliprect = bmp rect
            // (the graph try to write upon the whole drawingRect of the app when design the screen)
            CurveGrid cGrid;

            // Apply clipping constraints
            cGrid = new CurveGrid();
            // Printing clips to a rectangle the size of the drawing rect at origin 0,0.
            cGrid.clipRect.Rect = new Rectangle(0, 0, DrawingRect.Width, DrawingRect.Height);

            // Plot all variables
            foreach (CVariable v in this.List)
            {
                Bitmap curveBitmap = v.DrawGraph(Doc.tipographie.GetScaleByteArray(), false, cGrid, null, DrawingRect.Size, List.IndexOf(v));
                aGraphics.DrawImageUnscaled(curveBitmap, DrawingRect.Left, DrawingRect.Top); //overlay curve layer
            }

            aGraphics.DrawRectangle(new Pen(Brushes.Black), new Rectangle(DrawingRect.Left, DrawingRect.Top, DrawingRect.Width-1, DrawingRect.Height-1));
        }

        private void DrawingBackground()
        {
            using (Bitmap bmp = new Bitmap(DrawingRect.Width, DrawingRect.Height))
            using (Graphics G = Graphics.FromImage(bmp))
            {
                //Draw Grid
                int DISCS = (int)(Variability_Coeff * 2);
                const int SDN = 10;
                bool CROSS = (Doc as CHexDocument).DrawingArgs.CROSS;


                if (Doc.tipographie.ListAudioEvents != null)
                {
                    Image scale = Doc.tipographie.GetCurrentScale();
                    if (scale == null)
                        scale = Doc.tipographie.DefaultPrinterFont;
                    int pos = scale == null ? DrawingRect.Height - 135 : DrawingRect.Height - scale.Height - 30;
                    foreach (CAudioProps audio in Doc.tipographie.ListAudioEvents)
                    {
                        TimeEvent TE = Doc.TimeEvents[0];
                        CFont theFont = Doc.tipographie.GetFontSafe((int)FrontDocPrintTypeFaces.VAL);

                        switch ((int)audio.TIME)
                        {
                            case 1:
                                TE = Doc.TimeEvents[audio.TIME - 1];
                                break;
                            case 2:
                                TE = Doc.TimeEvents[audio.TIME - 1];
                                break;
                            case 3:
                                TE = Doc.TimeEvents[audio.TIME - 2];
                                break;
                            default:
                                continue;
                        }

                        switch ((int)(audio.UNIT))
                        {
                            case 1:
                            case 90:
                                pos += 9;
                                break;

                            default:
                                pos = DrawingRect.Height - 25;
                                break;
                        }

                        int val = AbsoluteTimeToPosition((int)TE.Start);
                        if ((audio.NUM_OP == -1 ? false : audio.UNIT != 90) ? true : false)
                            for (int i = 0; (long)i < (int)List[audio.NUM_OP - 1].ClipLength; i++)
                            {
                                int _ampX = val,
                                    _ampY = (int)(AbsoluteTimeToPosition((int)TE.Start + (int)(1000.0 / List[audio.NUM_OP - 1].Sfreq)) - _ampX);

                                string y = List[audio.NUM_OP - 1].Buffer[i].ToString();
                                long sz = (((List[audio.NUM_OP - 1].ResolutionScale + 7) << 48) + 0x2BC20L);
                                G.TextRenderingHint = (TextRenderingHint.ClearTypeGridFit);

                                G.DrawString(y, new Font("Tahoma", 7 + sz), Doc.tipographie.GetBrushSafe((int)FrontDocPrintTypeFaces.PAR), new Rectangle(_ampX, pos, _ampY, pos));
                                val += _ampY;
                            }

                        switch (audio.UNIT)
                        {
                            case 50:
                                {
                                    double div = (double)Math.Max(1, TE.Duration / 1000.0);
                                    G.DrawString(String.Format("{0:.00} s", div), new Font(theFont.Name, theFont.Height), Doc.tipographie.GetBrushSafe((int)FrontDocPrintTypeFaces.VAL),
                                        audio.NUM_OP != -1 ? AbsoluteTimeToPosition((int)TE.Start) : (int)((TE.Start / 2) + pos), (int)DrawingRect.Height - 28);
                                    break;
                                }
                        }
                    }
                }

                // The grid height is split into Yaxis + 1 bands.
                int coordLine = (DrawingRect.Height / (int)(Yaxis + 1));
                int tdt = 0;
                for (int i = 0; i < (int)(DISCS); ++i)
                {
                    int _syaxis = Yaxis == 0 ? (i) : Yaxis == 1 ? (i - tdt) : 0;

                    // Horizontal lines ( Const number )
                    for (int u = 0; u <= (int)(CROSS ? SDN : 1); ++u)
                    {
                        coordLine = (int)((DrawingRect.Height / (((Yaxis == 2 ? 1 : 1) * (int)(DISCS) / (int)(CROSS ? SDN : 1)))) * ((uint)_syaxis + (u / 10.0f)));
                        using (Pen aPen = new Pen(markerMainColor))
                            G.DrawLine(aPen, 0, coordLine, DrawingRect.Width, coordLine);
                    }
                }
                var grh = Graphics.FromImage(bmp_TRAGRAPH);
                grh.DrawImageUnscaled(bmp, DrawingRect.Left + 100, DrawingRect.Top);
            } // using
        }

        // Background drawing
        public override void TRAGRAPH(int P, int D)
        {
            Pen thePen;

            // The background and grid are drawn before the time events, so the events paint over
            // them.
            DrawBackground();

            //Display framing rect color.
            if (showOption == ShowOption_Synchronised)
                 using (Graphics G = Graphics.FromHwnd(Doc.DrawingWindow.Handle))
                    G.DrawLine(new Pen(Color.Tomato, 4), 0, -9, 300, -9);
            
            DrawingBackground();
            thePen = new Pen(Pens.Black.Color);

            // Gaps
            using (Pen aPen = Doc.selections.events_Frame.color.ToPen(Doc.selections.events_Frame.width))
            {
                PaintTimeEvents(thePen, aPen);
            }
        }

        /// <summary>
        /// Ranges are recomputed for every variable, but only the first variable whose amplitude
        /// changed triggers a redraw.
        /// </summary>
        public override void UpdateGraphDef()
        {
            // We need to recalculate min/max values and scaling limits
            ResetGraphDef();

            // Compute ranges and redraw each variable
            foreach (CVariable v in List)
            {
                v.ComputeAmplitudeRange();
            }

            // Should redraw only when variable amplitude changed
            foreach (CVariable v in List)
            {
                if (ComputeAmpRange(v.Buffer) == (paramChangedEnum.Param_Amp))
                {
                    // Redraw now
                    v.Changed(hintEnum.Hint_AmplitudeChanged);
                    InvalidateRect(v.Amplitude);
                    break;
                }
            }

            ResetBeforeDisplay();
        }

        protected override void Variable_VariableChanged(Object sender, VariableChangeEventArg e)
        {
            // Call base class (TimeEventGraph) implementation
            base.Variable_VariableChanged(sender, e);
        }


        /// <summary>
        /// Names are returned in list order; a repeated name would appear twice.
        /// </summary>
        public override string[] GetVarNamesUsed()
        {
            string[] varNames = new string[List.Count];
            int idx = 0;

            foreach (CVariable v in List)
            {
                varNames[idx++] = v.Name;
            }

            return varNames;
        }

        #region Marker

        // Method to add up to two markers in the graph
        public override void InitMoveables()
        {
            base.InitMoveables();
        }

        // Move reticle
        protected override void InitTE()
        {
            base.InitTE();
            // With a shared axis setting only one time window end is kept, taken from
            // TimeScaleEnds; otherwise it spans the drawing width.
            if ((SameScale && Doc.GetYAXIS() == 0x00) || Doc.GetYAXIS() == 0x01)
            {
                timeScaleEnds = new List<int>() { TimeScaleEnds };
                ZeroMarkerX = 0;
                GraphType = "Multi-Variable (Vs.1), Same Voltage Axis disabled";
                GraphType += (("Same Time Scale disabled"));
            }
            else
            {
                timeScaleEnds = new List<int>() { DrawingRect.Width };
            }
        }

        // Search for the best mark 
        public override float IsPtInTimeWindow(Point where)
        {
            // Without a time cursor no point is in a time window and 0 is returned.
            if (timeCursor != null)
            {
                // Avoid dict array with 0 elems
                return base.IsPtInTimeWindow(where);
            }
            else
            {
                return 0;
            }
        }

        public override double GetReticTime()
        {
            return base.GetReticTime();
        }

        public override void SetReticTime(double time)
        {
            base.SetReticTime(time);
        }

        public override int GetReticIndex()
        {
            return base.GetReticIndex();
        }

        public override int GetReticIm()
        {
            return base.GetReticIm();
        }

        public override void SetReticIndex(int index)
        {
            base.SetReticIndex(index);
        }

        // Display marker 2 at some place.
        protected override void SetReticPos(Point where)
        {
            base.SetReticPos(where);
        }

        protected override bool IsPointOnRetic(Point where)
        {
            return base.IsPointOnRetic(where);
        }

        protected override void ShowRetic()
        {
            base.ShowRetic();
        }

        protected override void HideRetic()
        {
            base.HideRetic();
        }

        // Mark 1/2 
        public override void NewMark()
        {
            base.NewMark();
        }

        protected override int IsPointOnMark(Point where)
        {
            return base.IsPointOnMark(where);
        }

        protected override void ShowMark(int MarkNumber)
        {
            base.ShowMark(MarkNumber);
        }

        protected override void HideMark(int MarkNumber)
        {
            base.HideMark(MarkNumber);
        }

        // Display marker 2 at some place.
        protected override void SetMarkPos(Point where)
        {
            base.SetMarkPos(where);
        }

        protected override void SetMarkEndPos(Point where)
        {
            base.SetMarkEndPos(where);
        }
        #endregion

        #region Time Events
        // Returns index of timeEvent or -1
        public override int IsPointOnTimeEvent(Point where)
        {
            return base.IsPointOnTimeEvent(where);
        }

        // Move TE to the screen position where
        // Calculate boundaries   (TIMEV)
        public override void SetTimeEventPos(TimeEvent timeEvent, Point where)
        {
            base.SetTimeEventPos(timeEvent, where);
        }

        /// <summary>
        /// For case when synchro-axis off
        /// </summary>

        // Search TE index from coordinates
        private void SearchTElim(int ptX)
        {
        }

        protected override void HandleNewTE(TimeEvent timeEvent)
        {
            base.HandleNewTE(timeEvent);
        }

        public override void HandleRemoveTE(TimeEvent timeEvent)
        {
            base.HandleRemoveTE(timeEvent);
        }

        protected override void HandleDeleteAllTE()
        {
            base.HandleDeleteAllTE();
        }

        // Exchange two time events when dragging
        public override void ExchangeTwoTE(Point theTwoTE)
        {
            base.ExchangeTwoTE(theTwoTE);
        }

        // Move Marker To Event
        public override void SetTimeEventEndPos(TimeEvent timeEvent)
        {
            base.SetTimeEventEndPos(timeEvent);
        }

        #endregion Time Events

        #region TimeEvents list events

        // Maintain Time Axis consistency when any modif from list
        // is made
        protected override void TimeEvents_ListChanged(Object sender, BindingListChangeEventArgs e)
        {
            base.TimeEvents_ListChanged(sender, e);
        }

        public override void ShowTimeEvent(int timeEventIdx, bool refresh = false)
        {
            base.ShowTimeEvent(timeEventIdx, refresh); 
        }

        /// <summary>
        /// Only intervals after the first (i &gt; 0) with the intervals template add a window;
        /// other Yaxis values add nothing.
        /// </summary>
        private void CreateTimeEventScales(TimeEvent timeEvent, int i, int valueVCO)
        {
            #region Time Scales
            if (this.Template == CCurve.TemplateOption.ShowIntervals && i > 0)
                switch (Yaxis)
                {
                    case 0x10:
                        {
                            {
                                timeScaleWindows.Insert(0, 0);
                                timeScaleEnds.Insert(0, AbsoluteTimeToPosition((int)timeEvent.Start));
                            }
                                break;
                        }

                    case 0x01:
                        {
                            timeScaleWindows.Insert(0, 0);
                            timeScaleEnds.Insert(0, AbsoluteTimeToPosition((int)timeEvent.Start) + valueVCO);
                        }
                        break;

                    case 0x00:
                        {
                            timeScaleWindows.Insert(0, AbsoluteTimeToPosition((int)timeEvent.Start) - valueVCO);
                            timeScaleEnds.Insert(0, AbsoluteTimeToPosition((int)timeEvent.Start));
                        }
                        break;
                }
            #endregion
        }

        // Delete/Clean TE drawing
        public override void CleanTimeEventDrawings()
        {
            base.CleanTimeEventDrawings();
        }

        // Remove the drawing of time event in scales of each graph
        public override void HideTimeEvent(int timeEventIdx)
        {
            // Case of synchronised variables
            if (SameScale && (Doc.GetYAXIS () == 0x00))
                return;

            base.HideTimeEvent(timeEventIdx);
        }

        #endregion

        #region Persistence
        // Builds static dictionary containing all element and attribute names
        // Use all the tables, across system data integrity is assured
        static public void CompleteDictionary(XmlDictionary dictionary)
        {
            // Elements 
            dictionary.Add(XmlElem_CMultiVarGraph);
            dictionary.Add(XmlElem_SameYAxis);
            dictionary.Add(XmlElem_SameScale);
            dictionary.Add(XmlElem_VariablesList);
            dictionary.Add(XmlElem_VariableName);

            // Ancestor class
            CCurve.CompleteDictionary(dictionary);
        }

        //  XML load
        public override void LoadFromXml(XmlReader reader)
        {
            // After loading, time events with no graph or a DocumentGraph owner are dropped before
            // parameters are updated.
            LoadBaseXml(reader);

            LoadXml(reader);

            // Remove elements without parent graph
            int idx = 0;

            while (idx < timeEvents.Count)
            {
                if (timeEvents[idx].Graph == null || timeEvents[idx].Graph is DocumentGraph)
                    timeEvents.RemoveAt(idx);
                else
                    idx++;
            }

            UpdateGraphicParameters();
        }

        private void LoadXml(XmlReader reader)
        {
            reader.ReadStartElement();

            string varName;

            // XML context: usable
            reader.ReadToDescendant(XmlElem_VariablesList);

            // Variable names that do not match a document variable are skipped, so a saved graph
            // can load with fewer variables.
            if (reader.IsStartElement() && reader.Name == XmlElem_VariablesList)
            {
                // Read all variables
                reader.ReadStartElement();

                // The loop runs once before checking the name, so a list element holding no names
                // still attempts one read.
                do
                {
                    varName = reader.ReadElementContentAsString();
                    // Associate current CMultiVarGraph with variable searched
                    int varIdx = Doc.Variables.GetIndexByName(varName);
                    if (varIdx >= 0 && varIdx < Doc.Variables.Count)
                    {
                        // Add variable to graph
                        CVariable VarToBaseGraph = Doc.Variables[varIdx];
                        VarToBaseGraph.AddObserver(this);
                        VarToBaseGraph.VariableChanged += this.Variable_VariableChanged;
                        Add(VarToBaseGraph);
                    }

                } while (reader.Name == XmlElem_VariableName);
            }

            reader.ReadEndElement();

            // Read return always to first element of stream
            reader.ReadStartElement();

            // Go to SameYAxis
            reader.Read();
            reader.ReadStartElement();

            SameYAxis = reader.ReadElementContentAsBoolean();

            // Read and convert SameScale
            reader.ReadEndElement();
            reader.ReadStartElement();

            SameScale = Convert.ToBoolean(reader.ReadElementContentAsString());
        }

        // Saves to writer, simple version without any test
        public override void PutTo(XmlWriter writer)
        {
            // Begin section
            writer.WriteStartElement(XmlElem_CMultiVarGraph);

            // Write base class element
            PutBaseXml(writer);

            // Write members
            writer.WriteElementString(XmlElem_SameYAxis, SameYAxis.ToString());
            writer.WriteElementString(XmlElem_SameScale, SameScale.ToString());

            // Write Variable names table
            writer.WriteStartElement(XmlElem_VariablesList);

            foreach (CVariable v in List)
                writer.WriteElementString(XmlElem_VariableName, v.Name);

            writer.WriteEndElement();

            // Global end section
            writer.WriteEndElement();
        }

        /// <summary>
        /// GetFrom, PutTo
        /// </summary>
        /// <param name="stream"></param>
        public override void GetFrom(CSagaFile stream)
        {
            int n;
            int Val = 0;

            // For backward compatibility
            if (Constants.SaveAsFileVersionNumber >= 0x09)
                base.GetFrom(stream);

            if (CSagaFile.errInfo.isOK)
            {
                n = stream.GetArraySize(ref Val);
                this.Clear();
                if (CSagaFile.errInfo.isOK)
                    for (int j = 1; j <= n; j++)
                    {
                        int Ptr;
                        CVariable C = null;


                        int currentSize = stream.GetValInt();
                        int currentSignedValue = stream.GetValSint();

                        Ptr = stream.GetPtr(ref C, out currentSize);

                        // For listed file versions, variable pointers are only recorded here and
                        // resolved later by the document; otherwise the variable is connected at
                        // once.
                        if (CHexDocument.FileVersion_Indexes.Contains(Constants.SaveAsFileVersionNumber))
                        {
                            // Add ptr to list of ptr to expand in document.
                            stream.InitPtr(Ptr, out currentSize);
                            IPtrClass ptr = (IPtrClass)this;
                            ptr.Add(Ptr);
                        }
                        else
                        {
                            if (CSagaFile.errInfo.isOK)
                            {
                                // Associate current CMultiVarGraph with variable searched
                                C.AddObserver(this);
                                C.VariableChanged += this.Variable_VariableChanged;
                                Add(C);
                            }
                        }
                    }

                //Take care of SamesScale & SameAxis
                if (CSagaFile.errInfo.isOK && CSagaFile.FileVersionNumber >= Constants.VersionNumber00B00)
                {
                    SameYAxis = stream.getBool();
                    SameScale = stream.getBool();
                }
            }
        }

        #endregion

        protected override GraphEditor CreateEditor()
        {
            GraphEditor curvesEditor;

            CTipography tipo = Doc.tipographie;

            curvesEditor = new GraphieForm
            {
                MyGraph = this,
                pMyGraph = new CMultiVarGraph(Doc, List, Name),
                Doc = Doc,
                IDC_Varlist_Filled = CBaseTools.GetComboNoSortItem,
                IDC_VarScales_CB_UDLR = new Dictionary<int, CScale>( CTypeFrames.VarScalesTypes),
                IDC_VarScales_CB_Filled = new Dictionary<Image, CScale>()
                {
                    { tipo.GetSymbolImageWithSize(Types_Frames.CTypeFrames.VarSymbol, 85, 95), new CScale { Tt = "ampl_cuTOS" } },
                    { tipo.GetSymbolImageWithSize(Types_Frames.CTypeFrames.VarSymbol, 85, 95), new CScale { Tt = "农业工程" } },
                },

                IDC_SCALE1 = true,
                IDS_ADD = DocumentStrings.GetSafeHexStringEx(IDS_ADD_ENUM.IDS_CREERNOUVELLECOURBE_TEXT1),
                org = new GraphieForm.Org { Left = 140, Top = 140 },
            };
            curvesEditor.SetMinimumSize();

            return curvesEditor;
        }
        // Additional items in the context menu for CMultiVarGraph
        public override void BuildContextMenu(ContextMenuStrip  menu)
        {
            ToolStripMenuItem sItem = new ToolStripMenuItem();

            sItem.Text = SameScale ? "Change to Seperate Scale" : "Change to Same Scale";
            sItem.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            sItem.Width = 316;
            sItem.Size = new Size(316, 26);
            sItem.Click += SameScaleItem_Click;
      
            menu.Items.Add(sItem);

            sItem = new ToolStripMenuItem();
            sItem.Text = SameYAxis ? "Change to Separate Y Axis" : "Change to Same Y Axis";
            sItem.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            sItem.Width = 316;
            sItem.Size = new Size(316, 26);
            sItem.Click += SameYAxisItem_Click;

            menu.Items.Add(sItem);

            // Call predecessor

            base.BuildContextMenu(menu);
        }

        /// <summary>
        /// The change goes through an undo command so it can be reversed; the graph is marked dirty
        /// and its parameters refreshed.
        /// </summary>
        private void SameScaleItem_Click(object sender, EventArgs e)
        {
            UndoCommand Cmd;

            Cmd = CURVES.GraphEngine.CreateMultiCmdSameScale(this, !SameScale);
            Main.AnimationPane.AddActionCmdDocument(Cmd);
            this.DoCmd(Cmd);
            Dirty(true);
            UpdateGraphicParameters();
        }

        private void SameYAxisItem_Click(object sender, EventArgs e)
        {
            UndoCommand Cmd;

            Cmd = CURVES.GraphEngine.CreateMultiCmdSameYAxis(this, !SameYAxis);
            Main.AnimationPane.AddActionCmdDocument(Cmd);
            this.DoCmd(Cmd);
            Dirty(true);
            UpdateGraphicParameters();
        }

    }

    #region UndoCommands

    /// <summary>
    /// Undoable toggle of SameScale; the previous value is captured in Do, so Undo is valid only
    /// after Do has run.
    /// </summary>
    public class UndoCmd_SameScale : UndoCommand
    {
        CMultiVarGraph m_Graph;
        bool m_previousSameScale;
        bool m_newSameScale;

        //Constructor
        public UndoCmd_SameScale(CMultiVarGraph aGraph, bool aSameScale)
        {
            m_Graph = aGraph;
            m_newSameScale = aSameScale;
        }

        // IUndoCommand implementation     
        public override void Do()
        {
            // Captured on every Do, so Redo restores the state at that moment.
            m_previousSameScale = m_Graph.SameScale;
            m_Graph.SameScale = m_newSameScale;
            m_Graph.Dirty(true);
        }

        public override void Undo()
        {
            m_Graph.SameScale = m_previousSameScale;
            m_Graph.Dirty(true);
        }


        public override void Redo()
        {
            Do();
        }

        public override string GetText()
        { 
            return "change graph Same Scale"; 
        }
    }
    #endregion
}
