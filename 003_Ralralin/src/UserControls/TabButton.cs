/*
 * A Button that only carries a reference to a BioTabPage, set through its constructor or the
 * TabPage property.
 */
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public class TabButton : Button
    {
        private BioTabPage tabPage;

        public TabButton() { }
        public TabButton(BioTabPage tabPage)
        {
            this.tabPage = tabPage;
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
    }
}
