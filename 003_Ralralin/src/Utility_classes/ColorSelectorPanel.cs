/*
 * A fixed-size WinForms panel for picking a colour. It shows a Default button, a grid of
 * ColorPalette swatches five per row, and optional Transparent and More Colours buttons. OnPaint
 * and OnClick walk the same layout with the same offsets, so a change to button positions must be
 * made in both and in CalcSize. Clicks, arrow keys and the colour dialog all store the choice in
 * _Color and report it through the Changed event with a ColorChangedEventArgs. Black stands for
 * the Default choice and Color.Transparent for the Transparent one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    public class ColorSelectorPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// The current choice: Black means Default and Color.Transparent means the Transparent
        /// button.
        /// </summary>
        private Color _Color = Color.FromName("Black");
        private bool _Transparent = false;
        private bool _More = true;
        private string _TransparentText = "Transparent";
        private string _MoreColorsText = "More Colours ...";
        private System.Drawing.Font _ButtonFont;
        private int _SelectedIndex;
        private int _HotIndex;
        private Color[] _Colors;

        /// <summary>
        /// Raised with a ColorChangedEventArgs whose Info is the string "MoreColorsClick" on every
        /// path in this class.
        /// </summary>
        public event EventHandler Changed;

        public ColorSelectorPanel() : this(false, true)
        {
        }

        public ColorSelectorPanel(bool transparentButton, bool moreButton)
        {
            _Transparent = transparentButton;
            _More = moreButton;
            // The size is fixed at construction from the optional buttons shown.
            Size = CalcSize(transparentButton, moreButton);
            BorderStyle = BorderStyle.FixedSingle;
        }

        private void InvalidatePanel()
        {
            // Repaints only the area inset past the border, where the buttons are drawn.
            Invalidate(new Rectangle(3, 3, Width - 8, Height - 8));
        }

        /// <summary>
        /// Calculate the panels current size given is buttons visibilities
        /// </summary>
        public static Size CalcSize(bool transparentButton, bool moreButton)
        {
            // 109 pixels of base height cover the Default row and the swatch grid; the Transparent
            // row adds 20 and the More row 22.
            int w = 125;
            int h = 109;
            if (transparentButton)
                h += 20;
            if (moreButton)
                h += 22;
            return new Size(w, h);
        }
        public Color Color
        {
            get
            {
                return _Color;
            }

            // Setting Color neither repaints nor raises Changed; only the panel's own input
            // handlers do both.
            set
            {
                _Color = value;
            }
        }

        /// <summary>
        /// Sets the Transparent button's caption; an empty string falls back to "Transparent" when
        /// painting.
        /// </summary>
        public string Transparent
        {
            get
            {
                return _TransparentText;
            }
            set
            {
                _TransparentText = value;
                InvalidatePanel();
            }
        }

        public string MoreColors
        {
            get
            {
                return _MoreColorsText;
            }
            set
            {
                _MoreColorsText = value;
                InvalidatePanel();
            }
        }

        protected virtual void OnChanged(EventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        private void ShowColorDialog()
        {
            // This function displays a ColorDialog box which allows colors to be selected that are not
            // displayed in the panel.
            System.Windows.Forms.ColorDialog colorDialog1 = new System.Windows.Forms.ColorDialog();
            // Solid colours only, with the custom-colour area open at once and the current choice
            // preselected.
            colorDialog1.SolidColorOnly = true;
            colorDialog1.FullOpen = true;
            colorDialog1.Color = _Color;
            // Changed is raised only when the dialog is confirmed; Cancel leaves _Color as it was.
            if (DialogResult.OK == colorDialog1.ShowDialog(this))
            {
                _Color = colorDialog1.Color;
                OnChanged(new ColorChangedEventArgs(_Color, "MoreColorsClick"));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Index -1 with text marks the Default button, which is highlighted while _Color is
            // Black.
            DrawButton(e, 3, 3, "Default", -1, _Color == Color.Black);

            // Swatch rows start below the 20-pixel Default button, with a 23-pixel pitch for
            // 22-pixel cells.
            int topOffset = 23;
            for (int i = 0; i < ColorPalette.Colors.Length; i++)
            {
                DrawButton(e, 3 + 23 * (i % 5), topOffset, null, i, _Color == ColorPalette.Colors[i]);
                // After every fifth swatch the next row starts.
                if (((i + 1) % 5) == 0)
                    topOffset += 23;
            }

            if (_Transparent)
            {
                DrawButton(e, 3, topOffset, (_TransparentText.Length == 0 ? "Transparent" : _TransparentText), -2, _Color == Color.Transparent);
                topOffset += 20;
            }

            // Passes index -1 like the Default button, so DrawButton draws it as a hatched text
            // button; OnClick hit-tests it with -3 instead.
            if (_More)
                DrawButton(e, 3, topOffset, (_MoreColorsText.Length == 0 ? "More Colours ..." : _MoreColorsText), -1, false);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                    // Left and right step one swatch, and up and down step five, which is one grid
                    // row.
                    MoveIndex(-1);
                    break;
                case Keys.Right:
                    MoveIndex(1);
                    break;
                case Keys.Up:
                    MoveIndex(-5);
                    break;
                case Keys.Down:
                    MoveIndex(5);
                    break;
            }
        }

        /// <summary>
        /// Works only when the current colour is one of the palette swatches; otherwise the key
        /// does nothing.
        /// </summary>
        private void MoveIndex(int a)
        {
            for (int i = 0; i < ColorPalette.Colors.Length; i++)
            {
                if (_Color == ColorPalette.Colors[i])
                {
                    // Steps past the first or last swatch are ignored rather than wrapped; a left
                    // step from the start of a row moves to the end of the row above.
                    if (i + a < 0 || i + a >= ColorPalette.Colors.Length)
                        return;
                    Color = ColorPalette.Colors[i + a];
                    InvalidatePanel();
                    OnChanged(new ColorChangedEventArgs(_Color, "MoreColorsClick"));
                    return;
                }
            }
        }

        /// <summary>
        /// The base is not called, so this panel raises no MouseMove event.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Hit-tests the cursor position at click time, in client coordinates, against each
            // button in paint order; the first hit wins.
            if (SetColorIndex(new Rectangle(3, 3, 112, 20), PointToClient(MousePosition), -1))
            {
                Debug.WriteLine("OnClick Button");
                return;
            }

            int hoffset = 23;
            for (int i = 0; i < ColorPalette.Colors.Length; i++)
            {
                if (SetColorIndex(new Rectangle(3 + 23 * (i % 5), hoffset, 22, 22), PointToClient(MousePosition), i))
                {
                    Debug.WriteLine("OnClick Color " + i.ToString());
                    return;
                }
                // Must advance the rows exactly as OnPaint does, or clicks would land on the wrong
                // swatch.
                if (((i + 1) % 5) == 0)
                    hoffset += 23;
            }

            if (_Transparent)
            {
                if (SetColorIndex(new Rectangle(3, hoffset, 112, 20), PointToClient(MousePosition), -2))
                {
                    Debug.WriteLine("OnClick Transparent");
                    return;
                }
                hoffset += 20;
            }

            if (_More)
            {
                // -3 matches none of SetColorIndex's cases, so _Color is unchanged but Changed is
                // still raised once before the dialog opens, and again by ShowColorDialog if the
                // user confirms.
                if (SetColorIndex(new Rectangle(3, hoffset, 112, 20), PointToClient(MousePosition), -3))
                {
                    // Show the ColorDialogBox where the user can select more standard colors.
                    ShowColorDialog();
                    Debug.WriteLine("OnClick MoreColorsButton");
                    return;
                }
            }
        }

        /// <summary>
        /// Draws one button. With null text it is a 22x22 swatch filled with
        /// ColorPalette.Colors[index]; otherwise it is a 112x20 bar. Index -2 is the Transparent
        /// bar, and -1 with text is a hatched captioned bar, used for both Default and More
        /// Colours.
        /// </summary>
        protected void DrawButton(PaintEventArgs e, int x, int y, string text, int index, bool selected)
        {
            bool transparentbutton = (index == -2);
            bool moreColorsButton = (index == -1 && text != null);

            Rectangle rc;
            if (text == null)
                rc = new Rectangle(x, y, 22, 22);
            else
                rc = new Rectangle(x, y, 112, 20);

            Brush brush;
            // Only swatches read the palette, so negative indices must always come with text or be
            // -2.
            if (transparentbutton == false && moreColorsButton == false)
                brush = new SolidBrush(ColorPalette.Colors[index]);
            else
                brush = new HatchBrush(HatchStyle.LargeConfetti, Color.FromArgb(255, 255, 255), Color.FromArgb(200, 200, 200));

            e.Graphics.FillRectangle(brush, rc);
            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDarkDark), rc);

            if (transparentbutton)
            {
                using (Font font = new Font("Tahoma", 16))
                {
                    using (Brush TextBrush = new SolidBrush(Color.Red))
                    {
                        // Centres the red cross in the field by halving the spare width and
                        // height.
                        SizeF textSize = e.Graphics.MeasureString("×", font);
                        SizeF fieldSize = rc.Size;
                        float px = (fieldSize.Width - textSize.Width) / 2;
                        float py = (fieldSize.Height - textSize.Height) / 2;
                        PointF point = new PointF(rc.X + px, rc.Y + py);
                        e.Graphics.DrawString("×", font, TextBrush, point);
                    }
                }
            }
            else
                if (moreColorsButton)
            {
                // The font is replaced on every draw, and the previous one is disposed so only one
                // is held.
                if (_ButtonFont != null)
                {
                    _ButtonFont.Dispose();
                }


                _ButtonFont = new Font("Tahoma", 12);


                using (Brush foreBrush = new SolidBrush(SystemColors.ControlDarkDark))
                {
                    SizeF textSize = e.Graphics.MeasureString(text, _ButtonFont);
                    SizeF fieldSize = rc.Size;
                    float px = (fieldSize.Width - textSize.Width) / 2;
                    float py = (fieldSize.Height - textSize.Height) / 2;
                    PointF point = new PointF(rc.X + px, rc.Y + py);
                    e.Graphics.DrawString(text, _ButtonFont, foreBrush, point);
                }
            }
            else
            {
                // Text buttons with other indices are captioned in black in the panel's own Font.
                if (text != null)
                {
                    using (Brush foreBrush = new SolidBrush(Color.Black))
                    {
                        SizeF textSize = e.Graphics.MeasureString(text, Font);
                        SizeF fieldSize = rc.Size;
                        float px = (fieldSize.Width - textSize.Width) / 2;
                        float py = (fieldSize.Height - textSize.Height) / 2;
                        PointF point = new PointF(rc.X + px, rc.Y + py);
                        e.Graphics.DrawString(text, Font, foreBrush, point);
                    }
                }
            }

            // Only swatches get a selection border: a 2-pixel red frame plus a 14x14 outline set 4
            // pixels inside.
            if (index >= 0)
                if (ColorPalette.Colors[index] == _Color && text == null || index == -2 && _Color == Color.Transparent && text != null)
                {
                    e.Graphics.DrawRectangle(new Pen(Color.Red, 2), rc);

                    using (Pen outlinePen = new Pen(SystemColors.ControlDarkDark, 1))
                    {
                        rc.Offset(4, 4);
                        rc.Width = 14;
                        rc.Height = 14;
                        e.Graphics.DrawRectangle(outlinePen, rc);
                    }
                }
                else
                {
                    if (selected)
                        e.Graphics.DrawRectangle(new Pen(Color.Salmon, 2), rc);
                }
        }

        /// <summary>
        /// Returns false without side effects when pt lies outside rc. On a hit, it maps the index
        /// to a colour (a swatch for 0 and up, Black for -1, Transparent for -2; any other index
        /// keeps the colour), repaints, and raises Changed.
        /// </summary>
        protected bool SetColorIndex(Rectangle rc, Point pt, int index)
        {
            if (!rc.Contains(pt))
                return false;

            if (index >= 0)
            {
                _Color = ColorPalette.Colors[index];
            }

            if (index == -1)
            {
                _Color = Color.Black; // Indicates the default color
            }

            if (index == -2)
            {
                _Color = Color.Transparent;
            }

            InvalidatePanel();
            // Refresh repaints at once, so the new highlight is on screen before the Changed
            // handlers run.
            Refresh();

            OnChanged(new ColorChangedEventArgs(_Color, "MoreColorsClick"));

            return true;
        }
    }

    /// <summary>
    /// Carries the chosen colour and a free-form Info value; both can be set only through the
    /// constructor.
    /// </summary>
    public class ColorChangedEventArgs : EventArgs
    {
        public Color Color { get; private set; }
        public object Info { get; private set; }

        public ColorChangedEventArgs(Color color, object info)
        {
            Color = color;
            Info = info;
        }
    }
}
