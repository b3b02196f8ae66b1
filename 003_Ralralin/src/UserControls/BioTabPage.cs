/*
 * Extends a tab page with optional close and submenu buttons, a hosted capture view or graphics
 * view, and the ability to move its content into a separate form or another control. The two
 * buttons are built the first time the page is entered. CreateButtons then adds or removes them
 * from Controls according to the visibility flags and places them near the right edge of the first
 * child control, or of the page when it has no children. CreateCaptureHostController and
 * CreateMultiViewersHost each add one docked, initially hidden host, and AddCaptureControl and
 * AddControl place further controls inside that host. The close button, the focus handlers on
 * added controls and the detached form's closing handler share the senderIsClosing flag, which
 * decides whether closing that form also removes the page from its TabControl.
 */
using Ralralin.CaptureUserControls;
using Ralralin.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public partial class BioTabPage : TabPage
    {
        /// <summary>
        /// Raised when the close button is clicked. A handler sets Cancel to keep the page;
        /// otherwise the page removes itself from its parent TabControl. With no subscriber,
        /// clicking the close button does nothing.
        /// </summary>
        public event EventHandler<CancelEventArgs> TabCloseRequest;
        public event EventHandler<EventArgs> TabmenuRequest;
        public event EventHandler<TabPageContentMoveEventArgs> TabPageContentMove;
        private Button close;
        private Button submenu;
        /// <summary>
        /// Gates ShowTabContentInNewForm and ShowTabContentInControl; pages start moveable until
        /// MoveablePage is set to false.
        /// </summary>
        private bool moveable = true;
        private bool closeButtonVisible;
        private bool submenuButtonVisible;
        /// <summary>
        /// Created once by CreateCaptureHostController and exposed as CaptureHostController; while
        /// it is null, AddCaptureControl returns without doing anything.
        /// </summary>
        private CaptureHostUserControl captureHostView;
        /// <summary>
        /// Created once by CreateMultiViewersHost; AddControl returns early while it is null.
        /// </summary>
        private GraphicsUserControl multiViewersView;
        private bool creatingButtons = false;
        /// <summary>
        /// When true, closing the detached content form also removes this page. It is set by a
        /// confirmed close click and by focus leaving an added control while the host itself holds
        /// focus. It is cleared whenever an added control is entered.
        /// </summary>
        private bool senderIsClosing = false;        

        /// <summary>
        /// None of the constructors create the buttons; they only record whether each should
        /// appear, and OnEnter builds them later.
        /// </summary>
        public BioTabPage(string text, bool closeButtonVisible): base(text)
        {
            this.DoubleBuffered = true;
            this.closeButtonVisible = closeButtonVisible;
            this.submenuButtonVisible = false;
        }
        public BioTabPage(string text, bool closeButtonVisible, bool submenuButtonVisible) : base(text)
        {
            this.DoubleBuffered = true;
            this.closeButtonVisible = closeButtonVisible;
            this.submenuButtonVisible = submenuButtonVisible;
        }
        public BioTabPage(string text) : base(text)
        {
            this.DoubleBuffered = true;
            this.closeButtonVisible = false;
            this.submenuButtonVisible = false;
        }

        /// <summary>
        /// Disposes the tab menu and both hosts only on an explicit Dispose, then lets the base
        /// class release the page. A menu already dropped by RemoveAdditionalButtons is no longer
        /// referenced here and is not disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.tabMenu != null)
                {
                    this.tabMenu.Dispose();
                }
                if (this.CaptureHostController != null)
                {
                    this.CaptureHostController.Dispose();
                }
                this.MultiViewersHost?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets whether the close button is visible or not
        /// </summary>
        /// 
        public bool CloseButtonVisible
        {
            set
            {
                // Before OnEnter has built the button, only the flag is stored and takes effect
                // when CreateButtons runs. This setter toggles Visible but does not add the button
                // to Controls or remove it.
                closeButtonVisible = value;

                if (close != null)
                    close.Visible = closeButtonVisible;
            }
            get
            {
                return closeButtonVisible;
            }
        }

        /// <summary>
        /// Gets the close button.
        /// </summary>
        public Button CloseButton
        {
            get
            {
                return (close);
            }
        }

        /// <summary>
        /// Places the close button TabPage_close_OffsetX pixels left of the first child's right
        /// edge and keeps its current Y. For example, a first child at X 0 with width 800 and an
        /// offset of 20 puts the button at X 780. With no children, the page's client right edge is
        /// used instead. The close field must already hold a button.
        /// </summary>
        private void SetCloseButtonLocation()
        {
            if (Controls.Count > 0)
                close.Location = new Point(Controls[0].Location.X + Controls[0].Size.Width - Constants.TabPage_close_OffsetX,
                                           close.Location.Y);
            else
                close.Location = new Point(ClientRectangle.Right - Constants.TabPage_close_OffsetX,
                                           close.Location.Y);
        }

        /// <summary>
        /// Asks subscribers first through TabCloseRequest. Only when none cancels does it mark the
        /// page as closing and remove it.
        /// </summary>
        private void close_Click(object sender, EventArgs e)
        {
            if (TabCloseRequest != null)
            {
                CancelEventArgs c = new CancelEventArgs();
                TabCloseRequest(this, c);

                if (!c.Cancel)
                {
                    this.senderIsClosing = true;
                    Close();
                }
            }
        }

        /// <summary>
        /// Removes the page from its parent's TabPages, so the page must currently sit inside a
        /// TabControl for the cast to succeed.
        /// </summary>
        public void Close()
        {
            ((TabControl) this.Parent).TabPages.Remove(this);
        }

        /// <summary>
        /// Sets whether the submenu button is visible or not
        /// </summary>
        /// 
        public bool SubmenuButtonVisible
        {
            set
            {
                // Same rule as CloseButtonVisible: before OnEnter only the flag is stored, and
                // afterwards only Visible changes.
                submenuButtonVisible = value;

                if (submenu != null)
                    submenu.Visible = submenuButtonVisible;
            }
            get
            {
                return submenuButtonVisible;
            }
        }

        /// <summary>
        /// Gets the submenu button.
        /// </summary>
        public Button SubmenuButton
        {
            get
            {
                return (submenu);
            }
        }

        /// <summary>
        /// Receives the first context menu strip gathered by CreateCaptureHostController.
        /// RemoveAdditionalButtons clears it, and Dispose disposes it.
        /// </summary>
        private ContextMenuStrip tabMenu = null;
        public ContextMenuStrip TabMenu
        {
            set
            {
                tabMenu = value;
            }
            get
            {
                return tabMenu;
            }
        }

        /// <summary>
        /// Uses the same anchoring as the close button, but moves a further TabPage_menu_OffsetX
        /// left when the submenu is visible, so the two buttons do not overlap. With a right edge
        /// of 800 and both offsets at 20, the submenu lands at X 760.
        /// </summary>
        private void SetSubmenuButtonLocation()
        {
            if (Controls.Count > 0)
                submenu.Location = new Point(Controls[0].Location.X + Controls[0].Size.Width -
                                             Constants.TabPage_close_OffsetX -
                                               (submenuButtonVisible ? Constants.TabPage_menu_OffsetX : 0),
                                             submenu.Location.Y);
            else
                submenu.Location = new Point(ClientRectangle.Right - Constants.TabPage_close_OffsetX -
                                             (submenuButtonVisible ? Constants.TabPage_menu_OffsetX : 0),
                                             submenu.Location.Y);
        }

        /// <summary>
        /// Opens the button's own ContextMenuStrip just below it, at the button's height, and
        /// attaches OnSubMenuClosing to that strip's Closed event. Does nothing while the submenu
        /// flag is false.
        /// </summary>
        private void submenu_Click(object sender, EventArgs e)
        {
            if (submenuButtonVisible)
            {
                submenu.ContextMenuStrip.Show(this.submenu, new Point(0, submenu.Height));
                submenu.ContextMenuStrip.Closed += OnSubMenuClosing;
            }
        }

        /// <summary>
        /// Setting the text also shifts every child control right by the width reserved for the
        /// visible buttons: TabPage_close_OffsetX for the close button plus TabPage_menu_OffsetX
        /// for the submenu. With both buttons visible and offsets of 20, each child moves 40 pixels
        /// right. The shift is added to the current location, so each assignment moves the children
        /// again.
        /// </summary>
        public override string Text
        {
            set
            {
                base.Text = value;
                int shiftLength = 0;
                if (CloseButtonVisible)
                {
                    shiftLength = shiftLength + Constants.TabPage_close_OffsetX;
                }
                if (SubmenuButtonVisible)
                {
                    shiftLength = shiftLength + Constants.TabPage_menu_OffsetX;
                }
                if (base.Controls.Count > 0)
                {
                    foreach (Control control in base.Controls)
                    {
                        control.Location = new Point(control.Location.X + shiftLength, control.Location.Y);
                    }
                }
            }
            get
            {
                return base.Text;
            }
        }

        private bool canHostMoviaControls = false;
        public bool CanHostMoviaControls
        {
            set
            {
                canHostMoviaControls = value;
            }
            get
            {
                return canHostMoviaControls;
            }
        }

        public void ClearView(string hostControlName)
        {
        }

        /// <summary>
        /// Matches the DisplayNameChanged event signature, so a visualizer's new display name
        /// becomes the tab text through the Text setter and its child shift.
        /// </summary>
        public void SetDisplayName(object sender, DisplayNameChangedEventArgs e)
        {
            this.Text = e.DisplayName;
        }

        /// <summary>
        /// Detaches both buttons from Controls without disposing them, so close and submenu still
        /// hold them and CreateButtons can add them back. The tab menu reference is dropped.
        /// </summary>
        public void RemoveAdditionalButtons()
        {
            if (this.CloseButton != null)
            {
                this.Controls.Remove(this.CloseButton);
            }

            if (this.SubmenuButton != null)
            {
                this.Controls.Remove(this.SubmenuButton);
            }

            if (this.TabMenu != null)
            {
                this.TabMenu = null;
            }
        }

        /// <summary>
        /// Each time the page is entered, any missing button is built, and then both are re-added
        /// and repositioned through CreateButtons.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            if (this.close == null)
            {
                this.close = new Button()
                {
                    AutoSize = false,
                    Size = new Size(16, 16),
                    BackColor = Color.FromArgb(254, 255, 255),
                    Image = Properties.Resources.closeMin,
                    Location = new Point(this.ClientRectangle.Right - Constants.TabPage_close_OffsetX,
                                         Constants.TabPage_close_OffsetY),
                    Name = Constants.BioTabPage_close_Name
                };
                this.close.Click += new EventHandler(this.close_Click);
                // Swaps between the small and large close images while the pointer is over the
                // button.
                this.close.MouseEnter += (sender, args) => this.close.Image = Properties.Resources.closeMax;
                this.close.MouseLeave += (sender, args) => this.close.Image = Properties.Resources.closeMin;
            }

            if (this.submenu == null)
            {
                this.submenu = new Button()
                {
                    AutoSize = false,
                    Size = new Size(16, 16),
                    BackColor = Color.FromArgb(254, 255, 255),
                    Image = Properties.Resources._3dots,
                    Location = new Point(this.ClientRectangle.Right - Constants.TabPage_close_OffsetX - (submenuButtonVisible ? Constants.TabPage_menu_OffsetX : 0),
                                         this.ClientRectangle.Top + Constants.TabPage_close_OffsetY),
                    Name = Constants.BioTabPage_submenu_Name
                };
                this.submenu.Click += new EventHandler(this.submenu_Click);
                this.submenu.MouseEnter += (sender, args) => this.submenu.Image = Properties.Resources._3dotMax;
                this.submenu.MouseLeave += (sender, args) => this.submenu.Image = Properties.Resources._3dots;
            }

            CreateButtons();
        }

        /// <summary>
        /// Removes each button and re-adds it only if its flag is set, so Controls matches the
        /// current flags, then repositions both. Both buttons must already exist, which OnEnter
        /// ensures, because the location methods use them without a null check.
        /// </summary>
        public void CreateButtons()
        {
            if (this.Controls.Contains(close))
            {
                this.Controls.Remove(close);
            }
            if (this.closeButtonVisible)
            {
                this.Controls.Add(this.close);
            }

            if (this.Controls.Contains(submenu))
            {
                this.Controls.Remove(submenu);
            }
            if (this.submenuButtonVisible)
            {
                this.Controls.Add(this.submenu);
            }

            SetCloseButtonLocation();
            SetSubmenuButtonLocation();
        }

        #region info window

        /// <summary>
        /// Toggles the detached window stored by ShowTabContentInNewForm. If contentWindow is not a
        /// Form, including when nothing is stored, nothing happens.
        /// </summary>
        public void HideShowInfo()
        {
            Form frm = contentWindow as Form;

            if (frm != null)
            {
                if (frm.Visible) frm.Hide();
                else frm.Show();
            }
        }
        #endregion
        public CaptureHostUserControl CaptureHostController { get => captureHostView; }
        /// <summary>
        /// Builds the capture host only once; a second call leaves the existing host and returns
        /// false. With no test, the host is added and the method returns true at once, skipping
        /// loading, menus, event wiring, the layout prompt and the connection check.
        /// </summary>
        public bool CreateCaptureHostController(Test test = null, bool addControlLayoutMenu = false, bool autoScroll = false)
        {
            {
                if (captureHostView == null)
                {
                    captureHostView = new CaptureHostUserControl()
                    {
                        BackColor = Color.White,
                        Dock = DockStyle.Fill,
                        Name = Constants.BioTabPage_CaptureHostController_Name,
                        Visible = false,
                        Size = new Size(Constants.MainForm_Width, Constants.MainForm_Height),
                    };

                    this.Controls.Add(captureHostView);

                    if (test == null)
                        return true;

                    // If loading the capture controller from CopyOfTest(test) fails, the host
                    // falls back to its default capture.
                    if (!captureHostView.LoadCaptureController(CopyOfTest(test)))
                        CaptureHostController.LoadDefaultCapture();
                    if (addControlLayoutMenu)
                    {
                        List<ContextMenuStrip> menus = new List<ContextMenuStrip>();
                        menus.AddRange(CaptureHostController.CaptureControllerUserControl.GetControlContextMenuStrips());
                        if (menus.Count > 0)
                        {

                            // The first strip becomes TabMenu itself, and each later strip is
                            // attached to it as a dropdown item named after that strip. With
                            // strips A, B and C, TabMenu is A, and A gains items B and C.
                            bool start = true;
                            foreach (var menu in menus)
                            {
                                if (start)
                                {
                                    start = false;
                                    TabMenu = menu;
                                    continue;
                                }
                                TabMenu.Items.Add(new ToolStripMenuItem(menu.Name) { DropDown = menu });
                            }
                        }
                    }
                    // AutoScroll is only switched on here; a false argument leaves the host's
                    // current setting.
                    if (autoScroll)
                        CaptureHostController.AutoScroll = autoScroll;
                    CaptureHostController.ViewLoaded += (sender, args) => CaptureHostController.UpdateView();

                    // Later display-name changes retitle the tab, and the current name is applied
                    // once now.
                    CaptureHostController.CaptureController.CaptureVisualizerRTV.DisplayNameChanged += SetDisplayName;
                    this.Text = CaptureHostController.CaptureController.CaptureVisualizerRTV.DisplayName;

                    // The choice among three labelled layouts is cast to ReferenceWindowLayout and
                    // used to build the info fields and status bar.
                    var layout = (Constants.ReferenceWindowLayout)NetworkUtils.PopUp(new PopUpItem[]
                    {
                        new PopUpItem ("Two viewers - Check/Compare", Constants.ReferenceWindowLayout.TwoViewersCheck),
                        new PopUpItem ("Two viewers - 2D/3D", Constants.ReferenceWindowLayout.TwoViewers2D3D),
                        new PopUpItem ("One viewer", Constants.ReferenceWindowLayout.SingleViewer),
                    }, null, "Select a layout");

                    CaptureHostController.CaptureController.CreateInfoFieldsAndStatusBar(layout);

                    // Outside calibration, a missing network connection offers dummy mode.
                    // Accepting it enables simulated capture, clears the plot's first two axes and
                    // switches the plot to preview. The method returns true whatever the answer.
                    if (!CaptureHostController.CaptureController.ControllerMachine.NetworkConnectionEstablished && (TaskController.ModuleType != ModuleType.Calibration))
                    {
                        var response = UnifiedMessage.Show($"{Environment.MachineName} is unable to establish a connection to MoveREC." +
                            $"{Environment.NewLine}" +
                            $"Do you want this host to run in 'Dummy mode'?" +
                            $"{Environment.NewLine}" +
                            $"This will simulate the capture process for evaluating purposes." +
                            $"{Environment.NewLine + Environment.NewLine}No real tests and handling of movie data will be possible!",
                            "Run in Dummy Mode?",
                            UnifiedMessageBox.OKCancel,
                            MessageType.Error);
                        if (response == UnifiedDialogResult.OK)
                        {
                            CaptureHostController.CaptureController.ControllerMachine.SimulateCaptureProcess = true;
                            CaptureHostController.CaptureController.CaptureVisualizerRTV.DelsysPlot.plotAxes[0] = null;
                            CaptureHostController.CaptureController.CaptureVisualizerRTV.DelsysPlot.plotAxes[1] = null;
                            CaptureHostController.CaptureController.CaptureVisualizerRTV.DelsysPlot.RequestStateChange(HybridPlotState.Preview, true);
                        }
                    }

                    return true;
                }

                return false;
            }
        }

        public GraphicsUserControl MultiViewersHost { get => multiViewersView; }
        /// <summary>
        /// Follows the same create-once rule as the capture host and returns true only when it adds
        /// a new docked, hidden GraphicsUserControl.
        /// </summary>
        public bool CreateMultiViewersHost(Test test = null, bool addControlLayoutMenu = false, bool autoScroll = false)
        {
            {
                if (multiViewersView == null)
                {
                    multiViewersView = new GraphicsUserControl()
                    {
                        BackColor = Color.White,
                        Dock = DockStyle.Fill,
                        Name = Constants.BioTabPage_MultiViewersHost_Name,
                        Visible = false,
                        Size = new Size(Constants.MainForm_Width, Constants.MainForm_Height),
                    };

                    this.Controls.Add(multiViewersView);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Does nothing until CreateCaptureHostController has run. Otherwise it turns on scrolling
        /// for the host, replaces a transparent background with white, and adds the control in
        /// front of the host's other children.
        /// </summary>
        public void AddCaptureControl(Control control)
        {
            if (CaptureHostController == null)
            {
                return;
            }
            this.CaptureHostController.AutoScroll = true;

            if (control.BackColor == Color.Transparent) control.BackColor = Color.White;

            // Entering an added control clears the closing flag. Losing focus while the host or
            // anything in the page has focus sets the flag to whether the host itself is focused,
            // but never clears a flag that is already set.
            control.Enter += (sender, args) => this.senderIsClosing = false;
            control.LostFocus += (sender, args) =>
            {
                if (captureHostView.Focused || this.ContainsFocus)
                {
                    if (!senderIsClosing)
                        this.senderIsClosing = captureHostView.Focused;
                }
            };

            this.CaptureHostController.Controls.Add(control);
            control.BringToFront();
        }

        /// <summary>
        /// Works like AddCaptureControl but targets the graphics host, and it updates the same
        /// senderIsClosing flag.
        /// </summary>
        public void AddControl(Control control)
        {
            if (MultiViewersHost == null)
            {
                return;
            }
            this.MultiViewersHost.AutoScroll = true;

            if (control.BackColor == Color.Transparent) control.BackColor = Color.White;

            control.Enter += (sender, args) => this.senderIsClosing = false;
            control.LostFocus += (sender, args) =>
            {
                if (MultiViewersHost.Focused || this.ContainsFocus)
                {
                    if (!senderIsClosing)
                        this.senderIsClosing = MultiViewersHost.Focused;
                }
            };

            this.MultiViewersHost.Controls.Add(control);
            control.BringToFront();
        }

        #region Moving and changing content window

        public bool MoveablePage
        {
            get { return moveable; }
            set { moveable = value; }
        }

        /// <summary>
        /// Returns null for a page that is not moveable. Otherwise it draws the page into a bitmap,
        /// strips the buttons, and shows a CloseBackForm that uses the bitmap as its background and
        /// is disposed once closed.
        /// </summary>
        public CloseBackForm ShowTabContentInNewForm(Point location, string text = null)
        {
            if (!moveable) return null;

            Bitmap bitmap = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            this.DrawToBitmap(bitmap, this.ClientRectangle);

            this.RemoveAdditionalButtons();

            CloseBackForm cbf = new CloseBackForm(this.ClientRectangle, location);
            cbf.BackColor = Color.Transparent;
            cbf.FormClosed += (o, e) => cbf.Dispose();
            cbf.FormClosing += contentWindow_FormClosing;
            cbf.AllowDrop = true;
            cbf.BackgroundImage = bitmap;
            cbf.KeyPreview = true;
            // The form is 50 pixels narrower and 75 shorter than the page's client area; a 1000 by
            // 800 page gives 950 by 725.
            cbf.Width = this.ClientSize.Width - 50;
            cbf.Height = this.ClientSize.Height - 75;

            if (text != null) cbf.Text = RemoveInformationFromString(text);
            else cbf.Text = RemoveInformationFromString(this.Text);

            cbf.Show();

            // Stored so HideShowInfo can toggle this form.
            this.contentWindow = cbf;
            return cbf;
        }

        /// <summary>
        /// Removes this page when the detached form closes only if senderIsClosing is set;
        /// otherwise the form closes and the page stays.
        /// </summary>
        private void contentWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.senderIsClosing)
            {
                this.Close();
                return;
            }
        }

        /// <summary>
        /// Returns receiverControl unchanged for a page that is not moveable. Otherwise it clones
        /// the capture host into form, empties this page and resizes receiverControl to fit the
        /// content. CaptureHostController must exist, since it is used without a null check.
        /// </summary>
        public Control ShowTabContentInControl(Form form, Control receiverControl, Point location, string text)
        {
            Control control = receiverControl;
            List<Control> controlsToAdd = new List<Control>();

            if (!this.moveable) return control;

            if (control is MdiChildInformation)
            {
                MdiChildInformation mdiInformation = control as MdiChildInformation;
                // An unrevealed information panel is shown first, and the target location moves
                // down by its height so the clone is placed below it.
                if (!mdiInformation.IsInformationRevealed)
                {
                    mdiInformation.Show();
                    location.Y += mdiInformation.Height;
                }
            }

            // create a new bitmap as target for the drawing
            Bitmap moveableContent;
            // The bitmap covers the whole page when the page is empty and only the first child
            // otherwise; its width and height later size receiverControl.
            if (this.Controls.Count == 0)
            {
                moveableContent = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
                this.DrawToBitmap(moveableContent, this.ClientRectangle);
            }
            else
            {
                moveableContent = new Bitmap(this.Controls[0].ClientRectangle.Width, this.Controls[0].ClientRectangle.Height);
                this.Controls[0].DrawToBitmap(moveableContent, this.Controls[0].ClientRectangle);
            }

            // The clone is taken before Controls.Clear below, which removes the host from the
            // page.
            Control clonedControl = this.CaptureHostController.CloneOnDemand(location);
            if (clonedControl is CaptureHostUserControl)
            {
                ((CaptureHostUserControl)clonedControl).CaptureController.CaptureVisualizerRTV.DisplayNameChanged += SetDisplayName;
                //Check if the child controls of the cloned control need to be cloned as well
                if (((CaptureHostUserControl)clonedControl).CaptureController.CaptureVisualizerRTV is LineVisualizerRTV)
                {
                    // Each child visualizer of a line visualizer is cloned at its own location,
                    // made transparent and named from the form name plus its sensor ID. The
                    // original child is then switched to GotMouseOver if it is a
                    // RealtimeScalarValue and to DataAquisitionMode otherwise.
                    foreach (var childControlRTV in ((LineVisualizerRTV)((CaptureHostUserControl)clonedControl).CaptureController.CaptureVisualizerRTV).childControlRTVs)
                    {
                            Control childClonedControl = childControlRTV.CloneOnDemand(childControlRTV.Location);
                            childClonedControl.BackColor = Color.Transparent;
                            childClonedControl.Name = form.Name + childControlRTV.SensorID;
                            controlsToAdd.Add(childClonedControl);
                            childControlRTV.DeviceState = childControlRTV is RealtimeScalarValue ? DeviceState.GotMouseOver : DeviceState.DataAquisitionMode;
                    }
                }
            }
            else
            {
                clonedControl.BackColor = Color.Transparent;
            }

            // Empties the page, removing the host, the buttons and every other child.
            Controls.Clear();

            if (this.ContextMenuStrip != null) ((Form)form).ContextMenuStrip = this.ContextMenuStrip;

            // adjust receiver control's location according to the screen coordinates to allow animation
            receiverControl.Location = new Point(receiverControl.Left - receiverControl.Parent.ClientRectangle.Left,
                                              receiverControl.Top - receiverControl.Parent.ClientRectangle.Top);

            // The receiver takes the bitmap's size before the padding or visualizer size below is
            // applied.
            receiverControl.Width = moveableContent.Width;
            receiverControl.Height = moveableContent.Height;

            this.RemoveAdditionalButtons();

            // The clone takes the form's name, and any child clones are added to the form after
            // it.
            clonedControl.Name = form.Name;
            form.Controls.Add(clonedControl);
            foreach (var control0 in controlsToAdd)
                form.Controls.Add(control0);

            if (text != null) form.Text = RemoveInformationFromString(text);
            else form.Text = RemoveInformationFromString(this.Text);

            // The receiver ends 10 pixels larger than the bitmap each way, so a 600 by 400 bitmap
            // gives 610 by 410. If the clone is a capture host with a visualizer, the visualizer's
            // size is used instead.
            Size newSize = receiverControl.Size;
            newSize.Width += 10;
            newSize.Height += 10;
            if (clonedControl is CaptureHostUserControl && ((CaptureHostUserControl)clonedControl).CaptureController.CaptureVisualizerRTV != null)
            {
                newSize = ((CaptureHostUserControl)clonedControl).CaptureController.CaptureVisualizerRTV.Size;
            }
            receiverControl.Size = newSize;

            return receiverControl;
        }

        #endregion
    }
}
