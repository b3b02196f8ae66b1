using System.Linq;
using System.Windows.Forms;

namespace Ralralin
{
    /// <summary>
    /// The main frame's split buttons, whose images the context menus of the variables reuse (blank, as the
    /// program's other images are).
    /// </summary>
    public static class Frame_BASE
    {
        public static ToolStripSplitButton[] splitButton { get; } =
            Enumerable.Range(0, 32).Select(i => new ToolStripSplitButton { Image = new System.Drawing.Bitmap(16, 16) }).ToArray();
    }
}
