/*
 * Shows TEAC's time events in a grid and edits them. CloadNextLine pulls events from ICTimeEvent
 * into lines, and AddLineRow puts each event in the column of its type; TypeColumn creates those
 * columns as they are needed. Each event sits in its cell's Tag, so RowEvents and the edit
 * handlers read events back from the grid itself. Selecting a cell sets currentTimeEvent, which
 * feeds the time box, the note and video-time boxes and the image panel. Every edit first stores a
 * clone through SaveUndo, then changes the event and sets document.Changed, while the add and
 * delete paths keep TEAC and the grid rows in step.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Utility_classes;
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The events grid: one row a line of events of the current category, one column an event type.
    /// </summary>
    public partial class TimeEventsUserControl
    {
        private const string attrDefaultCategory = "DefaultCategory";
        private const string shortcut_tag = "Shortcut: ";

        /// <summary>
        /// Supplies the images of the record, settings and undo buttons.
        /// </summary>
        private readonly RecSprites recSprites = new RecSprites();
        private List<ToolStripMenuItem> categoryCBMenuItems = new List<ToolStripMenuItem>();
        private string currentF_R_Text;
        private TimeEvent currentTimeEvent;
        private TimeEventCategory currentTimeEventCategory;
        private TimeEventCategory currentTEC;
        /// <summary>
        /// Source of events for CloadNextLine; it is rewound at the end of a pass and by WGotoTF.
        /// </summary>
        private IEnumerator<TimeEvent> ICTimeEvent;
        /// <summary>
        /// An event already read but held back because its type was taken in the line being built;
        /// it opens the next line.
        /// </summary>
        private TimeEvent pendingTimeEvent;
        /// <summary>
        /// The line last read by CloadNextLine, or null once the events are exhausted or no source
        /// is set.
        /// </summary>
        private List<TimeEvent> currentLOTE;
        private int save_rI;
        private AutocomplTEventsForm autoCompF;
        private ManageTECatLib manageF;
        /// <summary>
        /// Clones taken before each edit; undoIndex points at the newest one and stays -1 while the
        /// list is empty.
        /// </summary>
        private readonly List<TimeEvent> Undo_List = new List<TimeEvent>();
        private int undoIndex = -1;
        /// <summary>
        /// Restoring needs a saved clone at undoIndex and a current event to copy it into.
        /// </summary>
        private bool Undo_is_pos => undoIndex >= 0 && undoIndex < Undo_List.Count && currentTimeEvent != null;
        private string[] eV_NAMES = new string[0];
        /// <summary>
        /// Folder of the document's file, or empty when there is no document or no file name.
        /// </summary>
        private string TE_Dir_pth => string.IsNullOrEmpty(document?.FileName) ? "" : Path.GetDirectoryName(document.FileName);
        /// <summary>
        /// One entry per SendTo name, with the name repeated in all three slots.
        /// </summary>
        private readonly List<string[]> SendTo_cbox_items = Enum.GetNames(typeof(SendTo)).Select(n => new[] { n, n, n }).ToList();
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// An event without a Type is grouped by its Category: Type "" and Category "Foot" put it
        /// in the "Foot" column.
        /// </summary>
        private static string TypeOf(TimeEvent te) => string.IsNullOrEmpty(te.Type) ? te.Category : te.Type;

        /// <summary>
        /// Reads the next line of events: one event a type, the line closing before a type comes
        /// twice. At the end it leaves currentLOTE null and rewinds, so the next call starts over.
        /// </summary>
        private void CloadNextLine(bool addRow, bool select)
        {
            // Cleared first, so every early return reports that no line was read.
            currentLOTE = null;
            if (ICTimeEvent == null)
                return;
            var line = new List<TimeEvent>();
            // The held-back event is used before the enumerator moves on, so it is never lost
            // between calls.
            while (pendingTimeEvent != null || ICTimeEvent.MoveNext())
            {
                TimeEvent te = pendingTimeEvent ?? ICTimeEvent.Current;
                pendingTimeEvent = null;
                // Example: types A, B, A in that order give the line [A, B]; the second A is held
                // and starts the next line.
                if (line.Any(x => TypeOf(x) == TypeOf(te)))
                {
                    pendingTimeEvent = te;
                    break;
                }
                line.Add(te);
            }
            // An empty line means both the held event and the enumerator are used up; Reset lets
            // the following call begin again from the first event.
            if (line.Count == 0)
            {
                ICTimeEvent.Reset();
                return;
            }
            currentLOTE = line;
            if (addRow)
                AddLineRow(line, dataGridView.Rows.Count, select);
        }

        /// <summary>
        /// Puts a line of events in a new row at rowIndex, each in the column of its type.
        /// </summary>
        private void AddLineRow(List<TimeEvent> line, int rowIndex, bool select)
        {
            // Inserting rather than appending lets NewEvent place a row right after the current
            // one; the rows below shift down.
            dataGridView.Rows.Insert(rowIndex, 1);
            DataGridViewRow row = dataGridView.Rows[rowIndex];
            foreach (TimeEvent te in line)
            {
                // TypeColumn may add the column here, so columns appear in the order their types
                // are first met.
                DataGridViewCell cell = row.Cells[TypeColumn(TypeOf(te)).Index];
                // The Tag holds the event itself; RowEvents and the edit handlers read events back
                // from it.
                cell.Tag = te;
                cell.Value = te.Name;
            }
            UpdateRowHeader(rowIndex);
            if (select)
                dataGridView.CurrentCell = row.Cells[TypeColumn(TypeOf(line[0])).Index];
        }

        /// <summary>
        /// The column of an event type: the first type takes the event column, others get one each.
        /// </summary>
        private DataGridViewColumn TypeColumn(string type)
        {
            // A null type maps to the column named with the empty string.
            type = type ?? "";
            // The prebuilt eventColumn is claimed by the first type while its header is still
            // empty; after that, each new type gets an added column.
            if (!dataGridView.Columns.Contains(type) && eventColumn.HeaderText.Length == 0)
            {
                eventColumn.Name = type;
                eventColumn.HeaderText = type;
            }
            else if (!dataGridView.Columns.Contains(type))
            {
                int index = dataGridView.Columns.Add(type, type);
                // With sorting off, clicking a header cannot reorder the rows.
                dataGridView.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            return dataGridView.Columns[type];
        }

        /// <summary>
        /// The row header shows the time of the row's first event.
        /// </summary>
        private void UpdateRowHeader(int rowIndex)
        {
            // Indexes out of range, such as one left after a row was removed, are ignored.
            if (rowIndex < 0 || rowIndex >= dataGridView.Rows.Count)
                return;
            // This is the first event in column order, not the one with the earliest time.
            TimeEvent first = RowEvents(dataGridView.Rows[rowIndex]).FirstOrDefault();
            // A row without events shows an empty header.
            dataGridView.Rows[rowIndex].HeaderCell.Value = first?.TimeString ?? "";
        }

        private static IEnumerable<TimeEvent> RowEvents(DataGridViewRow row)
        {
            // Cells without a TimeEvent tag, such as button cells or emptied cells, are skipped.
            return row.Cells.Cast<DataGridViewCell>().Select(c => c.Tag).OfType<TimeEvent>();
        }

        /// <summary>
        /// Messages go only to the trace log.
        /// </summary>
        private void Render(string message)
        {
            Log.Trace(message);
        }

        /// <summary>
        /// The user's text in a cell renames its event; the cell is coloured as edited.
        /// </summary>
        private void UpdateColorArchives(DataGridViewCell cell)
        {
            // Cells that hold no event, such as button cells, are left alone.
            if (!(cell?.Tag is TimeEvent te))
                return;
            string name = Convert.ToString(cell.Value);
            // Text that has not changed records no undo and leaves the document unmarked, so
            // committing a cell again does nothing.
            if (name == te.Name)
                return;
            // The clone is taken before the rename, so undo brings back the old name.
            SaveUndo(te);
            te.Name = name;
            document.Changed = true;
            // Blue marks a name the user edited; UpdateArchives sets the colour back to the
            // default.
            cell.Style.ForeColor = Color.Blue;
        }

        /// <summary>
        /// The grid shows the event's name again and its row the event's time.
        /// </summary>
        private void UpdateArchives(TimeEvent te, DataGridViewCell cell)
        {
            if (cell == null || te == null)
                return;
            cell.Value = te.Name;
            // Color.Empty returns the cell to the grid's default text colour, which clears the
            // blue set by UpdateColorArchives.
            cell.Style.ForeColor = Color.Empty;
        }

        private void SaveUndo(TimeEvent te)
        {
            // Saved before the event changes, so the entry holds the state to go back to.
            TimeEvent saved = te.ShallowClone();
            Undo_List.Add(saved);
            // Each save moves undoIndex to the newest entry and nothing is ever dropped, so the
            // list grows with every edit.
            undoIndex = Undo_List.Count - 1;
            undoUpB.Enabled = true;
            undoUpB.Image = recSprites.GetRecImage(RecSpriteIndex.Square);
        }

        private void UpdateTimeEventControls()
        {
            // Detaching the handler stops this change from being read as a time typed by the user,
            // which would call SaveUndo and SetTime.
            upTime.TextChanged -= upTime_TextChanged;
            // Formatted with the current culture, the same culture upTime_TextChanged parses with,
            // so the text converts back to the same time.
            upTime.Text = currentTimeEvent == null ? "" : currentTimeEvent.Time.ToString(CultureInfo.CurrentCulture);
            upTime.TextChanged += upTime_TextChanged;
        }

        private void UpdateCategory()
        {
            if (currentTimeEvent == null)
                return;
            // Compared without regard to case; if several items match, the last one stays
            // selected.
            foreach (ToolStripMenuItem mi in categoryCB.Items)
                if (string.Equals(mi.Text, currentTimeEvent.Category, StringComparison.OrdinalIgnoreCase))
                    categoryCB.SelectedItem = mi;
        }

        private void UpdateNote()
        {
            den1TextBox.Text = currentTimeEvent?.Description ?? "";
        }

        private void UpdateVideoTime()
        {
            den2TextBox.Text = currentTimeEvent?.TimeString ?? "";
        }

        private void LoadTempEvent2UI()
        {
            // The newest saved clone is copied back into the live event, and every view of that
            // event is then refreshed from it.
            if (Undo_is_pos)
                Undo_List[undoIndex].CopyTo(currentTimeEvent);
            UpdateArchives(currentTimeEvent, dataGridView.CurrentCell);
            UpdateTimeEventControls();
            UpdateNote();
            UpdateVideoTime();
        }

        private void EditCase(bool editing)
        {
            dataGridView.ReadOnly = editing;
            // Leaving edit mode throws away any cell text that was not committed.
            if (!editing)
                dataGridView.CancelEdit();
        }

        /// <summary>
        /// A time typed for the current event moves it there.
        /// </summary>
        private void upTime_TextChanged(object sender, EventArgs e)
        {
            // Typed text is ignored when no event is selected or no collection is loaded.
            if (currentTimeEvent == null || TEAC == null)
                return;
            // Text that does not parse, such as a half-typed "1,", or a time equal to the current
            // one does nothing, so undo is recorded only when the time really changes.
            if (!float.TryParse(upTime.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out float time) || time == currentTimeEvent.Time)
                return;
            SaveUndo(currentTimeEvent);
            TEAC.SetTime(currentTimeEvent, time);
            document.Changed = true;
            // The row header shows the time of the row's first event, so it is refreshed after the
            // move.
            if (dataGridView.CurrentCell != null)
                UpdateRowHeader(dataGridView.CurrentCell.RowIndex);
            UpdateVideoTime();
        }

        private void dataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            // Cells that hold no event give null, which clears the side controls.
            currentTimeEvent = dataGridView.CurrentCell?.Tag as TimeEvent;
            UpdateTimeEventControls();
            UpdateNote();
            UpdateVideoTime();
        }

        /// <summary>
        /// The grid's button columns act by their tag: "Add" adds an event after the row, "Del"
        /// deletes the row's events.
        /// </summary>
        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on headers arrive with index -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            // Columns tagged neither "Add" nor "Del" do nothing when clicked.
            switch (dataGridView.Columns[e.ColumnIndex].Tag as string)
            {
                case "Add":
                    // The clicked cell is made current first, because AddCrossroad inserts after
                    // the current row.
                    dataGridView.CurrentCell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    AddCrossroad();
                    break;
                case "Del":
                    DeleteRow(dataGridView.Rows[e.RowIndex]);
                    break;
            }
        }

        /// <summary>
        /// A new event of the current category at the document's current time, in a row after the
        /// current one.
        /// </summary>
        private TimeEvent NewEvent(int rowIndex)
        {
            // Without a collection nothing is created and null is returned.
            if (TEAC == null)
                return null;
            // The category falls back from the selected menu item to TEAC's first category, then
            // to "None".
            string category = (categoryCB.SelectedItem as ToolStripMenuItem)?.Text ?? TEAC.Categories.FirstOrDefault() ?? "None";
            // The category name fills three of the constructor's arguments; the time is the
            // document's current time cast to float.
            var te = new TimeEvent(category, category, (float)document.GetCurrentTime(), category);
            TEAC.Add(te);
            document.Changed = true;
            // The new event gets a row of its own and is selected, which loads it into the side
            // controls.
            AddLineRow(new List<TimeEvent> { te }, rowIndex, true);
            return te;
        }

        private void Insert_clicked()
        {
            INSERT_MOD = true;
            NewEvent(dataGridView.Rows.Count);
        }

        private void AddCrossroad()
        {
            // With no current cell the row goes to the end; otherwise it goes just below the
            // current row, so current row 2 gives index 3.
            NewEvent(dataGridView.CurrentCell == null ? dataGridView.Rows.Count : dataGridView.CurrentCell.RowIndex + 1);
        }

        private void DeleteRow(DataGridViewRow row)
        {
            // The events are collected before the row is removed, because they are read from the
            // row's cell tags.
            List<TimeEvent> events = RowEvents(row).ToList();
            TEAC.RemoveRange(events);
            dataGridView.Rows.Remove(row);
            document.Changed = true;
            // The deleted events may include the current one, so the current event is cleared.
            currentTimeEvent = null;
        }

        /// <summary>
        /// Deletes the current event, and its row once the row holds no other.
        /// </summary>
        private void DeleteClicked()
        {
            DataGridViewCell cell = dataGridView.CurrentCell;
            if (!(cell?.Tag is TimeEvent te))
                return;
            TEAC.Remove(te);
            document.Changed = true;
            // Clearing the tag makes RowEvents skip this cell, so the check below sees only the
            // row's other events.
            cell.Tag = null;
            cell.Value = null;
            if (!RowEvents(cell.OwningRow).Any())
                dataGridView.Rows.Remove(cell.OwningRow);
            currentTimeEvent = null;
        }

        /// <summary>
        /// Deletes the events of every selected row.
        /// </summary>
        private void Delbutton_clicked()
        {
            // A row with several selected cells appears once, so its events are removed once; the
            // list is built first because removing rows changes the selection.
            List<DataGridViewRow> rows = dataGridView.SelectedCells.Cast<DataGridViewCell>().Select(c => c.OwningRow).Distinct().ToList();
            foreach (DataGridViewRow row in rows)
                DeleteRow(row);
        }

        /// <summary>
        /// The first button and its second trigger append a row at the end; the other pair inserts
        /// a row after the current one.
        /// </summary>
        private void Rec1RecB() => Insert_clicked();
        private void Rec2RecB() => AddCrossroad();
        private void OnRecB1Tfd() => Insert_clicked();
        private void OnRecB2Tfd() => AddCrossroad();

        /// <summary>
        /// Events of the document's categories are shown under the first type of the document.
        /// </summary>
        private void ReplayTimeEvents()
        {
            // The type list is rebuilt from scratch, and a type found in several categories
            // appears once, in the place where it was first met.
            eVT_Selector.Items.Clear();
            foreach (TimeEventCategory tec in TEAC.TimeEventCategories)
                foreach (string type in tec.TimeEventTypes)
                    if (!eVT_Selector.Items.Contains(type))
                        eVT_Selector.Items.Add(type);
            if (eVT_Selector.Items.Count > 0)
            {
                // The first type is selected and its buttons are reloaded; with no types the
                // selector stays empty.
                eVT_Selector.SelectedIndex = 0;
                ReloadTypeNameButtons();
            }
        }

        private void TimeEventsUserControl_Click(object sender, EventArgs e)
        {
            // The clicked sender becomes the selected category item before the selection is
            // applied.
            categoryCB.SelectedItem = sender;
            SelectCurrentCategory();
            TEAC?.SelectCategory(currentTimeEventCategory);
        }

        private void AutoCompF_TagEvent(object sender, TimeEventCategory category)
        {
            // Tagging with no event selected does nothing; otherwise the old category is saved for
            // undo before it changes.
            if (currentTimeEvent == null)
                return;
            SaveUndo(currentTimeEvent);
            currentTimeEvent.Category = category.Name;
            document.Changed = true;
        }

        private void UnselectCategoryComments()
        {
            tec_Shortcut_Label.Visible = false;
            wrongName.Text = "";
        }

        private void ColorIconButtons()
        {
            recB1.Image = recSprites.GetRecImage(RecSpriteIndex.RB1);
            recB2.Image = recSprites.GetRecImage(RecSpriteIndex.RB2);
            autocomplSend.Image = recSprites.GetRecImage(RecSpriteIndex.Rec_Settings);
            // The undo icon follows the button's state and is grey while the button is disabled.
            undoUpB.Image = recSprites.GetRecImage(undoUpB.Enabled ? RecSpriteIndex.Square : RecSpriteIndex.Square_Grey);
        }

        private void Dimentioning_Text()
        {
            wrongName.ResizeWithText(eV_NAMES, 2f / 3f);
        }

        private void DrawGridBorder(DataGridView grid, Rectangle bounds)
        {
            // Only a cell on the grid's right or bottom edge can cover the frame.
            if (grid == null || bounds.Right < grid.ClientSize.Width - 1 && bounds.Bottom < grid.ClientSize.Height - 1)
                return;
            // The frame is drawn straight onto the grid's surface and is not kept, so the next
            // full repaint removes it.
            using (Graphics g = grid.CreateGraphics())
                g.DrawRectangle(SystemPens.ControlDark, 0, 0, grid.Width - 1, grid.Height - 1);
        }

        private void Set_Cur_Col(int columns)
        {
            // SetImagesMode runs again so the images are laid out for the new column count.
            SetColCountNUD(columns);
            SetImagesMode(imgSize);
        }

        private void Zoom_up()
        {
            // Each zoom step adds one point; the grid's own font is the base while no cell font is
            // set.
            dataGridView.DefaultCellStyle.Font = new Font(dataGridView.Font.FontFamily, (dataGridView.DefaultCellStyle.Font ?? dataGridView.Font).Size + 1);
        }

        private void Zoom_down()
        {
            Font font = dataGridView.DefaultCellStyle.Font ?? dataGridView.Font;
            // Shrinking stops once the size is 6 or less, so 7 goes to 6 and then no further.
            if (font.Size > 6)
                dataGridView.DefaultCellStyle.Font = new Font(font.FontFamily, font.Size - 1);
        }

        /// <summary>
        /// Shows the current event's images in the image panel, ColumnCount a line, at the mode's
        /// size; hide empties the panel.
        /// </summary>
        private void SetImagesMode(ImagesMode mode)
        {
            imgSize = mode;
            // Old picture boxes are removed even when hiding, so no stale images remain.
            imagePL.Controls.Clear();
            // Heights are 0 for hide, 80 for small, 160 for medium and 320 pixels for any other
            // mode.
            imagePL.Height = mode == ImagesMode.hide ? 0 : mode == ImagesMode.small ? 80 : mode == ImagesMode.medium ? 160 : 320;
            if (mode == ImagesMode.hide || currentTimeEvent == null)
                return;
            // Max with 1 keeps the width positive when the panel is narrower than ColumnCount
            // pixels.
            int width = Math.Max(1, imagePL.Width / ColumnCount);
            int n = 0;
            // Camera indexes 0 to 15 are tried; a camera without an image leaves no gap, because n
            // counts only the images placed.
            for (int cam = 0; cam < 16; cam++)
            {
                Image image = currentTimeEvent.GetImage(cam);
                if (image == null)
                    continue;
                // Example with ColumnCount 3, width 100 and height 160: the fifth image (n 4) goes
                // to x 100, y 160.
                imagePL.Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(n % ColumnCount * width, n / ColumnCount * imagePL.Height, width, imagePL.Height) });
                n++;
            }
        }

        /// <summary>
        /// These are the margins of a new PageSettings, which are the defaults of the default
        /// printer.
        /// </summary>
        private Margins current_Margins() => new PageSettings().Margins;

        /// <summary>
        /// The grid's events go back to the document: it is marked changed so they are saved with it.
        /// </summary>
        private void CGToF()
        {
            TEAC.CheckCategories();
            document.Changed = true;
        }

        private void WGotoTF()
        {
            // Rewinding the enumerator and clearing the held event make the next CloadNextLine
            // read from the first event.
            ICTimeEvent?.Reset();
            pendingTimeEvent = null;
        }

        private void EvictRowsAfterSave()
        {
            // Only the rows and the tags they hold go; nothing here removes the events from TEAC.
            dataGridView.Rows.Clear();
            progressBar.Visible = false;
        }
    }
}
