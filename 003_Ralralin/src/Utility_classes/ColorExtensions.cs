/*
 * Per-pixel colour arithmetic as Color extension methods. Blend combines two colours channel by
 * channel in one of five modes. InverseLightness builds a contrasting colour in three steps: it
 * rescales the input's strongest channel with SetByMaxChannel, turns its hue half a circle through
 * ColorHelper's HSV conversion, then averages the result with a background colour.
 */
using System.Drawing;

namespace Ralralin.Utility_classes
{
    public static class ColorExtensions
    {
        // reference: https://en.wikipedia.org/wiki/Alpha_compositing

        public static Color Blend(this Color color, Color blendColor, BlendMode blendMode = BlendMode.multiply)
        {
            float r = 0;
            float g = 0;
            float b = 0;
            // Only R, G and B are combined; any mode other than the four named cases, including
            // multiply, falls to the default branch.
            switch (blendMode)
            {
                case BlendMode.mini:
                    r = color.R < blendColor.R ? color.R : blendColor.R;
                    g = color.G < blendColor.G ? color.G : blendColor.G;
                    b = color.B < blendColor.B ? color.B : blendColor.B;
                    break;
                case BlendMode.maxi:
                    r = color.R > blendColor.R ? color.R : blendColor.R;
                    g = color.G > blendColor.G ? color.G : blendColor.G;
                    b = color.B > blendColor.B ? color.B : blendColor.B;
                    break;
                case BlendMode.difference:
                    // Absolute channel difference, e.g. 40 against 200 gives 160 either way round.
                    r = (color.R - blendColor.R) > 0 ? (color.R - blendColor.R) : -(color.R - blendColor.R);
                    g = (color.G - blendColor.G) > 0 ? (color.G - blendColor.G) : -(color.G - blendColor.G);
                    b = (color.B - blendColor.B) > 0 ? (color.B - blendColor.B) : -(color.B - blendColor.B);
                    break;
                case BlendMode.screen:
                    // Screen inverts both channels, multiplies them and inverts back, so the
                    // result is never darker than either input; e.g. 128 screen 128 is 255 -
                    // 127*127/255 ≈ 191.75, truncated to 191.
                    r = 255 - ((255 - color.R) * (255 - blendColor.R) / 255.0f);
                    g = 255 - ((255 - color.G) * (255 - blendColor.G) / 255.0f);
                    b = 255 - ((255 - color.B) * (255 - blendColor.B) / 255.0f);
                    break;
                default:
                    // Multiply scales one channel by the other as a fraction of 255; e.g. 200 with
                    // 128 gives 200*0.502 ≈ 100.4, truncated to 100, and white leaves a colour
                    // unchanged.
                    r = color.R * (blendColor.R / 255.0f);
                    g = color.G * (blendColor.G / 255.0f);
                    b = color.B * (blendColor.B / 255.0f);
                    break;
            }
            // The three-argument FromArgb makes the result fully opaque, so both inputs' alpha
            // values are dropped; the float-to-int casts truncate.
            return Color.FromArgb((int)r, (int)g, (int)b);
        }
        /// <summary>
        /// Blend's default argument is multiply.
        /// </summary>
        public enum BlendMode
        {
            mini, maxi, difference, screen, multiply
        }
        /// <summary>
        /// The same hue scaled so that its strongest channel is <paramref name="maxChannel"/>; black becomes
        /// the grey of that level.
        /// </summary>
        public static Color SetByMaxChannel(this Color color, int maxChannel)
        {
            // The largest channel decides the scale; alpha is carried over unchanged.
            int max = System.Math.Max(color.R, System.Math.Max(color.G, color.B));
            if (max == 0)
                return Color.FromArgb(color.A, maxChannel, maxChannel, maxChannel);
            // E.g. (100, 50, 0) with maxChannel 200 gives scale 2 and (200, 100, 0); maxChannel
            // above 255 or below 0 makes Color.FromArgb throw.
            double scale = (double)maxChannel / max;
            return Color.FromArgb(color.A, (int)System.Math.Round(color.R * scale), (int)System.Math.Round(color.G * scale), (int)System.Math.Round(color.B * scale));
        }

        public static Color InverseLightness(this Color color)
        {
            return InverseLightness(color, Color.White);
        }

        public static Color InverseLightness(this Color color, Color backColor)
        {
            // Weighted luma over 185 counts as light: such colours are squashed to a near-black
            // level of 2, and darker ones are stretched to full brightness. E.g. white has luma
            // 255 and becomes (2, 2, 2).
            Color inverseColor

                = (185 < (0.299 * color.R + 0.587 * color.G + 0.114 * color.B))
                ? color.SetByMaxChannel(2)
                : color.SetByMaxChannel(255);


            ColorHelper.HSVColor hsvColor = ColorHelper.ToHSV(inverseColor);
            // Adds 180 degrees, kept below 360, so the hue turns to its complement; greys keep
            // zero saturation, so for them only the brightness matters.
            hsvColor = new ColorHelper.HSVColor((hsvColor.Hue + 180) % 360, hsvColor.Saturation, hsvColor.ValueOrBrightness);
            inverseColor = hsvColor.Color;

            // Averaging with the background pulls the result toward it. White traced through
            // becomes (2, 2, 2) here and (128, 128, 128) against a white background.
            int r = (inverseColor.R + backColor.R) / 2, g = (inverseColor.G + backColor.G) / 2, b = (inverseColor.B + backColor.B) / 2;

            return Color.FromArgb(color.A, r, g, b);

        }
    }
}
