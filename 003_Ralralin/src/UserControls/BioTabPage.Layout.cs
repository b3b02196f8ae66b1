using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Where a page shows its displayer, whether it may be closed, and the window its content was
    /// moved to.
    /// </summary>
    public partial class BioTabPage
    {
        private Form contentWindow;

        /// <summary>
        /// The side of the workspace where the page's displayer is shown while the page is selected.
        /// </summary>
        public ControlLayoutSide ControlLocation { get; set; } = ControlLayoutSide.nowhere;

        /// <summary>
        /// The control shown on the ControlLocation side while the page is selected; none by default.
        /// </summary>
        public Control Displayer { get; set; }

        /// <summary>
        /// False keeps the page open when its tab control is asked to delete it.
        /// </summary>
        public bool CloseBioTabPage { get; set; } = true;

        public void AddTabContentMoved(EventHandler<TabPageContentMoveEventArgs> handler)
        {
            TabPageContentMove += handler;
        }

        /// <summary>
        /// Fits the hosted views to the page and puts the close and menu buttons back in place.
        /// </summary>
        public void ResizeControls()
        {
            foreach (Control control in Controls)
                if (control != close && control != submenu && control.Dock == DockStyle.None)
                    control.Size = new Size(ClientSize.Width - control.Left, ClientSize.Height - control.Top);
            if (close != null)
                SetCloseButtonLocation();
            if (submenu != null)
                SetSubmenuButtonLocation();
        }

        private static DB.Test CopyOfTest(DB.Test test)
        {
            DB.Test copy = DB.Test.CreateTestUnsafe();
            copy.Copy(test);
            return copy;
        }

        private void OnSubMenuClosing(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ((ContextMenuStrip)sender).Closed -= OnSubMenuClosing;
            TabmenuRequest?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A page's text without the information put in brackets after its name ("Walk 3 [saved]"
        /// gives "Walk 3").
        /// </summary>
        private static string RemoveInformationFromString(string text)
        {
            return text == null ? null : Regex.Replace(text, @"\s*[\[(][^\])]*[\])]\s*$", "").Trim();
        }
    }
}
