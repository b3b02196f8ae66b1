/*
 * Two ToolStripMenuItem subclasses that carry a scene element (a Marker or a Baton) along with the
 * menu entry. A click handler can then cast sender and recover the element without looking it up
 * again. Each also has a free Info slot for any caller data.
 */
using System;
using System.Windows.Forms;

using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.Document_Forms.MarkersForm
{
	public class MarkerMenuItem : ToolStripMenuItem
    {
        private Marker markerToRename;
        private Marker marker;

        private object info;
        /// <summary>
        /// Stores the same marker in both Marker and MarkerToRename; the two-marker constructor
        /// chains here and then overwrites Marker.
        /// </summary>
        public MarkerMenuItem(Marker marker, String textItem)
        {
            this.marker = marker;
            Text = textItem;
            this.markerToRename = marker;
        }

        /// <summary>
        /// marker.Name is read while the chained call is set up, so a null marker throws
        /// NullReferenceException here.
        /// </summary>
        public MarkerMenuItem(Marker marker)
            : this(marker, marker.Name)
        {
        }

        public Ralralin.DocClasses.Markers_Classes.Marker Marker
        {
            get { return marker; }
            set { marker = value; }
        }

        public Ralralin.DocClasses.Markers_Classes.Marker MarkerToRename
        {
            get { return markerToRename; }
            set { markerToRename = value; }
        }

        /// <summary>
        /// The chained call stores markerToRename in both fields and uses its Number as the text;
        /// Marker is then reassigned to the target. Example: renaming marker "A", number 5, toward
        /// marker "B" gives the text "5" and a tooltip in which %fromLabel% becomes A and %toLabel%
        /// becomes B.
        /// </summary>
        public MarkerMenuItem(Marker marker, Marker markerToRename)
            : this(markerToRename, textItem: "" + markerToRename.Number)
        {
            Marker = marker;
            ToolTipText = CineContextMenu.GetLocalizedText("ToolTipText").Replace("%fromLabel%", markerToRename.Name).Replace("%toLabel%", marker.Name);
        }

        /// <summary>
        /// Nothing in these classes reads Info; it holds whatever the creator of the item attaches.
        /// </summary>
        public object Info { get => info; set => info = value; }
    }

	public class BatonMenuItem : ToolStripMenuItem
    {
        private Baton baton;

        private object info;
        public BatonMenuItem(Baton baton, string textItem)
        {
            this.baton = baton;
            Text = textItem;
        }

        /// <summary>
        /// baton.Name is read before the item exists, so a null baton throws
        /// NullReferenceException.
        /// </summary>
        public BatonMenuItem(Baton baton)
            : this(baton, baton.Name)
        {
        }

        public Baton Baton
        {
            get { return baton; }
            set { baton = value; }
        }

        public object Info { get => info; set => info = value; }
    }
}
