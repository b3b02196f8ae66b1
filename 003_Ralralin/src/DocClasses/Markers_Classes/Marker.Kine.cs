using System;
using System.Collections.Generic;
using System.Drawing;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.Document_Forms;

namespace Ralralin.DocClasses.Markers_Classes
{
	public partial class Marker
	{
		/// <summary>Name of the view box the marker is shown in (IMarker.StraightName for the trajectory view).</summary>
		public string Viewboxname { get; set; }

		public bool ShowTrajectoryManager { get; set; }

		public int MeanVelocityDrawingProfilesSize { get; set; }

		public int DrawingProfilesN => EnumDrawingProfiles.Count;

		/// <summary>A marker not yet identified (negative number name) may take a negative number.</summary>
		public bool PossibleNegativeNumber => NumberedMarker.IsNegativeNumberMarker(Name);

		/// <summary>Where the kinegram last drew the marker; null when it was not drawn.</summary>
		public PointF? ScreenPoint { get; set; }

		/// <summary>The same marker shown elsewhere (another view of the same number).</summary>
		public bool HasSameMarker(Marker marker)
		{
			return marker != null && !ReferenceEquals(marker, this) && marker.Number == Number;
		}

		/// <summary>True when the point lies on the marker as last drawn (within its radius and 2 pixels).</summary>
		public bool PointedIn(Point cursorPosition, ISagaDocumentForm form)
		{
			if (ScreenPoint == null)
				return false;
			float dx = cursorPosition.X - ScreenPoint.Value.X, dy = cursorPosition.Y - ScreenPoint.Value.Y;
			float r = Math.Max(Radius, 1f) + 2f;
			return dx * dx + dy * dy <= r * r;
		}

		/// <summary>
		/// This marker takes the number and name of the given one, which takes this one's in return.
		/// </summary>
		public void SetRenameType(Marker marker, IDocument doc)
		{
			if (marker == null || ReferenceEquals(marker, this))
				return;
			short num = Number;
			string nam = Name, shortNam = ShortName;
			Number = marker.Number;
			Name = marker.Name;
			ShortName = marker.ShortName;
			marker.Number = num;
			marker.Name = nam;
			marker.ShortName = shortNam;
			Changed = marker.Changed = true;
			if (doc != null)
				doc.Changed = true;
		}
	}

	public partial class CMarkers
	{
		/// <summary>The markers as a list, in order.</summary>
		public List<Marker> CurveList => FindAll(m => true);
	}
}
