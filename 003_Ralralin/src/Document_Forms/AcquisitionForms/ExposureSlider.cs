using System;
using System.Windows.Forms;
using Ralralin.UserControls;

namespace Ralralin.Document_Forms.AcquisitionForms
{
    /// <summary>
    /// An exposure slider for a menu: it tells each change of its value, and the end of the user's
    /// interaction (mouse or key released).
    /// </summary>
    public class ExposureSlider
    {
        private readonly TrackBar trackBar;

        public event EventHandler<ValueEventArgs> OnValueChanged;
        public event EventHandler<ValueEventArgs> OnInteractionEnded;

        /// <summary>
        /// autoExposure: the slider gives an automatic exposure level (0-100) rather than a time.
        /// </summary>
        public ExposureSlider(bool autoExposure)
        {
            trackBar = new TrackBar { Minimum = 0, Maximum = autoExposure ? 100 : 1000, TickFrequency = autoExposure ? 10 : 100 };
            trackBar.ValueChanged += (sender, e) => OnValueChanged?.Invoke(this, new ValueEventArgs(trackBar.Value));
            trackBar.MouseUp += (sender, e) => OnInteractionEnded?.Invoke(this, new ValueEventArgs(trackBar.Value));
            trackBar.KeyUp += (sender, e) => OnInteractionEnded?.Invoke(this, new ValueEventArgs(trackBar.Value));
            ToolStripItem = new ToolStripControlHost(trackBar);
        }

        public int Value
        {
            get { return trackBar.Value; }
            set { trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, value)); }
        }

        public ToolStripItem ToolStripItem { get; }
    }
}
