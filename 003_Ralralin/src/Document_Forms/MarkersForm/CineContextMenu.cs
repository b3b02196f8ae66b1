/*
 * A base context menu for cine views that holds the cine container and the document in protected
 * fields for subclasses such as Cine2DContextMenu. Each time the menu closes, for any close
 * reason, it sets the container's ContextMenuStripItemsClickedBehaivor to ItemClicked. Most build
 * and click steps are virtual, so a subclass replaces them one by one. GetLocalizedText is static,
 * which lets item classes such as MarkerMenuItem fetch tooltip templates without an instance. The
 * dynamic-tool callback, the left-button usage and the left-button menu items are static, so every
 * menu instance shares them.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.MarkersForm
{
	public class CineContextMenu : ContextMenuStrip
	{
		/// <summary>
		/// The callback gets the chosen tool and whether its button is checked, and returns a bool.
		/// </summary>
		public delegate bool OnDynamicToolSelectedDlg(DynamicTool dynamicTool, bool buttonIsChecked);

		protected ICineContainer cineContainer;

		protected IDocument thisDoc;

		private ToolStripMenuItem menuItem1;

		private ToolStripMenuItem menuItem2;

		private ToolStripMenuItem menuItem3;

		private ToolStripMenuItem menuItem4;

		private ToolStripMenuItem menuItem5;

		private ToolStripMenuItem menuItem6;

		private ToolStripMenuItem menuItem7;

		private ToolStripMenuItem menuItem8;

		private ToolStripMenuItem menuItem9;

		private ToolStripMenuItem menuItem10;

		private ToolStripMenuItem menuItem11;

		private ToolStripMenuItem menuItem12;

		private ToolStripMenuItem menuItem13;

		private ToolStripMenuItem menuItem14;

		private ToolStripMenuItem menuItem15;

		private ToolStripMenuItem menuItem16;

		private ToolStripMenuItem menuItem17;

		private ToolStripMenuItem menuItem18;

		private ToolStripMenuItem menuItem19;

		private ToolStripMenuItem menuItem20;

		private ToolStripMenuItem menuItem21;

		private ToolStripMenuItem menuItem22;

		private ToolStripMenuItem menuItem23;

		private ToolStripMenuItem menuItem24;

		private ToolStripMenuItem menuItem25;

		private ToolStripMenuItem menuItem26;

		private ToolStripMenuItem menuItem27;

		private ToolStripMenuItem menuItem28;

		private ToolStripMenuItem menuItem29;

		private ToolStripMenuItem menuItem30;

		private ToolStripMenuItem menuItem31;

		private ToolStripMenuItem menuItem32;

		private ToolStripMenuItem menuItem33;

		private ToolStripMenuItem menuItem34;

		private ToolStripMenuItem menuItem35;

		private ToolStripMenuItem menuItem36;

		/// <summary>
		/// Being a static field, a single handler chain serves every CineContextMenu; assigning
		/// with = replaces any handler set earlier.
		/// </summary>
		public static OnDynamicToolSelectedDlg OnDynamicToolSelected;

		/// <summary>
		/// Static, so one left-button usage value is shared by all menus rather than kept per view.
		/// </summary>
		public static LeftButtonUsages LeftButtonUsage;

		private ToolStripMenuItem menuItem37;

		/// <summary>
		/// These static items and leftButtonContextMenu belong to the class, not to an instance, so
		/// they persist across menus and are shared by the static BuidLeftButtonUsageMenu and its
		/// static click handlers.
		/// </summary>
		private static ToolStripMenuItem leftButtonMenuItem1;

		private static ToolStripMenuItem leftButtonMenuItem2;

		private static ToolStripMenuItem leftButtonMenuItem3;

		private static ToolStripMenuItem leftButtonMenuItem4;

		private static ToolStripMenuItem leftButtonMenuItem5;

		private static ContextMenuStrip leftButtonContextMenu;

		public CineContextMenu(ICineContainer cineContainer, IDocument document)
		{
			this.cineContainer = cineContainer;
			thisDoc = document;
			// The lambda captures the constructor parameter, not the field, so later changes to
			// this.cineContainer do not change which container it updates. It ignores
			// e.CloseReason and always writes ItemClicked, even when the menu closes for some
			// other reason.
			base.Closing += delegate(object sender, ToolStripDropDownClosingEventArgs e)
			{
				cineContainer.ContextMenuStripItemsClickedBehaivor = ToolStripDropDownCloseReason.ItemClicked;
			};
		}

		/// <summary>
		/// All lookups go to the Localization_Widget resource set, so textCode must be a key from
		/// that set.
		/// </summary>
		public static string GetLocalizedText(string textCode)
		{
			return LocalizationResource.GetText(LocalizationResource.Localization_Widget, textCode);
		}

		public virtual void BuildContextMenu(Point cursorPosition)
		{
		}

		protected virtual void BuildMarkerMenu(Marker marker, bool markerClick)
		{
		}

		protected virtual void OnMarkerColorChanged(Color color, object info)
		{
		}

		protected virtual void AddMarkerGraphsSubMenu(ToolStripMenuItem openMarkerGraphMenuItem, Marker marker)
		{
		}

		protected virtual void ShowMarkerTrajMenuItem_Click(object sender, EventArgs e)
		{
		}

		protected virtual void AddRenameMarkerMenu(Marker markerToRename)
		{
		}

		protected virtual void AddRenameMarkerMenuItems(ToolStripMenuItem renumMarkerMenuItem, Marker markerToRename, bool negativeNumbers)
		{
		}

		protected virtual void setMarkerNumMenuItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// By default no baton is reported under the cursor; a subclass must override this to
		/// supply one.
		/// </summary>
		protected virtual Baton GetPointedBaton(Point cursorPosition)
		{
			return null;
		}

		protected virtual void BuildSegmentMenu(Baton baton)
		{
		}

		protected virtual void OnStickColorChanged(Color color, object info)
		{
		}

		/// <summary>
		/// Subclasses that don't override this get true for every cursor position.
		/// </summary>
		protected virtual bool TestAndBuildForcePlateMenu(Point cursorPosition)
		{
			return true;
		}

		protected virtual void BuildKineContextMenu(Point cursorPosition)
		{
		}

		protected virtual void DoOnContextMenuOpening()
		{
		}

		/// <summary>
		/// True unless a subclass overrides it.
		/// </summary>
		public virtual bool RenumAvailable => true;

		protected virtual void BuildRenumSeqMenu()
		{
		}

		protected virtual void ApplyRenumBeforeMenuItem_Click(object sender, EventArgs e)
		{
		}

		protected virtual void ApplyRenumToAllMenuItem_Click(object sender, EventArgs e)
		{
		}

		protected virtual void ApplyRenumAfterMenuItem_Click(object sender, EventArgs e)
		{
		}

		protected virtual void BuildTrackingMenu()
		{
		}

		protected virtual void BuildElementToAnimMenu()
		{
		}

		protected virtual void AddElementToAnimMenuEntries(ToolStripMenuItem elementsToAnimMenuItem)
		{
		}

		protected virtual void ShowAnimKinegram_Click(object sender, EventArgs e)
		{
		}

		protected virtual void ShowMarkersAtIm_Click(object sender, EventArgs e)
		{
		}

		protected virtual void ShowKineAtIm_Click(object sender, EventArgs e)
		{
		}

		private void ContextMenu_Opening(object sender, CancelEventArgs e)
		{
		}

		private bool CheckPointedElement(Point cursorPosition)
		{
			return true;
		}

		private bool CheckPointedSegment(Point cursorPosition)
		{
			return true;
		}

		private void SegmentMenuItem1_Click(object sender, EventArgs e)
		{
		}

		private void SegmentMenuItem2_Click(object sender, EventArgs e)
		{
		}

		private void KineMenuItem1_Click(object sender, EventArgs e)
		{
		}

		private void KineMenuItem2_Click(object sender, EventArgs e)
		{
		}

		private void KineMenuItem3_Click(object sender, EventArgs e)
		{
		}

		private void KineMenuItem4_Click(object sender, EventArgs e)
		{
		}

		private void KineMenuItem5_Click(object sender, EventArgs e)
		{
		}

		protected virtual void ShowHideAllKinegrams_Click(object sender, EventArgs e)
		{
		}

		protected virtual void ShowTrajectories_Click(object sender, EventArgs e)
		{
		}

		private void TrajectoryMenuItem1_Click(object sender, EventArgs e)
		{
		}

		private void TrajectoryMenuItem2_Click(object sender, EventArgs e)
		{
		}

		private void AnimMenuItem1_Click(object sender, EventArgs e)
		{
		}

		private void AnimMenuItem2_Click(object sender, EventArgs e)
		{
		}

		private void RefreshMenu1()
		{
		}

		private void ToolMenuItem1_Click(object sender, EventArgs e)
		{
		}

		private void ToolMenuItem2_Click(object sender, EventArgs e)
		{
		}

		private void ToolMenuItem3_Click(object sender, EventArgs e)
		{
		}

		private void ToolMenuItem4_Click(object sender, EventArgs e)
		{
		}

		private void ToolMenuItem5_Click(object sender, EventArgs e)
		{
		}

		private void RefreshMenu2()
		{
		}

		private void OptionMenuItem1_Click(object sender, EventArgs e)
		{
		}

		private void OptionMenuItem2_Click(object sender, EventArgs e)
		{
		}

		private void OptionMenuItem3_Click(object sender, EventArgs e)
		{
		}

		private void OptionMenuItem4_Click(object sender, EventArgs e)
		{
		}

		private void OptionMenuItem5_Click(object sender, EventArgs e)
		{
		}

		private void OptionMenuItem6_Click(object sender, EventArgs e)
		{
		}

		private void RefreshMenu3()
		{
		}

		/// <summary>
		/// Static, so callers can fill a menu item with the left-button choices without creating a
		/// CineContextMenu.
		/// </summary>
		public static void BuidLeftButtonUsageMenu(ToolStripMenuItem leftButtonMenuItem)
		{
		}

		private static void LeftButtonMenuItem1_Click(object sender, EventArgs e)
		{
		}

		private static void LeftButtonMenuItem2_Click(object sender, EventArgs e)
		{
		}

		private static void LeftButtonMenuItem3_Click(object sender, EventArgs e)
		{
		}

		private static void LeftButtonMenuItem4_Click(object sender, EventArgs e)
		{
		}

		private static void LeftButtonMenuItem5_Click(object sender, EventArgs e)
		{
		}
	}
}
