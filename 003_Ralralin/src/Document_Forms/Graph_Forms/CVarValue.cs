/*
 * A scrolling panel that lists a curve's variables in rows of labels: name, value at the current
 * time, and the change between the curve's two markers. RegisterCurve copies the curve's variables
 * into a CVarArray and hands it to ReBuildFields, which disposes the old labels, makes new ones,
 * places them and fills them through UpdateValues. The three label arrays run parallel to
 * theVarList by index, so UpdateVarField, UpdateValues and ShowDeltaField rely on MakeFields
 * having run with the same list. currentTime is kept so a rebuild shows the last time given.
 */
using System.Linq;
using System.Windows.Forms;

using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.Graph_Forms
{
    public class CVarValue : Panel
    {

        private CVarArray theVarList;
        private CCurve theCurve;
        private Label[] nameLabels;
        private Label[] valueLabels;
        private Label[] deltaLabels;
        private Label timeLabel;
        private System.Globalization.NumberFormatInfo cci;
        private System.Globalization.NumberFormatInfo cci2;
        private double currentTime;
        private bool deltaMode;

        public CVarValue()
        {
            AutoScroll = true;
            // The invariant culture's NumberFormatInfo is read-only, so it is cloned before
            // NumberDecimalDigits is set.
            cci = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.InvariantCulture.NumberFormat.Clone();
            cci.NumberDecimalDigits = 2;
            cci2 = (System.Globalization.NumberFormatInfo)cci.Clone();
            // "F" with no precision takes these digits: 1.23456 shows as "1.23" for values and
            // "1.235" for time and deltas.
            cci2.NumberDecimalDigits = 3;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel shows the variables of the curve: one row a variable with its name, its value
        /// at the current time and its change between the curve's two marks.
        /// </summary>
        public void RegisterCurve(CCurve theCurve)
        {
            this.theCurve = theCurve;
            // With no curve the list is empty and the panel shows only the time label.
            CVarArray varList = new CVarArray(theCurve?.Doc);
            if (theCurve != null)
                foreach (CVariable v in theCurve.List)
                    varList.Add(v);
            ReBuildFields(varList);
        }

        #region Callbacks
        private void Curve_Changed(object sender, GraphEventArgs e) { }

        public void ReBuildFields(CVarArray varList)
        {
            SuspendLayout();
            // The children are copied to a list first, because disposing a control removes it from
            // Controls while they are being enumerated.
            foreach (Control control in Controls.Cast<Control>().ToList())
                control.Dispose();
            Controls.Clear();
            MakeFields(varList);
            RelocateFields();
            ResumeLayout();
            // Refills values at the last time given, since the new labels start empty.
            UpdateValues(currentTime, true);
        }
        #endregion

        public void MakeFields(CVarArray varList)
        {
            theVarList = varList;
            timeLabel = new Label { AutoSize = true, Name = "timeLabel" };
            Controls.Add(timeLabel);
            int n = varList.Count;
            // The arrays are sized to the list, so row i always belongs to varList[i].
            nameLabels = new Label[n];
            valueLabels = new Label[n];
            deltaLabels = new Label[n];
            for (int i = 0; i < n; i++)
            {
                nameLabels[i] = new Label { AutoSize = true, Name = "nameLabel" + i };
                valueLabels[i] = new Label { AutoSize = true, Name = "valueLabel" + i };
                deltaLabels[i] = new Label { AutoSize = true, Name = "deltaLabel" + i };
                Controls.AddRange(new Control[] { nameLabels[i], valueLabels[i], deltaLabels[i] });
                // theVarList was set before this loop, so the lookup inside UpdateVarField finds
                // row i.
                UpdateVarField(varList[i]);
            }
        }

        /// <summary>
        /// The time on the first row, then a row a variable: name, value, delta.
        /// </summary>
        public void RelocateFields()
        {
            const int rowHeight = 20;
            timeLabel.Location = new System.Drawing.Point(4, 4);
            for (int i = 0; i < nameLabels.Length; i++)
            {
                // The time takes the first row, so variable i sits one row down: y 24 for the
                // first, 44 for the second.
                int y = 4 + (i + 1) * rowHeight;
                nameLabels[i].Location = new System.Drawing.Point(4, y);
                valueLabels[i].Location = new System.Drawing.Point(110, y);
                deltaLabels[i].Location = new System.Drawing.Point(190, y);
            }
        }
        #region Updaters
        public void UpdateVarField(CVariable variable)
        {
            // A variable not in the list is ignored.
            int i = theVarList.IndexOf(variable);
            if (i < 0)
                return;
            nameLabels[i].Text = variable.VarName;
            nameLabels[i].ForeColor = variable.Color;
        }

        /// <summary>
        /// Each variable's value at the time (empty where it has none).
        /// </summary>
        public void UpdateValues(double time, bool Redraw)
        {
            // The time is kept before the null check, so a time given before any fields exist is
            // shown at the next rebuild.
            currentTime = time;
            if (timeLabel == null)
                return;
            // A time of 12.3456 shows as "t = 12.346 s".
            timeLabel.Text = "t = " + time.ToString("F", cci2) + " s";
            for (int i = 0; i < valueLabels.Length; i++)
            {
                CVariable v = theVarList[i];
                // The time goes through cTimEch before Calvar; when Calvar fails or gives NaN the
                // value label is emptied.
                valueLabels[i].Text = v.Calvar(v.cTimEch(time), out double value) && !double.IsNaN(value) ? value.ToString("F", cci) : "";
            }
            UpdateDeltaValues(Redraw);
        }
        #endregion
        #region Delta Support
        public void UpdateDeltaValues(bool Redraw)
        {
            // Delta mode is on only when both marker 0 and marker 1 have times.
            deltaMode = GetDeltaTimes(out double T1, out double T2, true);
            for (int i = 0; i < deltaLabels.Length; i++)
                ShowDeltaField(i, deltaMode, T1, T2, Redraw);
        }

        private bool GetDeltaTimes(out double T1, out double T2, bool show)
        {
            T1 = 0;
            T2 = 0;
            if (theCurve == null)
                return false;
            // Both markers are always read, so T1 and T2 come back from the curve even when only
            // one is set.
            bool mark1 = theCurve.GetMarkerTime(0, out T1), mark2 = theCurve.GetMarkerTime(1, out T2);
            return show && mark1 && mark2;
        }

        private void ShowDeltaField(int index, bool show, double T1, double T2, bool show1)
        {
            deltaLabels[index].Visible = show;
            // With a value of 3.5 at T1 and 5.25 at T2 the label reads "Δ 1.750"; when deltas are
            // off or either value is missing it is emptied and hidden.
            deltaLabels[index].Text = show && ComputeDelta(out double Xdelta, theVarList[index], T1, T2) ? "\u0394 " + Xdelta.ToString("F", cci2) : "";
            // Update paints the label at once instead of waiting for the message loop.
            if (show1)
                deltaLabels[index].Update();
        }

        /// <summary>
        /// The variable's value at T2 less its value at T1.
        /// </summary>
        private bool ComputeDelta(out double Xdelta, CVariable variable, double T1, double T2)
        {
            Xdelta = 0;
            // If either value is missing the result is false and Xdelta stays 0.
            if (!variable.Calvar(variable.cTimEch(T1), out double value1) || !variable.Calvar(variable.cTimEch(T2), out double value2))
                return false;
            Xdelta = value2 - value1;
            // A NaN difference also counts as no delta, so its label is left empty.
            return !double.IsNaN(Xdelta);
        }
        #endregion
    }
}
