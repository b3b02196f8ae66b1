/*
 * Menu items that carry the marker or baton they act on, so shared click handlers recover their
 * target from the sender. Info holds an extra value; the kinegram menus set it to the
 * mean-velocity profile size or twice that size.
 */
using System.Windows.Forms;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Kine_Class;

namespace Ralralin.DocClasses.Kine_Class {
	public class MarkerMenuItem : ToolStripMenuItem {

		Marker marker = null;
		Marker markerToRename = null;
		object info= null;

		public MarkerMenuItem(Marker marker, string textItem) : base(textItem) {
			this.marker = marker;
		}
		public MarkerMenuItem(Marker marker) {
			this.marker = marker;
		}
		/// <summary>
		/// Sets both markers, leaving the item text empty.
		/// </summary>
		public MarkerMenuItem(Marker marker, Marker markerToRename) {
			this.marker = marker;
			this.markerToRename = markerToRename;
		}

		public Marker Marker {
			get { return marker; }
			set { marker = value; }
		}

		public Marker MarkerToRename {
			get { return markerToRename; }
			set { markerToRename = value; }
		}

		/// <summary>
		/// Stays null unless a caller assigns it.
		/// </summary>
		public object Info {
			get { return info; }
			set { info = value; }
		}
	}
}

namespace Ralralin.DocClasses.Kine_Class {

	public class BatonMenuItem : ToolStripMenuItem {

		Baton baton = null;

		object info= null;

		public BatonMenuItem(Baton baton, string textItem): base(textItem) {
			this.baton = baton;
		}
		public BatonMenuItem(Baton baton): base() {
			this.baton = baton;
		}

		public Baton Baton {
			get { return baton; }
			set { baton = value; }
		}

		public object Info {
			get { return info; }
			set { info = value; }
		}

	}
}
