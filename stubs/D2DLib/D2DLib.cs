// Stand-in for unvell.D2DLib (a Direct2D renderer for Windows Forms): the control, the graphics context and the
// value types the program draws with. Drawing goes through GDI+ so it works where there is no Direct2D.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace unvell.D2DLib
{
    public struct D2DPoint
    {
        public float x, y;
        public D2DPoint(float x, float y) { this.x = x; this.y = y; }
        public float X { get => x; set => x = value; }
        public float Y { get => y; set => y = value; }
        public static implicit operator PointF(D2DPoint p) => new PointF(p.x, p.y);
    }

    public struct D2DRect
    {
        public float X, Y, Width, Height;
        public D2DRect(float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }
        public float Left => X;
        public float Top => Y;
        public float Right => X + Width;
        public float Bottom => Y + Height;
        public static implicit operator RectangleF(D2DRect r) => new RectangleF(r.X, r.Y, r.Width, r.Height);
    }

    /// <summary>Colour with components from 0 to 1.</summary>
    public struct D2DColor
    {
        public float a, r, g, b;

        public D2DColor(float a, float r, float g, float b) { this.a = a; this.r = r; this.g = g; this.b = b; }
        /// <summary>Integer components (0-255) are scaled to 0-1.</summary>
        public D2DColor(int a, int r, int g, int b) : this(a / 255f, r / 255f, g / 255f, b / 255f) { }
        public D2DColor(float a, D2DColor baseColor) : this(a, baseColor.r, baseColor.g, baseColor.b) { }

        public static D2DColor FromGDIColor(Color c) => new D2DColor(c.A / 255f, c.R / 255f, c.G / 255f, c.B / 255f);

        public Color ToGDIColor()
        {
            int C(float v) => Math.Max(0, Math.Min(255, (int)Math.Round(v * 255)));
            return Color.FromArgb(C(a), C(r), C(g), C(b));
        }

        public static readonly D2DColor WhiteSmoke = FromGDIColor(Color.WhiteSmoke);
        public static readonly D2DColor GreenYellow = FromGDIColor(Color.GreenYellow);
        public static readonly D2DColor Coral = FromGDIColor(Color.Coral);
        public static readonly D2DColor PowderBlue = FromGDIColor(Color.PowderBlue);
        public static readonly D2DColor Red = FromGDIColor(Color.Red);
        public static readonly D2DColor Black = FromGDIColor(Color.Black);
        public static readonly D2DColor White = FromGDIColor(Color.White);
        public static readonly D2DColor Transparent = FromGDIColor(Color.Transparent);
    }

    /// <summary>Drawing context handed to D2DControl.OnRender; it draws on a GDI+ Graphics.</summary>
    public class D2DGraphics
    {
        public D2DGraphics(Graphics graphics) { Graphics = graphics; }

        public Graphics Graphics { get; }

        public void Clear(D2DColor color) => Graphics.Clear(color.ToGDIColor());

        public void FillRectangle(D2DRect rect, D2DColor color)
        {
            using (var brush = new SolidBrush(color.ToGDIColor()))
                Graphics.FillRectangle(brush, (RectangleF)rect);
        }

        public void DrawRectangle(D2DRect rect, D2DColor color, float weight = 1f)
        {
            using (var pen = new Pen(color.ToGDIColor(), weight))
                Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void DrawLine(D2DPoint start, D2DPoint end, D2DColor color, float weight = 1f)
        {
            using (var pen = new Pen(color.ToGDIColor(), weight))
                Graphics.DrawLine(pen, start, end);
        }

        public void DrawBitmap(Bitmap bitmap, D2DRect destRect)
        {
            Graphics.DrawImage(bitmap, (RectangleF)destRect);
        }

        public void DrawText(string text, D2DColor color, string fontName, float fontSize, float x, float y)
        {
            using (var font = new Font(fontName, fontSize))
            using (var brush = new SolidBrush(color.ToGDIColor()))
                Graphics.DrawString(text, font, brush, x, y);
        }
    }
}

namespace unvell.D2DLib.WinForm
{
    /// <summary>A double-buffered control whose painting is done in OnRender.</summary>
    public class D2DControl : UserControl
    {
        public D2DControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            OnRender(new D2DGraphics(e.Graphics));
        }

        protected virtual void OnRender(D2DGraphics g)
        {
        }
    }
}
