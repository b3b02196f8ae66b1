using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ralralin
{
namespace CaptureUserControls
{
		/// <summary>
		/// custom is 0, not none, so a zeroed value means custom.
		/// </summary>
		public enum ShapeTypes
		{
			custom,
			none,       // no mark
			spot,       // entirely filled circle (spot mark = circle of diameter 1)
			line,       // simple line
			squarre,    // squarre = diameter of 5 pixels
			circle,     // circle = diameter of 5 pixels
			plus,       // line of 5 pixels in central position on each axis
			star,       // line of 5 pixels passing by the center and with a 45 degrees orientation
			multiply    // line of 5 pixels passing by the center and with a 90 degrees orientation
		}
	}
}
