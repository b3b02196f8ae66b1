/*
 * Keeps a colour in the field color and mirrors it in an owner-drawn list. FillItems rebuilds the
 * entries: the palette swatches, then the optional Transparent and More colours entries.
 * SelectColor selects the entry matching color, inserting a custom one when none does. The filling
 * flag is raised around every change made by code, so OnSelectedIndexChanged reacts only to user
 * picks, which update color and raise Changed. The More colours entry opens a ColorDialog instead
 * of carrying a colour, and OnDrawItem paints each entry as a swatch followed by its text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxlaLix
{
    /// <summary>
    /// Drop-down list of colour swatches, with optional "Transparent" and "More colours ..."
    /// entries (the latter opens the colour dialog). Changed is raised when the user picks a
    /// colour; setting Color from code does not raise it.
    /// </summary>
    public class ColorSelector : ComboBox
    {
        /// <summary>
        /// Order here is list order. Custom colours are inserted at index palette.Length, between
        /// these swatches and the optional entries.
        /// </summary>
        private static readonly Color[] palette = {
            Color.Black, Color.White, Color.Gray, Color.Silver, Color.Maroon, Color.Red, Color.Orange, Color.Yellow,
            Color.Olive, Color.Lime, Color.Green, Color.Teal, Color.Cyan, Color.Blue, Color.Navy, Color.Purple,
            Color.Magenta, Color.Brown, Color.Pink, Color.LightSkyBlue };

        private class Item
        {
            public Color Color;
            public string Text;
            public bool More;
            public override string ToString() => Text;
        }

        private Color color = Color.Black;
        private bool moreColorsButton;
        private bool transparentButton;
        /// <summary>
        /// True while code changes Items or SelectedIndex. Selection events fired meanwhile are
        /// ignored, so only user picks raise Changed.
        /// </summary>
        private bool filling;

        /// <summary>
        /// Raised when the user chooses a colour.
        /// </summary>
        public event EventHandler Changed;

        public ColorSelector()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            FillItems();
        }

        public Color Color
        {
            get { return color; }
            set { color = value; SelectColor(); }
        }

        /// <summary>
        /// Same as Color.
        /// </summary>
        public Color Value
        {
            get { return Color; }
            set { Color = value; }
        }

        /// <summary>
        /// Shows the "More colours ..." entry.
        /// </summary>
        public bool MoreColorsButton
        {
            get { return moreColorsButton; }
            set { moreColorsButton = value; FillItems(); }
        }

        /// <summary>
        /// Shows the "Transparent" entry.
        /// </summary>
        public bool TransparentButton
        {
            get { return transparentButton; }
            set { transparentButton = value; FillItems(); }
        }

        private void FillItems()
        {
            filling = true;
            // Clearing also drops custom entries added by SelectColor. The call at the end re-adds
            // one if the current colour still needs it.
            Items.Clear();
            foreach (var c in palette)
                Items.Add(new Item { Color = c, Text = c.Name });
            if (transparentButton)
                Items.Add(new Item { Color = Color.Transparent, Text = "Transparent" });
            if (moreColorsButton)
                Items.Add(new Item { Color = Color.Empty, Text = "More colours ...", More = true });
            filling = false;
            SelectColor();
        }

        // Selects the entry of the current colour, adding it before the fixed entries when it is
        // not one of them.
        private void SelectColor()
        {
            filling = true;
            int index = -1;
            for (int i = 0; i < Items.Count; i++)
            {
                var item = (Item)Items[i];
                // Colours are compared by ARGB value, so Color.FromArgb(255, 0, 0) matches the Red
                // swatch. The More entry is skipped because its Color.Empty has ARGB 0 and would
                // otherwise match a colour with that value.
                if (!item.More && item.Color.ToArgb() == color.ToArgb() && (item.Color.A != 0 || color.A == 0))
                {
                    index = i;
                    break;
                }
            }
            if (index < 0)
            {
                // An unmatched colour goes right after the palette, at index 20, and
                // FromArgb(0x12, 0x34, 0x56) is shown as #FF123456. Inserted entries stay until
                // the next FillItems, and the loop finds them on later calls, so the same colour
                // is not added twice.
                index = palette.Length;
                Items.Insert(index, new Item { Color = color, Text = color.IsNamedColor ? color.Name : "#" + color.ToArgb().ToString("X8") });
            }
            SelectedIndex = index;
            filling = false;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (filling || SelectedIndex < 0) return;
            var item = (Item)Items[SelectedIndex];
            // On OK, the Color setter selects or inserts the chosen colour under filling, and then
            // Changed is raised. On cancel, SelectColor moves the selection from the More entry
            // back to the current colour, and Changed is not raised.
            if (item.More)
            {
                using (var dialog = new ColorDialog { Color = color, FullOpen = true })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        Color = dialog.Color;
                    else
                    {
                        SelectColor();
                        return;
                    }
                }
            }
            else
                color = item.Color;
            OnChanged(EventArgs.Empty);
        }

        protected virtual void OnChanged(EventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                var item = (Item)Items[e.Index];
                // A 20-pixel swatch is inset by 2. DrawRectangle covers one pixel more than the
                // given size, so the height less 5 keeps the outline inside the item.
                var swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 5);
                if (!item.More)
                {
                    using (Brush brush = new SolidBrush(item.Color))
                        e.Graphics.FillRectangle(brush, swatch);
                    e.Graphics.DrawRectangle(Pens.Black, swatch);
                }
                using (Brush text = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(item.Text, e.Font ?? Font, text, item.More ? e.Bounds.X + 2 : swatch.Right + 4, e.Bounds.Y + 1);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
