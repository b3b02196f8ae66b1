using System.Drawing;
using Ralralin.DocClasses;

namespace Ralralin.WirelessSensor
{
	public partial class WlSensor
	{
		public bool Visible { get; set; } = true;

		/// <summary>Where a view last drew the sensor; empty when it was not drawn.</summary>
		public RectangleF ScreenBounds { get; set; }

		public bool PointedIn(Point cursorPosition, IDocument doc)
		{
			return !ScreenBounds.IsEmpty && ScreenBounds.Contains(cursorPosition);
		}
	}
}
