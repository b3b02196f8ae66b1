using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace IxlaLix
{
    /// <summary>
    /// Text box for a real number. Keys that can't be part of a number are refused; the text is
    /// read in the current culture, or failing that with a '.' decimal point. On leaving the box,
    /// text that isn't a number goes back to the last value.
    /// </summary>
    public class FloatTextBox : TextBox
    {
        private double value;

        public FloatTextBox()
        {
            Text = "0";
        }

        /// <summary>
        /// The last number read from the text.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Value
        {
            get { return value; }
            set { this.value = value; Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        private static bool TryRead(string text, out double result)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out result)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (!char.IsControl(c) && !char.IsDigit(c) && c != '-' && c != '+' && c != '.' && c != 'e' && c != 'E' && sep.IndexOf(c) < 0)
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            double parsed;
            if (TryRead(Text, out parsed))
                value = parsed;
            base.OnTextChanged(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            double parsed;
            if (!TryRead(Text, out parsed))
                Text = value.ToString(CultureInfo.CurrentCulture);
            base.OnValidating(e);
        }
    }
}
