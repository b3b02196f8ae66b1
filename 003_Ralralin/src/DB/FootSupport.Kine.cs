using System.Drawing;

namespace Ralralin.DB
{
	public partial class FootSupport
	{
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public bool Visible { get; set; } = true;

		/// <summary>Where a view last drew the foot contact; empty when it was not drawn.</summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public RectangleF ScreenBounds { get; set; }

		public bool PointedIn(Point cursorPosition)
		{
			return !ScreenBounds.IsEmpty && ScreenBounds.Contains(cursorPosition);
		}
	}
}
