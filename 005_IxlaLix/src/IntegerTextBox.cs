using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxlaLix
{
    /// <summary>
    /// Text box for a whole number between Minimum and Maximum. Keys other than digits (and a
    /// minus sign when Minimum is negative) are refused; an empty box has no value. On leaving the
    /// box, a number out of range is brought to the nearest bound and text that isn't a number
    /// goes back to the last value.
    /// </summary>
    public class IntegerTextBox : TextBox
    {
        private int? value;

        /// <summary>
        /// Raised when Value changes.
        /// </summary>
        public event EventHandler ValueChanged;

        [DefaultValue(int.MinValue)]
        public int Minimum { get; set; } = int.MinValue;

        [DefaultValue(int.MaxValue)]
        public int Maximum { get; set; } = int.MaxValue;

        /// <summary>
        /// The number shown, or null when the box is empty.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? Value
        {
            get { return value; }
            set { Text = value?.ToString(); }
        }

        /// <summary>
        /// The control itself (for showing or hiding it like a hosted control).
        /// </summary>
        [Browsable(false)]
        public Control Control => this;

        public int GetValueSpecifiedOrElseZero() => value ?? 0;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !(e.KeyChar == '-' && Minimum < 0))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            int parsed;
            if (string.IsNullOrEmpty(Text))
                SetValue(null);
            else if (int.TryParse(Text, out parsed) && parsed >= Minimum && parsed <= Maximum)
                SetValue(parsed);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            int parsed;
            if (string.IsNullOrEmpty(Text))
            { }
            else if (!int.TryParse(Text, out parsed))
                Text = value?.ToString();
            else if (parsed < Minimum)
                Text = Minimum.ToString();
            else if (parsed > Maximum)
                Text = Maximum.ToString();
            base.OnValidating(e);
        }

        private void SetValue(int? v)
        {
            if (v == value) return;
            value = v;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
