/*
 * A WinForms track bar for stepping through a long-valued position, with a play/pause button at
 * the left, backward/forward buttons at the right, and a draggable cursor between two draggable
 * delimitors that bound where the cursor may go. Values map linearly to pixels as cCurrMinPos +
 * (value - minValue) * currRangePos / deltaValue, and mouse drags invert that formula. Playback
 * runs on whichever timer UseAccurateTimer selects: each tick goes through DoTimerTick and
 * UpdateCursor to SetCursorValue2, which redraws the cursor and raises NewCursorValue. Drawing is
 * incremental, since each Draw method erases its own previous image before drawing the new one,
 * and all drawing passes through graphicsLock. The timers are only created in OnLoad, so members
 * that touch them depend on OnLoad having run.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;
using System.Timers;

namespace IxlaLix
{
	[ToolboxBitmap(typeof (VideoTrackBar2), "VideoTrackBar.ico")]
	public class VideoTrackBar2 : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Turns a cursor value into the text shown in the floating value panel and in tooltips;
        /// GetCursorValueString falls back to the plain number when none is set.
        /// </summary>
        public delegate string MobileValueFormatDlg(long cursorValue); // formattage des valeurs dans le valueform

        /// <summary>
        /// Codes passed as the first argument of ReactOnAction by the three button click handlers;
        /// the second argument is always null there.
        /// </summary>
        public const int Action_Play = 1;
        public const int Action_Pause = 2;
        public const int Action_Backward = 3;
        public const int Action_Forward = 4;

        /// <summary>
        /// Plain delegate fields rather than events: ReactOnAction receives the button actions, and
        /// TimerTick is called on an acting tick instead of moving the cursor when autoPlayEnabled
        /// is false.
        /// </summary>
        public ReactOnActionDlg ReactOnAction;
        public TimerTickDlg TimerTick;

        /// <summary>
        /// Raised with the value converted to float and a state of FirstSelect on mouse down, Move
        /// while the value changes and LastSelect on mouse up; only NewCursorValue's Processed flag
        /// is read back.
        /// </summary>
        public event CursorEventHandler NewCursorValue;
        public event CursorEventHandler NewLeftDelimitorValue;
        public event CursorEventHandler NewRightDelimitorValue;

        /// <summary>
        /// Floating panel that follows a drag; it exists only between OnMouseDown (when
        /// MobileValuePanelEnabled) and OnMouseUp, and is null otherwise.
        /// </summary>
        private ValueForm valueForm = null;

		private ToggleButton playPauseToggleButton;
		private ImagButton backwardToggleButton;
		private ImagButton forwardToggleButton;
        private System.ComponentModel.IContainer components;
        private System.Timers.Timer timer2;
        private AccurateTimer accurateTimer;

		private System.Windows.Forms.ToolTip toolTip1;
		private System.Drawing.Pen borderPen;
		private System.Drawing.Pen cursorPen;
		private System.Drawing.Pen delimitorPen;
		private System.Drawing.SolidBrush cursorBrush;
		private System.Drawing.SolidBrush delimitorBrush;

		/// <summary>
		/// Built once in the constructor from the height at that moment; besides filling the track
		/// they repaint the strips under an old cursor or delimitor image.
		/// </summary>
		private System.Drawing.Drawing2D.LinearGradientBrush upInteriorBrush;
		private System.Drawing.Drawing2D.LinearGradientBrush downInteriorBrush;

        /// <summary>
        /// Half the control height rounded up, for example 11 for a height of 21; the upper
        /// gradient covers rows above it and the lower gradient the rest.
        /// </summary>
        private int semiHeight;

        // from the client's point of view
        private long minValue;
        /// <summary>
        /// Full scale of the track; the cursor setters keep currCursorValue between leftLimitValue
        /// and rightLimitValue, which themselves sit inside this scale.
        /// </summary>
        private long maxValue;
        private long currCursorValue;
        // from the class' point of view, to help repeating calculations
        private long deltaValue;
        /// <summary>
        /// deltaValue is the divisor in every value/pixel conversion, so SetCursorRange forces it
        /// to at least 1 when the range is empty; cursorValueStep is the amount one playback tick
        /// or arrow step moves.
        /// </summary>
        private long cursorValueStep;

        /// <summary>
        /// Values of the left and right delimitors; SetCursorValue2 refuses values outside them,
        /// and playback wraps or bounces between them.
        /// </summary>
        private long leftLimitValue;
        private long rightLimitValue;

        /// <summary>
        /// Pixel length that the full value scale spans, starting at cCurrMinPos.
        /// </summary>
        private int currRangePos;       //automatically updated when the control is resized
        /// <summary>
        /// Pixel of the last drawn cursor; any value not above zero tells DrawCursor there is
        /// nothing to erase.
        /// </summary>
        private int currPos = -1;       //Used to erase last paint
        /// <summary>
        /// Signed multiplier of cursorValueStep per move: the sign is the direction, and
        /// IncOrDecPlaybackRate can raise the magnitude above 1 for faster playback.
        /// </summary>
        private int cursorSens = 1;
        private int playbackRate = 0;   //0:normal !=0: le curseur avance tous les "playbackRate"+1 ticks
        private int playbackRateCounter = 0;  // etat courant du compteur, si egal a 0, on avance le curseur, sinon decremente

        /// <summary>
        /// Pixels where each delimitor was last drawn; -1 means it has not been drawn yet, so there
        /// is nothing to erase.
        /// </summary>
        private int currLeftDelimPos = -1;
        private int currRightDelimPos = -1;
        /// <summary>
        /// Drag mode chosen in OnMouseDown; at most one is set, and OnMouseUp clears it.
        /// </summary>
        private bool cursorMove = false;
        private bool leftDelimitorMove = false;
        private bool rightDelimitorMove = false;

        private bool handCursor = false;
        /// <summary>
        /// When true UpdateCursor wraps from one limit to the other; when false it stops at the
        /// limit and reverses cursorSens.
        /// </summary>
        private bool loopOn = true;
        private bool autoPlayEnabled = true;
        /// <summary>
        /// Set only at the end of the constructor so OnResize skips drawing while
        /// InitializeComponent lays out the control before pens, brushes and geometry exist.
        /// </summary>
        private bool loaded = false;
        private bool useAccurateTimer = true;

        // Implemented for multithreaded client's events.
        // auto reset when timer is stopped or when we have at least one event signaled
        private bool lastTickEventProcessed = true;
        /// <summary>
        /// When true, DoTimerTick skips any tick that arrives while a previous UpdateCursor is
        /// still running.
        /// </summary>
        private bool signalOnlyIfLastTickProcessed = false;

		// useful constants set once and for all
		private const int kHalfCursorWidth = 2;
		/// <summary>
		/// The cursor is 5 pixels wide and a delimitor 4 pixels wide.
		/// </summary>
		private const int kCursorWidth = kHalfCursorWidth * 2 + 1;

        private const int kDelimitorHalfWidth = 2;
		private const int kDelimitorWidth = kDelimitorHalfWidth * 2;

		// useful constants set once and for all
		private int cLeftMargin;
		/// <summary>
		/// Pixel geometry derived from the control and button sizes by CalculateCotes; cCurrMinPos
		/// is the pixel of minValue.
		/// </summary>
		private int cRightMargin;
		private int cCurrMinPos;
		private long cCursorHalfWidthValue;
		
		// images used for delimitors and cursor hand position
		private System.Drawing.Drawing2D.GraphicsPath leftDelimGrPath;
		/// <summary>
		/// Delimitor shapes built around x = 0 and shifted to their pixel with a transform each
		/// time they are drawn.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath rightDelimGrPath;

        /// <summary>
        /// Serializes drawing between paint and resize on the UI thread and cursor moves that may
        /// come from a timer thread; a Mutex must be released by the thread that acquired it.
        /// </summary>
        private Mutex graphicsLock = new Mutex();

        // added on 2005.06.07
        // the mobile value is implemented as a separated form

        // Seleccion de background, foreground and opacity
        // Valores por default
        public System.Drawing.Color MobileValuePanelBackColor { get; set; } = Color.White;
        /// <summary>
        /// Colors and opacity passed to ValueForm.CreateAndShow when a drag starts.
        /// </summary>
        public System.Drawing.Color MobileValuePanelForeColor { get; set; } = Color.Black;
        public Double MobileValuePanelOpacity { get; set; } = 0.8;

        // para hacer cambiable el mostrar o no el mobile panel
        public bool MobileValuePanelEnabled { get; set; } = false;

        /// <summary>
        /// Optional formatter used by GetCursorValueString for the value panel and tooltips.
        /// </summary>
        public MobileValueFormatDlg MobileValueFormat { get; set; } = null;

        /// <summary>
        /// Order matters here: InitializeComponent creates the buttons that CalculateCotes
        /// measures, CalculateCotes sets semiHeight, which the delimitor paths use, and
        /// CalculateChangeableCotes needs currRangePos.
        /// </summary>
        public VideoTrackBar2()
		{
            // This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // pens and brushes used for each partial redraw.Set once and for all.
			borderPen = new Pen(Color.DarkGray);
			// Default scale is 0 to 5000 with a step of 1, the delimitors at both ends and the
			// cursor at 0.
			cursorBrush = new SolidBrush(Color.LightGreen);
			cursorPen = new Pen(Color.DarkRed);
			delimitorBrush = new SolidBrush(Color.Green);
			delimitorPen = new Pen(Color.Green);

            leftLimitValue = minValue = 0;
            rightLimitValue = maxValue = 5000;
            deltaValue = maxValue - minValue;
            currCursorValue = 0;
            cursorValueStep = 1;

            CalculateCotes();

            BuildLeftDelimitor();
            BuildRightDelimitor();

            //gradient depend on dimensions
            CalculateChangeableCotes();
            // The gradients use the current height, so the upper one spans rows 0 to semiHeight
            // and the lower one semiHeight to the bottom row.
            upInteriorBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, semiHeight), Color.DarkGray, Color.Gray);
            downInteriorBrush = new LinearGradientBrush(new Point(0, semiHeight), new Point(0, Height - 1), Color.Gray, Color.DarkGray);

            loaded = true;
        }

        /// <summary>
        /// Both timers are created here at a 20 ms interval and both stay disabled until Play or
        /// the play/pause button enables one.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);

            timer2 = new System.Timers.Timer(20);
            this.timer2.Elapsed += new System.Timers.ElapsedEventHandler(this.timer2_Elapsed);

            // you should connect before the enable and not the other way around
            // The SynchronizingObject should be set from the Dialog so that it is synchronized with the window thread
            timer2.SynchronizingObject = this;

            // timer2 marshals its Elapsed handler onto this control's thread through
            // SynchronizingObject; accurateTimer is given no such object here.
            accurateTimer = new AccurateTimer(20);
            accurateTimer.Elapsed += new System.EventHandler<TimerEventArgs>(this.accurateTimer_Elapsed);
        }

        /// <summary>
        /// Switching disables the timer no longer in use but does not start the chosen one;
        /// playback resumes with the next Play call or play/pause click.
        /// </summary>
        public bool UseAccurateTimer {
            get { return useAccurateTimer; }
            set
            {
                useAccurateTimer = value;
                if (useAccurateTimer) { 
                    if (timer2 != null) timer2.Enabled = false;
                } else { 
                    if (accurateTimer != null) accurateTimer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Any exception, such as a null timer2 before OnLoad, is discarded, and OnLoad later sets
        /// the object back to this control.
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject {
            set { 
                try {
                    timer2.SynchronizingObject = value;
                } catch {}
            }
        }

		/// <summary>
		/// accurateTimer is disposed whether or not disposing is true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (accurateTimer != null)
            {
                accurateTimer.Dispose();
            }
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
            
            base.Dispose( disposing );
		}

		/// <summary>
		/// Example with Width 400, a 30-pixel play button and the backward button at X 340:
		/// cLeftMargin 30, cRightMargin 60, cCurrMinPos 30+2+1+4 = 37, currRangePos 400-30-60-5-8-2
		/// = 295, so minValue is drawn at pixel 37 and maxValue at 332.
		/// </summary>
		private void CalculateCotes()
		{
			cLeftMargin = playPauseToggleButton.Width;
			cRightMargin = Width - backwardToggleButton.Location.X;
			cCurrMinPos = cLeftMargin + kHalfCursorWidth + 1 + kDelimitorWidth;
			currRangePos = Width - cLeftMargin - cRightMargin - kCursorWidth - 2 * kDelimitorWidth - kHalfCursorWidth;
            semiHeight = (this.Height + 1) / 2;
        }

        /// <summary>
        /// Rounds a value span to whole steps; with delta 5000, range 295 and step 1: 10000/295 =
        /// 33 (integer division), plus 1 gives 34. currRangePos and cursorValueStep must both be
        /// nonzero for these divisions.
        /// </summary>
        private void CalculateChangeableCotes()
        {
            cCursorHalfWidthValue = ((int)(2 * deltaValue / currRangePos / cursorValueStep + 1)) * cursorValueStep;
        }


// Building GraphicsPath object for delimitors
// (already taken from other classes)
        private void BuildLeftDelimitor()
		{
			// The shape is a circular segment bulging by side pixels over a half-chord of
			// semiHeight: r = (side² + semiHeight²) / (2·side), and angle is half the arc in
			// degrees. With side 3 and semiHeight 11, r is about 21.7 and angle about 30.5°. The
			// arc is the rightmost part of a circle lying left of x = 0, so the shape ends just
			// left of its pixel.
			float side = (float)kDelimitorWidth - 1;
			
			leftDelimGrPath = new GraphicsPath();
			leftDelimGrPath.StartFigure();

			float r = (side*side+semiHeight*semiHeight)/(2F*side);
			float angle = (float)Math.Acos((r-side)/r);
			angle *= (180F/(float)Math.PI);
			leftDelimGrPath.AddArc(-2F*r , semiHeight - r, 2F*r -1F, 2F*r -2F, 360F-angle, 2F*angle);
			leftDelimGrPath.CloseFigure();
		}

		private void BuildRightDelimitor()
		{
			float side = (float)kDelimitorWidth - 1;
			
			rightDelimGrPath = new GraphicsPath();
			rightDelimGrPath.StartFigure();

			float r = (side*side+semiHeight*semiHeight)/(2*side);
			float angle = (float)Math.Acos((r-side)/r);
			angle *= (180F/(float)Math.PI);
			// Mirror of the left shape: the leftmost part of a circle whose left edge is at x = 0,
			// so the shape lies just right of its pixel.
			rightDelimGrPath.AddArc(0F , semiHeight - r, 2F*r -1F, 2F*r -2F, 180F-angle, 2F*angle);
			rightDelimGrPath.CloseFigure();
		}

		/// <summary>
		/// Designer code: the button sizes and positions come from the resources, and
		/// CalculateCotes depends on them.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VideoTrackBar2));
            toolTip1 = new ToolTip(this.components);
            forwardToggleButton = new ImagButton();
            backwardToggleButton = new ImagButton();
            playPauseToggleButton = new ToggleButton();
            ((System.ComponentModel.ISupportInitialize)(this.forwardToggleButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backwardToggleButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.playPauseToggleButton)).BeginInit();
            this.SuspendLayout();
            // 
            // forwardToggleButton
            // 
            resources.ApplyResources(this.forwardToggleButton, "forwardToggleButton");
            this.forwardToggleButton.Name = "forwardToggleButton";
            this.forwardToggleButton.TabStop = false;
            this.toolTip1.SetToolTip(this.forwardToggleButton, resources.GetString("forwardToggleButton.ToolTip"));
            this.forwardToggleButton.Click += new System.EventHandler(this.forwardToggleButton_Click);

            // 
            // backwardToggleButton
            // 
            resources.ApplyResources(this.backwardToggleButton, "backwardToggleButton");
            this.backwardToggleButton.Name = "backwardToggleButton";
            this.backwardToggleButton.TabStop = false;
            this.toolTip1.SetToolTip(this.backwardToggleButton, resources.GetString("backwardToggleButton.ToolTip"));
            this.backwardToggleButton.Click += new System.EventHandler(this.backwardToggleButton_Click);
            // 
            // playPauseToggleButton
            // 
            this.playPauseToggleButton.AltImage = ((System.Drawing.Image)(resources.GetObject("playPauseToggleButton.AltImage")));
            resources.ApplyResources(this.playPauseToggleButton, "playPauseToggleButton");
            this.playPauseToggleButton.LogicalState = false;
            this.playPauseToggleButton.Name = "playPauseToggleButton";
            this.playPauseToggleButton.TabStop = false;
            this.toolTip1.SetToolTip(this.playPauseToggleButton, resources.GetString("playPauseToggleButton.ToolTip"));
            this.playPauseToggleButton.Click += new System.EventHandler(this.playPauseToggleButton_Click);
            // 
            // VideoTrackBar2
            // 
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.forwardToggleButton);
            this.Controls.Add(this.backwardToggleButton);
            this.Controls.Add(this.playPauseToggleButton);
            this.Name = "VideoTrackBar2";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.forwardToggleButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backwardToggleButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.playPauseToggleButton)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Takes graphicsLock before creating the Graphics; every call must be paired with
        /// DisposeGraphics on the same thread, or all other drawing blocks.
        /// </summary>
        private System.Drawing.Graphics GetGraphics()
        {
            graphicsLock.WaitOne();
            return this.CreateGraphics();
        }

        private void DisposeGraphics(System.Drawing.Graphics g)
        {
            g.Dispose();
            graphicsLock.ReleaseMutex();
        }

        /// <summary>
        /// Recomputes the pixel geometry and redraws at once instead of waiting for a paint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (loaded)
            {
                CalculateCotes();
                Graphics g = GetGraphics();
                DrawTrackbar(g);
                DisposeGraphics(g);
            }
        }

		/// <summary>
		/// e.Graphics belongs to the paint event, so only the lock is taken here, not a new
		/// Graphics.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
            graphicsLock.WaitOne();
            DrawTrackbar(e.Graphics);
            graphicsLock.ReleaseMutex();
        }

		/// <summary>
		/// Full redraw in back-to-front order: interior, border, delimitors, then the cursor on
		/// top.
		/// </summary>
		protected void DrawTrackbar(Graphics g)
		{
			try
			{
                // drawing filled gradient rectangle
                g.FillRectangle(upInteriorBrush, cLeftMargin, 1, Width - cLeftMargin - cRightMargin, semiHeight);
                // Any exception from drawing is discarded, leaving whatever was drawn up to that
                // point.
                g.FillRectangle(downInteriorBrush, cLeftMargin, semiHeight ,
                                    Width - cLeftMargin - cRightMargin, semiHeight - 1);
				
				// drawing external border
				g.DrawRectangle(borderPen, 0, 0, Width-1, Height-1);

                // The interior was just refilled, so DrawCursor must not erase a strip at the old
                // position.
                currPos = -1;		// FULL REPAINT
                RefreshLeftDelimitor(g);
				RefreshRightDelimitor(g);
				RefreshCursor(g);
			}
			catch (Exception) {}
		}

        /// <summary>
        /// Value to pixel with the geometry of the CalculateCotes example and a scale of 0 to 5000:
        /// value 2500 gives 37 + 737500/5000 = 37 + 147 = 184.
        /// </summary>
        protected void RefreshCursor(Graphics g)
        {
            DrawCursor(g, (int)(cCurrMinPos + ((currCursorValue - minValue) * currRangePos) / deltaValue));
        }

        protected void RefreshLeftDelimitor(Graphics g)
        {
            // The left delimitor is offset two pixels left of the cursor pixel for the same value
            // and the right one four pixels right, so both sit outside the cursor when the values
            // coincide.
            DrawLeftDelimitor(g, (int)(cCurrMinPos - kDelimitorHalfWidth + (leftLimitValue - minValue) * currRangePos / deltaValue));
        }

        protected void RefreshRightDelimitor(Graphics g)
        {
            DrawRightDelimitor(g, (int)(cCurrMinPos + kHalfCursorWidth + kDelimitorHalfWidth + (rightLimitValue - minValue) * currRangePos / deltaValue));
        }

        /// <summary>
        /// Returns false without redrawing when the value is outside the delimitors; otherwise it
        /// returns the Processed flag set by the NewCursorValue handler, or false when there is
        /// none. Unlike the CursorValue setter, this raises the event, even for an unchanged value.
        /// </summary>
        public bool SetCursorValue2(long value)
        {
            if (value < leftLimitValue || value > rightLimitValue) 
                return false;
            else
            {
                Graphics g2 = GetGraphics();
                MoveCursor(g2, value);
                DisposeGraphics(g2);
                return SignalCursorValue(CursorEventArgs.CursorState.Move);
            }
        }

        /// <summary>
        /// Stepping past a limit jumps to the opposite limit whatever loopOn says: with limits 0
        /// and 100, step 10 and the cursor at 95, step +1 gives 105 and lands on 0.
        /// </summary>
        public void MoveCursorSteps(int step)
        {                                                                           
            long value = currCursorValue + cursorValueStep * step;
            if (value < leftLimitValue) 
                value = rightLimitValue;
            else if (value > rightLimitValue) 
                value = leftLimitValue;

            Graphics g2 = GetGraphics();
            MoveCursor(g2, value);
            DisposeGraphics(g2);
            SignalCursorValue(CursorEventArgs.CursorState.Move);
        }

        // IMPLEMENTED because otherwise the listener will not be able to react
        private bool SignalCursorValue(CursorEventArgs.CursorState cursorState)
        {
            // The handler can set Processed on the args it receives; that flag becomes the result
            // of SetCursorValue2 and of the accurate timer's tick.
            if (NewCursorValue!=null)
            {
                CursorEventArgs e = new CursorEventArgs((float)currCursorValue, cursorState);
                NewCursorValue(this,e);
                return e.Processed;
            }
            return false;
        }

		/// <summary>
		/// No limit check here; every caller checks or clamps the value first.
		/// </summary>
		protected void MoveCursor(Graphics g, long value)
		{
			int pos = (int)(cCurrMinPos + ((value - minValue) * currRangePos) / deltaValue);
			currCursorValue = value;
			DrawCursor(g, pos);
		}

		/// <summary>
		/// The old image spans pixels currPos-2 to currPos+3 (an outline of width 5 covers 6
		/// pixels), which is the 6-pixel strip refilled here.
		/// </summary>
		protected void DrawCursor(Graphics g, int pos)
		{
			// erasing old cursor, left and right, in the interior rectangle
			if (currPos > 0)
			{
                g.FillRectangle(upInteriorBrush, currPos - kHalfCursorWidth, 1, kHalfCursorWidth*2+2, semiHeight);
                g.FillRectangle(downInteriorBrush, currPos - kHalfCursorWidth, semiHeight,kHalfCursorWidth*2+2 , 
                                semiHeight - 2);
			}

			// drawing external cursor rectangle
			g.DrawRectangle(cursorPen, pos - kHalfCursorWidth, 1, kHalfCursorWidth*2+1, Height-3);
			
			// drawing internal cursor rectangle
            g.FillRectangle(cursorBrush, pos - kHalfCursorWidth + 1, 2, kHalfCursorWidth*2, Height-4);
            
			// Remembered so the next call can erase this image.
			currPos = pos;
		}



		/// <summary>
		/// Uses the same two-pixel offset as RefreshLeftDelimitor, since both constants equal 2.
		/// </summary>
		protected void MoveLeftDelimitor(Graphics g, long value)
		{
			int pos = (int)(cCurrMinPos - kHalfCursorWidth + ((value - minValue) * currRangePos) / deltaValue);
			leftLimitValue = value;
			DrawLeftDelimitor(g, pos);
		}

		/// <summary>
		/// The erase covers the kDelimitorWidth pixels left of the old pixel, where the shape was
		/// drawn. Because the arc reaches the top and bottom rows, the border segments there are
		/// redrawn too.
		/// </summary>
		protected void DrawLeftDelimitor(Graphics g, int pos)
		{
			if (currLeftDelimPos >= 0)
			{
				//interior 
                g.FillRectangle(upInteriorBrush, currLeftDelimPos - kDelimitorWidth, 1, 
                    kDelimitorWidth, semiHeight);

                g.FillRectangle(downInteriorBrush, currLeftDelimPos - kDelimitorWidth, semiHeight,
                    kDelimitorWidth, semiHeight - 1);

                g.DrawLine(borderPen, currLeftDelimPos - kDelimitorWidth, 0, currLeftDelimPos, 0);
                g.DrawLine(borderPen, currLeftDelimPos - kDelimitorWidth, Height-1, currLeftDelimPos, Height-1);
			}
			
			// The container confines the translation to this shape, so later drawing on the same
			// Graphics is not shifted.
			System.Drawing.Drawing2D.GraphicsContainer gcontainer = g.BeginContainer();

			g.TranslateTransform(pos, 0);
			g.DrawPath(delimitorPen, leftDelimGrPath);
			g.FillPath(delimitorBrush, leftDelimGrPath);
			g.EndContainer(gcontainer);

			currLeftDelimPos = pos;
		}

		/// <summary>
		/// Same offset as RefreshRightDelimitor, placing the shape right of the cursor for the same
		/// value.
		/// </summary>
		protected void MoveRightDelimitor(Graphics g, long value)
		{
			int pos = (int)(cCurrMinPos + kHalfCursorWidth + kDelimitorHalfWidth + ((value - minValue) * currRangePos) / deltaValue);
			rightLimitValue = value;
			DrawRightDelimitor(g, pos);
		}

		/// <summary>
		/// The erase strip starts at the old pixel and extends kDelimitorWidth pixels to the right,
		/// matching where the right shape lies.
		/// </summary>
		protected void DrawRightDelimitor(Graphics g, int pos)
		{
			if (currRightDelimPos >= 0)
			{
                g.FillRectangle(upInteriorBrush, currRightDelimPos, 1, 
                    kDelimitorWidth, semiHeight);

                g.FillRectangle(downInteriorBrush, currRightDelimPos, semiHeight,
                    kDelimitorWidth, semiHeight - 1);

                g.DrawLine(borderPen, currRightDelimPos, 0, currRightDelimPos + kDelimitorWidth, 0);
                g.DrawLine(borderPen, currRightDelimPos, Height - 1, currRightDelimPos + kDelimitorWidth, Height - 1);
			}

			System.Drawing.Drawing2D.GraphicsContainer gcontainer = g.BeginContainer();

			g.TranslateTransform(pos, 0);
			g.DrawPath(delimitorPen, rightDelimGrPath);
			g.FillPath(delimitorBrush, rightDelimGrPath);
			g.EndContainer(gcontainer);

			currRightDelimPos = pos;
		}
 
        /// <summary>
        /// Decides what an acting tick does: move the cursor when true, call TimerTick when false.
        /// </summary>
        public bool AutoPlayEnabled
        {
            get
            {
                return autoPlayEnabled;
            }
            set
            {
                autoPlayEnabled = value;
            }
       }

        // added on 06.04.04
        public bool IsPlaying()
        {
            // Reports the button's state, which can be true while no timer runs, as after
            // Play(true, false).
            return playPauseToggleButton.LogicalState;
        }

        /// <summary>
        /// The timer runs only when both flags are true; Play(true, false) shows the playing state
        /// without ticking. Needs the timers created in OnLoad.
        /// </summary>
        public void Play(bool play, bool autoPlay)
        {
            playPauseToggleButton.LogicalState = play;
			
			if (useAccurateTimer)
			{
				accurateTimer.Enabled = play & autoPlay;
			}
			else
			{
				timer2.Enabled = play & autoPlay;
			}
        }

        /// <summary>
        /// Reads and writes whichever timer is selected at the time of the call; switching
        /// UseAccurateTimer later does not carry the interval over.
        /// </summary>
        public int PlayInterval
		{
			get 
			{
				return GetPlayInterval();
			}
			set 
			{
				SetPlayInterval(value);
			}
		}	// end public Interval

        // Method added to allow extending VideoTrackBar
        public int GetPlayInterval()
        {
            if (useAccurateTimer)
            {
                return accurateTimer.Interval;
            }
            return (int)timer2.Interval;
        }

        // Method added to allow extending VideoTrackBar
        public void SetPlayInterval(int interval)
        {
            // Zero or negative intervals are ignored.
            if (interval > 0)
            {
				if (useAccurateTimer)
				{
					accurateTimer.Interval = interval;
				}
				else
				{
					timer2.Interval = interval;
				}
            }
		} 

		// added on 21.02.2005
		public void SetNormalPlaybackRate()
		{
			// Keeps only the direction: a cursorSens of -3 becomes -1.
			playbackRate = 0;			// no speedup
			cursorSens = (cursorSens>0)?1:-1;	// normal speed in both directions
		}

		// added on 14.02.2005
		// Incrementa o decrementa la costante di velocizzazione per l'accurateTimer, 0 normale
		public void IncOrDecPlaybackRate(int deltaRate)
		{
			// One continuous speed scale: while playbackRate is above 0, or it is 0 at normal
			// speed and delta is positive, the delta changes playbackRate, which slows playback by
			// skipping ticks, within 0..99. Otherwise the delta changes the magnitude of
			// cursorSens, so from rate 0 and sens 1, a delta of -1 gives sens 2 (faster forward),
			// from sens -1 it gives -2, and positive deltas bring the magnitude back toward 1.
			// cursorSens changes only while its magnitude is below 10.
			if ( (playbackRate>0) || ((playbackRate==0) && (Math.Abs(cursorSens)==1) && (deltaRate>0)) )
			{
				int val = playbackRate+deltaRate;
				if (val>=0 && val<100)
				{
					playbackRate = val;
				}
			}
			else
			{
				if (cursorSens < 0 && cursorSens > -10)
				{
					cursorSens += deltaRate;
				}
				else if (cursorSens > 0  && cursorSens < 10)
				{
					cursorSens -= deltaRate;
				}
			}
		}

		/// <summary>
		/// Values outside the delimitors or equal to the current one are ignored silently, and no
		/// event is raised.
		/// </summary>
		public long CursorValue
		{
			get
			{
				return currCursorValue;
			}
			set
			{
                if ((value >= leftLimitValue) && (value <= rightLimitValue) && (value != currCursorValue))
                {
                    Graphics g = GetGraphics();
                    MoveCursor(g, value);
                    DisposeGraphics(g);
                }
			}
		}

        /// <summary>
        /// The step must be nonzero, since CalculateChangeableCotes divides by it.
        /// </summary>
        public long CursorValueStep
        {
            get
            {
                return cursorValueStep;
            }
            set
            {
                this.cursorValueStep = value;
                CalculateChangeableCotes();
            }
        }

		public void GetCursorRange(out long mini, out long maxi)
		{
			mini = minValue;
			maxi = maxValue;
		}

		/// <summary>
		/// The delimitors are only narrowed to fit the new scale, never widened, and the cursor is
		/// neither moved nor redrawn here; the new scale appears on the next paint or resize. A
		/// range such as (100, 100) gets deltaValue 1.
		/// </summary>
		public void SetCursorRange(long mini, long maxi)
		{
			minValue = mini;
            if (mini > leftLimitValue)
            {
				leftLimitValue = mini;
            }
			maxValue = maxi;
            if (maxi < rightLimitValue)
            {
                rightLimitValue = maxi;
            }
            deltaValue = maxValue - minValue;

            if (deltaValue == 0)
            {
                deltaValue = 1;
            }

			// once the range is set, the values concerning mouse are calculated
            CalculateChangeableCotes();
        }

        /// <summary>
        /// Sign sets the direction; a magnitude above 1 multiplies each move.
        /// </summary>
        public void SetCursorSens(int sens)
        {
            cursorSens = sens;
        }

        public int GetCursorSens()
        {
            return cursorSens;
        }

        public void ChangeCursorSens()
        {
            cursorSens *= -1;
        }

        public void SetLoopMode(bool on)
        {
            loopOn = on;
        }

        public bool IsInLoopMode()
        {
            return loopOn;
        }

        /// <summary>
        /// Clamps before drawing: below minValue gives minValue, and above the right limit gives
        /// one step below it, so with the right limit at 100 and step 10, setting 150 gives 90.
        /// Redraws the delimitor but raises no event and does not check the cursor.
        /// </summary>
        public long LeftLimitValue
        {
            get
            {
                return leftLimitValue;
            }
            set
            {
                if ( value < minValue )
                {
                    leftLimitValue = minValue;
                }
                else if ( value > rightLimitValue )
                {
                    leftLimitValue = rightLimitValue - cursorValueStep;
                }
                else
                {
                    leftLimitValue = value;
                }

                Graphics g = GetGraphics();
                MoveLeftDelimitor(g, leftLimitValue);
                DisposeGraphics(g);
            }
        } 

        /// <summary>
        /// Used by mouse drags so listeners see each move.
        /// </summary>
        private void SetLeftDelimitorValue(long value)
        {
            LeftLimitValue = value;
            SignalLeftDelimitorValue(CursorEventArgs.CursorState.Move);
        }

        private void SignalLeftDelimitorValue(CursorEventArgs.CursorState cursorState)
        {
            if (NewLeftDelimitorValue!=null)
            {
                CursorEventArgs e = new CursorEventArgs((float)leftLimitValue,cursorState);
                NewLeftDelimitorValue(this,e);
            }
        }

        /// <summary>
        /// Clamps like LeftLimitValue: above maxValue gives maxValue, and below the left limit
        /// gives one step above it.
        /// </summary>
        public long RightLimitValue
        {
            get
            {
                return rightLimitValue;
            }
            set
            {
                if ( value > maxValue )
                {
                    rightLimitValue = maxValue;
                }
                else if ( value < leftLimitValue )
                {
                    rightLimitValue = leftLimitValue + cursorValueStep;
                }
                else
                {
                    rightLimitValue = value;
                }

                Graphics g = GetGraphics();
                MoveRightDelimitor(g, rightLimitValue);
                DisposeGraphics(g);
            }
        } 

        private void SetRightDelimitorValue(long value)
        {
            RightLimitValue = value;
            SignalRightDelimitorValue(CursorEventArgs.CursorState.Move);
        }

        private void SignalRightDelimitorValue(CursorEventArgs.CursorState cursorState)
        {
            if (NewRightDelimitorValue!=null)
            {
                CursorEventArgs e = new CursorEventArgs((float)rightLimitValue,cursorState);
                NewRightDelimitorValue(this,e);
            }
        }

        /// <summary>
        /// Both limits are inclusive.
        /// </summary>
        public bool IsInsideDelimitors(long value)
        {
            return ((value >= leftLimitValue) && (value <= rightLimitValue));
        }

        /// <summary>
        /// Simulates a forward toggle button high click
        /// </summary>
		private void forwardToggleButton_Click(object sender, System.EventArgs e)
		{
			// When paused, a click also moves the cursor once in the new direction, following
			// loopOn; while playing, the new direction applies from the next tick.
			cursorSens = 1;
            if (ReactOnAction != null) 
                ReactOnAction(Action_Forward, null);

			if (!playPauseToggleButton.LogicalState)
                UpdateCursor();
		}

        /// <summary>
        /// Simulates a backward toggle button high click
        /// </summary>
		private void backwardToggleButton_Click(object sender, System.EventArgs e)
		{
			// Same as forward but sets the direction to -1.
			cursorSens = -1;
            if (ReactOnAction != null) 
				ReactOnAction(Action_Backward, null);

			if (!playPauseToggleButton.LogicalState)
                UpdateCursor();
		}

        /// <summary>
        ///  Simulates a play/pause toggle button high click
        /// </summary>
        private void playPauseToggleButton_Click(object sender, System.EventArgs e)
        {
            // A true LogicalState is treated as the play state. When playing starts, listeners are
            // told before the timer starts; when it stops, the timer is stopped before listeners
            // are told. The timer starts even with autoPlayEnabled false, and DoTimerTick then
            // calls TimerTick.
            if (playPauseToggleButton.LogicalState)
            {
                if (ReactOnAction != null)
                    ReactOnAction(Action_Play, null);

				if (useAccurateTimer)
				{
					accurateTimer.Enabled = true;
				}
				else
				{
					timer2.Enabled = true;
				}
			}
			else
			{
				if (useAccurateTimer)
				{
					accurateTimer.Enabled = false;
				}
				else
				{
					timer2.Enabled = false;
				}
				if (ReactOnAction != null)
					ReactOnAction(Action_Pause, null);
			}
        }

        /// <summary>
        /// The tick result is not used by this timer.
        /// </summary>
        private void timer2_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            DoTimerTick();           
        }

        // The return value means that the last event was actually processed (ticked)
        // Please Note that it does not means that if playback is on this event will be 
        // signaled on time, but only that UpdateCursor was called
        private void accurateTimer_Elapsed(object sender, TimerEventArgs e)
        {
            // Hands the tick result back to the accurate timer through the event args.
            e.Processed = DoTimerTick();
        }

        /// <summary>
        /// Only sends next tick event if last one was already processed.
        /// The resulting (Read/Write) behaviour has to be thread-safe
        /// <see cref="LineElement.FlushCache"/> and <see cref="LineElement.HandleNewCursor"/> for the basic protocol
        /// <see cref="TimerTickDlg" /> for reference
        /// This option is most useful when using accurateTimer to avoid many consecutive events
        /// </summary>
        public bool SignalOnlyIfLastTickProcessed
        {
            // Also resets the busy flag, so the first tick after changing the mode is never
            // skipped.
            set { signalOnlyIfLastTickProcessed = value; lastTickEventProcessed = true; }
            get { return signalOnlyIfLastTickProcessed; }
        }

        /// <returns>
        /// whether the cursor update of this tick was processed
        /// </returns>
        private bool DoTimerTick()
        {
            // Ticks while the button shows paused do nothing and report false.
            if (!playPauseToggleButton.LogicalState) return false;

            bool processed = false;
            // With playbackRate 2: tick 1 acts and sets the counter to 2, tick 2 sets it to 1,
            // tick 3 to 0, and tick 4 acts again, so the cursor moves on every third tick. Skipped
            // ticks and TimerTick calls return false.
            if (playbackRateCounter == 0)
            {
                if (autoPlayEnabled)
                {
                    if (!signalOnlyIfLastTickProcessed || lastTickEventProcessed)
                    {
                        // Marked busy around the update so a tick arriving meanwhile is skipped
                        // when SignalOnlyIfLastTickProcessed is on.
                        lastTickEventProcessed = false;
                        processed = UpdateCursor();
                        lastTickEventProcessed = true;
                    }

                }
                else if (TimerTick != null)
                    TimerTick();
                playbackRateCounter = playbackRate;
            }
            else
                playbackRateCounter--;
            return processed;
        }

        // The return value comes from the client's handler of the "NewCursorValue" event.
        private bool UpdateCursor()
        {
            // Without looping, with limits 0 and 100, step 10 and sens 3, the cursor at 90
            // computes 120, stops at 100 and sens becomes -3, so the next tick moves back to 70.
            // With looping, 120 wraps to 0.
            long value = currCursorValue + cursorValueStep * cursorSens;
            if (loopOn)
            {
                if (value > rightLimitValue) value = leftLimitValue;
                else if (value < leftLimitValue) value = rightLimitValue;
            }
            else
            {
                if (value > rightLimitValue) { value = rightLimitValue; cursorSens *= -1; }
                else if (value < leftLimitValue) { value = leftLimitValue; cursorSens *= -1; }
            }
            return this.SetCursorValue2(value);
        }

		protected override void OnMouseEnter(EventArgs e)
		{
			// Estimates the pointer's x inside this control by subtracting the form's and this
			// control's locations from the screen position.
			int mx = Control.MousePosition.X - this.FindForm().Location.X - this.Location.X;
			ChangeCursor(mx, 0);
			base.OnMouseEnter (e);
		}

		protected override void OnMouseHover(EventArgs e)
		{
			int mx = Control.MousePosition.X - this.FindForm().Location.X - this.Location.X;
			ChangeCursor(mx, 0);
			base.OnMouseHover (e);
		}

		/// <summary>
		/// Hit-tests in order: cursor (within 2 pixels of currPos), then the left delimitor centred
		/// two pixels left of its pixel, then the right one centred two pixels right of its pixel.
		/// A hit shows the hand cursor and a tooltip with the formatted value; a miss clears both.
		/// </summary>
		protected void ChangeCursor(int mx, int my)
		{
            int y = mx - currPos;
            int dl = Math.Abs(currLeftDelimPos - kDelimitorHalfWidth - mx);
            int dr = Math.Abs(mx - currRightDelimPos - kDelimitorHalfWidth);
			if ((y >= -kHalfCursorWidth) && (y <= kHalfCursorWidth))
			{
				this.Cursor = Cursors.Hand;
				handCursor = true;
				ComponentResourceManager resources = new ComponentResourceManager(typeof(VideoTrackBar2));
				toolTip1.SetToolTip(this, GetCursorValueString(currCursorValue));
			}
			else if ((dl>=0)&&(dl<=kDelimitorHalfWidth))
			{
				this.Cursor = Cursors.Hand;
				handCursor = true;
				ComponentResourceManager resources = new ComponentResourceManager(typeof(VideoTrackBar2));
				toolTip1.SetToolTip(this, GetCursorValueString(leftLimitValue));
			}
			else if ((dr>=0)&&(dr<=kDelimitorHalfWidth))
			{
				this.Cursor = Cursors.Hand;
				handCursor = true;
				ComponentResourceManager resources = new ComponentResourceManager(typeof(VideoTrackBar2));
				toolTip1.SetToolTip(this, GetCursorValueString(rightLimitValue));
			}
			else
			{
				toolTip1.SetToolTip(this, null);
				this.Cursor = Cursors.Default;
				handCursor = false;
			}
		}

		/// <summary>
		/// Restores the default cursor only if the hand cursor was set by a hit test.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			if (handCursor)
			{
				this.Cursor = Cursors.Default;
				handCursor = false;
			}
		
			base.OnMouseLeave (e);
		}

		/// <summary>
		/// The cursor grab zone here is 4 pixels either side of currPos, wider than the hover zone
		/// in ChangeCursor. The cursor has priority over the delimitors. In all three cases the
		/// panel is sized for the right limit's text before the current value is shown.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
            int d = e.X - currPos;
			if ((d > -kCursorWidth) && (d < kCursorWidth))
			{
				cursorMove = true;
				SignalCursorValue(CursorEventArgs.CursorState.FirstSelect);

				// added 2005.06.07 for friendly mobile panel
				if (MobileValuePanelEnabled)
				{
					valueForm = ValueForm.CreateAndShow(MobileValuePanelBackColor , MobileValuePanelForeColor , MobileValuePanelOpacity);
					valueForm.SizeFor(GetCursorValueString(rightLimitValue));
					valueForm.SetOptimalLocation(this.PointToScreen(e.Location));
					valueForm.ValueText = GetCursorValueString(currCursorValue);
				}
			}
            else if ((d = Math.Abs(currLeftDelimPos - kDelimitorHalfWidth - e.X)) >= 0 && d <= kDelimitorHalfWidth)
            {
                leftDelimitorMove = true;
				SignalLeftDelimitorValue(CursorEventArgs.CursorState.FirstSelect);
				if (MobileValuePanelEnabled)
				{
					valueForm = ValueForm.CreateAndShow(MobileValuePanelBackColor , MobileValuePanelForeColor , MobileValuePanelOpacity);
					valueForm.SizeFor(GetCursorValueString(rightLimitValue));
					valueForm.SetOptimalLocation(this.PointToScreen(e.Location));
					valueForm.ValueText = GetCursorValueString(leftLimitValue);
				}
			}
			else if ((d = Math.Abs(e.X - currRightDelimPos - kDelimitorHalfWidth)) >= 0 && d <= kDelimitorHalfWidth)
			{
				rightDelimitorMove = true;
				SignalRightDelimitorValue(CursorEventArgs.CursorState.FirstSelect);
				if (MobileValuePanelEnabled)
				{
					valueForm = ValueForm.CreateAndShow(MobileValuePanelBackColor , MobileValuePanelForeColor , MobileValuePanelOpacity);
					valueForm.SizeFor(GetCursorValueString(rightLimitValue));
					valueForm.SetOptimalLocation(this.PointToScreen(e.Location));
					valueForm.ValueText = GetCursorValueString(rightLimitValue);
				}
			}
			
			base.OnMouseDown (e);
		}

		
		/// <summary>
		/// Pixel to value, the inverse of RefreshCursor: with the example geometry, x 184 gives
		/// (184-37)*5000/295 = 2491. The value is then snapped to whole steps from the current
		/// value; a move under half a step does nothing.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
        {
			long mouseValue;
			if (cursorMove)
			{
				mouseValue = minValue + (e.X - cCurrMinPos) * deltaValue / currRangePos;
				if (GetFiniteMouseValue(ref mouseValue,currCursorValue) && mouseValue >= leftLimitValue && mouseValue <= rightLimitValue )
				{
					SetCursorValue2(mouseValue);
					if (valueForm != null)
					{
						valueForm.SetOptimalLocation(this.PointToScreen(e.Location));
						valueForm.ValueText = GetCursorValueString(currCursorValue);
					}
				}
			}
            else if (leftDelimitorMove)
            {
                mouseValue = minValue + (e.X - cCurrMinPos + kDelimitorHalfWidth) * deltaValue / currRangePos;
				// The pixel offsets undo those in RefreshLeftDelimitor and RefreshRightDelimitor;
				// the left delimitor cannot pass the cursor to the right, nor the right one pass
				// it to the left.
				if (GetFiniteMouseValue(ref mouseValue,leftLimitValue) && mouseValue <= currCursorValue)
                {
                    SetLeftDelimitorValue(mouseValue);
					if (valueForm != null)
					{
						valueForm.SetOptimalLocation(this.PointToScreen(e.Location));
						valueForm.ValueText = GetCursorValueString(leftLimitValue);
					}
				}
            } 
			else if (rightDelimitorMove)
			{
				mouseValue = minValue + (e.X - cCurrMinPos - kHalfCursorWidth - kDelimitorHalfWidth) * deltaValue / currRangePos;
				if (GetFiniteMouseValue(ref mouseValue,rightLimitValue) && mouseValue >= currCursorValue)
				{
					SetRightDelimitorValue(mouseValue);
					if (valueForm != null)
					{
						valueForm.SetOptimalLocation(this.PointToScreen(e.Location));
						valueForm.ValueText = GetCursorValueString(rightLimitValue);
					}
				}
			}
			else
			{
				// Only outside a drag does the hover hit test run and the base handler get the
				// move.
				ChangeCursor(e.X, e.Y);
				base.OnMouseMove (e);
			}
		}

		// Changes the given mousevalue to be an integral number of currValue and cursorValueStep
		// returns false if difference between mouseValue and currValue is within half a step
		private bool GetFiniteMouseValue(ref long mouseValue,long currValue)
		{
			// A drag of half a step or less is ignored: with step 10, a diff of 5 gives 10, not
			// above 10, so it returns false and leaves mouseValue unchanged.
			long diff = mouseValue - currValue;
			if (2*diff>cursorValueStep || 2*diff<(-cursorValueStep))
			{
				// Rounds the drag distance to the nearest whole step. With step 10: diff 23 gives
				// 46/10=4, (4+1)/2=2, so +20; diff 27 gives 5, then 3, so +30; diff -23 gives -4
				// (division truncates toward zero), then (-4-1)/2=-2, so -20.
				if (diff>0)
					mouseValue = currValue + (((int)(2*diff/cursorValueStep)+1)/2) * cursorValueStep;
				else
					mouseValue = currValue + (((int)(2*diff/cursorValueStep)-1)/2) * cursorValueStep;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Any mouse up that ends no delimitor drag, even a click that never grabbed the cursor,
		/// raises LastSelect on NewCursorValue.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
            if(leftDelimitorMove)
            {
                leftDelimitorMove = false;
				SignalLeftDelimitorValue(CursorEventArgs.CursorState.LastSelect);
			}
            else if(rightDelimitorMove)
            {
                rightDelimitorMove = false;
				SignalRightDelimitorValue(CursorEventArgs.CursorState.LastSelect);
			}
            else
            {
                cursorMove = false;
				SignalCursorValue(CursorEventArgs.CursorState.LastSelect);
            }

			// added on 2005.06.07
			if (valueForm != null)
			{
				// The panel is closed and dropped so the next drag creates a new one.
				valueForm.KillForm();
				valueForm = null;
			}
			
			if (handCursor)
			{	
				this.Cursor = Cursors.Default;
				handCursor = false;
			}

			base.OnMouseUp (e);
        }

		// the main programs can set MobileValueFormat in order to format the 
		// message shown in the valueform according to the current frame number and
		// frame rate. For instance Hour:Min:Sec;FrameInSec or Frame# ecc...
		private string GetCursorValueString(long cursorValue)
		{
			// Used for tooltips and the value panel alike, so a formatter changes both.
			if (MobileValueFormat != null)
				return MobileValueFormat(cursorValue);
			else
				return cursorValue.ToString();
		}

    }
}
