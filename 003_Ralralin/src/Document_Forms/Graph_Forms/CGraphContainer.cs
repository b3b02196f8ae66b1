/*
 * A scrollable control that hosts a CCurve, paints a cursor line and a zoom rectangle over it, and
 * turns mouse and key input into cursor moves and zoom ranges. GraphContainerInit links the curve
 * to this container and to Graph.Curve, which every later step reads. A left press places the
 * cursor, or starts a zoom drag when Ctrl is held; moves extend whichever is under way; the
 * release turns the dragged pixel span into a time range on Graph.MaxtChooserRange and redraws
 * through UpdateGraph. Cursor moves go to the curve's document when it has one, else straight to
 * UpdateCurrentTime, which stores cursorTime for OnPaint.
 */
using System; 
using System.Drawing; 
using System.Windows.Forms;

using Ralralin.DocClasses.Graph_Classes;

namespace Ralralin.Document_Forms.Graph_Forms
{
	public partial class CGraphContainer : ScrollableControl
	{
		protected CCurve itsGraph;

		private System.Windows.Forms.UserControl containerUserControl;

		private bool isGraphImgStored;	

		private ContextMenuStrip contextMenu1;

		private Graphics grfxDC1;
		private Graphics grfxDC2;

		private bool m_PrintIsRunning;
        public bool PrintIsRunning
        {
            get { return true; }
            private set { }
        }

		private System.Threading.Mutex GraphAccessMutex;

		private System.Windows.Forms.ToolTip ToolTip1;

		/// <summary>
		/// The cursor's time (NaN before the first placing), and the x where a zoom drag began (-1
		/// when none) and is.
		/// </summary>
		private double cursorTime = double.NaN;
		private int zoomFromX = -1;
		private int zoomToX;
		
		public System.Windows.Forms.UserControl ContainerUsrCtrl
		{
			get { return null; }
			private set {}
		}

        /// <summary>
        /// Runs the two-argument constructor first, so the curve is linked and the mouse handlers
        /// are attached before Bounds is set; a size change from Bounds raises OnSizeChanged, which
        /// redraws through UpdateGraph.
        /// </summary>
        public CGraphContainer(CCurve graph, UserControl containerUsrCtrl, Rectangle graphArea) : this(graph, containerUsrCtrl)
        {
            Bounds = graphArea;
        }

        public CGraphContainer(CCurve graph, UserControl containerUsrCtrl, int left, int top, int width, int height)
            : this(graph, containerUsrCtrl, new Rectangle(left, top, width, height)) { }

        public CGraphContainer(CCurve graph, UserControl containerUsrCtrl)
        {
            GraphContainerInit(graph, containerUsrCtrl);
        }

        /// <summary>
        /// Keeps the graph and its host, and follows the mouse: a press or a drag places the cursor,
        /// a drag with Ctrl zooms on the span it covers.
        /// </summary>
        protected void GraphContainerInit(CCurve graph, UserControl containerUsrCtrl)
        {
            itsGraph = graph;
            containerUserControl = containerUsrCtrl;
            // Double buffering keeps the overlay from flickering as it repaints on each drag move,
            // ResizeRedraw repaints all of it on resize, and Selectable lets the control take
            // focus so OnKeyDown sees Escape.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            MouseDown += Graph_MouseDown;
            MouseMove += Graph_MouseMove;
            MouseUp += Graph_MouseUp;
            // With a null graph the handlers are still attached; painting, cursor moves and
            // redraws each check Graph.Curve for null.
            if (graph != null)
            {
                graph.Container = this;
                Graph.Curve = graph;
            }
        }

        public void DisposeGraphics(ref Graphics g) {} 

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                BackgroundImage?.Dispose();
                BackgroundImage = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Over the graph drawn as background: the cursor's line and the span being zoomed on.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            CCurve curve = Graph.Curve;
            // Nothing is drawn until the curve has a drawing rectangle with a positive width.
            if (curve == null || curve.DrawingRect.Width <= 0)
                return;
            Rectangle rect = curve.DrawingRect;
            int x = curve.AbsoluteTimeToPosition(cursorTime);
            // A cursor never placed (NaN) draws nothing, and a cursor time that maps outside the
            // drawing rectangle, as after zooming away from it, stays hidden.
            if (!double.IsNaN(cursorTime) && x >= rect.Left && x <= rect.Right)
                e.Graphics.DrawLine(Pens.Green, x, rect.Top, x, rect.Bottom);
            if (zoomFromX >= 0)
                e.Graphics.DrawRectangle(Pens.Gray, Math.Min(zoomFromX, zoomToX), rect.Top, Math.Abs(zoomToX - zoomFromX), rect.Height);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateGraph();
        }

        public void PrintGraph(Graphics printer) { }

        public Graphics GetGraphics() { return null; }

        public void ReleaseGraphics() { }

        public Graphics GetCurrentGraphics() { return null; }

        private void CopyMenuItem_Click(object sender, EventArgs e) { }

        private void Graph_MouseDown(object sender, MouseEventArgs e)
        {
            // Focus is taken first so a later Escape reaches this control.
            Focus();
            if (e.Button != MouseButtons.Left)
                return;
            // Both ends start at the press point, so the zoom rectangle begins with width 0.
            if ((ModifierKeys & Keys.Control) != 0)
                zoomFromX = zoomToX = e.X;
            else
                MoveCursorTo(e.X);
        }

        private void Graph_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button, plain hovering among them, change nothing.
            if (e.Button != MouseButtons.Left)
                return;
            // Only zoomFromX is tested, so a zoom drag continues even if Ctrl is released
            // mid-drag.
            if (zoomFromX >= 0)
            {
                zoomToX = e.X;
                UpdateDisplay();
            }
            else
                MoveCursorTo(e.X);
        }

        /// <summary>
        /// A zoom drag ends: the graph shows the span it covered.
        /// </summary>
        private void Graph_MouseUp(object sender, MouseEventArgs e)
        {
            if (zoomFromX < 0)
                return;
            CCurve curve = Graph.Curve;
            // The ends are ordered whichever way the drag went: from 250 to 100 gives from 100, to
            // 250. zoomFromX is then cleared so the next press starts fresh.
            int from = Math.Min(zoomFromX, e.X), to = Math.Max(zoomFromX, e.X);
            zoomFromX = -1;
            // Spans of 2 pixels or less, such as a Ctrl-click, end the drag without zooming.
            if (curve != null && to - from > 2)
            {
                // Both pixel ends are converted through the curve's current position-to-time
                // mapping before the new range is set.
                Graph.MaxtChooserRange = new System.Windows.Point(curve.PositionToAbsoluteTime(from), curve.PositionToAbsoluteTime(to));
                Graph_ZoomChanged(this, new GraphEventArgs());
            }
            // Repainting here removes the zoom rectangle whether or not a zoom happened.
            UpdateDisplay();
        }

        private void Graph_ZoomChanged(object sender, GraphEventArgs e)
        {
            UpdateGraph();
        }

        /// <summary>
        /// The document's current time goes to the time under x, in the window drawn: the views
        /// of the document follow it, this one too.
        /// </summary>
        private void MoveCursorTo(int x)
        {
            CCurve curve = Graph.Curve;
            if (curve == null || curve.DrawingRect.Width <= 0)
                return;
            // x is clamped into the drawing rectangle: with Left 40 and Right 640, x 700 becomes
            // 640 and x -5 becomes 40, so dragging past an edge pins the cursor at that edge's
            // time.
            double time = curve.PositionToAbsoluteTime(Math.Max(curve.DrawingRect.Left, Math.Min(curve.DrawingRect.Right, x)));
            // With a document the time goes to Doc.SetCurrentTime with this control as the source;
            // without one only this view is updated.
            if (curve.Doc != null)
                curve.Doc.SetCurrentTime(time, this);
            else
                UpdateCurrentTime(time, this);
        }

        /// <summary>
        /// Draws the graph again, at the container's size.
        /// </summary>
        public void UpdateGraph()
        {
            if (Graph.Curve != null)
                Graph.DrawGraph(false);
        }

        public Graphics Clear() { return null; }

        public Rectangle GetScreenBounds() { return new Rectangle(); }

        /// <summary>
        /// Stores the time for OnPaint, hands it to the curve as its reticle time and queues a
        /// repaint.
        /// </summary>
        public virtual void UpdateCurrentTime(double CurrentTime, Object timeSrcObj)
        {
            cursorTime = CurrentTime;
            Graph.Curve?.SetReticTime(CurrentTime);
            UpdateDisplay();
        }

        public ToolTip ToolTipObj
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Escape shows the whole recording again.
        /// </summary>
        protected override void OnKeyDown( KeyEventArgs e )
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                // The range is applied and redrawn through the same path as a mouse zoom.
                Graph.MaxtChooserRange = new System.Windows.Point(0, 0);
                Graph_ZoomChanged(this, new GraphEventArgs());
            }
        }

        /// <summary>
        /// Invalidate queues a repaint instead of painting now, so several mouse moves between
        /// paints cost one OnPaint.
        /// </summary>
        private void UpdateDisplay()
        {
            Invalidate();
        }

        protected virtual void contextMenu1_Opening( Object sender, System.ComponentModel.CancelEventArgs e){ }

	}
}
