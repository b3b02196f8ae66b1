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
    public partial class CMultiVarGraph : CCurve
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
                    if (v != null && !HasVariable(v))
                        AddVariable(v);
                }
            }
            Name = name;
        }

        public bool HasVariable(CVariable v)
        {
            return List.Contains(v);
        }

        /// <summary>
        /// The graph shows the variable and follows its changes.
        /// </summary>
        public void AddVariable(CVariable v)
        {
            v.VariableChanged += Variable_VariableChanged;
            List.Add(v);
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
            aGraph.Copy(this);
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
            SameYAxis = multiVarGraph.SameYAxis;
            SameScale = multiVarGraph.SameScale;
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
            startVar = new Point[List.Count];
            endVar = new Point[List.Count];
            varRect = new Rectangle[List.Count];
            bufBitmaps = new Bitmap[List.Count];
        }

        private Pen pen_mainMarker
        {
            get
            {
                // A single variable uses the base color; the pen is 5 wide when the two marks are
                // at the same time, otherwise 1.
                Pen res = new Pen(List.Count == 1 ? BaseColor : markerMainColor, (markShown[0] && markShown[1] && markTimes[0] == markTimes[1]) ? 5 : 1);
                return res;
            }
        }

        private Pen pen_plusMarker
        {
            get
            {
                // With more than one variable the plus marker uses markerPlusColor only while the
                // main color equals the base color.
                Pen res = new Pen((List.Count == 1) ? BaseColor : (markerMainColor == BaseColor) ? markerPlusColor : markerMainColor , (markShown[0] && markShown[1] && markTimes[0] == markTimes[1]) ? 5 : 1);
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
            // The window of images P..D, and the variables' rectangles; DrawContent draws them.
            base.CALGRA(P, D);
            this.P = P;
            this.D = D;
            LayOutVariables();
        }

        /// <summary>
        /// Lays out the variables' rectangles, one above the other or all in one when they share
        /// the Y axis.
        /// </summary>
        private void LayOutVariables()
        {
            int n = Math.Max(1, List.Count);
            varRect = new Rectangle[List.Count];
            for (int i = 0; i < List.Count; i++)
            {
                int h = SameYAxis ? DrawingRect.Height : DrawingRect.Height / n;
                int top = SameYAxis ? DrawingRect.Top : DrawingRect.Top + i * h;
                varRect[i] = new Rectangle(DrawingRect.Left, top, DrawingRect.Width, h);
            }
        }

        /// <summary>Images of the window drawn.</summary>
        public int FirstImage => Debut;
        public int LastImage => Fin;

        /// <summary>
        /// The rectangle the variable is drawn in.
        /// </summary>
        public Rectangle GetVarRect(CVariable v)
        {
            int i = List.IndexOf(v);
            return varRect != null && i >= 0 && i < varRect.Length ? varRect[i] : DrawingRect;
        }

        /// <summary>
        /// The values' range of the variable over the window drawn, of all the variables when
        /// they share the scale.
        /// </summary>
        public void GetAmplitudeRange(CVariable v, out double min, out double max)
        {
            min = double.MaxValue;
            max = double.MinValue;
            foreach (CVariable w in SameScale ? List : new List<CVariable> { v })
                for (int im = Debut; im <= Fin; im++)
                    if (w.Calvar(w.NuEchIm(im), out double value) && !double.IsNaN(value))
                    {
                        min = Math.Min(min, value);
                        max = Math.Max(max, value);
                    }
            if (!(max > min))
            {
                min = min <= max ? min - 1.0 : 0.0;
                max = min + 2.0;
            }
        }

        public void DrawLines(Pen pen, PointF[] points)
        {
            currGraphics?.DrawLines(pen, points);
        }

        /// <summary>Width in pixels of one image of the window.</summary>
        public int Resolution => Math.Max(1, DrawingRect.Width / Math.Max(1, Fin - Debut));

        public int GetYMax()
        {
            return DrawingRect.Height;
        }

        public void DrawAllignedRectangle(int x, int y, int width, int height, Pen pen)
        {
            currGraphics?.DrawRectangle(pen, x, y, width, height);
        }

        // Draws each variable through its curve drawer, in its rectangle of the current window
        protected override void DrawContent()
        {
            LayOutVariables();
            if (currGraphics == null || DrawingRect.Width <= 0 || DrawingRect.Height <= 0)
                return;
            foreach (CVariable v in List)
            {
                CCurveDrawer curveDrawer = new CCurveDrawer(this, v, P, D);
                curveDrawer.DrawCurve();
            }
        }

        // Print Poster Graph
        public override void PrintGraph(Graphics aGraphics)
        {
            Graphics previous = currGraphics;
            currGraphics = aGraphics;
            DrawingBackground();
            DrawContent();
            currGraphics = previous;
        }

        private void DrawingBackground()
        {
            if (currGraphics == null || DrawingRect.Width <= 0 || DrawingRect.Height <= 0)
                return;
            using (Pen framePen = new Pen(BaseColor))
                currGraphics.DrawRectangle(framePen, DrawingRect);
            if (varRect != null && !SameYAxis)
                for (int i = 1; i < varRect.Length; i++)
                    currGraphics.DrawLine(basePen ?? Pens.Gray, varRect[i].Left, varRect[i].Top, varRect[i].Right, varRect[i].Top);
        }

        // Background drawing
        public override void TRAGRAPH(int P, int D)
        {
            CALGRA(P, D);
            DrawingBackground();
            DrawContent();
        }

        /// <summary>
        /// Ranges are recomputed for every variable, but only the first variable whose amplitude
        /// changed triggers a redraw.
        /// </summary>
        public override void UpdateGraphDef()
        {
            foreach (CVariable v in List)
                v.InitVar();
            DoBeforeDrawing();
            Dirty(true);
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
        }

        // Search for the best mark 
        public override float IsPtInTimeWindow(Point where)
        {
            // The time under the point, or -1 outside the drawing.
            return DrawingRect.Contains(where) ? (float)PositionToAbsoluteTime(where.X) : -1f;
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
            // With the intervals template, each interval after the first adds a window from the
            // time event's start.
            if (this.Template == CCurve.TemplateOption.ShowIntervals && i > 0)
            {
                if (timeScaleEnds == null)
                    timeScaleEnds = new List<int>();
                timeScaleWindows.Insert(0, AbsoluteTimeToPosition(timeEvent.Time) - valueVCO);
                timeScaleEnds.Insert(0, AbsoluteTimeToPosition(timeEvent.Time));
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
            if (SameScale && SameYAxis)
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
            // The graph's element holds its bases' elements, its flags and its variables' names;
            // names that match no document variable are skipped, so a saved graph can load with
            // fewer variables.
            using (XmlReader sub = reader.ReadSubtree())
            {
                sub.Read();
                base.LoadFromXml(sub);
                LoadXml(sub);
            }
            DoBeforeDrawing();
        }

        private void LoadXml(XmlReader reader)
        {
            if (reader.ReadToFollowing(XmlElem_SameYAxis))
                SameYAxis = Convert.ToBoolean(reader.ReadElementContentAsString());
            if (reader.NodeType == XmlNodeType.Element && reader.Name == XmlElem_SameScale || reader.ReadToFollowing(XmlElem_SameScale))
                SameScale = Convert.ToBoolean(reader.ReadElementContentAsString());
            if (reader.NodeType != XmlNodeType.Element || reader.Name != XmlElem_VariablesList)
                if (!reader.ReadToFollowing(XmlElem_VariablesList))
                    return;
            if (reader.IsEmptyElement)
                return;
            reader.ReadStartElement();
            while (reader.IsStartElement(XmlElem_VariableName))
            {
                string varName = reader.ReadElementContentAsString();
                CVariable v = Doc?.Variables.GetVarByName(varName);
                if (v != null && !HasVariable(v))
                    AddVariable(v);
            }
        }

        // Saves to writer, simple version without any test
        public override void PutTo(XmlWriter writer)
        {
            // Begin section
            writer.WriteStartElement(XmlElem_CMultiVarGraph);

            // Write base class element
            base.PutTo(writer);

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
            // The name, the count of variables and their names, then the two flags.
            base.GetFrom(stream);
            int n = stream.ReadInt((int)VarType.ARRAY_TYPE);
            for (int j = 0; j < n && stream.LastError == 0; j++)
            {
                CVariable C = Doc.Variables.GetVarByName(stream.ReadString((int)VarType.NAME_TYPE));
                if (C != null && !HasVariable(C))
                    AddVariable(C);
            }
            if (stream.LastError == 0)
            {
                SameYAxis = stream.getBool();
                SameScale = stream.getBool();
            }
        }

        #endregion

        protected override GraphEditor CreateEditor()
        {
            GraphEditor curvesEditor = new GraphEditor();
            curvesEditor.SetGraph(this);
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
            UndoCommand Cmd = new UndoCmd_SameScale(this, !SameScale);
            this.DoCmd(Cmd);
            Dirty(true);
        }

        private void SameYAxisItem_Click(object sender, EventArgs e)
        {
            UndoCommand Cmd = new UndoCmd_SameYAxis(this, !SameYAxis);
            this.DoCmd(Cmd);
            Dirty(true);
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
    public class UndoCmd_SameYAxis : UndoCommand
    {
        private CMultiVarGraph graph;

        private bool newSameYAxis;

        private bool oldSameYAxis;

        public UndoCmd_SameYAxis(CMultiVarGraph aGraph, bool aSameYAxis)
        {
            graph = aGraph;
            newSameYAxis = aSameYAxis;
            // Captured at construction so Undo restores the state that existed before Do, even if
            // Do runs later.
            oldSameYAxis = aGraph.SameYAxis;
        }

        public override void Do()
        {
            graph.SameYAxis = newSameYAxis;
            graph.Dirty(true);
        }

        public override void Undo()
        {
            graph.SameYAxis = oldSameYAxis;
            graph.Dirty(true);
        }

        public override void Redo()
        {
            Do();
        }

        public override string GetText()
        {
            return "change graph Same Y Axis";
        }
    }
    #endregion
}
