/*
 * A right-click menu for 2D cine views that derives from CineContextMenu and passes the cine
 * container and document to the base constructor. It overrides the base's marker-menu,
 * rename-items and tracking-menu builders. It keeps its own menu item fields and click handlers
 * for trackings, position markers and deleting all markers, alongside the menu items the base
 * class holds.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using System;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.MarkersForm
{
	/// <summary>
	/// Subclass code reaches the view and the document through the inherited cineContainer and
	/// thisDoc fields that the base constructor fills.
	/// </summary>
	public class Cine2DContextMenu : CineContextMenu
	{
		private ToolStripMenuItem showHideAllTrackingsMenuItem;

		private ToolStripMenuItem showAllTrackingMenuItem;

		private ToolStripMenuItem showAllAdjustedTrackingsMenuItem;

		private ToolStripMenuItem showAllLegacyTrackingsMenuItem;

		private ToolStripMenuItem hideAllTrackingMenuItem;

		private ToolStripMenuItem resetAllAdjustedTrackingsMenuItem;

		private ToolStripMenuItem resetAllTrackingsMenuItem;

		private ToolStripMenuItem showHideAllPositionMarkersMenuItem;

		private ToolStripMenuItem deleteAllMarkersMenuItem;

		public Cine2DContextMenu(ICineContainer cineContainer, IDocument document)
			: base(cineContainer, document)
		{
		}

		/// <summary>
		/// This override does not call base.BuildMarkerMenu, so none of the base version runs for
		/// this menu type.
		/// </summary>
		protected override void BuildMarkerMenu(Marker marker, bool markerClick)
		{
		}

		/// <summary>
		/// None of the base version runs here, because the override does not call
		/// base.AddRenameMarkerMenuItems.
		/// </summary>
		protected override void AddRenameMarkerMenuItems(ToolStripMenuItem renumMarkerMenuItem, Marker markerToRename, bool negativeNumbers)
		{
		}

		/// <summary>
		/// This replaces the base BuildTrackingMenu without calling it.
		/// </summary>
		protected override void BuildTrackingMenu()
		{
		}

		private void ShowAllTrackingMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void ShowAllAdjustedTrackingsMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void ShowAllLegacyTrackingsMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void HideAllTrackingMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void ResetAllAdjustedTrackingsMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void ResetAllTrackingsMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void ShowHideAllPositionMarkersMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void DeleteAllMarkersMenuItem_Click(object sender, EventArgs e)
		{
		}
	}
}
