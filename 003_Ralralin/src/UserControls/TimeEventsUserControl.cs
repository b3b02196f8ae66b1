/*
 * A Windows Forms control that shows a document's time events in a grid, grouped by category, with
 * toolbar actions to insert, delete, undo, reload, zoom, record and print event images, and a
 * default category string kept in settings XML. Init binds the control to a document and keeps its
 * CTimeEventArray in TEAC. ReloadTypeNameButtons then rebuilds the category menu from the
 * document's categories merged with those from its Labels, and initTimeEvents2 fills the grid with
 * up to maxLoadedRows rows. Toolbar and grid handlers hand off to helpers such as Insert_clicked,
 * Delbutton_clicked and the Update* methods, which share currentTimeEvent, currentTEC and
 * categoryCBMenuItems. Printing goes through the IPrintableContents members, with V_Offset and
 * nbOffsets carrying page progress from one PrintPage call to the next.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Properties;
using Ralralin.Utility_classes;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;


namespace Ralralin.UserControls
{
    public partial class TimeEventsUserControl : UserControl, IHostableControl, IPrintableContents
    {
        /// <summary>
        /// Raised by TimeEventsUserControl_FormClosing before the autocomplete form is disposed, so
        /// subscribers still see that form alive.
        /// </summary>
        public event EventHandler Closing;

        private IDocument document;
        protected EventHandler<BindingListChangeEventArgs> TimeEventsChangeHandler;
        private DataGridViewCell selectedCell;
        /// <summary>
        /// Set false just before the grid fill loop in initTimeEvents2 and true after each pass of
        /// that loop, so it stays false if the loop body never runs.
        /// </summary>
        private bool tec_is_loaded;
        private ImagesMode imgSize;
        /// <summary>
        /// Static cap on the rows initTimeEvents2 loads up front, shared by every instance: with
        /// 100 events stopi becomes 64, and with 10 events it is 10.
        /// </summary>
        private static int maxLoadedRows = 64;
        private static AutoCompleteStringCollection autoCompleteSource = new AutoCompleteStringCollection();
        /// <summary>
        /// Vertical print offset in pixels, zero or negative, added to the separator line's
        /// position in PrintContents_bigImag and reset to 0 whenever a page group is finished.
        /// </summary>
        private int V_Offset;
        /// <summary>
        /// Count of remaining offset passes for PrintContents_bigImag; HasMorePages is derived from
        /// it, and each finished group decrements it.
        /// </summary>
        private int nbOffsets;
        /// <summary>
        /// After Init this is the same CTimeEventArray as document.TimeEvents; while it is null,
        /// initTimeEvents2 builds an empty placeholder category instead of reading events.
        /// </summary>
        private CTimeEventArray TEAC;
        private bool INSERT_MOD;
        /// <summary>
        /// mi_imgSize_Click picks the images mode by comparing its sender by reference with these
        /// three items.
        /// </summary>
        private ContextMenuStrip imgSizeMenu;
        private ToolStripMenuItem mi_small;
        private ToolStripMenuItem mi_medium;
        private ToolStripMenuItem mi_big;
        /// <summary>
        /// Backing field for WhereToSend; the setter also pushes the matching caption into
        /// SendToComboBox.
        /// </summary>
        private SendTo Default_SendTo;
        private bool isActive;
        private static ImagesMode defaultImagesMode = ImagesMode.small;

        private IContainer components;
        private ToolStripContainer toolStripContainer;
        private ToolTip toolTip;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ImageList imageList;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripDropDownButton addButTS;
        private ToolStripButton toolStripButton3;
        private DataGridView dataGridView;
        private ContextMenuStrip gridContextMenuStrip;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripButton toolStripButton4;
        private ToolStripSplitButton toolStripSplitButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripDropDownButton toolStripDropDownButton;

        /// <summary>
        /// Null until Init is called; it is set only there.
        /// </summary>
        public IDocument Document
        {
            get { return document; }
        }

        public ControlKind Kind { get; set; }

        private List<TimeEventCategory> CurrentTimeEventCategories { get; set; }

        /// <summary>
        /// The up-down's decimal Value truncated to int; it drives Set_Cur_Col and the image column
        /// width in printing.
        /// </summary>
        private int ColumnCount
        {
            get { return (int)colCountNUD.Value; }
        }

        /// <summary>
        /// Returns true in every case, whatever imgSize holds.
        /// </summary>
        public bool ImagesShowed()
        {
            return true;
        }

        /// <summary>
        /// Builds the grid's three button columns, sizes the wrongName label, then runs category
        /// loading and grid setup while document and TEAC are still null, so both take their
        /// no-document paths.
        /// </summary>
        public TimeEventsUserControl()
        {
            InitializeComponent();

            // for printing purpose
            V_Offset = 0;
            nbOffsets = 0;

            // Unlike the other two button columns, this one sets Text, so with
            // UseColumnTextForButtonValue every row's button shows that caption; the other two
            // leave Text unset and show blank button faces.
            DataGridViewButtonColumn addColumn1 = new DataGridViewButtonColumn();
            addColumn1.HeaderText = Translate.FromResx("󠀁[󠀂󠀂󠀀󠀀󠀁");
            addColumn1.Width = 40;
            addColumn1.DisplayIndex = 1;
            addColumn1.MinimumWidth = 25;
            addColumn1.Resizable = DataGridViewTriState.False;
            addColumn1.Text = Translate.FromResx("󠀁[󠀂󠀈󠀀󠀁");
            addColumn1.ToolTipText = Translate.FromResx("󠀁[󠀂󠀆󠀀󠀁");
            addColumn1.Tag = "Add";
            addColumn1.UseColumnTextForButtonValue = true;
            dataGridView.Columns.Add(addColumn1);

            DataGridViewButtonColumn addColumn = new DataGridViewButtonColumn();
            addColumn.HeaderText = Translate.FromResx("󠀁[󠀂󠀂󠀇󠀁");
            addColumn.Width = 30;
            addColumn.DisplayIndex = 2;
            addColumn.MinimumWidth = 25;
            addColumn.Resizable = DataGridViewTriState.False;
            addColumn.ToolTipText = Translate.FromResx("󠀁[󠀂󠀆󠀁");
            addColumn.Tag = "Add";
            addColumn.UseColumnTextForButtonValue = true;
            dataGridView.Columns.Add(addColumn);

            // No MinimumWidth is set here, so this column keeps the grid's default minimum while
            // the two add columns use 25.
            DataGridViewButtonColumn delColumn = new DataGridViewButtonColumn();
            delColumn.HeaderText = Translate.FromResx("󠀁[󠀂󠀂󠀈󠀁");
            delColumn.Width = 30;
            delColumn.DisplayIndex = 3;
            delColumn.Resizable = DataGridViewTriState.False;
            delColumn.ToolTipText = Translate.FromResx("󠀁[󠀂󠀆󠀁");
            delColumn.Tag = "Del";
            delColumn.UseColumnTextForButtonValue = true;
            dataGridView.Columns.Add(delColumn);

            // AutoSize is turned off first so that the label's own text measuring does not
            // override the size that ResizeWithText applies.
            wrongName.AutoSize = false;

            wrongName.BringToFront();

            tableLayoutPanel1.SetColumnSpan(wrongName, 2);

            wrongName.ResizeWithText(eV_NAMES, 2f / 3f);


            // With no document, ReloadTypeNameButtons only selects categoryCB's first item if one
            // exists, and initTimeEvents2(null) takes its TEAC == null branch.
            ReloadTypeNameButtons();

            initTimeEvents2(null);
        }

        /// <summary>
        /// doc must not be null, because document.TimeEvents is read right away. document and TEAC
        /// are assigned before UnselectCategory, which returns early without a document, and before
        /// initTimeEvents2, which reads TEAC.
        /// </summary>
        public void Init(IDocument doc, List<(string, object)> additionalParameters = null)
        {

            document = doc;
            CTimeEventArray tea = document.TimeEvents;
            TEAC = tea;

            UnselectCategory();

            initTimeEvents2(categoryCBMenuItems);

            // The buttons are rebuilt when nothing is selected or the selection differs from the
            // remembered currentF_R_Text; only the nothing-selected case also replays events and
            // re-runs grid setup with no menu items.
            if (eVT_Selector.SelectedItem == null || ((string)eVT_Selector.SelectedItem) != currentF_R_Text)
            {
                ReloadTypeNameButtons();

                if (eVT_Selector.SelectedItem == null)
                {
                    ReplayTimeEvents();

                    initTimeEvents2(null);
                }
            }

            dataGridView.BorderStyle = BorderStyle.FixedSingle;
        }
        /// <summary>
        /// Merges the document's categories with those from its Labels, fills categoryCB with the
        /// ones whose TimeEventTypes include the selected type, assigns F10 to F12 shortcuts, and
        /// returns the whole merged list, including categories that were not shown. It is also
        /// handed to autoCompF.Plan as a callback.
        /// </summary>
        protected List<TimeEventCategory> ReloadTypeNameButtons(List<TimeEventCategory> invalidCategories = null)
        {
            // currentF_R_Text is overwritten from the selector on every call, including with null
            // when nothing is selected.
            this.currentF_R_Text = (String)eVT_Selector.SelectedItem;

            List<TimeEventCategory> LabelsTec = new List<TimeEventCategory>();
            List<TimeEventCategory> CategoriesInDocument = new List<TimeEventCategory>();

            if (document != null)
            {
                Labels labels = document.GetOrLoadDocument<Labels>();
                ToolStripMenuItem button;

                if (labels != null)
                    LabelsTec = labels.GetTimeEventCategories(currentF_R_Text);

                CategoriesInDocument.AddRange(document.TimeEvents.TimeEventCategories);

                foreach (TimeEventCategory tec in LabelsTec)
                {
                    // string.Equals is ordinal and case-sensitive, so a Labels category whose name
                    // differs only in case is added as a separate entry.
                    if (!(from inDocTec in CategoriesInDocument where inDocTec.Name.Equals(tec.Name) select inDocTec).Any())
                        CategoriesInDocument.Add(tec);
                }

                // Old menu items are dropped together with their Click subscriptions; new items
                // get a fresh subscription below.
                categoryCB.Items.Clear();

                bool invalidCategoriesNotNull = invalidCategories != null;

                foreach (TimeEventCategory tec in CategoriesInDocument)
                {
                    bool validCategory = false;

                    // With no selected type, no category counts as valid, so categoryCB stays
                    // empty.
                    if (eVT_Selector.SelectedItem != null)
                    {
                        foreach (string stec in tec.TimeEventTypes)
                        {
                            if (stec.Equals(eVT_Selector.SelectedItem.ToString()))
                            {
                                validCategory = true;

                                break;
                            }
                        }
                    }

                    if (validCategory && invalidCategoriesNotNull)
                    {
                        // A category is hidden only when its name appears exactly once in
                        // invalidCategories; with no match it stays visible.
                        if (invalidCategories.Where(itec => itec.Name.Equals(tec.Name)).ToList().Count == 1)
                            validCategory = false;
                    }

                    if (validCategory)
                    {
                        button = new ToolStripMenuItem();

                        button.Text = tec.Name;

                        button.Click += new EventHandler(TimeEventsUserControl_Click);

                        categoryCB.Items.Add(button);
                    }
                }

                List<Keys> keys = new List<Keys>();

                keys.Add(Keys.F10);

                keys.Add(Keys.F11);

                keys.Add(Keys.F12);

                int keysIndex = 0;

                if (document.TimeEvents != null)
                {
                    foreach (TimeEventCategory tec in CategoriesInDocument)
                    {
                        foreach (string tetype in tec.TimeEventTypes)
                        {
                            // Shortcuts go, in merged-list order, to categories that list the
                            // current type and have no shortcut yet. With four such categories,
                            // the first three get F10, F11 and F12 and the fourth gets none; break
                            // stops a category from taking two keys.
                            if (tetype.Equals(this.currentF_R_Text) && keysIndex < keys.Count && tec.ShortcutKeyDisplayString.Length == 0)
                            {
                                tec.ShortcutKeys = keys[keysIndex];

                                keysIndex++;

                                break;
                            }
                        }
                    }
                }

                if (document is DrawingData)
                    labels = document.GetOrLoadDocument<Labels>(Labels.FullPathOf(document));
            }

            // This runs even without a document, as in the constructor, so an existing first item
            // is still selected.
            if (categoryCB.Items.Count > 0)
                categoryCB.SelectedIndex = 0;

            return CategoriesInDocument;
        }

        /// <summary>
        /// Returns at once, leaving the grid and labels untouched, when TEAC has no events.
        /// Otherwise it syncs the category combo and shortcut label to TEAC's first category, loads
        /// grid rows up to stopi, and merges categoryCBMenuItems into the field list with fresh
        /// Click handlers.
        /// </summary>
        protected void initTimeEvents2(List<ToolStripMenuItem> categoryCBMenuItems)
        {
            TimeEventCategory currentTimeEventCategory;

            bool currently_null = false;

            if (TEAC == null)
            {
                currently_null = true;
            }
            else if (TEAC.TimeEvents.Count == 0)
            {
                return;
            }

            int colIndex = 0;

            int rowIndex = 0;
            if (TEAC != null)
            {
                den1TextBox.Dock = DockStyle.Fill;

                den2TextBox.Dock = DockStyle.Fill;
            }

            List<TimeEvent> currentTimeEvents;

            int nbrOfEvents;

            int curCatIndex = 0;

            // The placeholder category for the no-document case, paired with an empty event list
            // and nbrOfEvents of 1, so at most one row is attempted.
            currentTimeEventCategory = currently_null ? new TimeEventCategory(null, false) : TEAC.TimeEventCategories[curCatIndex];

            if (currently_null)
            {
                currentTimeEvents = new List<TimeEvent>();
                nbrOfEvents = 1;
            }
            else
            {
                currentTimeEvents = TEAC.TimeEvents;

                nbrOfEvents = TEAC.TimeEvents.Count;
            }


            foreach (ToolStripMenuItem menuItem in categoryCB.Items)
            {
                // CompareTo returns 0 only on an exact culture-sensitive match, so the first menu
                // item whose text equals the category name becomes the selection.
                if (menuItem.Text.CompareTo(currentTimeEventCategory.Name) == 0)
                {
                    categoryCB.SelectedItem = menuItem;

                    break;
                }
            }


            if (currentTimeEventCategory.ShortcutKeyDisplayString.Length > 0)
            {
                tec_Shortcut_Label.Visible = true;

                tec_Shortcut_Label.Text = shortcut_tag + currentTimeEventCategory.ShortcutKeyDisplayString;
            }
            else
            {
                tec_Shortcut_Label.Visible = false;
            }

            // CloadNextLine reads from this enumerator, and each call leaves its batch in
            // currentLOTE; null there marks the end.
            ICTimeEvent = currentTimeEventCategory.TimeEvents.GetEnumerator();

            List<TimeEvent> allCategorieTEs = new List<TimeEvent>();

            while (true)
            {
                CloadNextLine(false, false);

                if (currentLOTE == null)
                {
                    break;
                }
                else
                {
                    allCategorieTEs.AddRange(currentLOTE);
                }
            }

            // stopi is the smaller of the event count and maxLoadedRows, for example min(100, 64)
            // = 64.
            int stopi = nbrOfEvents >= maxLoadedRows ? maxLoadedRows : nbrOfEvents;

            tec_is_loaded = false;

            // While rowIndex stays 0, each pass loads one more line through CloadNextLine(true,
            // false); the loop ends when the grid reaches stopi rows or currentLOTE comes back
            // null.
            while (dataGridView.Rows.Count < stopi)
            {
                if (rowIndex == 0)
                {
                    CloadNextLine(true, false);

                    if (currentLOTE == null)
                        break;
                }
                else
                {
                    //Document display
                    foreach (DataGridViewCell c in dataGridView.Rows[0].Cells)
                    {
                        currentTimeEvent = this.currentLOTE[colIndex];

                        if (currentTimeEvent.Type.CompareTo(TEAC.TimeEventCategories[0].TimeEventTypes[colIndex]) == 0)
                        {
                            c.Value = currentTimeEvent.Name;

                            c.Tag = currentTimeEvent;
                        }
                        if (dataGridView.Rows.Count >= (save_rI = dataGridView.Rows.Count))
                        {
                            UpdateRowHeader(save_rI);

                            if (currentTimeEvent != null)
                            {
                                if (TimeSpan.FromMilliseconds(currentTimeEvent.Time).TotalSeconds <= (11 * 60 + 41) * 60 + 41.4)
                                {
                                    Render(">>>  CLoadNextLine 1:" + save_rI.ToString() + "  TE:" + TimeSpan.FromMilliseconds(currentTimeEvent.Time).ToString());
                                }
                                else
                                {
                                    Render("   Render CLoadNextLine 2:" + save_rI.ToString() + "  TE:" + TimeSpan.FromMilliseconds(currentTimeEvent.Time).ToString());
                                }
                            }
                        }

                        colIndex++;
                    }

                    colIndex = 0;

                    rowIndex++;
                }
                tec_is_loaded = true;
            }

            // The progress bar appears when not every event got a row, for example 64 rows shown
            // out of 100 events.
            if (TEAC != null && dataGridView.Rows.Count < TEAC.TimeEvents.Count)
            {
                progressBar.Visible = true;
            }

            // The incoming items are copied into btl because Init passes the field list itself;
            // adding to this.categoryCBMenuItems while enumerating that same list would throw
            // InvalidOperationException.
            List<ToolStripMenuItem> btl = new List<ToolStripMenuItem>();

            if (categoryCBMenuItems != null)
            {
                foreach (ToolStripMenuItem mi in categoryCBMenuItems)
                {
                    btl.Add(mi);
                }
            }

            categoryCBMenuItems = btl;

            // Each existing item loses one Click subscription before the incoming items are
            // subscribed, which keeps an item that is already subscribed from firing the handler
            // twice.
            foreach (ToolStripMenuItem mi in this.categoryCBMenuItems)
                mi.Click -= TimeEventsUserControl_Click;

            foreach (ToolStripMenuItem mi in categoryCBMenuItems)
            {
                mi.Click += TimeEventsUserControl_Click;
                this.categoryCBMenuItems.Add(mi);
            }

            imagePL.Controls.Clear();

            // Image has no == overload, so this is a reference comparison: icons are recolored
            // unless recB2 already holds the exact object that GetRecImage returns.
            if (recB2.Image != recSprites.GetRecImage(RecSpriteIndex.RB2))
            {
                ColorIconButtons();
            }

            // Clears the selection state so that later handlers start with no current event or
            // category.
            currentTimeEvent = null;

            currentTEC = null;
        }

        /// <summary>
        /// Subscribers to Closing are notified first, and then any open autocomplete form is
        /// disposed.
        /// </summary>
        private void TimeEventsUserControl_FormClosing(object sender, CancelEventArgs e)
        {
            if (Closing != null)
                Closing(this, new EventArgs());

            if (autoCompF != null)
                autoCompF.Dispose();
        }

        /// <summary>
        /// Needs a selected item in categoryCB and a non-null TEAC; if no category name matches the
        /// item's text, currentTimeEventCategory keeps its previous value.
        /// </summary>
        private void SelectCurrentCategory()
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)categoryCB.SelectedItem;

            foreach (TimeEventCategory tec in TEAC.TimeEventCategories)
            {
                if (tec.Name.CompareTo(menuItem.Text) == 0)
                {
                    currentTimeEventCategory = tec;

                    break;
                }
            }
        }

        /// <summary>
        /// Does nothing without a document; otherwise it clears the array's category selection,
        /// re-hooks the menu and autocomplete events, and clears the category comments.
        /// </summary>
        private void UnselectCategory()
        {
            if (document == null)
                return;

            document.TimeEvents.SelectCategory(null);

            RefreshEventButtons();

            UnselectCategoryComments();
        }

        /// <summary>
        /// The foreach casts every drop-down item to ToolStripMenuItem, so addButTS must hold no
        /// other item types, such as separators.
        /// </summary>
        private void ResetCategoryTSB()
        {
            foreach (ToolStripMenuItem tsmb in addButTS.DropDownItems)
            {
                tsmb.Image = recSprites.GetRecImage(RecSpriteIndex.Square);

                tsmb.ForeColor = Color.Black;

                tsmb.Checked = false;
            }
        }

        private void TimeEventsUserControl_SizeChanged(object sender, EventArgs e)
        {
            Dimentioning_Text();
        }

        /// <summary>
        /// Only medium mode is re-applied on resize, by routing through mi_imgSize_Click with
        /// mi_medium as the sender so that its sender check picks ImagesMode.medium.
        /// </summary>
        private void imagePL_SizeChanged(object sender, EventArgs e)
        {
            if (imgSize == ImagesMode.medium)
            {
                mi_imgSize_Click(mi_medium, e);
            }
        }

        /// <summary>
        /// Having any handler attached stops the grid from showing its default error dialog, and
        /// ThrowException stays false, so nothing is rethrown.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            ; //Just prevent exceptions with empty rows+visible indices.
        }

        public SendTo WhereToSend
        {
            get
            {
                return Default_SendTo;
            }
            set
            {
                Default_SendTo = value;

                // The inner query yields the enum's name once per element of sti, so the predicate
                // holds only when sti[0] equals that name; the combo text becomes that same
                // sti[0], and First throws when no entry matches.
                SendToComboBox.Text = (SendTo_cbox_items.First(sti => (from o in sti select Enum.GetName(typeof(SendTo), Default_SendTo)).Contains(sti[0])))[0];
            }
        }

        private void insTB_Click(object sender, EventArgs e)
        {
            Insert_clicked();
        }

        /// <summary>
        /// Re-runs the up-time handler with the same arguments, then refreshes both autocomplete
        /// text boxes when that form exists.
        /// </summary>
        private void refreshTB_Click(object sender, EventArgs e)
        {
            upTime_TextChanged(sender, e);

            if (autoCompF != null)
            {
                autoCompF.textBox_1_TextChanged();

                autoCompF.textBox_2_TextChanged();
            }
        }

        private void delTB_Click(object sender, EventArgs e)
        {
            Delbutton_clicked();
        }

        /// <summary>
        /// When an undo step exists, the snapshot at undoIndex is copied onto currentTimeEvent and
        /// the dependent views are refreshed from dataGridView.CurrentCell, which must be non-null.
        /// Otherwise the button is greyed out, unchecked and disabled.
        /// </summary>
        private void undoUpB_Click(object sender, EventArgs e)
        {
            if (Undo_is_pos)
            {
                Undo_List[undoIndex].CopyTo(currentTimeEvent);

                UpdateArchives(currentTimeEvent, dataGridView.CurrentCell);

                UpdateRowHeader(dataGridView.CurrentCell.RowIndex);

                UpdateTimeEventControls();

                UpdateCategory();

                UpdateNote();

                UpdateVideoTime();

                UpdateVideoTime();
            }
            else
            {
                undoUpB.Image = recSprites.GetRecImage(RecSpriteIndex.Square_Grey);

                undoUpB.Checked = false;

                undoUpB.Enabled = false;
            }
        }


        /// <summary>
        /// e.Handled is left false, so the grid still paints the cell itself after this handler
        /// returns.
        /// </summary>
        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DrawGridBorder(sender as DataGridView, e.CellBounds);
        }

        private void colCountNUD_ValueChanged(object sender, EventArgs e)
        {
            Set_Cur_Col(ColumnCount);
        }

        /// <summary>
        /// col must lie within the control's Minimum and Maximum, because the Value setter throws
        /// outside that range.
        /// </summary>
        private void SetColCountNUD(int col)
        {
            //Workaround: We are also discarded the event change of the NUD.
            colCountNUD.ValueChanged -= colCountNUD_ValueChanged;
            colCountNUD.Value = col;
            colCountNUD.ValueChanged += colCountNUD_ValueChanged;
        }

        private void zoom_in_Click(object sender, EventArgs e)
        {
            Zoom_up();
        }

        private void zoom_out_Click(object sender, EventArgs e)
        {
            Zoom_down();
        }

        private void TimeEventsUserControl_Load(object sender, EventArgs e)
        {
            RefreshEventButtons();
        }

        /// <summary>
        /// Toggles the autocomplete panel. Opening it creates a new AutocomplTEventsForm owned by
        /// the parent form, restores the button when that form closes, and plans with the current
        /// type and ReloadTypeNameButtons as callback, reloading the buttons if Plan returns true.
        /// The unchecking branch only resets the button's look and does not close an open form.
        /// </summary>
        private void autocomplSend_Click(object sender, EventArgs e)
        {
            if (!autocomplSend.Checked)
            {
                bool invalidCategoriesNotNull;

                autocomplSend.Checked = true;
                autocomplSend.Image = recSprites.GetRecImage(RecSpriteIndex.Rec_Settings_Pressed);

                autoCompF = new AutocomplTEventsForm();
                autoCompF.Owner = this.FindForm();

                if (autoCompF != null)
                    autoCompF.FormClosed += delegate { autocomplSend.Checked = false; autocomplSend.Image = recSprites.GetRecImage(RecSpriteIndex.Rec_Settings); };

                invalidCategoriesNotNull = autoCompF.Plan(currentF_R_Text, ReloadTypeNameButtons);

                autoCompF.autoComplete_TagEvent += AutoCompF_TagEvent;

                autoCompF.Show();

                if (invalidCategoriesNotNull)
                    ReloadTypeNameButtons();
            }
            else
            {
                autocomplSend.Checked = false;
                autocomplSend.Image = recSprites.GetRecImage(RecSpriteIndex.Rec_Settings);
            }
        }
        private void autocomplSend_MouseEnter(object sender, EventArgs e)
        {
            UpdateAutocomplButtonImage();
        }

        /// <summary>
        /// The plain image is restored even while the button is checked; hovering again shows the
        /// pressed image.
        /// </summary>
        private void autocomplSend_MouseLeave(object sender, EventArgs e)
        {
            autocomplSend.Image = recSprites.GetRecImage(RecSpriteIndex.Rec_Settings);
        }

        private void UpdateAutocomplButtonImage()
        {
            autocomplSend.Image = recSprites.GetRecImage(autocomplSend.Checked ? RecSpriteIndex.Rec_Settings_Pressed : RecSpriteIndex.Rec_Settings_Focused);
        }

        private void SendToComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Finds the first entry whose element 0 matches the combo text and compares its
            // element 2 with one SendTo member's name. Any other value selects the second member,
            // so only those two destinations can result, and an unmatched text throws on the [0]
            // index.
            WhereToSend = (SendTo_cbox_items.Where(sbi => sbi[0] == SendToComboBox.Text).ToList<string[]>())[0][2] == Enum.GetName(typeof(SendTo), SendTo.LyonVDB) ? SendTo.LyonVDB : SendTo.MarseilleDB;
        }

        private void DbdCategoryB_Click(object sender, EventArgs e)
        {
            UnselectCategory();
        }

        private void hideImages_Click(object sender, EventArgs e)
        {
            SetImagesMode(ImagesMode.hide);
        }

        /// <summary>
        /// Senders other than the three size items leave the mode unchanged.
        /// </summary>
        private void mi_imgSize_Click(object sender, EventArgs e)
        {
            if (sender == mi_small)
            {
                SetImagesMode(ImagesMode.small);
            }
            else if (sender == mi_medium)
            {
                SetImagesMode(ImagesMode.medium);
            }
            else if (sender == mi_big)
            {
                SetImagesMode(ImagesMode.big);
            }
        }

        private void addCrossroadB_Click(object sender, EventArgs e)
        {
            AddCrossroad();
        }

        /// <summary>
        /// Tags are compared by reference. break leaves only the cell loop, so the scan goes on
        /// through later rows and the last matching row wins.
        /// </summary>
        private void TimeEvent_Selected(TimeEvent te)
        {
            foreach (DataGridViewRow r in dataGridView.Rows)
            {
                foreach (DataGridViewCell dgvc in r.Cells)
                {
                    if (dgvc.Tag != null && dgvc.Tag == te)
                    {
                        dataGridView.CurrentCell = dgvc;

                        dataGridView.FirstDisplayedScrollingRowIndex = dgvc.RowIndex;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The event arguments are ignored; it always works on the current cell, and any exception
        /// from UpdateColorArchives is swallowed.
        /// </summary>
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                UpdateColorArchives(dataGridView.CurrentCell);
            }
            catch
            { ; }
            return;
        }

        /// <summary>
        /// After deleting, any pending edit is committed and the value-changed handler is called
        /// directly with placeholder (0, 0) arguments, which it ignores, so the current cell's
        /// colors are refreshed.
        /// </summary>
        private void delB_Click(object sender, EventArgs e)
        {
            DeleteClicked();
            dataGridView.EndEdit();
            dataGridView_CellValueChanged(dataGridView, new DataGridViewCellEventArgs(0, 0));
        }

        /// <summary>
        /// Only the two listed Kind values act; any other Kind makes the click do nothing.
        /// </summary>
        private void recB1_Click(object sender, EventArgs e)
        {
            switch(Kind)
            {
                case ControlKind.TimeEventManagerAndVideoPlayer:
                    Rec1RecB();
                    break;
                case ControlKind.TimeEventInDocumentTabs:
                    OnRecB1Tfd();
                    break;
            }
        }

        private void recB2_Click(object sender, EventArgs e)
        {
            switch(Kind)
            {
                case ControlKind.TimeEventManagerAndVideoPlayer:
                    Rec2RecB();                
                    break;
                case ControlKind.TimeEventInDocumentTabs:
                    OnRecB2Tfd();                
                    break;
            }
        }

        /// <summary>
        /// Needs at least one row. The estimate is the first row's height plus half the header
        /// height plus every row's height, so the first row counts twice. With dataRep 500 high, a
        /// 30 header and 30 rows of 22, 22 + 15 + 660 = 697 gives 2 pages.
        /// </summary>
        public int GetNbPages()
        {
            int dataRep_Height = dataRep.Height;
            double Content_Height = dataGridView.Rows[0].Height + dataGridView.ColumnHeadersHeight / ((double)2);

            for (int i = 0; i < dataGridView.Rows.Count; i++)
            {
                Content_Height += dataGridView.Rows[i].Height;
            }

            return (int)Math.Ceiling(Content_Height / dataRep_Height);
        }

        public virtual int GetWidth()
        {
            return dataGridView.Width;
        }
        /// <summary>
        /// The height comes from dataRep, while GetWidth measures the grid.
        /// </summary>
        public virtual int GetHeight()
        {
            return dataRep.Height;
        }

        /// <summary>
        /// Draws a frame, then lays out the current event's image files in columns sized from the
        /// page width and colCountNUD. With page width 850, margins of 50 each and 3 columns,
        /// new_CW = (int)(14 + 750 / 3.6) = 222 and max_allowed_width = 206. A 412×300 image is
        /// then scaled to 206 × about 150, keeping its aspect ratio, while narrower images keep
        /// their size.
        /// </summary>
        private void prx_A4_to_Page_inches(PrintPageEventArgs e, Graphics g, int contentWidth, int contentHeight)
        {
            g.DrawRectangle(Pens.Black, 10, 10, e.PageBounds.Width - 10, dataRep.Height);
            if (currentTimeEvent != null && currentTimeEvent.ImageFiles.Count > 0)
            {
                PointF topLineOffset = new PointF(14, 14);
                int col = 0;
                int row = 0;
                int width = e.PageBounds.Width - (current_Margins().Left + current_Margins().Right);
                int new_CW = (int)(14 + width / (1.2 * (double)colCountNUD.Value));
                int max_allowed_width = new_CW - 16;
                foreach (FileInfo image in currentTimeEvent.ImageFiles)
                {
                    Bitmap b = ImagesHelper.GetBitmap(TE_Dir_pth, new List<FileInfo> { image });
                    float newWidth, newHeight;
                    if (b.Width > max_allowed_width)
                    {
                        float ratio = b.Height * 1.0f / b.Width;
                        newWidth = max_allowed_width;
                        newHeight = ratio * newWidth;
                    }
                    else
                    {
                        newHeight = b.Height;
                        newWidth = b.Width;
                    }
                    g.DrawString(image.Name, new Font(FontFamily.GenericMonospace, 12), Brushes.Black, topLineOffset); // Font size max: 12 !
                    topLineOffset.X = new_CW * col;

                    // Each row's top is placed using the current image's scaled height plus 28,
                    // and the image is drawn 14 below that so the file name fits above it.
                    topLineOffset.Y = 14 + (newHeight + 28) * row;
                    g.DrawImage(b, topLineOffset.X, topLineOffset.Y + 14, newWidth, newHeight);
                    if (col >= colCountNUD.Value)
                    {
                        col = 0;
                        row++;
                    }
                    else
                    {
                        col++;
                    }
                }
            }
        }
        /// <summary>
        /// Forwards to the image layout, using the page bounds as the content size.
        /// </summary>
        public void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {
            prx_A4_to_Page_inches(e, g, e.PageBounds.Width, e.PageBounds.Height);
        }

        /// <summary>
        /// Estimates wrapped line count as 1 plus the whole number of maxW widths in the measured
        /// text; text 250 wide with maxW 100 gives 1 + 2 = 3.
        /// </summary>
        private int calcStringLines(Graphics g, string text, Font font, int[] vs, int maxW)
        {
            return 1 + (int)g.MeasureString(text, font).Width / maxW;
        }

        /// <summary>
        /// Draws a separator under the first row, shifted by V_Offset, and advances the paging
        /// state. With page height 1100 and V_Offset 0, a call moves V_Offset to -2200; the next
        /// call that still has pages resets it to 0 and decrements nbOffsets.
        /// </summary>
        public void PrintContents_bigImag(PrintPageEventArgs e, Graphics g, int contentWidth, int contentHeight)
        {
            int temp = dataGridView.Rows[0].Height + (int)Math.Floor(dataGridView.ColumnHeadersHeight / ((double)2));

            if (-V_Offset < temp)
            {
                temp += V_Offset;

                e.Graphics.DrawLine(Pens.Black, 0, temp, dataGridView.Width, temp);
            }

            // More pages remain while more than one offset pass is left, or exactly one when the
            // separator position is not 0.
            e.HasMorePages = nbOffsets > 1 || nbOffsets == 1 && temp != 0;

            if (e.HasMorePages)
            {
                if (V_Offset <= -2 * e.PageBounds.Height)
                {
                    V_Offset = 0;

                    nbOffsets--;

                    e.HasMorePages = nbOffsets > 1;
                }
                else
                {
                    if (V_Offset <= -e.PageBounds.Height)
                    {
                        V_Offset += -e.PageBounds.Height;
                    }
                    else
                    {
                        V_Offset -= 2 * e.PageBounds.Height;
                    }
                }
            }
            else
            {
                V_Offset = 0;
                nbOffsets--;
            }
        }

        /// <summary>
        /// Does nothing without a current event. Otherwise it leaves insert mode, reloads the saved
        /// event into the UI and needs a non-null CurrentCell for the row header; the layout panel
        /// is disabled during the reload so its controls take no input while being refilled.
        /// </summary>
        private void cancelleChanges_Click(object sender, EventArgs e)
        {
            if (currentTimeEvent == null)
                return;
            INSERT_MOD = false;
            EditCase(false);
            tableLayoutPanel1.Enabled = false;
            LoadTempEvent2UI();
            UpdateCategory();
            tableLayoutPanel1.Enabled = true;
            UpdateRowHeader(dataGridView.CurrentCell.RowIndex);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Persistance

        /// <summary>
        /// These persistence hooks have empty bodies, so nothing is added, written or read for this
        /// control through them.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        public virtual void PutTo(XmlWriter writer)
        {
        }

        public static void LoadFrom(XmlReader reader, List<(string, object)> additionalParameters)
        {
        }

        /// <summary>
        /// Element name that SaveSettings writes.
        /// </summary>
        public static string CategoryName
        {
            get
            {
                return "TimeEvents";
            }
        }

        /// <summary>
        /// Looks for the first TimeEventsUserControl on the front document's form. If the reader is
        /// on an element named attrDefaultCategory, its text is read, which moves the reader past
        /// that element; otherwise the attribute of that name on the current element is read, which
        /// gives null when it is missing. Without a control, nothing is read.
        /// </summary>
        public static void LoadSettings(XmlReader reader)
        {
            IDocument document = Program.MainApplication?.FrontDoc;

            if (document != null)
            {
                Form form = document.FindForm<Form>();
                TimeEventsUserControl viewerControl = null;

                if (form != null)
                    viewerControl = form.FindChildControl<TimeEventsUserControl>();

                if (viewerControl != null)
                {
                    if (reader.Name == attrDefaultCategory)
                    {
                        viewerControl.currentF_R_Text = reader.ReadElementString();
                    }
                    else
                    {
                        viewerControl.currentF_R_Text = reader.GetAttribute(attrDefaultCategory);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one TimeEvents element with the default category as an attribute, and only when
        /// the front document's form holds this control, so the settings may lack that element and
        /// LoadSettings has to tolerate that.
        /// </summary>
        public static void SaveSettings(XmlWriter writer)
        {
            IDocument document = Program.MainApplication?.FrontDoc;

            if (document != null)
            {
                Form form = document.FindForm<Form>();
                TimeEventsUserControl viewerControl = null;

                if (form != null)
                    viewerControl = form.FindChildControl<TimeEventsUserControl>();

                if (viewerControl != null)
                {
                    writer.WriteStartElement(TimeEventsUserControl.CategoryName);

                    writer.WriteAttributeString(attrDefaultCategory, viewerControl.currentF_R_Text);

                    writer.WriteEndElement();
                }
            }
        }
        #endregion Persistance

        /// <summary>
        /// Each click opens a new ManageTECatLib and replaces the stored reference to any previous
        /// one.
        /// </summary>
        private void tec_Lib_B_Click(object sender, EventArgs e)
        {
            manageF = new ManageTECatLib(this, this.Location);
            manageF.Show();
        }

        /// <summary>
        /// += does not check for an existing subscription, so each call adds one more Click
        /// subscription per menu item, then re-binds the autocomplete form's events when that form
        /// exists.
        /// </summary>
        private void RefreshEventButtons()
        {
            foreach (ToolStripMenuItem mi in this.categoryCBMenuItems)
                mi.Click += TimeEventsUserControl_Click;

            if (autoCompF != null)
                autoCompF.SetEvents();
        }

        /// <summary>
        /// For each category, removes every grid row that tags one of its events, clears its event
        /// list and collects what its enumerator then yields, together with its type count as the
        /// row width. After the three calls that follow, rows are rebuilt in groups of that width:
        /// 3 types and 7 events give rows of 3, 3 and 1.
        /// </summary>
        private void reloadB_Click(object sender, EventArgs e)
        {
            List<Tuple<int, List<TimeEvent>>> LOTEs = new List<Tuple<int, List<TimeEvent>>>();

            foreach (TimeEventCategory tec in TEAC.TimeEventCategories)
            {
                foreach (TimeEvent te2del in tec.TimeEvents)
                {
                    // The rows are copied with ToList first, because removing a row from the live
                    // collection during enumeration would throw.
                    foreach (DataGridViewRow r in dataGridView.Rows.Cast<DataGridViewRow>().ToList())
                    {
                        foreach (DataGridViewCell dgvc in r.Cells)
                        {
                            if (dgvc.Tag != null && dgvc.Tag == te2del)
                            {
                                dataGridView.Rows.Remove(r);

                                // The row is already gone, so its remaining cells are not checked.
                                break;
                            }
                        }
                    }
                }

                tec.TimeEvents.Clear();

                List<TimeEvent> LOTE = new List<TimeEvent>();

                IEnumerator<TimeEvent> tec_ICTE = tec.GetEnumerator();

                while (tec_ICTE.MoveNext())
                {
                    LOTE.Add(tec_ICTE.Current);
                }

                LOTEs.Add(new Tuple<int, List<TimeEvent>>(tec.TimeEventTypes.Count, LOTE));
            }

            CGToF();

            WGotoTF();

            EvictRowsAfterSave();

            foreach (Tuple<int, List<TimeEvent>> LOTE in LOTEs)
            {
                int i = 0;

                List<TimeEvent> LOTE_2 = new List<TimeEvent>();

                foreach (TimeEvent te in LOTE.Item2)
                {
                    // A full group makes a row before the event starts the next one.
                    if (i == LOTE.Item1)
                    {
                        dataGridView.AlreadyAddedRow(LOTE_2);

                        LOTE_2.Clear();

                        i = 0;
                    }

                    LOTE_2.Add(te);

                    i++;
                }

                // Adds the last, partial group, such as the single event left over in the 3, 3, 1
                // example.
                if (LOTE_2.Count > 0)
                    dataGridView.AlreadyAddedRow(LOTE_2);
            }

            RefreshEventButtons();
        }

        /// <summary>
        /// Values that SetImagesMode receives; hide is 0 and sizes rise from small (1) to big (3).
        /// </summary>
        public enum ImagesMode
        {
            hide = 0,
            small = 1,
            medium = 2,
            big = 3,
        }
    }
}
