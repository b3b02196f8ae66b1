using System.Drawing;
using System.Linq;
using Ralralin.CaptureUserControls.FeedbackControlEditors;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.UserControls;

namespace Ralralin.CaptureUserControls
{
    /// <summary>
    /// The Y(X) oscilloscope: its variable's samples against those of its X variable, paired as they
    /// are scanned together.
    /// </summary>
    class OscilloYXControl : OscilloControl
    {
        private string varXName;

        public OscilloYXControl(IDocument doc) : base(doc)
        {
            Kind = ControlKind.oscilloYX;
        }

        /// <summary>
        /// The variable drawn across, found by name in the capture's definitions like the Y one.
        /// </summary>
        public string VarXName
        {
            get => varXName;
            set
            {
                varXName = value;
                VariableX = AppState.Parameters.Vars.FindExact(value);
                OnVariableChanged();
            }
        }

        public CVariable VariableX { get; set; }

        public override void OnNewDataScanned(int index, bool first)
        {
            if (VariableX != null)
                base.OnNewDataScanned(index, first);
        }

        protected override PointF NewPoint() => new PointF((float)VariableX.Value, (float)Variable.Value);

        protected override (float Min, float Max) XRange()
        {
            lock (points)
                return points.Count > 0 ? (points.Min(p => p.X), points.Max(p => p.X)) : (0f, 0f);
        }

        public override IFeedbackControl Clone() => new OscilloYXControl(iDocument);

        public override void Clone(IFeedbackControl fb)
        {
            base.Clone(fb);
            if (fb is OscilloYXControl oscillo)
                oscillo.VarXName = VarXName;
        }

        protected override FeedbackControlEditor CreateEditor() => new FeedbackOscilloYXControlEditor();
    }
}
