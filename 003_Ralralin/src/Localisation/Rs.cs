using System.Drawing;

namespace Ralralin
{
    /// <summary>
    /// Values the program keeps in its resources. The resources are not part of this build, so
    /// each value is empty: no side name and no colour.
    /// </summary>
    internal static class Rs
    {
        /// <summary>
        /// The names of the workspace sides, left, up, right and down in that order.
        /// </summary>
        public static string[] TabSides => Properties.Resources.ResourceManager?.GetString("TabSides")?.Split(';') ?? new string[0];

        public static Color ColorUnderConstru => Properties.Resources.ResourceManager?.GetObject("ColorUnderConstru") is Color c ? c : Color.Empty;
    }
}
