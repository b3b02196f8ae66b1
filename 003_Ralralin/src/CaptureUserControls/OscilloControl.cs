using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Ralralin.DocClasses;

namespace Ralralin.CaptureUserControls
{
    /// <summary>
    /// A gauge drawn as an oscilloscope: it keeps a point for each sample it is fed, restarting with
    /// each scan, and draws them as a curve over the ranges they take.
    /// </summary>
    abstract class OscilloControl : GaugeControl
    {
        protected readonly List<PointF> points = new List<PointF>();

        protected OscilloControl(IDocument doc) : base(doc) { }

        public IReadOnlyList<PointF> Points => points;

        /// <summary>
        /// The point the variables' values make at the sample just scanned.
        /// </summary>
        protected abstract PointF NewPoint();

        /// <summary>
        /// The horizontal range the curve is drawn over.
        /// </summary>
        protected abstract (float Min, float Max) XRange();

        public override void OnNewDataScanned(int index, bool first)
        {
            base.OnNewDataScanned(index, first);
            if (Variable == null)
                return;
            lock (points)
            {
                if (first)
                    points.Clear();
                points.Add(NewPoint());
            }
            Invalidate();
        }

        public override void Draw(Graphics g)
        {
            g.Clear(GaugeBackColor);
            if (BorderType != BorderTypes.None)
                using (Pen border = new Pen(ForeColor))
                    g.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
            (float xmin, float xmax) = XRange();
            float ymin = (float)MinAccessibleRange, ymax = (float)MaxAccessibleRange;
            float sx = xmax > xmin ? (Width - 1) / (xmax - xmin) : 0f;
            float sy = ymax > ymin ? (Height - 1) / (ymax - ymin) : 0f;
            PointF[] screen;
            lock (points)
                screen = points.Select(p => new PointF((p.X - xmin) * sx, Height - 1 - (p.Y - ymin) * sy)).ToArray();
            using (Pen curve = new Pen(CurveColor, 2))
                if (screen.Length > 1)
                    g.DrawLines(curve, screen);
                else if (screen.Length == 1)
                    g.FillRectangle(curve.Brush, screen[0].X - 1, screen[0].Y - 1, 3, 3);
        }
    }
}
