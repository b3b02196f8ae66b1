/*
 * Event data naming the BioTabPage whose content moves and the control that receives it.
 */
using System;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public class TabPageContentMoveEventArgs : EventArgs
    {
        private BioTabPage tabPage;
        private Control destinationControl;

        public TabPageContentMoveEventArgs(BioTabPage tabPage, Control destinationControl)
        {
            this.tabPage = tabPage;
            this.destinationControl = destinationControl;
        }

        public BioTabPage TabPage
        {
            get { return this.tabPage;  }
            // The setter is private, so only the constructor fixes the page, while any handler can
            // reassign DestinationControl.
            private set { this.tabPage = value; }
        }

        public Control DestinationControl
        {
            get { return destinationControl; }
            set { destinationControl = value; }
        }
    }
}
