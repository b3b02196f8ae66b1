/*
 * Lists every font family installed when the control is built, as plain names, and never refreshes
 * the list. With owner drawing on, each name is drawn in its own family at the control's font
 * size.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxlaLix
{
    /// <summary>
    /// Combo box listing the installed font families by name; with an owner-drawn mode each name
    /// is drawn in its own font.
    /// </summary>
    public class FontComboBox : ComboBox
    {
        public FontComboBox()
        {
            foreach (FontFamily family in FontFamily.Families)
                Items.Add(family.Name);
        }

        public FontComboBox(IContainer container) : this()
        {
            container?.Add(this);
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            // Raised only in the variable-height owner-drawn mode. Each row gets the control
            // font's height plus 4 pixels.
            e.ItemHeight = Font.Height + 4;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                string name = Items[e.Index].ToString();
                Font font;
                try { font = new Font(name, Font.Size); }
                catch { font = (Font)Font.Clone(); }
                using (font)
                using (Brush brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(name, font, brush, e.Bounds.X + 2, e.Bounds.Y + 1);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
