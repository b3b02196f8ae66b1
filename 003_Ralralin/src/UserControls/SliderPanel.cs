using System;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
	/// <summary>
	/// Track bar whose integer positions map to real values in steps of valueScale / 10.
	/// </summary>
	public class SliderPanel : TrackBar
	{
		#region private fields
		double minimum;						// minimum value calculated from lower limit
		double maximum;						// maximum value calculated from upper limit
		double valueScale;		// Scale that translates slider value to real break value
		#endregion

		#region constructor
		public SliderPanel()
		{
			
		}

		/// <summary>
		/// Integer variant leaves valueScale zero, so ScaledValue always returns minimum and its
		/// setter divides by zero.
		/// </summary>
		public SliderPanel(Orientation orientation, int minimum, int maximum, int value, int smallChange, int largeChange)
		{
			this.minimum = minimum;
			this.maximum = maximum;
			Orientation = orientation;
			Minimum = minimum;
			Maximum = maximum;
			SmallChange = smallChange;
			LargeChange = largeChange;
			Value = value;
		}
		public SliderPanel(Orientation orientation, double minimum, double maximum, double value, double valueScale, int largeChange)
		{
			this.minimum = minimum;
			this.maximum = maximum;
			this.valueScale = valueScale;
			Orientation = orientation;
			double d_stepSiz = valueScale / 10;
			// Example: min 0, max 2, scale 1 gives step 0.1 and 21 positions, Maximum 20;
			// truncation drops a partial last step.
			int i_range = (int)((maximum - minimum) / d_stepSiz) + 1;
			Minimum = 0;
			Maximum = i_range - 1;
			SmallChange = 1;
			LargeChange = largeChange;
			ScaledValue = value;
		}
		#endregion
		#region public properties
		// The values returned to calling application
		// Not the array index storage
		// The internal internal structures of TreckBar can't handle other than integer
		public double ScaledValue
		{
			get
			{
				return minimum + Value * (valueScale / 10);
			}
			set
			{
				// Rounds down to the lower step; values outside the limits make the Value setter
				// throw.
				double i_help = (value - minimum) / (valueScale / 10);
				Value = (int)Math.Floor(i_help);
			}
		}
		#endregion
	}
}
