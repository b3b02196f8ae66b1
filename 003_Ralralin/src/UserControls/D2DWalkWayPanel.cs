using System;
using unvell.D2DLib;
using unvell.D2DLib.WinForm;
using Ralralin;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses;


namespace Ralralin.UserControls
{
    /// <summary>
    /// Direct2D panel that draws one walkway: its start and stop times, a band of foot contact
    /// rectangles and a marker for the current time.
    /// </summary>
    public class D2DWalkWayPanel : D2DControl
    {
        WalkWay ww;
        double t = 0;

        public WalkWay WalkWay { get { return ww; } set { ww = value; } }

        float horizontalOffset, verticalOffset;

        /// <summary>
        /// Shift of the feet drawn (pixels), given by the walkway before it renders.
        /// </summary>
        public void SetOffsetToControls(float horizontalOffset, float verticalOffset)
        {
            this.horizontalOffset = horizontalOffset;
            this.verticalOffset = verticalOffset;
        }

        public float HorizontalOffset => horizontalOffset;
        public float VerticalOffset => verticalOffset;

        /// <summary>
        /// Draws the walkway into an area of the panel.
        /// </summary>
        public void RenderFrame(System.Drawing.Rectangle area, D2DGraphics g)
        {
            OnRender(g);
        }
        /// <summary>
        /// Setting the time invalidates the control, so moving the time marker triggers a repaint
        /// through OnRender.
        /// </summary>
        public double CurrentTime { get { return t; } set { t = value; Invalidate(); } }
        /// <summary>
        /// Called when the needs to be redrawn. All drawing code should happen here.
        /// </summary>
        /// <param name="g"></param>
        protected override void OnRender(D2DGraphics g)
        {
            float w = this.ClientSize.Width;
            float h = this.ClientSize.Height;
            // The 5% inset on each side leaves a frame around the background; on an 800 px wide
            // control xx is 40 and the filled width is 720.
            float x = 0, xx = x + 0.05f * w, y = 0, yy = y + 0.05f * h;

            g.FillRectangle(new D2DRect(xx, yy, w - 2*xx, h - 2*yy), D2DColor.WhiteSmoke);

            // The background is drawn before this check, so an empty panel still shows its frame.
            if (ww == null) return;
            DateTime wwStart = ww.WalkWayTimeSpan.StartTime;
            DateTime wwStop = ww.WalkWayTimeSpan.StopTime;
            // A walkway whose stop is not after its start gives a span of zero or less, and the
            // block below is skipped so r never divides by it.
            double mx_t = (wwStop - wwStart).TotalMilliseconds;
            g.DrawText("Start: " + wwStart.ToShortTimeString(), D2DColor.GreenYellow, "Arial", 12, 0 + 0.1f * w, 0.15f * h);
            g.DrawText("Stop : " + wwStop.ToShortTimeString(), D2DColor.GreenYellow, "Arial", 12, 0 + 0.1f * w, 0.25f * h);

            // The band starts at X and spans WW, 80% of the width; on an 800 px control that is
            // 640 px.
            float X = 0.9f, WW = 0.8f * w;
            if (mx_t > 0)
            {
                // Feet
                h *= 0.7f;
                using (var feet = new System.Drawing.Bitmap((int)Math.Max(1, WW), (int)Math.Max(1, 0.34f * h)))
                {
                    using (var feetGraphics = System.Drawing.Graphics.FromImage(feet))
                        ww.Draw(feetGraphics, new System.Drawing.Rectangle(0, 0, feet.Width, feet.Height), t);
                    g.DrawBitmap(feet, new D2DRect(X, 0.4f * h, feet.Width, feet.Height));
                }
                // Steps[0] is read below without checking Count, so a walkway with a positive span
                // is expected to hold at least one step.
                int m = ww.Steps.Count;
                float r, dt, dt_on, h_on;

                g.FillRectangle(new D2DRect(X, 0.75f * h, WW, 0.22f * h), new D2DColor(0.6f, 1f, 1f, 1f));

                FootContactWindow FCW0 = ww.Steps[0];
                // Milliseconds is only the 0 to 999 millisecond component, not the whole
                // difference; a 1.2 s gap gives 200.
                float ca = (wwStart - FCW0.TimeSpan.StartTime).Milliseconds;        // D8: extrapolated portion of foot contact
                
                for (int k = 0; k < m; ++k)
                {
                    FootContactWindow fcw = ww.Steps[k];
                    // Pixels per millisecond; a 640 px band over a 4000 ms walkway gives 0.16.
                    r = (float)(WW / mx_t);
                    // dt stays in milliseconds and is scaled by r when the rectangle is placed,
                    // while dt_on is already scaled to pixels.
                    dt = (float)((DateTime)fcw.TimeSpan.StartTime - wwStart).TotalMilliseconds;
                    dt_on = (float)(r * ((DateTime)fcw.TimeSpan.StopTime - (DateTime)fcw.TimeSpan.StartTime).TotalMilliseconds);
                    h_on = 0.075f * h;

                    D2DRect rect = new D2DRect(X + r * dt, 0.75f * h, dt_on, /*height*/ h_on);
                    // Alternating colours keep neighbouring steps apart even where their
                    // rectangles touch or overlap.
                    g.FillRectangle(rect, new D2DColor(0.5f, (k % 2 == 0) ? D2DColor.Coral : D2DColor.PowderBlue));
                    g.DrawRectangle(new D2DRect(X, 0.75f * h, WW, 0.22f*h), new D2DColor(0.5f, D2DColor.Red), 3.0f);
                }
                g.DrawLine(new D2DPoint(X + WW, 0.75f * h), new D2DPoint(X + WW, 0.97f * h), new D2DColor(100, 0, 0, 255), 3.0f); // ∆t contributes to the total time
                g.DrawLine(new D2DPoint(X + 0.1f * WW, 0.75f * h), new D2DPoint(X + 0.1f * WW, 0.97f * h), new D2DColor(100, 0, 0, 255), 3.0f); // ∆t contributes to the total time and corresponds to the extrapolated portion of foot contact D8

                // The start line is drawn only when the first contact begins before the walkway
                // start.
                if (ca > 0) // avoid double lines on start window
                    g.DrawLine(new D2DPoint(X, 0.75f * h), new D2DPoint(X, 0.97f * h), new D2DColor(100, 0, 0, 255), 3.0f); // ∆t contributes to the total time

                // t and the converted start are assumed to share a time unit with mx_t, in
                // milliseconds, for the marker to land within the band.
                float x_t = (float)(X + WW * (t - wwStart.ToMy_DateTime()) / mx_t);
                g.DrawLine(new D2DPoint(x_t, 0.75f * h), new D2DPoint(x_t, 0.97f * h), new D2DColor(100, 255, 0, 255), 3.0f); // actual time
            }
        }
    }
}
