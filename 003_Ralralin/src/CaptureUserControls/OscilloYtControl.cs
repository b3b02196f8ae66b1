/*
 * Keeps a rolling time window of (time, value) points for one variable. A sample counter restarts
 * at the first scan and advances by one on each later scan, and NewPoint uses it to look up the
 * sample's time. After the base handles a scan, points older than TimeWindow before the newest are
 * dropped under the points lock, and XRange ends the axis at the newest time.
 */
using System;
using System.Drawing;
using Ralralin.CaptureUserControls.FeedbackControlEditors;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.UserControls;

namespace Ralralin.CaptureUserControls
{
    /// <summary>
    /// The Y(t) oscilloscope: its variable's last samples against their time, over its time window.
    /// </summary>
    class OscilloYtControl : OscilloControl
    {
        /// <summary>
        /// Index of the current sample, counted from the first scan.
        /// </summary>
        private int sample;

        public OscilloYtControl(IDocument doc) : base(doc)
        {
            Kind = ControlKind.oscilloYt;
        }

        /// <summary>
        /// The span of time, in seconds, shown up to the last sample.
        /// </summary>
        public double TimeWindow { get; set; } = 10.0;

        public override void OnNewDataScanned(int index, bool first)
        {
            sample = first ? 0 : sample + 1;
            base.OnNewDataScanned(index, first);
            lock (points)
                if (points.Count > 0)
                {
                    float last = points[points.Count - 1].X;
                    // For example, newest time 25 with a window of 10 drops every point before 15.
                    points.RemoveAll(p => p.X < last - TimeWindow);
                }
        }

        protected override PointF NewPoint()
        {
            // A wireless channel variable with a channel gives its own sample time; any other
            // variable uses cEchTim.
            double t = Variable is CWlChannelVar wl && wl.Channel != null ? wl.Channel.Time(sample) : Variable.cEchTim(sample);
            return new PointF((float)t, (float)Variable.Value);
        }

        protected override (float Min, float Max) XRange()
        {
            float last;
            lock (points)
                last = points.Count > 0 ? points[points.Count - 1].X : 0f;
            // Until data pass the window length the axis stays at 0 to TimeWindow. Newest time 4
            // gives 0 to 10, and newest 25 gives 15 to 25.
            float max = Math.Max(last, (float)TimeWindow);
            return (max - (float)TimeWindow, max);
        }

        /// <summary>
        /// Only sets the document; the Clone overload that takes a target copies the settings,
        /// TimeWindow included.
        /// </summary>
        public override IFeedbackControl Clone() => new OscilloYtControl(iDocument);

        public override void Clone(IFeedbackControl fb)
        {
            base.Clone(fb);
            if (fb is OscilloYtControl oscillo)
                oscillo.TimeWindow = TimeWindow;
        }

        protected override FeedbackControlEditor CreateEditor() => new FeedbackOscilloYtControlEditor();
    }
}
