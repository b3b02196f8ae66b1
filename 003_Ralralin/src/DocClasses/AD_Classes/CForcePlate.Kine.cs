using System.Drawing;

namespace Ralralin.DocClasses.AD_Classes
{
	public partial class CForcePlate
	{
		public bool Visible { get; set; } = true;

		/// <summary>Where a view last drew the plate; empty when it was not drawn.</summary>
		public RectangleF ScreenBounds { get; set; }

		public bool PointedIn(Point cursorPosition)
		{
			return !ScreenBounds.IsEmpty && ScreenBounds.Contains(cursorPosition);
		}
	}
}
