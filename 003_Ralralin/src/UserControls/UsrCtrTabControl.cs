/*
 * A TabControl of BioTabPage tabs that lets the user reorder tabs by dragging with the left mouse
 * button. It deletes the selected tab on Escape and keeps a "+" button just right of the last tab
 * header. Mouse down records the grabbed tab's index in dragIndex. Mouse move shifts that page
 * into whatever other header the cursor enters. Mouse up raises TabPageMoved and resets dragIndex
 * to -1. A selection change cancels tracking in the shared picture boxes, asks the side control
 * for the tab's ControlLocation for a displayer, and repositions the "+" button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.Utility_classes;
using static System.Windows.Forms.Control;

namespace Ralralin.UserControls
{
    class TabControlBio : TabControl
    {
        /// <summary>
        /// Raised before a page is removed, while the page is still in TabPages.
        /// </summary>
        public event EventHandler<TabPageEventArgs> TabPageAboutToBeDeleted;
        public event EventHandler<TabPageEventArgs> TabPageDeleted;
        public event EventHandler<TabPageMoveEventArgs> TabPageMoved;

        private Button btnNewTab;
        private ToolTip toolTip;
        /// <summary>
        /// Index of the tab being dragged, or -1 when no drag is in progress.
        /// </summary>
        private int dragIndex;
        /// <summary>
        /// Horizontal distance from the grabbed tab's left edge to the cursor at mouse down.
        /// </summary>
        private int holdPosition;
        /// <summary>
        /// Cursor position at mouse down, in screen coordinates.
        /// </summary>
        private Point cursorPosition;
        /// <summary>
        /// Closed and cleared on every mouse up if it is set.
        /// </summary>
        private ScreenZoneForm tabPageDragForm;

        public ToolTip ControlToolTip
        {
            get { return toolTip; }
            set { toolTip = value; }
        }

        public TabControlBio()
        {
            dragIndex = -1;
            this.MouseDown += TabControlBio_MouseDown;
            this.MouseMove += TabControlBio_MouseMove;
            this.MouseUp += TabControlBio_MouseUp;
            this.KeyUp += TabControlBio_KeyUp;
        }

        /// <summary>
        /// With 2 tabs and baseName "Tab" this gives "Tab 3"; the number counts existing tabs, not
        /// tabs ever made.
        /// </summary>
        private string GetNewTabName(string baseName)
        {
            return baseName + " " + (this.TabCount + 1);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        { //to have the prev selected index and form we need to call base.OnSelectedIndexChanged only at the end...
            // Any tracker or action in progress on both picture boxes is cancelled before the new
            // tab is shown.
            if (StoredComponents.HideablePictureVideoBox.eRectTrackingState != tracking_state.no_tracker)
            {
                StoredComponents.HideablePictureVideoBox.CancelTrakerORAction();
                StoredComponents.ZoomablePictureVideoBox.CancelTrakerORAction();
            }

            if (this.SelectedTab != null)
            {
                ControlLayoutSide controlLocation = ((BioTabPage)this.SelectedTab).ControlLocation;
                // The enum name gets an upper-case first letter and is looked up in Rs.TabSides.
                // Positions 0 to 3 pick the left, up, right or down control. A name not in the
                // array, or at a higher position, asks no control for a displayer.
                int sideTabIndex = Array.IndexOf(Rs.TabSides, controlLocation.ToString().ToUpperFirstLetter());
                if (sideTabIndex != -1)
                {
                    // The casts require this control to sit two levels below a
                    // CustomTableLayoutPanel; any other parent chain throws an invalid cast here.
                    switch (sideTabIndex)
                    {
                        case 0:
                            ((CustomTableLayoutPanel)Parent.Parent).ControlLeft.getDisplayer(this);
                            break;
                        case 1:
                            ((CustomTableLayoutPanel)Parent.Parent).ControlUp.getDisplayer(this);
                            break;
                        case 2:
                            ((CustomTableLayoutPanel)Parent.Parent).ControlRight.getDisplayer(this);
                            break;
                        case 3:
                            ((CustomTableLayoutPanel)Parent.Parent).ControlDown.getDisplayer(this);
                            break;
                        default:
                            break;
                    }
                }

                ((BioTabPage)SelectedTab).ResizeControls();
                ResizeBtnNewTab();
            }
            // The base call raises SelectedIndexChanged only after the displayer lookup and
            // resizing above.
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// Calls the base method directly, which raises SelectedIndexChanged for subscribers
        /// without the override's tracker cancelling and displayer lookup.
        /// </summary>
        public void RemoveTab(TabPage tabPage)
        {
            this.TabPages.Remove(tabPage);
            ResizeBtnNewTab();
            base.OnSelectedIndexChanged(new EventArgs());
        }

        /// <summary>
        /// An index outside 0 to TabCount-1 is ignored. Otherwise the page is removed, reinserted
        /// at index and selected, which runs OnSelectedIndexChanged. ResumeLayout(false) ends the
        /// batch without forcing an immediate layout.
        /// </summary>
        private void MoveTabPage(BioTabPage tabPage, int index)
        {
            if (index < 0 || index >= this.TabCount)
                return;

            SuspendLayout();
            TabPages.Remove(tabPage);
            TabPages.Insert(index, tabPage);
            this.SelectedTab = tabPage;
            ResumeLayout(false);
        }

        /// <summary>
        /// Locked means AllowDrop is false; the mouse move handler checks this and does not reorder
        /// locked tabs.
        /// </summary>
        public bool LockTabs
        {
            get { return !AllowDrop; }
            set { AllowDrop = !value; }
        }

        // Button to open a new TabPage
        private void AddNewTab()
        {
            // Adds the "+" button to the parent's controls; it does nothing while the control has
            // no parent.
            if (Parent != null)
                Parent.Controls.Add(btnNewTab);
        }

        public BioTabPage AddTabPage(bool switchTab = false)
        {
            // The new page is added last, named from the tab count before the add.
            BioTabPage newTabPage = new BioTabPage(GetNewTabName("Tab"));
            AddTabPageCommands(newTabPage);
            if (switchTab == true)
                this.SelectedTab = newTabPage;
            return newTabPage;
        }

        private void AddTabPageCommands(BioTabPage newTabPage)
        {
            this.TabPages.Add(newTabPage);
            // Subscribes the page's content-move notification, then moves the "+" button past the
            // new header.
            newTabPage.AddTabContentMoved(TabContentMoved);
            ResizeBtnNewTab();
        }

        private void TabContentMoved(object sender, TabPageContentMoveEventArgs e)
        {
        }

        private void ResizeBtnNewTab(object sender, EventArgs e)
        {
            ResizeBtnNewTab();
        }

        /// <summary>
        /// Creates the "+" button on the first call only, so the Click, SelectedIndexChanged and
        /// Resize hookups happen once. Each call then sizes the button to a square of header height
        /// and places it in parent coordinates. Example: ItemSize.Height 20, Left 10, last tab
        /// Right 200, Top 0, DisplayRectangle.Top 24 gives X = 10 + 200 + 20/4 = 215 and Y = (24 -
        /// 20)/2 = 2. With no tabs the button keeps its old size and place.
        /// </summary>
        private void ResizeBtnNewTab()
        {
            if (btnNewTab == null)
            {
                btnNewTab = new Button();
                btnNewTab.ForeColor = Rs.ColorUnderConstru;
                btnNewTab.Margin = new Padding(0);
                btnNewTab.Padding = new Padding(0);

                btnNewTab.TextAlign = ContentAlignment.MiddleCenter;
                btnNewTab.Text = "+";
                btnNewTab.Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold, GraphicsUnit.Pixel);
                // A click adds a tab and selects it, then puts the button back in the parent's
                // controls.
                btnNewTab.Click += delegate
                {
                    AddTabPage(true);
                    AddNewTab();
                };
                this.SelectedIndexChanged += new EventHandler(ResizeBtnNewTab);
                this.Resize += new EventHandler(ResizeBtnNewTab);
            }

            if (this.TabCount != 0)
            {
                btnNewTab.Size = new Size(ItemSize.Height, ItemSize.Height);
                btnNewTab.Location = new Point
                    (
                        Left + GetTabRect(this.TabCount - 1).Right + btnNewTab.Width / 4,
                        Top + (DisplayRectangle.Top - btnNewTab.Height) / 2
                    );
                if (Parent != null)
                {
                    Parent.Controls.Add(btnNewTab);
                    // BringToFront keeps the button drawn above the tab headers it sits beside.
                    btnNewTab.BringToFront();
                }
            }
        }

        /// <summary>
        /// With no argument the selected tab is used. A non-BioTabPage, or a page whose
        /// CloseBioTabPage is not true, is left alone. CloseBioTabPage is read again after
        /// TabPageAboutToBeDeleted, so the page is removed only if it is still true after the
        /// handlers run.
        /// </summary>
        public void DeleteTabPage(BioTabPage tabPage = null)
        {
            if (tabPage == null)
                tabPage = this.SelectedTab as BioTabPage;
            if (tabPage == null || tabPage.CloseBioTabPage != true)
                return;

            TabPageAboutToBeDeleted?.Invoke(this, new TabPageEventArgs(tabPage));
            if (tabPage.CloseBioTabPage == true)
            {
                RemoveTab(tabPage);
                TabPageDeleted?.Invoke(this, new TabPageEventArgs(tabPage));
            }
        }

        //makes the tabs hook up with that we are grabbing when having mouse down
        private void TabControlBio_MouseDown(object sender, MouseEventArgs e)
        {
            Point relativePoint;

            // Only the left button starts a drag. A press outside every header leaves dragIndex
            // unchanged.
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < this.TabCount; i++)
                {
                    if (GetTabRect(i).Contains(e.Location))
                    {
                        dragIndex = i;
                        relativePoint = new Point(GetTabRect(i).Right - e.Location.X,
                            GetTabRect(i).Bottom - e.Location.Y); //the point id from the cursor (in screenPoint) to the edge of the bottom of the taboage it self.
                        // This equals the cursor X minus the tab's Left. Example: tab Left 100,
                        // width 80, cursor X 130 gives relativePoint.X 50 and holdPosition 30.
                        holdPosition = GetTabRect(i).Width - relativePoint.X;
                        cursorPosition = PointToScreen(new Point(e.Location.X, e.Location.Y));
                        break;
                    }
                }
            }
        }

        private void TabControlBio_MouseMove(object sender, MouseEventArgs e)
        {
            // The dragIndex >= TabCount test covers tabs removed since mouse down.
            if (LockTabs || e.Button != MouseButtons.Left || dragIndex == -1 || dragIndex >= this.TabCount)
                return;

            // When the cursor enters another header, the dragged page moves to that index and
            // dragIndex follows it. Example: dragging tab 0 over tab 2 inserts it at 2 and sets
            // dragIndex to 2.
            for (int i = 0; i < this.TabCount; i++)
            {
                if (i != dragIndex && GetTabRect(i).Contains(e.Location))
                {
                    MoveTabPage((BioTabPage)this.TabPages[dragIndex], i);
                    dragIndex = i;
                    break;
                }
            }
        }

        private void TabControlBio_MouseUp(object sender, MouseEventArgs e)
        {
            // Raised for any press that began on a header, even with no movement, with the release
            // point in screen coordinates.
            if (dragIndex != -1 && dragIndex < this.TabCount)
                TabPageMoved?.Invoke(this, new TabPageMoveEventArgs((BioTabPage)this.TabPages[dragIndex], PointToScreen(e.Location)));

            if (tabPageDragForm != null)
            {
                tabPageDragForm.Close();
                tabPageDragForm = null;
            }
            dragIndex = -1;
        }

        private void TabControlBio_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape deletes the selected tab, subject to its CloseBioTabPage flag.
            if (e.KeyCode == Keys.Escape)
                DeleteTabPage();
        }
    }

    //This event is related to when the whole header of the TabPage is moved.
    public class TabPageMoveEventArgs : EventArgs
    {
        /// <summary>
        /// TabPage is fixed here; EndLocation holds the screen point passed by the mouse up handler
        /// and can be changed later.
        /// </summary>
        public TabPageMoveEventArgs(BioTabPage tabPage, Point endLocation)
        {
            TabPage = tabPage;
            EndLocation = endLocation;
        }

        public BioTabPage TabPage
        {
            get;
            private set;
        }

        public Point EndLocation
        {
            get;
            set;
        }
    }
}
