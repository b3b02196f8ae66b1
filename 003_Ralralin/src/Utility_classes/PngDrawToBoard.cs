using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Ralralin.Utility_classes
{
    /// <summary>Pictures drawn in memory and saved as PNG files.</summary>
    public static class png
    {
        /// <summary>
        /// A board to draw on: paths stroked in a colour, text written at the cursor (RelX, RelY); Complete saves it
        /// to FinalImageFileName.
        /// </summary>
        public class PngDrawToBoard : IDisposable
        {
            readonly Bitmap bitmap;
            readonly Graphics graphics;

            public int RelX { get; set; }
            public int RelY { get; set; }
            public int FontHeight { get; set; } = 10;
            public string FontName { get; set; } = "Arial";
            public int MaxRight => bitmap.Width - 1;
            public string FinalImageFileName { get; private set; }

            public PngDrawToBoard(int width, int height)
            {
                bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height));
                graphics = Graphics.FromImage(bitmap);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }

            /// <summary>A path in board coordinates.</summary>
            public Path Freehand => new Path(this, 0, 0);

            /// <summary>A path starting at the cursor.</summary>
            public Path Step => new Path(this, RelX, RelY);

            public void FillBackground(Color color) => graphics.Clear(color);

            public void DrawText(string text, Color color)
            {
                using (var font = new Font(FontName, FontHeight, GraphicsUnit.Pixel))
                using (var brush = new SolidBrush(color))
                    graphics.DrawString(text, font, brush, RelX, RelY);
            }

            /// <summary>Saves the picture to a new PNG file, FinalImageFileName.</summary>
            public void Complete()
            {
                FinalImageFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Ralralin_" + Guid.NewGuid().ToString("N") + ".png");
                graphics.Flush();
                bitmap.Save(FinalImageFileName, ImageFormat.Png);
            }

            public void Dispose()
            {
                graphics.Dispose();
                bitmap.Dispose();
            }

            /// <summary>
            /// Lines drawn from point to point, offset by what Skip moved; Stroke draws them. SkipDxF and SkipDyF move
            /// the board's cursor.
            /// </summary>
            public class Path
            {
                readonly PngDrawToBoard board;
                readonly List<List<PointF>> figures = new List<List<PointF>>();
                float ox, oy;
                PointF pen;
                DashStyle dash = DashStyle.Solid;

                internal Path(PngDrawToBoard board, float x, float y)
                {
                    this.board = board;
                    pen = new PointF(x, y);
                    figures.Add(new List<PointF> { pen });
                }

                public Path MoveTo(int x, int y)
                {
                    pen = new PointF(x + ox, y + oy);
                    figures.Add(new List<PointF> { pen });
                    return this;
                }

                public Path LineTo(int x, int y)
                {
                    pen = new PointF(x + ox, y + oy);
                    figures[figures.Count - 1].Add(pen);
                    return this;
                }

                /// <summary>Moves the pen, and the points that follow, by (dx, dy) without drawing.</summary>
                public Path Skip(int dx, int dy)
                {
                    ox += dx;
                    oy += dy;
                    pen = new PointF(pen.X + dx, pen.Y + dy);
                    figures.Add(new List<PointF> { pen });
                    return this;
                }

                /// <summary>Dash style of the stroke (0 solid, 1 dashed, ...).</summary>
                public Path LineStyle(int style)
                {
                    dash = (DashStyle)style;
                    return this;
                }

                public Path SkipDxF(int dx)
                {
                    board.RelX += dx;
                    return this;
                }

                public Path SkipDyF(int dy)
                {
                    board.RelY += dy;
                    return this;
                }

                public void Stroke(Color color)
                {
                    using (var p = new Pen(color) { DashStyle = dash })
                        foreach (var figure in figures)
                            if (figure.Count > 1)
                                board.graphics.DrawLines(p, figure.ToArray());
                    figures.Clear();
                    figures.Add(new List<PointF> { pen });
                }
            }
        }
    }
}
