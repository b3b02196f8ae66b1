/*
 * Extends ToolStripMenuItem with a BioTabPage reference and an object array of parameters, both
 * read and written through properties. Each constructor passes the text, an optional image and an
 * optional click handler to the base item and sets the page.
 */
using System;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public class TabMenuItem : ToolStripMenuItem
    {
        private BioTabPage tabPage;
        /// <summary>
        /// Null until assigned through Parameters; no constructor sets it.
        /// </summary>
        private Object[] parameters;

        public TabMenuItem(BioTabPage tabPage, string text, System.Drawing.Image image, EventHandler onClick) : base(text, image, onClick)
        {
            this.TabPage = tabPage;
        }
        public TabMenuItem(BioTabPage tabPage, string text, EventHandler onClick) : base(text, null, onClick)
        {
            this.TabPage = tabPage;
        }
        public TabMenuItem(BioTabPage tabPage, string text, System.Drawing.Image image) : base(text, image)
        {
            this.TabPage = tabPage;
        }
        public TabMenuItem(BioTabPage tabPage, string text) : base(text, null)
        {
            this.TabPage = tabPage;
        }

        public BioTabPage TabPage
        {
            set
            {
                tabPage = value;
            }
            get
            {
                return tabPage;
            }
        }

        public Object[] Parameters
        {
            set
            {
                parameters = value;
            }
            get
            {
                return parameters;
            }
        }
    }
}
