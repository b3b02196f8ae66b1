/*
 * A small tool window lets the user pick a time event category by typing a name prefix and a type,
 * and raises autoComplete_TagEvent with the category chosen. Plan loads the categories and
 * rebuilds the list through textBox_1_TextChanged, and textBox_2_TextChanged then narrows what is
 * listed by type. ManageTECatLib lists category names from the document and its labels without
 * repeats. RecSprites draws each record-button image once and hands back the same image on later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses.TimeEventClasses;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Finds a time event category by name and type; choosing one tags the current event with it.
    /// </summary>
    public class AutocomplTEventsForm : Form
    {
        /// <summary>
        /// Raised with the chosen category when the user double clicks it or presses Enter on it.
        /// </summary>
        public event EventHandler<TimeEventCategory> autoComplete_TagEvent;

        private readonly TextBox textBox_1 = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox textBox_2 = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox categoriesLB = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(TimeEventCategory.Name) };
        /// <summary>
        /// The full set the list is filtered from; Plan replaces it, and it is never null because
        /// an empty list stands in for a null result.
        /// </summary>
        private List<TimeEventCategory> categories = new List<TimeEventCategory>();

        public AutocomplTEventsForm()
        {
            Text = "Time events";
            Size = new Size(240, 320);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            // Docking runs from the last-added control: textBox_1 takes the top edge, textBox_2
            // sits under it, and the list fills what is left.
            Controls.Add(categoriesLB);
            Controls.Add(textBox_2);
            Controls.Add(textBox_1);
            textBox_1.TextChanged += (s, e) => textBox_1_TextChanged();
            textBox_2.TextChanged += (s, e) => textBox_2_TextChanged();
            SetEvents();
        }

        /// <summary>
        /// Takes the categories of a type from reload; returns whether some share a name, so the
        /// caller reloads its own.
        /// </summary>
        public bool Plan(string type, Func<List<TimeEventCategory>, List<TimeEventCategory>> reload)
        {
            // Assigning the text raises TextChanged when it differs, so the type filter runs on
            // the current list before the categories are replaced.
            textBox_2.Text = type ?? "";
            categories = reload(null) ?? new List<TimeEventCategory>();
            textBox_1_TextChanged();
            // Names are compared ignoring case, so "Step" and "step" form one group of two and the
            // result is true.
            return categories.GroupBy(c => c.Name, StringComparer.OrdinalIgnoreCase).Any(g => g.Count() > 1);
        }

        /// <summary>
        /// Lists the categories whose name starts with the first box's text.
        /// </summary>
        public void textBox_1_TextChanged()
        {
            categoriesLB.Items.Clear();
            // A null name counts as empty, and an empty box matches every name, so all categories
            // are listed; "ru" matches "Run".
            foreach (TimeEventCategory tec in categories.Where(c => (c.Name ?? "").StartsWith(textBox_1.Text, StringComparison.OrdinalIgnoreCase)))
                categoriesLB.Items.Add(tec);
        }

        /// <summary>
        /// Keeps the listed categories that hold the second box's type.
        /// </summary>
        public void textBox_2_TextChanged()
        {
            // An empty type box leaves the list as it is.
            if (textBox_2.Text.Length == 0)
                return;
            // Walks a copy of the items so that removing one does not disturb the loop.
            foreach (TimeEventCategory tec in categoriesLB.Items.Cast<TimeEventCategory>().ToList())
                if (tec.TimeEventTypes.Count > 0 && !tec.TimeEventTypes.Contains(textBox_2.Text))
                    categoriesLB.Items.Remove(tec);
        }

        /// <summary>
        /// A double click or Enter on a category tags with it.
        /// </summary>
        public void SetEvents()
        {
            // Removing before adding keeps each handler attached once, however often SetEvents is
            // called.
            categoriesLB.DoubleClick -= Tag_Chosen;
            categoriesLB.DoubleClick += Tag_Chosen;
            categoriesLB.KeyDown -= Tag_Key;
            categoriesLB.KeyDown += Tag_Key;
        }

        private void Tag_Key(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                Tag_Chosen(sender, e);
        }

        private void Tag_Chosen(object sender, EventArgs e)
        {
            // Does nothing when no item is selected.
            if (categoriesLB.SelectedItem is TimeEventCategory tec)
                autoComplete_TagEvent?.Invoke(this, tec);
        }
    }

    /// <summary>
    /// Lists the document's time event categories and those of its library.
    /// </summary>
    public class ManageTECatLib : Form
    {
        public ManageTECatLib(TimeEventsUserControl owner, Point location)
        {
            Text = "Time event categories";
            StartPosition = FormStartPosition.Manual;
            Location = location;
            Size = new Size(240, 320);
            var list = new ListBox { Dock = DockStyle.Fill };
            // Without a document the list stays empty.
            if (owner.Document != null)
            {
                foreach (TimeEventCategory tec in owner.Document.TimeEvents.TimeEventCategories)
                    list.Items.Add(tec.Name);
                Labels labels = Utility_classes.DocumentControlExtensions.GetOrLoadDocument<Labels>(owner.Document);
                // Library names already listed from the document, compared exactly, are not added
                // again.
                foreach (TimeEventCategory tec in labels.Categories)
                    if (!list.Items.Contains(tec.Name))
                        list.Items.Add(tec.Name);
            }
            Controls.Add(list);
        }
    }

    public enum RecSpriteIndex { RB1, RB2, Square, Square_Grey, Rec_Settings, Rec_Settings_Pressed, Rec_Settings_Focused }

    /// <summary>
    /// The images of the record buttons, drawn once each.
    /// </summary>
    public class RecSprites
    {
        private readonly Dictionary<RecSpriteIndex, Image> images = new Dictionary<RecSpriteIndex, Image>();

        /// <summary>
        /// Draws a 16 by 16 bitmap on first request and caches it, so every later call for that
        /// index returns the same image.
        /// </summary>
        public Image GetRecImage(RecSpriteIndex index)
        {
            if (!images.TryGetValue(index, out Image image))
            {
                var bmp = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    switch (index)
                    {
                        // The circles sit 2 pixels in from each edge and the squares 3 pixels.
                        case RecSpriteIndex.RB1: g.FillEllipse(Brushes.Red, 2, 2, 12, 12); break;
                        case RecSpriteIndex.RB2: g.FillEllipse(Brushes.DarkRed, 2, 2, 12, 12); break;
                        case RecSpriteIndex.Square: g.FillRectangle(Brushes.Black, 3, 3, 10, 10); break;
                        case RecSpriteIndex.Square_Grey: g.FillRectangle(Brushes.Gray, 3, 3, 10, 10); break;
                        case RecSpriteIndex.Rec_Settings: g.DrawEllipse(Pens.Black, 2, 2, 12, 12); break;
                        case RecSpriteIndex.Rec_Settings_Pressed: g.FillEllipse(Brushes.SteelBlue, 2, 2, 12, 12); break;
                        case RecSpriteIndex.Rec_Settings_Focused: g.DrawEllipse(Pens.SteelBlue, 2, 2, 12, 12); break;
                    }
                }
                images[index] = image = bmp;
            }
            return image;
        }
    }
}
