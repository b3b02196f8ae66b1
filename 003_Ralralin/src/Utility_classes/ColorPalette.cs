using System.Drawing;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// The swatches offered by the colour selectors, five to a row.
    /// </summary>
    public static class ColorPalette
    {
        public static readonly Color[] Colors =
        {
            Color.White, Color.Silver, Color.Gray, Color.DimGray, Color.Black,
            Color.Red, Color.Orange, Color.Yellow, Color.Lime, Color.Green,
            Color.Cyan, Color.Blue, Color.Navy, Color.Magenta, Color.Purple
        };
    }
}
