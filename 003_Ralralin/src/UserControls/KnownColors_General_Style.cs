using System.Drawing;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Colours shared by the program's own controls.
    /// </summary>
    public static class KnownColors_General_Style
    {
        public static Color ControlColor => SystemColors.Control;
        public static Color BorderLines_Default => SystemColors.ControlDark;
    }
}
