/*
 * Converts between RGB Color and two cylindrical models. In HSV the hue is in degrees; in HSL it
 * is a fraction of a turn; in both, saturation and value or lightness run from 0 to 1. ToHSV and
 * ToHSL take 0–255 channels and return the HSVColor or HSLColor structs, and each struct's Color
 * property converts back, HSLColor through the private calcHSL channel helper. GetColorFrom spaces
 * colours evenly around the HSV hue circle. When it is given no positive count, it returns the
 * static backColor instead.
 */
using System;
using System.Drawing;

namespace Ralralin.Utility_classes
{
    public static class ColorHelper
    {
        /// <summary>
        /// Read only by GetColorFrom as its result for a non-positive colour count.
        /// </summary>
        private static Color backColor = Color.Red;

        public static Color FromHSV(float h, float s, float v)
        {
            HSVColor c = new HSVColor(h, s, v);
            return c.Color;
        }

        public static HSVColor ToHSV(int red, int green, int blue)
        {
            HSVColor hsv = new HSVColor();

            int max = Math.Max(Math.Max(red, green), blue),
                min = Math.Min(Math.Min(red, green), blue);

            int delta = max - min;
            // Greys have no hue; zero is used.
            if (delta == 0)
            {
                hsv.Hue = 0;
            }
            else if (max == red)
            {
                // Red-dominant hues; adding 6 before the modulo keeps a negative green-minus-blue
                // in range. E.g. (255, 128, 0) gives 60 * (128/255) ≈ 30.1 degrees.
                hsv.Hue = 60f * ((((float)(green - blue) / (float)delta) + 6) % 6);
            }
            else if (max == green)
            {
                // Green- and blue-dominant hues are offset by 120 and 240 degrees.
                hsv.Hue = 60f * (((float)(blue - red) / (float)delta) + 2);
            }
            else if (max == blue)
            {
                hsv.Hue = 60f * (((float)(red - green) / (float)delta) + 4);
            }

            // Black has no defined saturation; zero also avoids dividing by max.
            if (max == 0)
            {
                hsv.Saturation = 0;
            }
            else
            {
                hsv.Saturation = 1.0f - (float)min / max;
            }

            // Value is the strongest channel as a fraction, so (255, 128, 0) becomes hue ≈ 30.1,
            // saturation 1, value 1.
            hsv.ValueOrBrightness = max / 255f;
            return hsv;
        }

        public static HSVColor ToHSV(Color color)
        {
            return ToHSV(color.R, color.G, color.B);
        }

        public static Color FromHSL(float h, float s, float l)
        {
            HSLColor c = new HSLColor(h, s, l);
            return c.Color;
        }

        /// <summary>
        /// Computes one channel of the HSL-to-RGB conversion from a hue already shifted into 0..1.
        /// The result rises linearly from m1 to m2 in the first sixth of the turn, holds m2 until a
        /// half, falls back until two thirds, then stays at m1.
        /// </summary>
        private static float calcHSL(float hue, float m1, float m2)
        {
            if (6 * hue < 1) return m1 + (m2 - m1) * 6 * hue;
            if (hue < (1f / 2)) return m2;
            if (3 * hue < 2) return m1 + (m2 - m1) * 6 * (float)(2f / 3f - hue);

            return m1;
        }
        /// <summary>
        /// The returned hue is a fraction of a turn in 0..1, unlike ToHSV's degrees, which suits
        /// HSLColor.Color.
        /// </summary>
        public static HSLColor ToHSL(int red, int green, int blue)
        {
            float h = 0, s = 0, l = 0;
            //converting to [0,1] interval
            float r = (float)red / 255f, g = (float)green / 255f, b = (float)blue / 255f;
            float min = Math.Min(Math.Min(r, g), b), max = Math.Max(Math.Max(r, g), b);
            //Calculating L
            l = (max + min) / 2;

            if (max == min)
            {
                h = s = 0;
            }
            else
            {
                float d = max - min;
                //Calculating S
                if ((max + min) / 2 > 0.5f)
                {
                    s = d / (2 - max - min);
                }
                else
                {
                    s = d / (max + min);
                }
                //Calculating H
                if (max == r)
                {
                    // When g < b the raw hue is negative, and adding 6 wraps it into the top
                    // sector.
                    h = (g - b) / d + (g < b ? 6 : 0);
                }
                else if (max == g)
                {
                    h = 2 + (b - r) / d;
                }
                else
                {
                    h = 4 + (r - g) / d;
                }
                // Turns the sector count 0..6 into a fraction of a turn.
                h /= 6;
            }

            return new HSLColor(h, s, l);
        }


        public static HSLColor ToHSL(Color color)
        {
            return ToHSL(color.R, color.G, color.B);
        }



        /// <summary>
        /// Generates color scheme.
        /// </summary>        
        /// <param name="colorsCount">number of colours that need to be generated</param>
        /// <returns>specified color shceme</returns>
        public static Color GetColorFrom(int idx, int colorsCount, float hue, float sat = 1f, float brightness = 1f)
        {
            // Zero or negative counts return backColor, which also avoids dividing by zero.
            if (colorsCount <= 0)
                return backColor;

            HSVColor hsv = new HSVColor(hue, sat, brightness);
            // Integer division spaces the hues; e.g. idx 1 of 3 adds 120 degrees. A hue pushed
            // past 360 still converts, because Color reduces the sector modulo 6.
            hsv.Hue += (idx * 360) / colorsCount;
            Color c = hsv.Color;
            return c;
        }
        /// <summary>
        /// Holds HSV with hue in degrees; the components are not clamped or normalised when set.
        /// </summary>
        public struct HSVColor
        {
            private float h;
            private float s;
            private float v;
            


            public float Hue { get { return h; } set { h = value; } }
            public float Saturation { get { return s; } set { s = value; } }
            public float ValueOrBrightness { get { return v; } set { v = value; } }

            public HSVColor(float hue, float saturation, float value)
            {
                h = hue;
                s = saturation;
                v = value;
            }


            /// <summary>
            /// Only the hues combine; saturation and value come from the first operand.
            /// </summary>
            public static HSVColor operator +(HSVColor c1, HSVColor c2)
            {
                HSVColor c = new HSVColor((c1.Hue + c2.Hue) % 360, c1.Saturation, c1.ValueOrBrightness);
                return c;
            }
            public static HSVColor operator +(HSVColor c, int dHue)
            {
                // Adding 360 before the modulo keeps a shift as low as -360 non-negative when the
                // starting hue is in 0..360.
                HSVColor c2 = new HSVColor((c.Hue + dHue + 360) % 360, c.Saturation, c.ValueOrBrightness);

                return c2;
            }

            public Color Color
            {
                get
                {
                    // Hi is the 60-degree sector and f is the position inside it; a hue of 360
                    // falls back into sector 0.
                    float Hi = (float)Math.Floor(Hue / 60) % 6;
                    float f = Hue / 60 - (float)Math.Floor(Hue / 60);

                    // v2 is the top channel, p the bottom, and q and t the falling and rising
                    // middle values, all scaled to 0..255.
                    float v2 = ValueOrBrightness * 255, p = ValueOrBrightness * (1 - Saturation) * 255,
                            q = ValueOrBrightness * (1 - f * Saturation) * 255, t = ValueOrBrightness * (1 - (1 - f) * Saturation) * 255;
                    // E.g. hue 30, saturation 1, value 1: sector 0, f 0.5, so t = 127.5 and the
                    // colour is (255, 127, 0). The result is always opaque.
                    if ((int)Hi == 0) return Color.FromArgb(255, (int)v2, (int)t, (int)p);
                    else if ((int)Hi == 1) return Color.FromArgb(255, (int)q, (int)v2, (int)p);
                    else if ((int)Hi == 2) return Color.FromArgb(255, (int)p, (int)v2, (int)t);
                    else if ((int)Hi == 3) return Color.FromArgb(255, (int)p, (int)q, (int)v2);
                    else if ((int)Hi == 4) return Color.FromArgb(255, (int)t, (int)p, (int)v2);
                    else return Color.FromArgb(255, (int)v2, (int)p, (int)q);
                }
            }
        }

        /// <summary>
        /// Holds HSL with hue as a fraction of a turn in 0..1, as ToHSL returns it, not in degrees.
        /// </summary>
        public struct HSLColor
        {
            private float h;
            private float s;
            private float l;

            public float Hue { get { return h; } set { h = value; } }
            public float Saturation { get { return s; } set { s = value; } }
            public float Lightness { get { return l; } set { l = value; } }

            public HSLColor(float hue, float saturation, float lightness)
            {
                h = hue;
                s = saturation;
                l = lightness;


            }



            public Color Color
            {
                get
                {
                    float[] m = new float[2];
                    // m[1] is the top channel level; it grows with saturation differently below
                    // and above mid-lightness.
                    if (Lightness <= 0.5)
                    {
                        m[1] = Lightness * (1 + Saturation);
                    }
                    else
                    {
                        m[1] = Lightness + Saturation - Lightness * Saturation;
                    }

                    // m[0] mirrors m[1] around the lightness, so the two always average to the
                    // lightness.
                    m[0] = 2 * Lightness - m[1];

                    // Red and blue are read a third of a turn either side of the hue, wrapped into
                    // 0..1. E.g. hue 0, saturation 1, lightness 0.5 gives m = (0, 1), and the
                    // channels come out as (255, 0, 0).
                    float r = (float)calcHSL((Hue > 2f / 3) ? Hue - 2f / 3 : Hue + 1f / 3, m[0], m[1]);
                    float g = (float)calcHSL(Hue, m[0], m[1]);
                    float b = (float)calcHSL((Hue < 1f / 3) ? Hue + 2f / 3 : Hue - 1f / 3, m[0], m[1]);

                    // Fractions are truncated to 0..255 channels, and alpha is always 255.
                    return Color.FromArgb(255, (int)(r * 255), (int)(g * 255), (int)(b * 255));
                }
            }
        }
    }
}
