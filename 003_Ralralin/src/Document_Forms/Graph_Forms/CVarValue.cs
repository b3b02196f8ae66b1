using System.Windows.Forms;

using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.Graph_Forms
{
    /// <summary>
    /// Panel of labels for each variable: name, value and delta, plus one time label.
    /// </summary>
    public class CVarValue : Panel
    {

        private CVarArray theVarList;
        private CCurve theCurve;
        /// <summary>
        /// Parallel arrays: each variable uses the same index in all three.
        /// </summary>
        private Label[] nameLabels;
        private Label[] valueLabels;
        private Label[] deltaLabels;
        private Label timeLabel;
        /// <summary>
        /// Two separate number formats, so values and deltas can be shown with different
        /// formatting.
        /// </summary>
        private System.Globalization.NumberFormatInfo cci;
        private System.Globalization.NumberFormatInfo cci2;
        private double currentTime;
        private bool deltaMode;

        public CVarValue() { }

        protected override void Dispose(bool disposing) { }

        public void RegisterCurve(CCurve theCurve) { }

        #region Callbacks
        private void Curve_Changed(object sender, GraphEventArgs e) { }

        public void ReBuildFields(CVarArray varList) { }
        #endregion

        public void MakeFields(CVarArray varList) { }

        public void RelocateFields() { }
        #region Updaters
        public void UpdateVarField(CVariable variable) { }

        public void UpdateValues(double time, bool Redraw) { }
        #endregion
        #region Delta Support
        public void UpdateDeltaValues(bool Redraw) { }

        /// <summary>
        /// T1 and T2 are always assigned, even when the method returns false.
        /// </summary>
        private bool GetDeltaTimes(out double T1, out double T2, bool show) { T1 = 0; T2 = 0; return true; }

        private void ShowDeltaField(int index, bool show, double T1, double T2, bool show1) { }

        private bool ComputeDelta(out double Xdelta, CVariable variable, double T1, double T2) { Xdelta = 0; return true; }
        #endregion
    }
}
