using System.Linq;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The titles of the hosted controls open in the program's windows.
    /// </summary>
    public static class SubWindowIdAccesor
    {
        /// <summary>
        /// True when a hosted control of an open window already shows this title.
        /// </summary>
        public static bool TitleIsTaken(string title)
        {
            return Application.OpenForms.Cast<Form>().Any(f => HasTitle(f, title));
        }

        private static bool HasTitle(Control parent, string title)
        {
            foreach (Control c in parent.Controls)
                if ((c is IHostableControl hosted && hosted.Text == title) || HasTitle(c, title))
                    return true;
            return false;
        }
    }
}
