/*
 * Combines a font-family combo box, a button that opens a context menu with size, style and
 * alignment submenus, and a color selector into one font setup control. Size, style and alignment
 * are not stored as values: each is the checked item of its submenu, and the three selected*
 * fields point at that item. The public properties read and write through those fields, so
 * AddFontItems must fill the submenus before FontSize or FontStyle is set, or the setters find no
 * item to check. FontFont joins name, size and style into a new Font, and its setter splits a Font
 * back into those three properties.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace IxlaLix
{
    /// <summary>
    /// UserControl for setting up Font and Color
    /// </summary>
    [ToolboxBitmap(typeof(FontSetupUserControl), "FontSetup.ico")]
    public class FontSetupUserControl : UserControl
    {
        /// <summary>
        /// Checked item of the size submenu, or null when none is checked; null makes FontSize
        /// report 10.
        /// </summary>
        ToolStripMenuItem selectedFontSizeMenuItem;
        ToolStripMenuItem selectedFontStyleMenuItem;
        ToolStripMenuItem selectedHorizontalAlignmentMenuItem;

        private System.ComponentModel.IContainer components;
        private Button fontButton;
        private ColorSelector colorSelector1;
        private ContextMenuStrip fontContextMenuStrip;
        private ToolStripMenuItem fontSizeToolStripMenuItem;
        private ToolStripMenuItem fontStyleToolStripMenuItem;
        private FontComboBox fontComboBox1;
        private ToolStripMenuItem fontAlignmentToolStripMenuItem;
        private ToolStripMenuItem leftToolStripMenuItem;
        private ToolStripMenuItem centerToolStripMenuItem;
        private ToolStripMenuItem rightToolStripMenuItem;

        public FontSetupUserControl()
        {
            InitializeComponent();

            // Must come before the setters below, because FontSize and FontStyle only check an
            // existing submenu item; with empty submenus they would change nothing.
            AddFontItems();
            FontName = Font.Name;
            // Size is truncated to an int, e.g. 8.25 becomes 8, which is in the size list; a size
            // not in the list leaves no item checked.
            FontSize = (int)Font.Size;
            FontStyle = Font.Style;
            FontHorizontalAlignment = HorizontalAlignment.Left;
            FontForeColor = ForeColor;

            // As ForeColor is not checkable, use colorSelector1 as helper
            colorSelector1.Changed += ColorSelector1_Changed;
        }

        /// <summary>
        /// Relays a change in the color selector as this control's ForeColorChanged, so listeners
        /// hear about color picks.
        /// </summary>
        void ColorSelector1_Changed(object sender, EventArgs e)
        {
            OnForeColorChanged(e);
        }

        public void AddFontItems()
        {
            // Only these sizes can be chosen; the FontSize setter ignores any other value.
            int[] fontSizes = new int[] { 6, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
            foreach (var item in fontSizes)
            {
                var fontSizeMenuItem = new ToolStripMenuItem(item.ToString());
                fontSizeMenuItem.Click += fontSizeMenuItem_Click;
                fontSizeToolStripMenuItem.DropDownItems.Add(fontSizeMenuItem);
            }

            // One item per defined FontStyle member, captioned with its name and drawn in that
            // style; combined styles such as Bold|Italic get no item.
            foreach (FontStyle item in Enum.GetValues(typeof(FontStyle)))
            {
                var fontStyleMenuItem = new ToolStripMenuItem(item.ToString());
                fontStyleMenuItem.Font = new System.Drawing.Font(fontStyleMenuItem.Font, item);
                fontStyleMenuItem.Click += fontStyleMenuItem_Click;
                fontStyleToolStripMenuItem.DropDownItems.Add(fontStyleMenuItem);
            }

            leftToolStripMenuItem.Click += horizontalAlignmentMenuItem_Click;
            centerToolStripMenuItem.Click += horizontalAlignmentMenuItem_Click;
            rightToolStripMenuItem.Click += horizontalAlignmentMenuItem_Click;
        }

        /// <summary>
        /// Keeps one checked item per submenu: unchecks the previous item, checks the clicked one
        /// and remembers it; the style and alignment handlers follow the same steps.
        /// </summary>
        void fontSizeMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (ToolStripMenuItem)sender;
            if (selectedFontSizeMenuItem != null)
            {
                selectedFontSizeMenuItem.Checked = false;
            }
            menuItem.Checked = true;
            selectedFontSizeMenuItem = menuItem;
        }

        void fontStyleMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (ToolStripMenuItem)sender;
            if (selectedFontStyleMenuItem != null)
            {
                selectedFontStyleMenuItem.Checked = false;
            }
            menuItem.Checked = true;
            selectedFontStyleMenuItem = menuItem;
        }

        void horizontalAlignmentMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (ToolStripMenuItem)sender;
            if (selectedHorizontalAlignmentMenuItem != null)
            {
                selectedHorizontalAlignmentMenuItem.Checked = false;
            }
            menuItem.Checked = true;
            selectedHorizontalAlignmentMenuItem = menuItem;
        }

        #region Public Properties
        /// <summary>
        /// FontName to be used
        /// </summary>
        public string FontName { get => fontComboBox1.Text; set => fontComboBox1.Text = value; }

        /// <summary>
        /// Font size to be used
        /// </summary>
        public int FontSize
        {
            get
            {
                if (selectedFontSizeMenuItem == null) return 10;
                // Item captions come from the int list above, so they always parse as whole
                // numbers.
                return int.Parse(selectedFontSizeMenuItem.Text);
            }
            set
            {
                // Linear search by caption; when no caption equals the value, the current
                // selection stays as it was.
                for (int i = 0; i < fontSizeToolStripMenuItem.DropDownItems.Count; i++)
                {
                    if (int.Parse(fontSizeToolStripMenuItem.DropDownItems[i].Text) == value)
                    {
                        if (selectedFontSizeMenuItem != null)
                        {
                            selectedFontSizeMenuItem.Checked = false;
                        }
                        selectedFontSizeMenuItem = (ToolStripMenuItem)fontSizeToolStripMenuItem.DropDownItems[i];
                        selectedFontSizeMenuItem.Checked = true;
                        // Pushes i past the end so the loop stops at the first match.
                        i = fontSizeToolStripMenuItem.DropDownItems.Count;
                    }
                }
            }
        }

        /// <summary>
        /// FontStyle to be used
        /// </summary>
        public System.Drawing.FontStyle FontStyle
        {
            get
            {
                try
                {
                    // Parses the checked caption back into the enum; with no checked item, or if
                    // parsing throws, the result is Regular.
                    return (System.Drawing.FontStyle)(selectedFontStyleMenuItem != null ? Enum.Parse(typeof(System.Drawing.FontStyle), selectedFontStyleMenuItem.Text) : System.Drawing.FontStyle.Regular);
                }
                catch
                {
                    return System.Drawing.FontStyle.Regular;
                }
            }
            set
            {
                for (int i = 0; i < fontStyleToolStripMenuItem.DropDownItems.Count; i++)
                {
                    // Exact match only, so a combined style such as Bold|Italic matches no item
                    // and leaves the selection unchanged.
                    if ((System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle), fontStyleToolStripMenuItem.DropDownItems[i].Text) == value)
                    {
                        if (selectedFontStyleMenuItem != null)
                        {
                            selectedFontStyleMenuItem.Checked = false;
                        }
                        selectedFontStyleMenuItem = (ToolStripMenuItem)fontStyleToolStripMenuItem.DropDownItems[i];
                        selectedFontStyleMenuItem.Checked = true;
                        i = fontStyleToolStripMenuItem.DropDownItems.Count;
                    }
                }
            }
        }

        /// <summary>
        /// Horizontal alignment of the text
        /// </summary>
        public HorizontalAlignment FontHorizontalAlignment
        {
            get
            {
                // Compares item references; null or the left item both give Left.
                if (selectedHorizontalAlignmentMenuItem == rightToolStripMenuItem)
                    return HorizontalAlignment.Right;
                if (selectedHorizontalAlignmentMenuItem == centerToolStripMenuItem)
                    return HorizontalAlignment.Center;
                return HorizontalAlignment.Left;
            }
            set
            {
                if (selectedHorizontalAlignmentMenuItem != null)
                {
                    selectedHorizontalAlignmentMenuItem.Checked = false;
                }
                // Center and Left map to their items; any other value, including Right, selects
                // the right item.
                selectedHorizontalAlignmentMenuItem = value == HorizontalAlignment.Center ? centerToolStripMenuItem : value == HorizontalAlignment.Left ? leftToolStripMenuItem : rightToolStripMenuItem;
                selectedHorizontalAlignmentMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// Color to be used
        /// </summary>
        public Color FontForeColor { get => colorSelector1.Color; set => colorSelector1.Color = value; }

        /// <summary>
        /// All-in-one instance of font to be used
        /// </summary>
        public System.Drawing.Font FontFont
        {
            get
            {
                // Builds a new Font on each read, sized in points from the whole-number FontSize.
                return new System.Drawing.Font(FontName, FontSize, FontStyle);
            }
            set
            {
                // A null Font is ignored and leaves all settings unchanged.
                if (value != null)
                {
                    FontName = value.Name;
                    // Truncated, e.g. 10.5 becomes 10.
                    FontSize = (int)value.Size;
                    FontStyle = value.Style;
                }
            }
        }
        #endregion

        #region Events
        private void fontButton_Click(object sender, EventArgs e)
        {
            // Opens the menu 4 pixels left of the button's right edge at half its height, e.g.
            // height 23 gives y = 11.
            fontButton.ContextMenuStrip.Show(fontButton, new Point(fontButton.Width - 4, fontButton.Height >> 1));
        }
        #endregion

        /// <summary>
        /// The context menu and font combo box are created with components, so disposing it also
        /// disposes them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FontSetupUserControl));
            fontContextMenuStrip = new ContextMenuStrip(components);
            fontSizeToolStripMenuItem = new ToolStripMenuItem();
            fontStyleToolStripMenuItem = new ToolStripMenuItem();
            fontAlignmentToolStripMenuItem = new ToolStripMenuItem();
            leftToolStripMenuItem = new ToolStripMenuItem();
            centerToolStripMenuItem = new ToolStripMenuItem();
            rightToolStripMenuItem = new ToolStripMenuItem();
            fontButton = new Button();
            fontComboBox1 = new FontComboBox(components);
            colorSelector1 = new ColorSelector();
            fontContextMenuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // fontContextMenuStrip
            // 
            fontContextMenuStrip.Items.AddRange(new ToolStripItem[] { fontSizeToolStripMenuItem, fontStyleToolStripMenuItem, fontAlignmentToolStripMenuItem });
            fontContextMenuStrip.Name = "fontContextMenuStrip";
            resources.ApplyResources(fontContextMenuStrip, "fontContextMenuStrip");
            // 
            // fontSizeToolStripMenuItem
            // 
            fontSizeToolStripMenuItem.Name = "fontSizeToolStripMenuItem";
            resources.ApplyResources(fontSizeToolStripMenuItem, "fontSizeToolStripMenuItem");
            // 
            // fontStyleToolStripMenuItem
            // 
            fontStyleToolStripMenuItem.Name = "fontStyleToolStripMenuItem";
            resources.ApplyResources(fontStyleToolStripMenuItem, "fontStyleToolStripMenuItem");
            // 
            // fontAlignmentToolStripMenuItem
            // 
            fontAlignmentToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { leftToolStripMenuItem, centerToolStripMenuItem, rightToolStripMenuItem });
            fontAlignmentToolStripMenuItem.Name = "fontAlignmentToolStripMenuItem";
            resources.ApplyResources(fontAlignmentToolStripMenuItem, "fontAlignmentToolStripMenuItem");
            // 
            // leftToolStripMenuItem
            // 
            leftToolStripMenuItem.Image = Resources.texteAtLeft;
            leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(leftToolStripMenuItem, "leftToolStripMenuItem");
            // 
            // centerToolStripMenuItem
            // 
            centerToolStripMenuItem.Image = Resources.texteAtCenter;
            centerToolStripMenuItem.Name = "centerToolStripMenuItem";
            resources.ApplyResources(centerToolStripMenuItem, "centerToolStripMenuItem");
            // 
            // rightToolStripMenuItem
            // 
            rightToolStripMenuItem.Image = Resources.texteAtRight;
            rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(rightToolStripMenuItem, "rightToolStripMenuItem");
            // 
            // fontButton
            // 
            resources.ApplyResources(fontButton, "fontButton");
            fontButton.Location = new Point(105, 3);
            fontButton.Size = new Size(45, 23);
            fontButton.ContextMenuStrip = fontContextMenuStrip;
            fontButton.Name = "fontButton";
            fontButton.UseVisualStyleBackColor = true;
            fontButton.Click += fontButton_Click;
            // 
            // fontComboBox1
            // 
            resources.ApplyResources(fontComboBox1, "fontComboBox1");
            fontComboBox1.Location = new Point(2, 4);
            fontComboBox1.Size = new Size(100, 21);
            fontComboBox1.DrawMode = DrawMode.OwnerDrawVariable;
            fontComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            fontComboBox1.FormattingEnabled = true;
            fontComboBox1.Name = "fontComboBox1";
            // 
            // colorSelector1
            // 
            resources.ApplyResources(colorSelector1, "colorSelector1");
            colorSelector1.Location = new Point(153, 4);
            colorSelector1.Size = new Size(42, 21);
            colorSelector1.Color = Color.Transparent;
            colorSelector1.DrawMode = DrawMode.OwnerDrawFixed;
            colorSelector1.DropDownStyle = ComboBoxStyle.DropDownList;
            colorSelector1.FormattingEnabled = true;
            colorSelector1.MoreColorsButton = true;
            colorSelector1.Name = "colorSelector1";
            colorSelector1.TransparentButton = true;
            // 
            // FontSetupUserControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(fontComboBox1);
            Controls.Add(fontButton);
            Controls.Add(colorSelector1);
            Name = "FontSetupUserControl";
            fontContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
