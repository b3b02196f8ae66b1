using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ralralin.Document_Forms.Kine_Forms;

using Ralralin;
using Ralralin.Utility_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Kine_Class;

namespace Ralralin.Document_Forms.Kine_Forms
{
    /// <summary>
    /// Base control for every movement view. It holds the shared keyboard state, mouse options and
    /// context menu, plus the hooks that derived views override for drawing and timing.
    /// </summary>
    public partial class KineContainer : ScrollableControl
    {
        protected UserControl container;
        protected IDocument thisDoc;
        protected bool updateEnabled;
        Kinegram kine;
        protected int imStep;
        /// <summary>
        /// This is static, so the setting is shared by every view at once, not kept per view.
        /// </summary>
        protected static bool allowScndFunctionLeftMouseBut = true;
        protected bool useCommonImageSequence;
        private bool controlDown;
        private ToolTip toolTip;

        bool shiftKeyDown;
        bool ctrlKeyDown;

        protected bool canProcessCmdKeys;
        ContextMenuStrip _kineContextMenu;


        /// <summary>
        /// Unpacks the rectangle into position and size, then passes them to the main constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KineContainer(UserControl hostContainer, Kinegram kine, Rectangle kineArea) :
            this(hostContainer, kine, kineArea.Left, kineArea.Top, kineArea.Width, kineArea.Height)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KineContainer(UserControl hostContainer, Kinegram kine,
                                   int left, int top, int width, int height)
        {
            container = hostContainer;
            thisDoc = kine?.Document;
            Bounds = new Rectangle(left, top, width, height);
            Kine = kine;
            hostContainer?.Controls.Add(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Init()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing Kine through its setter gives the setter a chance to detach whatever
                // handlers it attached to the old model before the base control is disposed.
                this.Kine = null;
            }
            base.Dispose(disposing);
        }
        public Kinegram Kine
        {
            get { return kine; }
            // Only derived views may swap the model, so the handlers hooked to its lists stay
            // owned by the view.
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                kine = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void MarkersDef_ListChanged(object sender, BindingListChangeEventArgs e)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Segments_ListChanged(object sender, BindingListChangeEventArgs e)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnFPChanged(DocClasses.AD_Classes.CForcePlate fp)
        {
        }

        public virtual bool AllKinegramsVisible
        {
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual bool TrajectoriesVisible
        {
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual bool AnimatedKinegramVisible
        {
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual bool KineAtImVisible
        {
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual bool MarkersAtImVisible
        {
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual bool MarkersTextsAtImVisible
        {
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Derived views read this to decide whether time or step changes redraw the scene at once.
        /// </summary>
        public virtual bool UpdateEnabled
        {
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateCurrentTime(bool alllwaysRefresh = false)
        {
        }
        /// <summary>
        /// timeSrcObj names the sender of the time change, so a view can skip changes it sent
        /// itself. alllwaysRefresh forces a redraw even when the time has not changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateCurrentTime(double CurrentTime, object timeSrcObj, bool alllwaysRefresh = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnStepChanged(int step)
        {
        }

        public bool AllowScndFunctionLeftMouseBut
        {
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool UseCommonImageSequence
        {
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// DB and FN pairs give the first and last image index and time of the data range. Derived
        /// views override them to match their own data source.
        /// </summary>
        protected virtual int DBImag { get { return 0; } }
        protected virtual double DBTime { get { return 0; } }
        protected virtual int FNImag { get { return 0; } }
        protected virtual double FNTime { get { return 0; } }
        protected virtual int CurrentImage { get { return thisDoc != null ? thisDoc.GetCurrentImage() : 0; } }
        public virtual double CurrentTime { get { return 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RebuildKinegram(bool refreshNow)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseEnter(EventArgs e)
        {
        }

        public ToolTip ToolTipObj { get { return toolTip; } [MethodImpl(MethodImplOptions.NoInlining)] set { toolTip = value; } }

        /// <summary>
        /// These flags follow key down and key up events, not the live keyboard state.
        /// CtrlShiftKeysClear resets them when a key-up is missed, for example after focus is lost.
        /// </summary>
        public bool ShiftKeyDown
        {
            get
            {
                return shiftKeyDown;
            }
        }
        public bool CtrlKeyDown
        {
            get
            {
                return ctrlKeyDown;
            }
        }
        /// <summary>
        /// True only while both modifier flags are set.
        /// </summary>
        public bool CtrlShiftKeysDown { get { return CtrlKeyDown && ShiftKeyDown; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CtrlShiftKeysClear()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyDown(KeyEventArgs e)
        {
        }
        /// <summary>
        /// Runs before the normal key handling, so keys such as Escape can be caught even when a
        /// child control has focus. Anything this view does not handle is passed to the base.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnEscapeKeyDown()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyUp(KeyEventArgs e)
        {
        }
        /// <summary>
        /// Read-only outside the class. It tells callers whether this view is currently handling
        /// command keys.
        /// </summary>
        public bool CanProcessCmdKeys { get { return canProcessCmdKeys; } }

        public ContextMenuStrip KineContextMenu
        {
            get { return _kineContextMenu; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void InitializeContextMenu()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateContextMenuItems()
        {
        }
        /// <summary>
        /// Called as the context menu opens, so menu items reflect the current view state. Setting
        /// e.Cancel stops the menu from showing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void KineContextMenu_Opening(object sender, CancelEventArgs e)
        {
        }
    }
}
