using System;
using System.Drawing;
using Ralralin.DocClasses.Kine_Class;

namespace Ralralin.DocClasses.Markers_Classes
{
	public partial class Baton
	{
		public string NameStick => string.IsNullOrEmpty(Name) ? Number1 + "-" + Number2 : Name;

		public int DrawingProfilesN => EnumDrawingProfiles.Count;

		public int MeanVelocityDrawingProfilesSize { get; set; }

		/// <summary>Where the kinegram last drew the segment; null when it was not drawn.</summary>
		public PointF[] ScreenSegment { get; set; }

		/// <summary>True when the point lies within 3 pixels of the segment as last drawn.</summary>
		public bool PointedIn(Point cursorPosition)
		{
			if (ScreenSegment == null)
				return false;
			PointF a = ScreenSegment[0], b = ScreenSegment[1];
			float dx = b.X - a.X, dy = b.Y - a.Y;
			float len2 = dx * dx + dy * dy;
			float t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((cursorPosition.X - a.X) * dx + (cursorPosition.Y - a.Y) * dy) / len2));
			float px = a.X + t * dx - cursorPosition.X, py = a.Y + t * dy - cursorPosition.Y;
			return px * px + py * py <= 9f;
		}
	}
}
