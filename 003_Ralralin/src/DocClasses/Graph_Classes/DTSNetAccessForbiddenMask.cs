/*
 * Defines an XY curve graph that plots one variable against another, a force graph built on
 * CFPGraph, a three-integer vector type, and undo commands for a time event move and for graph
 * setting changes. For CCurveXY, the variable list is read in pairs, X then Y. GetCurve binds a
 * cached Curve to each pair, and GetCurvePoints fills it from the images between Debut and Fin,
 * scaling each value pair into the drawing rectangle through Curve.ValueToPoint. Marker times run
 * the other way: a mark's screen X goes through a samples-per-pixel factor to a sample index on
 * the X variable. Each graph undo command reads the graph's current value in its constructor, so
 * it must be created before the new value is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Graph_Classes
{
    public class UndoCmd_MoveTimeEvent : UndoCommand
    {
        private IDocument _doc;
        private TimeEvent _timeEvent;
        private float _newTimeEventTime;
        private float _oldTimeEventTime;
        /// <summary>
        /// The old time is passed in by the caller rather than read from the time event, so the
        /// caller must capture it before moving the event.
        /// </summary>
        public UndoCmd_MoveTimeEvent(IDocument doc, TimeEvent timeEvent, float oldTimeEventTime)
        {
            _doc = doc;
            _timeEvent = timeEvent;
            // Remember the current position.
            _oldTimeEventTime= oldTimeEventTime;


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

        public override string GetText()
        {
            return null;
        }
    }
    public class CCurveXY : CCurve
    {
        /// <summary>
        /// Offsets of the X and Y variables within each pair in List; curve i uses entries 2*i +
        /// kVar_X and 2*i + kVar_Y.
        /// </summary>
        public const int kVar_X = 0;
        public const int kVar_Y = 1;
        protected const int kReticWidth = 8;
        protected const int kReticHeight = 8;
        protected const int kMarkWidth = 8;
        protected const int kMarkHeight = 8;
        /// <summary>
        /// Bounds of the usable sample range on each axis; their difference for X, spread over the
        /// drawing width, gives the conv factor below.
        /// </summary>
        protected int FirstGoodIndexX;
        protected int LastGoodIndexX;
        protected int FirstGoodIndexY;
        protected int LastGoodIndexY;
        protected Point reticPt;
        protected Point reticIndex;
        /// <summary>
        /// Screen positions of the marks; its length is the mark count reported by nbMark.
        /// </summary>
        protected Point[] markPt;
        protected Point[] markIndex;
        protected PointCollection TEPt;
        protected PointCollection TETitlePt;
        protected PointCollection TEIndex;
        protected Bitmap[] markBM;
        protected List<Bitmap> TEmarkBM;
        protected List<Bitmap> TETitleBM;

        // The variables read on each axis
        protected CVariable theVariableX => List.Count > kVar_X ? List[kVar_X] : null;
        protected CVariable theVariable => List.Count > kVar_Y ? List[kVar_Y] : null;
        // Current scale of each axis: the dynamic range of its variable
        protected double xMinimum => theVariableX?.MinValDyn ?? 0.0;
        protected double xMaximum => theVariableX?.MaxValDyn ?? 0.0;
        protected double yMinimum => theVariable?.MinValDyn ?? 0.0;
        protected double yMaximum => theVariable?.MaxValDyn ?? 0.0;
        // Number of marks the graph holds
        protected int nbMark => markPt == null ? 0 : markPt.Length;
        // Left edge of the curve zone on screen
        protected int MinScreen_X => DrawingRect.Left;
        // Samples of the X variable per pixel of the curve zone
        protected double conv => DrawingRect.Width > 0 ? (double)(LastGoodIndexX - FirstGoodIndexX) / DrawingRect.Width : 0.0;

        int shadowReticWidth;
        public Color CurveColor;
        public int CurveThickness;
        /// <summary>
        /// Element names written to and read from the graph's XML form.
        /// </summary>
        public const string XmlElem_CCurveXY = "CCurveXY";
        public const string XmlElem_CurveThickness = "CurveThickness";
        public CCurveXY()
        {
        }

        public CCurveXY(IDocument aDoc)
            : base(aDoc)
        {
        }

        public override void CleanDrawingObjects()
        {
        }


        public override void Copy(CGraph aGraph)
        {
        }

        protected override void Variable_VariableChanged(object sender, VariableChangeEventArg e)
        {
        }
        public override Size MinimumSize
        {
            get { return new Size(); }
        }

        public override void UpdateGraphDef()
        {
        }

        public override void DoBeforeDrawing()
        {
        }

        protected virtual void InitScales()
        {

        }

        public override void CALGRA(int P, int D)
        {
        }

        protected virtual void DrawAxes_xy(bool AxisToDraw)
        {
        }

        protected int t_axe_y3(Rectangle CurveZone, CVariable theVariable, CVariable theVariableX, CurveGrid curveGrid = null)
        {
            return 0;
        }
        protected void DrawLegend2(Rectangle CurveZone, CVariable VarY, CVariable VarX, int n2)
        {
        }
        protected int t_axe_H(Rectangle CurveZone, CVariable VarY, CVariable VarX, CurveGrid curveGrid = null)
        {
            return 0;
        }
        private int GetAxisOffset(int value, Rectangle zone, int step)
        {
            return 0;
        }
        public override void TRAGRAPH(int P, int D)
        {
        }
        /// <summary>
        /// Both steps start at 20 pixels. YTest divides the Y span in pixels by the value range
        /// rounded up at its leading digit. For example, a range of 350 has power 10^2, so 350 /
        /// 100 = 3.5 rounds up to 4, and a DY of 200 gives 50. XTest does the same with the
        /// reciprocal of the Y variable's rate. A rate of 50 gives 0.02 with power 10^-2, so 2; a
        /// DX of 300 gives 150. The range is cast to int before use, so spans below 1 become 0.
        /// </summary>
        protected void FixIncrements(out int pasx, out int pasy, int DX, int DY)
        {
            pasy = 20;
            pasx = 20;

            // compute approximatively the number of unit by pixel for Y axis
            int conv = (int)(theVariable.MaxValDyn - theVariable.MinValDyn);

            int YTest = (int)(DY / Math.Ceiling(conv / Math.Pow(10, (long)Math.Floor(Math.Log10(conv)))));
            int XTest = (int)(DX / Math.Ceiling((1 / theVariable.GetRate()) / Math.Pow(10, (long)Math.Floor(Math.Log10((1 / theVariable.GetRate()))))));

            if (YTest < 20
                && YTest > -20)
                pasy = 20;

            if (XTest < 20
                && XTest > -20)
                pasx = 20;

        }

        /// <summary>
        /// One curve of the graph: a Y variable drawn against an X variable, with its points in the
        /// curve zone for the displayed window and the value ranges they were scaled from.
        /// </summary>
        protected class Curve
        {
            public CVariable VarX;
            public CVariable VarY;
            public Point[] Points = new Point[0];
            public double MinX, MaxX, MinY, MaxY;
            public Rectangle Zone;

            /// <summary>
            /// Maps a value pair to a pixel, with Y flipped because screen Y grows downward. For
            /// example, with MinX 0, MaxX 10, Zone.Left 50 and Width 200, x = 2.5 lands at 50 + 50
            /// = 100. With MinY 0, MaxY 4, Zone.Bottom 300 and Height 100, y = 1 lands at 300 - 25
            /// = 275.
            /// </summary>
            public Point ValueToPoint(double x, double y)
            {
                // An empty or inverted range uses a divisor of 1, so a constant variable places
                // every point at the zone's left or bottom edge instead of dividing by zero.
                double dx = MaxX > MinX ? MaxX - MinX : 1.0;
                double dy = MaxY > MinY ? MaxY - MinY : 1.0;
                return new Point(Zone.Left + (int)Math.Round((x - MinX) * Zone.Width / dx),
                    Zone.Bottom - (int)Math.Round((y - MinY) * Zone.Height / dy));
            }
        }

        /// <summary>
        /// Curve objects are reused across calls and indexed by curve number; GetCurve grows this
        /// list on demand.
        /// </summary>
        private readonly List<Curve> curves = new List<Curve>();

        // One curve for each pair of variables (X, Y)
        protected int CurveGraphics => List.Count / 2;

        /// <summary>
        /// Adds empty Curve objects until index exists. The pair of variables is reassigned on
        /// every call, so changes to List since the last call are picked up. The index must stay
        /// below CurveGraphics for both List entries to exist.
        /// </summary>
        protected Curve GetCurve(int index)
        {
            while (curves.Count <= index)
                curves.Add(new Curve());
            curves[index].VarX = List[2 * index + kVar_X];
            curves[index].VarY = List[2 * index + kVar_Y];
            return curves[index];
        }

        /// <summary>
        /// Computes the points of the curve for the displayed images, scaled on the ranges of both
        /// variables over that window.
        /// </summary>
        protected void GetCurvePoints(Curve curve)
        {
            // X and Y values are collected in parallel lists so the min and max of each can be
            // found before any point is scaled.
            var xs = new List<double>();
            var ys = new List<double>();
            // The window is inclusive of both Debut and Fin. Each image is converted to a sample
            // number separately for each variable, since the two variables may be sampled
            // differently.
            for (int im = Debut; im <= Fin; im++)
                if (curve.VarX.Calvar(curve.VarX.NuEchIm(im), out double x) && curve.VarY.Calvar(curve.VarY.NuEchIm(im), out double y))
                {
                    xs.Add(x);
                    ys.Add(y);
                }
            // Zone is updated before the empty check, so even a curve with no points records the
            // current drawing rectangle.
            curve.Zone = DrawingRect;
            // When no image in the window gives a valid pair, Points becomes empty. The range
            // fields keep their values from the previous call.
            if (xs.Count == 0)
            {
                curve.Points = new Point[0];
                return;
            }
            // Ranges come from the visible window only, so the curve always spans the full zone
            // whatever the variables' overall ranges are.
            curve.MinX = xs.Min();
            curve.MaxX = xs.Max();
            curve.MinY = ys.Min();
            curve.MaxY = ys.Max();
            curve.Points = new Point[xs.Count];
            for (int i = 0; i < xs.Count; i++)
                curve.Points[i] = curve.ValueToPoint(xs[i], ys[i]);
        }

        public override void InitMoveables()
        {
        }

        protected override void InitTE()
        {
        }

        public override float IsPtInTimeWindow(Point where)
        {
            return 0;
        }

        public override double GetReticTime()
        {
            return 0;
        }
        public override void SetReticTime(double time)
        {
        }
        public override int GetReticIndex()
        {
            return 0;
        }

        public override int GetReticIm()
        {
            return 0;
        }

        protected override void SetReticPos(Point where)
        {
        }
        protected override bool IsPointOnRetic(Point where)
        {
            return true;
        }

        private int ComputeIntersection(Point first, Point second, out Point result)
        {
            result = new Point();
            return 0;
        }
        private void ComputeSegment(out Point start, out Point end, Point origin)
        {
            start = new Point();
            end = new Point();
        }
        protected override void ShowRetic()
        {
        }

        protected void DrawUpdatedRetic()
        {
        }

        protected override void HideRetic()
        {
        }

        public override void NewMark()
        {
        }
        public override int GetMarkIm(int MarkNumber)
        {
            return 0;
        }

        /// <summary>
        /// Returns false and leaves time at 0 for a mark number outside 0 to nbMark - 1, which
        /// includes any number when no marks exist.
        /// </summary>
        public override bool GetMarkerTime(int MarkNumber, out double time)
        {
            int index;
            time = 0;

            if (MarkNumber < 0 || MarkNumber >= nbMark)
                return false;

            // Adding 0.5 before flooring rounds to the nearest sample. For example, with
            // MinScreen_X 40, a mark at X 140 and conv 2, (100 * 2) + 0.5 = 200.5 floors to index
            // 200, whose time cEchTim then returns.
            index = (int)Math.Floor((markPt[MarkNumber].X - MinScreen_X) * conv + 0.5);
            time = theVariableX.cEchTim(index);

            return true;
        }

        public override int GetMarkIndex(int MarkNumber)
        {
            return 0;
        }

        protected override int IsPointOnMark(Point where)
        {
            return 0;
        }

        protected override void SetMarkPos(Point where)
        {
        }
        protected override void SetMarkEndPos(Point where)
        {
        }
        protected override void ShowMark(int MarkNumber)
        {
        }

        protected void DrawUpdatedMark(int MarkNumber)
        {
        }

        protected override void HideMark(int MarkNumber)
        {
        }

        public override int IsPointOnTimeEvent(Point where)
        {
            return 0;
        }
        public override void SetTimeEventPos(TimeEvent timeEvent, Point where)
        {
        }
        protected override void HandleNewTE(TimeEvent aTimeEvent)
        {
        }
        public override void HandleRemoveTE(TimeEvent aTimeEvent)
        {

        }

        protected override void HandleDeleteAllTE()
        {
        }

        public override void ExchangeTwoTE(Point theTwoTE)
        {
        }

        public override void SetTimeEventEndPos(TimeEvent timeEvent)
        {
        }

        public override void ShowTimeEvent(int TimeEventNumber, bool refresh = false)
        {
        }

        protected void DrawUpdatedTimeEvent(int TimeEventNumber, TimeEvent aTimeEvent)
        {
        }

        public override void HideTimeEvent(int TimeEventNumber)
        {
        }
        #region IO

        public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
        {
        }
        public override void LoadFromXml(System.Xml.XmlReader reader)
        {
        }

        public override void PutTo(XmlWriter writer)
        {
        }

        public override void GetFrom(CSagaFile stream)
        {
        }

        #endregion

        #region Strategy Methods

        public override void BuildContextMenu(ContextMenuStrip menu)
        {
        }
        protected override void OnColorChanged(Color color, object info)
        {
        }
        private void OnMenuItemClick(object sender, System.EventArgs e)
        {
        }
        #endregion

    }
    public class UndoCmd_GraphColorChange : UndoCommand
    {
        private CCurveXY _theGraph;
        private Color _newColor;
        private Color _oldColor;

        /// <summary>
        /// The old color is read from the graph here, so this command must be created before
        /// CurveColor changes, or Undo would have nothing to return to.
        /// </summary>
        public UndoCmd_GraphColorChange(CCurveXY aGraph, Color aColor)
        {
            // Remember the graph
            _theGraph = aGraph;
            _newColor = aColor;
            _oldColor = aGraph.CurveColor;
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

        public override string GetText()
        {
            return null;
        }
    }
    public class UndoCmd_GraphThicknessChange : UndoCommand
    {
        private CCurveXY _theGraph;
        private int _newThickness;
        private int _oldThickness;
        /// <summary>
        /// Like the color command, the old thickness is read from CurveThickness at construction,
        /// so this must happen before the graph's thickness is changed.
        /// </summary>
        public UndoCmd_GraphThicknessChange(CCurveXY aGraph, int aThickness)
        {
            // Remember the graph
            _theGraph = aGraph;
            _newThickness = aThickness;
            _oldThickness = aGraph.CurveThickness;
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

        public override string GetText()
        {
            return null;
        }
    }
    /// <summary>
    /// Three integer components carried as a unit; ComputeVectorEnds hands back vector start and
    /// end points in this form, and ProjectVector takes one as input.
    /// </summary>
    public struct Triplex
    {
        public int X;
        public int Y;
        public int Z;

        public Triplex(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;

        }
    }


    public class CFPForceGraph : CFPGraph
    {
        /// <summary>
        /// Start-up settings for drawing: vectors are separate rather than grouped, and their end
        /// points are joined.
        /// </summary>
        public bool groupVectors = false;
        public bool joinEndVectors = true;
        /// <summary>
        /// Position in the variable list of a third variable, after the X and Y positions used by
        /// the XY graph.
        /// </summary>
        public const int kVar_Axy = 2;
        private int forceVectorsDistance;
        private int[] lineMarkList;
        private VELDENOR.Int32Collection movePixelX = new VELDENOR.Int32Collection();
        private int xx;
        private int yy;
        public const string XmlElem_CFPForceGraph = "CFPForceGraph";

        public CFPForceGraph()
        {
        }

        public CFPForceGraph(IDocument aDoc)
               : base(aDoc)
        {
        }

        public override CGraph Copy()
        {



            return null;
        }

        public override void CopyOwnMembers(CGraph theGraph)
        {



        }

        protected override void DefineVariables()
        {


        }

        public override void CALGRA(int P, int D)
        {


        }
        protected override void DrawContent()
        {


        }
        private void DrawForceVectors()
        {


        }
        private void DrawForceVector(int start, int end)
        {


        }
        private void DrawGroupedVectors()
        {


        }
        private void DrawSeparateVectors()
        {


        }
        private void DrawVectorSegment(int start, int end)
        {


        }
        private void JoinVectorEnds(int start, int end)
        {


        }
        public override void InitMoveables()
        {
        }

        public override void SetReticTime(double time)
        {
        }

        protected override void SetReticPos(Point where)
        {


        }

        /// <summary>
        /// Both out values are set to zeroed Triplex values before any other work, as C# requires
        /// every out parameter to be assigned before return.
        /// </summary>
        private void ComputeVectorEnds(out Triplex start, out Triplex end, Point origin, int index)
        {
            start = new Triplex();
            end = new Triplex();




        }
        /// <summary>
        /// The result starts as an empty Point so the out parameter is always assigned.
        /// </summary>
        private int ProjectVector(System.Drawing.Point origin, Triplex vector, out System.Drawing.Point result)
        {
            result = new System.Drawing.Point();

            return 0;
        }
        protected override void ShowRetic()
        {


        }

        public override void NewMark()
        {
        }
        protected override void SetMarkPos(Point where)
        {




        }

        protected override void ShowMark(int MarkNumber)
        {
        }

        public override void SetTimeEventPos(TimeEvent timeEvent, Point where)
        {




        }

        public override void ShowTimeEvent(int TimeEventNumber, bool refresh = false)
        {






        }

        protected override void HandleNewTE(TimeEvent aTimeEvent)
        {




        }
        public override void HandleRemoveTE(TimeEvent aTimeEvent)
        {

        }

        protected override void HandleDeleteAllTE()
        {
        }

        public override void ExchangeTwoTE(Point theTwoTE)
        {
        }

        #region IO

        /// <summary>
        /// Declared with new because a static method cannot override the base class's
        /// CompleteDictionary; which one runs depends on the class named in the call.
        /// </summary>
        public static new void CompleteDictionary(System.Xml.XmlDictionary dictionary)
        {
        }


        public override void LoadFromXml(System.Xml.XmlReader reader)
        {
        }

        public override void PutTo(System.Xml.XmlWriter writer)
        {
        }

        public override void GetFrom(CSagaFile stream)
        {
        }

        #endregion

        #region Strategy Methods

        public override void BuildContextMenu(ContextMenuStrip menu)
        {
        }
        private void OnGroupVectorsClick(object sender, System.EventArgs e)
        {
        }
        private void OnJoinEndVectorsClick(object sender, System.EventArgs e)
        {
        }
        protected override Document_Forms.GraphDefForms.GraphEditor CreateEditor()
        {

            return null;
        }
        #endregion
    }
    public class UndoCmd_GroupFPVectors : UndoCommand
    {
        private CFPForceGraph _theGraph;
        private bool _Group;
        private bool _oldGroup;

        /// <summary>
        /// The previous grouping state is taken from the graph when the command is built, so it
        /// must be constructed before groupVectors is changed.
        /// </summary>
        public UndoCmd_GroupFPVectors(CFPForceGraph aGraph, bool groupVectors)
        {
            // Remember the graph
            _theGraph = aGraph;
            _Group = groupVectors;
            _oldGroup = aGraph.groupVectors;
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

        public override string GetText()
        {
            return null;
        }
    }

}
