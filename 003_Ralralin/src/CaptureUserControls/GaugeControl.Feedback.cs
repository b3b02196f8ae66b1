using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.CaptureUserControls.Scan_Test_Sequence_Classes;
using Ralralin.UserControls;
using unvell.D2DLib;

namespace Ralralin.CaptureUserControls
{
    partial class GaugeControl : IFeedbackControl, IHostableControl
    {
        /// <summary>
        /// The document the gauge replays; null while it shows live capture.
        /// </summary>
        protected IDocument doc;
        protected VariableSequences sequenceListForRecording;
        protected GaugeMessage m_FlightSystemMessage;
        protected bool bound;

        /// <summary>Told when the display takes another variable (or X variable).</summary>
        public event System.EventHandler VariableChanged;

        protected void OnVariableChanged() => VariableChanged?.Invoke(this, System.EventArgs.Empty);

        public double Value { get; protected set; }
        public double MinAccessibleRange { get; set; }
        public double MaxAccessibleRange { get; set; }

        public Color GaugeForeColor
        {
            get => m_GaugeForeColor;
            set { m_GaugeForeColor = value; m_NeedToReBuildBackground = true; }
        }

        public Color GaugeBackColor
        {
            get => m_GaugeBackColor;
            set { m_GaugeBackColor = value; m_NeedToReBuildBackground = true; }
        }

        public void Init(IDocument document, List<(string Key, object Value)> init)
        {
            iDocument = document;
            Init(init);
        }

        /// <summary>
        /// The control paints through its renderer: the gauge is drawn there.
        /// </summary>
        protected override void OnRender(D2DGraphics g) => Draw(g.Graphics);

        /// <summary>
        /// The right-click menu of the display: its settings editor, then the entries the display adds.
        /// </summary>
        private ContextMenuStrip CreateContextMenu()
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add(new ToolStripMenuItem("Properties...", null, (s, e) => OpenEditor()) { Name = "propertiesMenuItem" });
            var custom = new ToolStripMenuItem("Display") { Name = "displayMenuItem" };
            menu.Items.Add(custom);
            menu.Opening += (s, e) =>
            {
                custom.DropDownItems.Clear();
                if (HasSubMenu)
                    AddSubMenuTo(custom);
                custom.Visible = custom.DropDownItems.Count > 0;
            };
            return menu;
        }

        /// <summary>
        /// The accessible range grows to take the value in.
        /// </summary>
        protected void SetValueAccordingRangeSetting(double v)
        {
            if (v < MinAccessibleRange)
                MinAccessibleRange = v;
            if (v > MaxAccessibleRange)
                MaxAccessibleRange = v;
            SetValue(v);
        }
    }
}
