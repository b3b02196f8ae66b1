/*
 * A user control that pairs a TrackBar with a Label docked above it, where the label shows the
 * current value as a double. The track bar stores integer positions, and ScaledValue maps each
 * position to minimumValue plus position times half of valueScale. Any change to the bar's value
 * reformats the label through valueFormat, whether it comes from the ValueChanged handler or from
 * the setters. ValueEventArgs pairs an integer value with an optional scaled value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Ralralin.UserControls
{
	public class SliderValue : UserControl
	{
		#region private fields
		double minimumValue;
		double maximumValue;
		/// <summary>
		/// ScaledValue moves by half of this amount per track bar position.
		/// </summary>
		double valueScale;			// Scale that translates slider value to real break value
		string valueFormat = "{0}";
		private System.ComponentModel.IContainer components = null;
		private TrackBar trackBar;
		private Label valueOrigin;
		#endregion

		#region constructor
		public SliderValue()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The bar limits are set to the raw integers, but ScaledValue still places the value by
		/// (value - minimum) / (valueScale / 2).
		/// </summary>
		public SliderValue(Orientation orientation, int minimum, int maximum, int value, int valueScale, int smallChange, int largeChange)
		{
			InitializeComponent();
			this.minimumValue = minimum;
			this.maximumValue = maximum;
			this.valueScale = valueScale;
			trackBar.Orientation = orientation;
			trackBar.Minimum = minimum;
			trackBar.Maximum = maximum;
			trackBar.SmallChange = smallChange;
			trackBar.LargeChange = largeChange;
			ScaledValue = value;
		}
		/// <summary>
		/// Updates both the stored limits and the bar's own limits before placing the value again.
		/// </summary>
		public void SetLimits(int minimum, int maximum, int value)
		{
			this.minimumValue = minimum;
			this.maximumValue = maximum;
			trackBar.Minimum = minimum;
			trackBar.Maximum = maximum;
			ScaledValue = value;
		}

		/// <summary>
		/// Worked example: minimum 0, maximum 10 and valueScale 1 give a step of 0.5 and 21
		/// positions (0..20). A value of 2.3 goes to position floor(4.6) = 4, which reads back as
		/// 2.0.
		/// </summary>
		public SliderValue(Orientation orientation, double minimum, double maximum, double value, double valueScale, int largeChange)
		{
			InitializeComponent();

			this.minimumValue = minimum;
			this.maximumValue = maximum;
			this.valueScale = valueScale;
			trackBar.Orientation = orientation;
			double d_stepSiz = valueScale / 2;
			// The (int) cast drops any partial last step, so the top position can sit below
			// maximum.
			int i_range = (int)((maximum - minimum) / d_stepSiz) + 1;
			trackBar.Minimum = 0;
			trackBar.Maximum = i_range - 1;
			trackBar.SmallChange = 1;
			trackBar.LargeChange = largeChange;
			ScaledValue = value;
		}
		/// <summary>
		/// Leaves the bar's Minimum and Maximum as they were, so only the mapping's start point
		/// shifts.
		/// </summary>
		public void SetLimits(double minimum, double maximum, double value)
		{
			this.minimumValue = minimum;
			this.maximumValue = maximum;
			ScaledValue = value;
		}
		#endregion
		#region public properties
		public double MaximumValue
		{
			get { return maximumValue; }
			set { maximumValue = value; }
		}
		public double MinimumValue
		{
			get { return minimumValue; }
			set { minimumValue = value; }
		}
		
		private void UpdateTrackBarLimits()
		{
			double scaledMinimum = (minimumValue / valueScale) - 1;
			trackBar.Minimum = (int)scaledMinimum;

			double scaledMaximum = (maximumValue / valueScale) - 1;
			trackBar.Maximum = (int)scaledMaximum;
		}
		/// <summary>
		/// Raw position, with no scaling. The label is refreshed here because ValueChanged does not
		/// fire when the new value equals the old one.
		/// </summary>
		public int Value
		{
			get
			{
				return trackBar.Value;
			}
			set
			{
				trackBar.Value = value;
				UpdateLabel();
			}
		}
		public double ValueScale
		{
			get
			{
				return valueScale;
			}
		}

		public string ValueFormat
		{
			get { return valueFormat; }
			set { valueFormat = value; }
		}
		// The values returned to calling application
		// Not the array index storage
		// The internal internal structures of TreckBar can't handle other than integer
		public double ScaledValue
		{
			get
			{
				return minimumValue + trackBar.Value * (valueScale / 2);
			}
			set
			{
				// Rounds down to the position at or below the value. The result must lie inside
				// the bar's range, otherwise TrackBar throws ArgumentOutOfRangeException.
				double i_help = (value - minimumValue) / (valueScale / 2);
				trackBar.Value = (int)Math.Floor(i_help);
				UpdateLabel();

			}
		}
		public TrackBar TrackBar
		{
			get
			{
				return trackBar;
			}
		}
		#endregion
		#region private methods
		private void trackBar_ValueChanged(Object sender, EventArgs e)
		{
			UpdateLabel();
		}
		/// <summary>
		/// Formats the mapped double, not the raw position.
		/// </summary>
		private void UpdateLabel()
		{
			// The value is shown plainly until a ValueFormat is given.
			string s_help = String.Format(valueFormat, ScaledValue);
			valueOrigin.Text = s_help;
		}
		#endregion

		#region component designer
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The track bar fills the area that the Top-docked label leaves free.
		/// </summary>
		private void InitializeComponent()
		{
			this.trackBar = new TrackBar();
			this.valueOrigin = new Label();
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// trackBar
			// 
			this.trackBar.Dock = DockStyle.Fill;
			this.trackBar.Name = "trackBar";
			this.trackBar.ValueChanged += new EventHandler(this.trackBar_ValueChanged);
			// 
			// valueOrigin
			// 
			this.valueOrigin.Dock = DockStyle.Top;
			this.valueOrigin.Name = "valueOrigin";
			this.valueOrigin.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// SliderValue
			// 
			this.Controls.Add(this.trackBar);
			this.Controls.Add(this.valueOrigin);
			this.Name = "SliderValue";
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
	/// <summary>
	/// With the one-argument constructor, ScaledValue stays 0.
	/// </summary>
	public class ValueEventArgs : EventArgs
	{
		#region private fields
		private int value;
		private double scaledValue;
		#endregion
		#region public properties
		public int Value
		{
			get { return value; }
		}
		public double ScaledValue
		{
			get { return scaledValue; }
		}
		#endregion
		#region constructor
		public ValueEventArgs(int value)
		{
			this.value = value;
		}
		public ValueEventArgs(int value, double scaledValue)
		{
			this.value = value;
			this.scaledValue = scaledValue;
		}
		#endregion
	}
}
