using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;

namespace Ralralin.Application_classes
{
    /// <summary>
    /// Applies the appearance preferences to controls, and tells which database is in use.
    /// </summary>
    public static class PreferencesManager
    {
        /// <summary>
        /// The connection string of the database in use; empty when none can be made.
        /// </summary>
        public static string CurrentConnexionString
        {
            get
            {
                try
                {
                    using (DB.EFcBioModel dbContext = DB.DBSetupForm.GetAppDbContext())
                        return dbContext.Database.GetDbConnection().ConnectionString ?? "";
                }
                catch (System.Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Gives the grid headers of the control and its children the header colors and font
        /// style of the preferences.
        /// </summary>
        public static void ApplyColorsAndFonts(Control control)
        {
            foreach (DataGridView grid in control.Controls.OfType<DataGridView>())
            {
                grid.EnableHeadersVisualStyles = false;
                if (!Preferences.Generalities.HeaderBackColor.IsEmpty)
                    grid.ColumnHeadersDefaultCellStyle.BackColor = Preferences.Generalities.HeaderBackColor;
                if (!Preferences.Generalities.HeaderForeColor.IsEmpty)
                    grid.ColumnHeadersDefaultCellStyle.ForeColor = Preferences.Generalities.HeaderForeColor;
                grid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(grid.Font, Preferences.Generalities.HeaderFontstyle);
            }
            foreach (Control child in control.Controls)
                ApplyColorsAndFonts(child);
        }
    }
}
