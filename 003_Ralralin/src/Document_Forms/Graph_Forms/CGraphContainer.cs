using System; 
using System.Drawing; 
using System.Windows.Forms;

using Ralralin.DocClasses.Graph_Classes;

namespace Ralralin.Document_Forms.Graph_Forms
{
	/// <summary>
	/// Scrollable host that draws a CCurve graph inside a containing UserControl.
	/// </summary>
	public partial class CGraphContainer : ScrollableControl
	{
		protected CCurve itsGraph;

		private System.Windows.Forms.UserControl containerUserControl;

		private bool isGraphImgStored;	

		private ContextMenuStrip contextMenu1;

		/// <summary>
		/// Two separate Graphics fields, so one can be released without disposing the other.
		/// </summary>
		private Graphics grfxDC1;
		private Graphics grfxDC2;

		private bool m_PrintIsRunning;
        public bool PrintIsRunning
        {
            get { return true; }
            private set { }
        }

		/// <summary>
		/// Mutex guarding access to the graph across threads.
		/// </summary>
		private System.Threading.Mutex GraphAccessMutex;

		private System.Windows.Forms.ToolTip ToolTip1;
		
		public System.Windows.Forms.UserControl ContainerUsrCtrl
		{
			get { return null; }
			private set {}
		}

        /// <summary>
        /// The three constructors differ only in how the initial area is given: a Rectangle,
        /// separate coordinates, or none.
        /// </summary>
        public CGraphContainer(CCurve graph, UserControl containerUsrCtrl, Rectangle graphArea) { }

        public CGraphContainer(CCurve graph, UserControl containerUsrCtrl, int left, int top, int width, int height) { }

        public CGraphContainer(CCurve graph, UserControl containerUsrCtrl) { }

        protected void GraphContainerInit(CCurve graph, UserControl containerUsrCtrl) { }

        /// <summary>
        /// Takes the Graphics by ref so the caller's own variable can be changed, not just a copy.
        /// </summary>
        public void DisposeGraphics(ref Graphics g) {} 

        protected override void Dispose( bool disposing ) { }

        protected override void OnPaint(PaintEventArgs e) { }

        protected override void OnSizeChanged(EventArgs e) { }

        public void PrintGraph(Graphics printer) { }

        /// <summary>
        /// GetGraphics and ReleaseGraphics are meant to be used as a pair around drawing.
        /// </summary>
        public Graphics GetGraphics() { return null; }

        public void ReleaseGraphics() { }

        public Graphics GetCurrentGraphics() { return null; }

        private void CopyMenuItem_Click(object sender, EventArgs e) { }

        private void Graph_MouseDown(object sender, MouseEventArgs e) { }

        private void Graph_MouseMove(object sender, MouseEventArgs e) { }

        private void Graph_MouseUp(object sender, MouseEventArgs e) { }

        private void Graph_ZoomChanged(object sender, GraphEventArgs e) { }

        public void UpdateGraph() { }

        public Graphics Clear() { return null; }

        public Rectangle GetScreenBounds() { return new Rectangle(); }

        /// <summary>
        /// Virtual so derived containers can react to time updates; timeSrcObj identifies the
        /// object that sent the time.
        /// </summary>
        public virtual void UpdateCurrentTime(double CurrentTime, Object timeSrcObj) { }

        public ToolTip ToolTipObj
        {
            get { return null; }
            set { }
        }

        protected override void OnKeyDown( KeyEventArgs e ) { }

        private void UpdateDisplay() { }

        /// <summary>
        /// Virtual so subclasses can change the context menu before it opens.
        /// </summary>
        protected virtual void contextMenu1_Opening( Object sender, System.ComponentModel.CancelEventArgs e){ }

	}
}
