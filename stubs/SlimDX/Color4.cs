// Stands in for SlimDX.Color4 (a colour as four floats, alpha first in its 4-argument constructor):
// the members the program calls.
using System.Drawing;

namespace SlimDX
{
    public struct Color4
    {
        public float Alpha;
        public float Red;
        public float Green;
        public float Blue;

        public Color4(float red, float green, float blue) : this(1f, red, green, blue) { }
        public Color4(float alpha, float red, float green, float blue) { Alpha = alpha; Red = red; Green = green; Blue = blue; }
        public Color4(int argb) : this(Color.FromArgb(argb)) { }
        public Color4(Color color) : this(color.A / 255f, color.R / 255f, color.G / 255f, color.B / 255f) { }
        /// <summary>x, y, z, w are red, green, blue, alpha.</summary>
        public Color4(Vector4 color) : this(color.W, color.X, color.Y, color.Z) { }

        public int ToArgb() => ToColor().ToArgb();
        public Color ToColor() => Color.FromArgb(ToByte(Alpha), ToByte(Red), ToByte(Green), ToByte(Blue));

        static int ToByte(float v) => v <= 0f ? 0 : v >= 1f ? 255 : (int)(v * 255f + 0.5f);

        public static implicit operator Color4(Color color) => new Color4(color);
    }
}
