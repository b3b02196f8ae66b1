using System;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The tab page a tab control event is about.
    /// </summary>
    public class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(BioTabPage tabPage)
        {
            TabPage = tabPage;
        }

        public BioTabPage TabPage
        {
            get;
            private set;
        }
    }
}
