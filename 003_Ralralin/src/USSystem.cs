using System.Drawing;
using System.Windows.Forms;

namespace Ralralin
{
    /// <summary>
    /// The look shared by the program's windows.
    /// </summary>
    public static class USSystem
    {
        public static class MenusAndToolsAppearance
        {
            /// <summary>
            /// The file menus are drawn like the other menus, on the menu colour.
            /// </summary>
            public static Color FileMenusBackColor => SystemColors.Menu;
            public static ToolStripRenderer FileMenusRenderer { get; } = new ToolStripProfessionalRenderer();
        }
    }
}
