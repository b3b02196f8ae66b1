/*
 * Hosts a kinegram view as a scrollable control inside a host UserControl, and adds itself to the
 * host's controls when it is built. Its display switches are not stored in the view. They are read
 * from and written to the host's preferences, as Key/Value bool pairs in three groups, and every
 * write repaints the view. The image and time values come from the kinegram's document, and each
 * reads 0 when there is no document. Key events keep track of whether Ctrl and Shift are down, and
 * Escape clears them. The context menu is created in Init and rebuilt by the kinegram each time it
 * opens, so Init must be called after construction.
 */
using System;
using System.Collections.Generic;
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
using Ralralin.UserControls;

namespace Ralralin.Document_Forms.Kine_Forms
{
    public partial class KineContainer : ScrollableControl
    {
        /// <summary>
        /// The host control. The preferences are reached only when it is a KineUserControl.
        /// </summary>
        protected UserControl container;
        protected IDocument thisDoc;
        protected bool updateEnabled;
        Kinegram kine;
        protected int imStep;
        /// <summary>
        /// This field is static, so its value is shared by every view. Setting it through one view
        /// changes it for all of them.
        /// </summary>
        protected static bool allowScndFunctionLeftMouseBut = true;
        protected bool useCommonImageSequence;
        private bool controlDown;
        private ToolTip toolTip;

        bool shiftKeyDown;
        bool ctrlKeyDown;

        protected bool canProcessCmdKeys;
        ContextMenuStrip _kineContextMenu;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public KineContainer(UserControl hostContainer, Kinegram kine, Rectangle kineArea) :
            this(hostContainer, kine, kineArea.Left, kineArea.Top, kineArea.Width, kineArea.Height)
        {
        }
        /// <summary>
        /// thisDoc is taken from the kinegram here only. Setting Kine later leaves it pointing at
        /// this first document, and a null kinegram leaves it null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KineContainer(UserControl hostContainer, Kinegram kine,
                                   int left, int top, int width, int height)
        {
            container = hostContainer;
            thisDoc = kine?.Document;
            // The bounds are set before the control is added to the host, so it appears at its
            // final place. A null host leaves the control unattached.
            Bounds = new Rectangle(left, top, width, height);
            Kine = kine;
            hostContainer?.Controls.Add(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Init()
        {
            InitializeContextMenu();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the reference is dropped. The setter assigns the field and disposes
                // nothing.
                this.Kine = null;
            }
            base.Dispose(disposing);
        }
        public Kinegram Kine
        {
            get { return kine; }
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
            // Stored inverted in the Key of MainPreferences. Setting it to true writes false, and
            // the getter turns that back into true. With no KineUserControl host, the default pair
            // (false, false) makes this read true and the other switches read false.
            get { return !Preference(PreferencesEnum.MainPreferences).Key; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetPreference(PreferencesEnum.MainPreferences, !value, null);
            }
        }
        public virtual bool TrajectoriesVisible
        {
            // MainPreferences Value holds the trajectories switch. VariousPreferences holds the
            // animated kinegram (Key) and the kinegram at image (Value), and MiscPreferences holds
            // the markers (Key) and their texts (Value).
            get { return Preference(PreferencesEnum.MainPreferences).Value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetPreference(PreferencesEnum.MainPreferences, null, value);
            }
        }
        public virtual bool AnimatedKinegramVisible
        {
            get { return Preference(PreferencesEnum.VariousPreferences).Key; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetPreference(PreferencesEnum.VariousPreferences, value, null);
            }
        }
        public virtual bool KineAtImVisible
        {
            get { return Preference(PreferencesEnum.VariousPreferences).Value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetPreference(PreferencesEnum.VariousPreferences, null, value);
            }
        }
        public virtual bool MarkersAtImVisible
        {
            get { return Preference(PreferencesEnum.MiscPreferences).Key; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetPreference(PreferencesEnum.MiscPreferences, value, null);
            }
        }
        public virtual bool MarkersTextsAtImVisible
        {
            get { return Preference(PreferencesEnum.MiscPreferences).Value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetPreference(PreferencesEnum.MiscPreferences, null, value);
            }
        }

        /// <summary>
        /// The view's display choices are the preferences of its host, those its context menu sets.
        /// </summary>
        KeyValuePair<bool, bool> Preference(PreferencesEnum group)
        {
            // Falls back to (false, false) when the host is missing or of another type.
            return (container as KineUserControl)?.GetPreferences(group) ?? new KeyValuePair<bool, bool>(false, false);
        }
        /// <summary>
        /// Each caller sets one half of a pair and passes null for the other half. The view is
        /// invalidated even when there is no host to store the value.
        /// </summary>
        void SetPreference(PreferencesEnum group, bool? key, bool? value)
        {
            (container as KineUserControl)?.SetPreferences(group, key, value);
            Invalidate();
        }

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
            // Uses the view's own current time, with the view itself as the time source.
            UpdateCurrentTime(CurrentTime, this, alllwaysRefresh);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateCurrentTime(double CurrentTime, object timeSrcObj, bool alllwaysRefresh = false)
        {
            // Every time update ends in a repaint, whatever time or source is passed.
            Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnStepChanged(int step)
        {
        }

        public bool AllowScndFunctionLeftMouseBut
        {
            get { return allowScndFunctionLeftMouseBut; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                allowScndFunctionLeftMouseBut = value;
            }
        }

        public bool UseCommonImageSequence
        {
            get { return useCommonImageSequence; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                useCommonImageSequence = value;
            }
        }

        /// <summary>
        /// Each reads 0 without a document. DBTime and FNTime go through the virtual DBImag and
        /// FNImag, so a subclass that overrides those also changes the times.
        /// </summary>
        protected virtual int DBImag { get { return thisDoc != null ? thisDoc.DBImag : 0; } }
        protected virtual double DBTime { get { return thisDoc != null ? thisDoc.cImTime(DBImag) : 0; } }
        protected virtual int FNImag { get { return thisDoc != null ? thisDoc.FNImag : 0; } }
        protected virtual double FNTime { get { return thisDoc != null ? thisDoc.cImTime(FNImag) : 0; } }
        protected virtual int CurrentImage { get { return thisDoc != null ? thisDoc.GetCurrentImage() : 0; } }
        public virtual double CurrentTime { get { return thisDoc != null ? thisDoc.GetCurrentTime() : 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RebuildKinegram(bool refreshNow)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseEnter(EventArgs e)
        {
            // the view under the mouse takes the keys
            base.OnMouseEnter(e);
            // Records whether the focus change succeeded, so command keys are taken only by a view
            // that holds the focus.
            canProcessCmdKeys = Focus();
        }

        public ToolTip ToolTipObj { get { return toolTip; } [MethodImpl(MethodImplOptions.NoInlining)] set { toolTip = value; } }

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
        public bool CtrlShiftKeysDown { get { return CtrlKeyDown && ShiftKeyDown; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CtrlShiftKeysClear()
        {
            // Clears all three modifier flags at once. Escape reaches it through OnEscapeKeyDown.
            ctrlKeyDown = shiftKeyDown = controlDown = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The flags follow the modifier state carried by each key event. For example, pressing
            // Shift while Ctrl is held gives Control true and Shift true, so CtrlShiftKeysDown
            // becomes true.
            ctrlKeyDown = controlDown = e.Control;
            shiftKeyDown = e.Shift;
            base.OnKeyDown(e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape is caught before normal key handling and is reported as handled, so the base
            // never sees it.
            if (keyData == Keys.Escape)
            {
                OnEscapeKeyDown();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Escape lets go of the modifier keys the view holds as down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnEscapeKeyDown()
        {
            CtrlShiftKeysClear();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Releasing Ctrl gives an event whose Control is false, which clears the Ctrl flag.
            ctrlKeyDown = controlDown = e.Control;
            shiftKeyDown = e.Shift;
            base.OnKeyUp(e);
        }
        public bool CanProcessCmdKeys { get { return canProcessCmdKeys; } }

        public ContextMenuStrip KineContextMenu
        {
            get { return _kineContextMenu; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                // The handler is detached from the old menu before it is attached to the new one.
                // Otherwise a replaced menu would keep calling the handler, or one menu could end
                // up with two handlers.
                if (_kineContextMenu != null)
                    _kineContextMenu.Opening -= KineContextMenu_Opening;
                _kineContextMenu = value;
                if (value != null)
                    value.Opening += KineContextMenu_Opening;
                // Assigning ContextMenuStrip makes WinForms show this menu on a right-click.
                ContextMenuStrip = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void InitializeContextMenu()
        {
            KineContextMenu = new ContextMenuStrip();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateContextMenuItems()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void KineContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // the kinegram builds the menu of what lies under the cursor
            ContextMenuStrip menu = (ContextMenuStrip)sender;
            // The old items are removed, so items from the last opening do not pile up. Kine is
            // converted from screen to client coordinates before it is used.
            menu.Items.Clear();
            Kine?.BuildContextMenu(menu, PointToClient(Cursor.Position));
            // An empty menu is not shown. When the kinegram is null or adds no items, the opening
            // is cancelled.
            e.Cancel = menu.Items.Count == 0;
        }
    }
}
