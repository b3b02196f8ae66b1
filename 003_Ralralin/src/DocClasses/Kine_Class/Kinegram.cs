/*
 * Builds the right-click menu for a kinegram view and handles what its items do. BuildContextMenu
 * tries each kind of pointed element in a fixed order: foot support, force plate, wireless sensor,
 * marker, segment, camera. The first hit builds that element's menu and stops the chain. With no
 * hit, it adds the animation-part menu and the view-preference items. Handlers change the
 * document's markers, batons or preferences, register undo where shown, and repaint. The graphs
 * list links CCurve objects to the variables they plot. ShowGraph, SetOwnerGraphForm and
 * OnGraphClosed keep the ParentVar/OwnerGraph pair consistent in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.UserControls;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Utility_classes;
using Ralralin.DB;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.WirelessSensor;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.Kine_Forms;
using Ralralin.DocClasses.Kine_Class;

namespace Ralralin.DocClasses.Kine_Class {
	public partial class Kinegram {

		/// <summary>
		/// False in the base class. When true, segment graph items go into the drop-down of "Open
		/// segment graph" and a help item is added; when false, only one slot is built and the
		/// parent item is renamed instead.
		/// </summary>
		protected bool hasStickGraphSubMenu = false;

		/// <summary>
		/// Receives the container passed to SetContainer; it must be assigned before that call.
		/// </summary>
		protected KineUserControl kineForm;
		protected KineContainer itsContainer;
		/// <summary>
		/// Static, so one animation mode (steps or parts) is shared by every kinegram;
		/// AnimModeMenuItem_Click flips it.
		/// </summary>
		public static bool UseStepToAnimate { get; set; } = true;

		public enum LeftButtonUsage {
			ViewControl,
			StickDesing,
			MarkerExchange
		}

		/// <summary>
		/// Static and public, so the left-button mode is shared by all instances.
		/// </summary>
		public static LeftButtonUsage leftButtonUsage = LeftButtonUsage.ViewControl;



		protected CVarArray srcVarArray;
		/// <summary>
		/// Curves opened from this kinegram. Readers return early when it is null, but ShowGraph
		/// adds to it when no graph of that name exists.
		/// </summary>
		protected List<CCurve> graphs;

		protected IDocument thisDoc;

		protected int itsType;

		private ToolStripSeparator contextSeparator1;
		private ToolStripMenuItem contextMenuItem1;
		private ToolStripMenuItem contextMenuItem2;
		private ToolStripMenuItem contextMenuItem3;
		private ToolStripSeparator contextSeparator2;
		private ToolStripMenuItem contextMenuItem4;
		private ToolStripMenuItem contextMenuItem5;
		private ToolStripMenuItem contextMenuItem6;
		private ToolStripMenuItem contextMenuItem7;
		private ToolStripMenuItem contextMenuItem8;
		private ToolStripSeparator contextSeparator3;
		private ToolStripMenuItem contextMenuItem9;
		private ToolStripMenuItem contextMenuItem10;
		private ToolStripSeparator contextSeparator4;
		private ToolStripMenuItem contextMenuItem11;
		private ToolStripSeparator contextSeparator5;
		private ToolStripMenuItem contextMenuItem12;
		private ToolStripMenuItem contextMenuItem13;
		private ToolStripMenuItem contextMenuItem14;
		private ToolStripMenuItem contextMenuItem15;
		private ToolStripMenuItem contextMenuItem16;
		private ToolStripMenuItem contextMenuItem17;
		private ToolStripMenuItem contextMenuItem18;
		private ToolStripMenuItem contextMenuItem19;
		private ToolStripMenuItem contextMenuItem20;
		private ToolStripSeparator contextSeparator6;
		private ToolStripMenuItem contextMenuItem21;
		private ToolStripSeparator contextSeparator7;
		private ToolStripMenuItem contextMenuItem22;
		private ToolStripMenuItem contextMenuItem23;
		private ToolStripMenuItem contextMenuItem24;
		private ToolStripMenuItem contextMenuItem25;
		private ToolStripMenuItem contextMenuItem26;

		/// <summary>
		/// Leaves thisDoc null; almost every other member dereferences it.
		/// </summary>
		public Kinegram() {
		}

		public Kinegram(IDocument doc) {
			thisDoc = doc;
		}

		public void SetContainer(Control aContainer) {
			kineForm.SetContainer(aContainer);
		}

		public IDocument Document {
			get { return thisDoc; }
		}

		/// <summary>
		/// Returns the text unchanged and ignores the category.
		/// </summary>
		string Translate(string text, Ralralin.Utility_classes.CategoryMess category = CategoryMess.Info)=> text;

		/// <summary>
		/// Each TestAndBuild call returns false once it has found an element under the cursor and
		/// built its menu. A single hit therefore gives an element-specific menu, and the general
		/// items below are only added when nothing was hit.
		/// </summary>
		public void BuildContextMenu(ContextMenuStrip menu, Point cursorPosition) {

			if (!this.TestAndBuildFootContactMenu(menu, cursorPosition)) {
				return;
			}
			if (!this.TestAndBuildForcePlateMenu(menu, cursorPosition)) {
				return;
			}
			if (!this.TestAndBuildWlSensorMenu(menu, cursorPosition)) {
				return;
			}
			if (!this.TestAndBuildMarkerMenu(menu, cursorPosition)) {
				return;
			}
			if (!this.TestAndBuildSegmentMenu(menu, cursorPosition)) {
				return;
			}
			if (!this.TestAndBuildCameraMenu(menu, cursorPosition)) {
				return;
			}
			BuildElementToAnimMenu(menu);

			ToolStripSeparator toolStripSeparator6 = new ToolStripSeparator();
			menu.Items.Add(toolStripSeparator6);

			ToolStripMenuItem hideShowMenuItem = new ToolStripMenuItem(Translate("Hide other kinegram"));
			hideShowMenuItem.Click += ShowHideAllKinegrams_Click;
			menu.Items.Add(hideShowMenuItem);

			ToolStripMenuItem showTrjMenuItem = new ToolStripMenuItem(Translate("Show marker trajectories"), null, ShowTrajectories_Click, Keys.Control | Keys.T);
			menu.Items.Add(showTrjMenuItem);

			ToolStripMenuItem enableTrjMenuItem = new ToolStripMenuItem(Translate("Enable marker trajectories editing"), null, EnableTrajectoriesMenuItem_Click);
			menu.Items.Add(enableTrjMenuItem);


			ToolStripMenuItem disableTrjMenuItem = new ToolStripMenuItem(Translate("Disable marker trajectories editing"), null, DisableTrajectoriesMenuItem_Click);
			menu.Items.Add(disableTrjMenuItem);

			ToolStripMenuItem showAnimMenuItem = new ToolStripMenuItem(Translate("Always show animated kinegram"), null, ShowAnimKinegram_Click, Keys.Control | Keys.S);
			menu.Items.Add(showAnimMenuItem);

			ToolStripMenuItem showKineAtImMenuItem = new ToolStripMenuItem(Translate("Always show kinegram at static image"), null, ShowKineAtIm_Click);
			menu.Items.Add(showKineAtImMenuItem);

			ToolStripMenuItem showMarkerAtImMenuItem = new ToolStripMenuItem(Translate("Always show markers at static image"), null, ShowMarkersAtIm_Click);
			menu.Items.Add(showMarkerAtImMenuItem);

			// enabling of menu items
			ToolStripSeparator toolStripSeparator7 = new ToolStripSeparator();
			menu.Items.Add(toolStripSeparator7);

			KeyValuePair<bool, bool> keyValue;
			// Derived classes can adjust the items through this hook before the checked states
			// below are read.
			DoOnContextMenuOpening(menu);
			// Each preference group is a pair: for MainPreferences, Key is "hide other kinegram"
			// and Value is "show trajectories"; for MiscPreferences only Key is used. The click
			// handlers write back the same slots.
			keyValue = ((KineUserControl)thisDoc.FormDocument).GetPreferences(PreferencesEnum.MainPreferences);
			hideShowMenuItem.Checked = keyValue.Key;
			showTrjMenuItem.Checked = keyValue.Value;

			keyValue = ((KineUserControl)thisDoc.FormDocument).GetPreferences(PreferencesEnum.VariousPreferences);
			showAnimMenuItem.Checked = keyValue.Key;
			showKineAtImMenuItem.Checked = keyValue.Value;

			keyValue = ((KineUserControl)thisDoc.FormDocument).GetPreferences(PreferencesEnum.MiscPreferences);
			showMarkerAtImMenuItem.Checked = keyValue.Key;
		}

		/// <summary>
		/// Detaches and removes every graph plotting this variable. It walks backwards so RemoveAt
		/// does not skip the element after a removed one.
		/// </summary>
		protected void SetOwnerGraphForm(CVariable variable) {
			if (graphs == null) {
				return;
			}
			for (int j = graphs.Count - 1; j >= 0; j--) {
				if (variable == graphs[j].ParentVar) {
					graphs[j].ParentVar = null;
					graphs.RemoveAt(j);
				}
			}
		}
		/// <summary>
		/// Reuses the graph with this name or creates a time curve for it. It then binds the
		/// variable array, sets image synchronisation and shows the graph. Null name or array does
		/// nothing.
		/// </summary>
		protected void ShowGraph(string graphName, CVarArray varArray) {
			CCurve graph;
			bool isOn;
			CDataAnalogUnit unit;
			if (graphName == null || varArray == null) {
				return;
			}
			graph = FindGraphByName(graphName);
			if (graph == null) {
				graph = new CCurveTimeCurve(graphName);
				graphs.Add(graph);
				graph.ParentVar = null;
			}
			// Marker speed is not plotted directly. A new "Mean speed" array is built over the
			// same path elements, using the unit of a human kinegram or no unit. Graphs that plot
			// the first element are then detached, and closed graphs are unlinked.
			if (varArray.IndexedVariable == CVarArray.MarkerSpeed) {
				if (thisDoc.Kinegram is CKinegramHuman) {
					unit = ((CKinegramHuman)thisDoc.Kinegram).Unit;
				} else {
					unit = null;
				}
				graph.ParentVar = new CVarArray("Mean speed", CVarArray.MarkerSpeed, varArray.PathElements, unit);
				SetOwnerGraphForm(varArray[0]);
				OnGraphClosed();

			} else {
				// Two-way link: the graph points at the array and the array at the graph, so
				// OnGraphClosed can undo both.
				graph.ParentVar = varArray;
				varArray.OwnerGraph = graph;
			}
			// Synchronisation with the image number is on only for straight curves in the
			// trajectory-graph application, and only for time curves elsewhere.
			switch (((KineUserControl)thisDoc.FormDocument).Application) {
				case ApplicationType.AppTrajectoryGraph:
					isOn = (graph is CCurveStraight);
					break;

				default:
					isOn = (graph is CCurveTimeCurve);
					break;
			}
			// The array is only marked not ready when the synchronisation flag actually changes,
			// so an unchanged graph keeps its data.
			if (graph.SynchroImageNum != isOn) {
				graph.SynchroImageNum = isOn;
				varArray.SetNotReady();
			}
			graph.SetNotNormalized();
			CDialogVisualGraph.ShowGraph(graph);
			varArray.Repaint();
		}

		/// <summary>
		/// The optional parameters let this be called directly and also used as an EventHandler.
		/// Graphs stay in the list; only their links are cleared.
		/// </summary>
		void OnGraphClosed(object sender = null, EventArgs e = null) {
			CCurve graph;
			if (graphs == null) {
				return;
			}
			for (int i = graphs.Count - 1; i >= 0; i--) {
				if (!graphs[i].FormGraphs.Any()) {
					graph = graphs[i];
					// Only unlinks graphs that no longer have a graph form open and whose variable
					// belongs to this document's root element.
					if (graph.ParentVar != null && graph.ParentVar.RootElement == thisDoc.RootElement) {
						// This graph was detach from  parent variable
						graph.ParentVar.OwnerGraph = null;
						graph.ParentVar = null;
					}
				}
			}
		}

		/// <summary>
		/// Linear search returning the first curve whose Name equals graphName, or null if there is
		/// none or the list is null.
		/// </summary>
		protected CCurve FindGraphByName(string graphName) {
			List<CCurve>.Enumerator enumerator;
			if (graphs == null) {
				return null;
			}
			enumerator = graphs.GetEnumerator();
			while (enumerator.MoveNext()) {
				CCurve current = enumerator.Current;
				if (current.Name == graphName) {
					return current;
				}
			}
			return null;
		}

		// Marker=======================================================================================
		// These method are used to give the kinegram what it need to 
		// translate a cursor position into the eithe the element name or the marker number
		// First, test if there is a marker under the cursor, then check if we have 
		// a proper context menu item for it. So these 2 methods are complementary according 
		// the derived class where they are overriden

		bool TestAndBuildMarkerMenu(ContextMenuStrip menu, Point cursorPosition) {
			// A hit returns false so BuildContextMenu stops. With no hit it returns true, even if
			// a trajectory marker was examined.
			Marker marker = GetPointedMarker(cursorPosition);
			Marker m;
			if (marker != null) {
				// Markers shown in the straight (trajectory) view box are replaced by the same
				// marker in the document's list, found with HasSameMarker from the last index. If
				// none is found, the pointed marker itself is used.
				if (marker.Viewboxname == IMarker.StraightName) {
					// For trajectory marker, find counterpart in 3D space.
					for (int i = this.thisDoc.Markers.Count - 1; i >= 0; i--) {
						m = this.thisDoc.Markers[i];
						if (m.HasSameMarker(marker)) {
							this.BuildMarkerMenu(menu, m, true);
							return false;
						}
					}
				}
				this.BuildMarkerMenu(menu, marker, true);
				return false;
			} else
				foreach (Marker m1 in this.thisDoc.Markers.CurveList) {
					if (m1.Viewboxname == IMarker.StraightName) {
						// For trajectory marker, find counterpart in 3D space.
						for (int i = this.thisDoc.Markers.Count - 1; i >= 0; i--) {
							var m2 = this.thisDoc.Markers[i];
							if (m2.HasSameMarker(m1)) {
								if (m2.PointedIn(cursorPosition, this.thisDoc.FormDocument)) {
									this.BuildMarkerMenu(menu, m2, false);
									return false;
								}
							}
						}
					}
				}
			return true;
		}
		/// <summary>
		/// Scans from the highest index down, so when markers overlap the last visible one in the
		/// list wins. Null marker list gives null.
		/// </summary>
		protected virtual Marker GetPointedMarker(Point cursorPosition) {
			if (this.thisDoc.Markers == null) {
				return null;
			}
			int cnt = this.thisDoc.Markers.Count;
			while (cnt > 0) {
				cnt--;
				if (this.thisDoc.Markers[cnt].Visible && this.thisDoc.Markers[cnt].PointedIn(cursorPosition, this.thisDoc.FormDocument)) {
					return this.thisDoc.Markers[cnt];
				}
			}
			return null;
		}
		/// <summary>
		/// Same scan as GetPointedMarker but limited to straight-view markers and without the
		/// Visible check.
		/// </summary>
		protected virtual Marker GetPointedMarkerTrajectory(Point cursorPosition) {
			if (this.thisDoc.Markers == null) {
				return null;
			}
			int cnt = this.thisDoc.Markers.Count;
			while (cnt > 0) {
				cnt--;
				if (this.thisDoc.Markers[cnt].Viewboxname == IMarker.StraightName
					&& this.thisDoc.Markers[cnt].PointedIn(cursorPosition, this.thisDoc.FormDocument)) {
					return this.thisDoc.Markers[cnt];
				}
			}
			return null;
		}

		/// <summary>
		/// Graph and rename items are always added. Only a direct click on a marker (markerClick)
		/// adds the trajectory toggle and colour submenu.
		/// </summary>
		protected virtual void BuildMarkerMenu(ContextMenuStrip menu, Marker marker, bool markerClick) {
			if (marker == null) {
				return;
			}

			MarkerMenuItem openMarkerGraphMenuItem = new MarkerMenuItem(marker, Translate("Open markers graph"))
			{
				ShortcutKeys = Keys.Control | Keys.M
			};


			AddMarkerGraphsSubMenu(openMarkerGraphMenuItem, marker);

			menu.Items.Add(openMarkerGraphMenuItem);
			AddRenameMarkerMenu(menu, marker);

			if (markerClick) {
				// The label reflects the current state, so clicking it toggles the trajectory
				// display.
				MarkerMenuItem showMarkerTrajMenuItem = new MarkerMenuItem(marker,
					marker.ShowTrajectoryManager ? "Disable marker trajectory" : "Enable marker trajectory"
				)
				{
					ShortcutKeys = Keys.Control | Keys.T
				};
				showMarkerTrajMenuItem.Click += ShowMarkerTrajMenuItem_Click;
				menu.Items.Add(showMarkerTrajMenuItem);

				ToolStripMenuItem markerColorMenuItem = new ToolStripMenuItem(Translate("Marker color"));
				menu.Items.Add(markerColorMenuItem);

				DialogHelper.SetColorMenu(markerColorMenuItem, marker.Color, OnMarkerColorChanged, marker);
			}
		}

		/// <summary>
		/// info is the marker given to SetColorMenu. The colour is copied to every marker that
		/// HasSameMarker reports, so the 2D and 3D copies stay the same.
		/// </summary>
		protected virtual void OnMarkerColorChanged(Color color, object info) {
			if (!(info is Marker marker)) {
				return;
			}
			marker.Color = color;

			// for the same marker in 3D space.
			for (int i = this.thisDoc.Markers.Count - 1; i >= 0; i--) {
				var m = this.thisDoc.Markers[i];
				if (m.HasSameMarker(marker)) {
					m.Color = color;
				}
			}
			this.thisDoc.FormDocument.Repaint();
		}
		/// <summary>
		/// One slot per drawing profile, plus one extra when mean-velocity profiles exist. Items
		/// are built for the list index k that holds this exact marker object.
		/// </summary>
		protected virtual void AddMarkerGraphsSubMenu(ToolStripMenuItem openMarkerGraphMenuItem,
			Marker marker) {
			MarkerMenuItem menuItem;
			int j;
			int len;
			string name;
			var menuGroup = new ToolStripMenuItem[marker.DrawingProfilesN + (marker.MeanVelocityDrawingProfilesSize > 0 ? 1 : 0)];
			int cnt = 0;

			for (int k = this.thisDoc.Markers.Count - 1; k >= 0; k--) {
				if (marker == this.thisDoc.Markers[k]) {
					len = this.thisDoc.GetDrawingProfilesN(k);
					j = 0;
					while (j < len) {
						name = this.thisDoc.GetDrawingProfileName(k, j);
						// A new item is made past the velocity index or for an empty slot;
						// otherwise the slot's item is reused and its text merged.
						if (cnt >= this.thisDoc.MarkerVelocityDrawingProfilesIndex || menuGroup[cnt] == null) {
							menuItem = new MarkerMenuItem(marker);
							menuItem.Click += OnMarkerGraphMenuItem;
							openMarkerGraphMenuItem.DropDownItems.Add(menuItem);
							// At the velocity slot, " speed" is added to the name. With mean
							// profiles, a "mean" sub-item gets Info = size and a separate "data"
							// item gets Info = size × 2. The data item then takes the slot.
							if (cnt == this.thisDoc.MarkerVelocityDrawingProfilesIndex) {
								name += " speed";
								if (menuItem.Marker.MeanVelocityDrawingProfilesSize > 0) {
									ToolStripMenuItem subItem = new MarkerMenuItem(menuItem.Marker)
									{
										Text = name + " mean"
									};
									((MarkerMenuItem)subItem).Info = menuItem.Marker.MeanVelocityDrawingProfilesSize;
									menuItem.DropDownItems.Add(subItem);
									subItem.Click += OnMarkerGraphMenuItem;
									menuItem = new MarkerMenuItem(menuItem.Marker)
									{
										Text = name + " data"
									};
									menuItem.Click += OnMarkerGraphMenuItem;
									menuItem.Info = menuItem.Marker.MeanVelocityDrawingProfilesSize * 2;
									openMarkerGraphMenuItem.DropDownItems.Add(menuItem);
								}
							} else
								menuItem.ToolTipText = name;
							menuGroup[cnt] = menuItem;
						} else
							menuItem = (MarkerMenuItem)menuGroup[cnt];
						// The first use stores the marker index as an int. The first merge turns
						// it into a string such as "3, 1" and joins the names as "X|Y". Once Tag
						// is a string, no further names are joined.
						if (menuItem.Tag == null) {
							menuItem.Tag = k;
						}
						if (menuItem.Text.Length == 0) {
							menuItem.Text = name;
						} else if (!(menuItem.Tag is string)) {
							menuItem.Text += "|" + name;
							menuItem.Tag = menuItem.Tag.ToString() + ", " + k;
						}
						j++;
						cnt++;
					}
					// Filling every slot adds a help entry naming the -X, -Y and -Z signals of the
					// marker and ends the search.
					if (menuGroup.Length == cnt) {
						// Only one marker selected, then display a help text.
						ToolStripMenuItem helpItem = new MarkerMenuItem(marker)
						{
							Text = marker.Name + "-X, " + marker.Name + "-Y or " + marker.Name + "-Z"
						};
						openMarkerGraphMenuItem.DropDownItems.Add(helpItem);
						break;
					}
				}
				// This is checked after each list index. While no profile item has been made yet,
				// the parent reads "Open trajectory graph".
				if (cnt == 0) {
					openMarkerGraphMenuItem.Text = Translate("Open trajectory graph");
				}
			}
		}
		/// <summary>
		/// The new flag is the inverse of the clicked marker's flag. It is applied to the marker
		/// and to every marker HasSameMarker matches, then the document repaints.
		/// </summary>
		protected virtual void ShowMarkerTrajMenuItem_Click(object sender, EventArgs e) {
			if (!(sender is MarkerMenuItem menu && menu.Marker != null)) {
				return;
			}
			bool show = !menu.Marker.ShowTrajectoryManager;
			menu.Marker.ShowTrajectoryManager = show;

			// for the same marker in 3D space.
			for (int i = this.thisDoc.Markers.Count - 1; i >= 0; i--) {
				var m = this.thisDoc.Markers[i];
				if (m.HasSameMarker(menu.Marker)) {
					m.ShowTrajectoryManager = show;
				}
			}
			thisDoc.Repaint();
		}

		protected virtual void AddRenameMarkerMenu(ContextMenuStrip menu, Marker markerToRename) {
			MarkerMenuItem renumMarkerMenuItem = new MarkerMenuItem(markerToRename, Translate("Rename marker"))
			{
				ShortcutKeys = Keys.Control | Keys.R
			};
			menu.Items.Add(renumMarkerMenuItem);

			AddRenameMarkerMenuItems(renumMarkerMenuItem, markerToRename, markerToRename.PossibleNegativeNumber);
		}
		/// <summary>
		/// Lists every marker as a rename target. When the marker has no name, it is listed only if
		/// some marker satisfies KineUserControl.UnnamedMarker. Negatively numbered markers are
		/// skipped unless negativeNumbers is true.
		/// </summary>
		protected virtual void AddRenameMarkerMenuItems(ToolStripMenuItem renumMarkerMenuItem, Marker markerToRename, bool negativeNumbers) {
			if (thisDoc.Markers != null) {
				for (int i = 0; i < thisDoc.Markers.Count; i++) {
					Marker marker = thisDoc.Markers[i];
					if (((!string.IsNullOrEmpty(marker.Name)) || this.thisDoc.Markers.CurveList.Exists(KineUserControl.UnnamedMarker))) {
						if ((!negativeNumbers) && NumberedMarker.IsNegativeNumberMarker(marker.Name)) {
							// Negative markers number are not enabled for this application 
							continue;
						}
						var markerMI = new MarkerMenuItem(marker, marker.Text);
						renumMarkerMenuItem.DropDownItems.Add(markerMI);
						markerMI.Click += setMarkerNumMenuItem_Click;
						// The item's Marker is the target chosen, while MarkerToRename is the
						// marker that will take its number.
						markerMI.MarkerToRename = markerToRename;
					}
				}
			}
		}
		protected virtual void setMarkerNumMenuItem_Click(object sender, EventArgs e) {

			// Undo is registered before the rename so the saved state is the one before the
			// change.
			thisDoc.UndoMan.RegisterUndoRedo(thisDoc, UndoManager.UndoType.RenumMarker);
			if (sender is MarkerMenuItem menu && menu.Marker != null) {
				SetMarkerNumber(menu.MarkerToRename, menu.Marker);
			}
		}
		public virtual void SetMarkerNumber(Marker markerToRename, Marker marker) {
			markerToRename.SetRenameType(marker, thisDoc);
			thisDoc.Repaint();
		}

		// Baton segment===================
		bool TestAndBuildSegmentMenu(ContextMenuStrip menu, Point cursorPosition) {
			Baton baton = GetPointedBaton(cursorPosition);
			if (baton != null) {
				BuildSegmentMenu(menu, baton);
				return false;
			}
			return true;
		}
		/// <summary>
		/// The highest-index visible baton under the cursor wins; a null baton list gives null.
		/// </summary>
		protected virtual Baton GetPointedBaton(Point cursorPosition) {
			if (this.thisDoc.Batons == null) {
				return null;
			}
			int cnt = this.thisDoc.Batons.Count;
			while (cnt > 0) {
				cnt--;
				if (this.thisDoc.Batons[cnt].Visible && this.thisDoc.Batons[cnt].PointedIn(cursorPosition)) {
					return this.thisDoc.Batons[cnt];
				}
			}
			return null;
		}

		protected virtual void BuildSegmentMenu(ContextMenuStrip menu, Baton baton) {
			if (baton == null) {
				return;
			}
			ToolStripMenuItem openStickGraphMenuItem = new BatonMenuItem(baton, Translate("Open segment graph"))
			{
				ShortcutKeys = Keys.Control | Keys.S
			};

			AddSticksGraphsSubMenu(openStickGraphMenuItem, baton);

			menu.Items.Add(openStickGraphMenuItem);

			ToolStripSeparator toolStripSeparator68 = new ToolStripSeparator();
			menu.Items.Add(toolStripSeparator68);

			ToolStripMenuItem removeStickMenuItem = new BatonMenuItem(baton, Translate("Remove segment"))
			{
				ShortcutKeys = Keys.Control | Keys.D
			};
			removeStickMenuItem.Click += RemoveStickMenuItem_Click;
			menu.Items.Add(removeStickMenuItem);

			ToolStripMenuItem segmentColorMenuItem = new ToolStripMenuItem(Translate("Segment color"));
			menu.Items.Add(segmentColorMenuItem);
			DialogHelper.SetColorMenu(segmentColorMenuItem, baton.Color, OnStickColorChanged, baton);
		}
		/// <summary>
		/// The undo state is registered before removal, so undo restores the baton.
		/// </summary>
		void RemoveStickMenuItem_Click(object sender, EventArgs e) {
			if (sender is BatonMenuItem menu && menu.Baton != null) {
				thisDoc.UndoMan.RegisterUndoRedo(thisDoc, UndoManager.UndoType.Baton);
				thisDoc.Batons.Remove(menu.Baton);
				thisDoc.Repaint();
			}
		}

		protected virtual void OnStickColorChanged(Color color, object info) {
			if (info is Baton baton) {
				baton.Color = color;
				thisDoc.FormDocument.Repaint();
			}
		}
		/// <summary>
		/// Uses the same slot, merge and velocity rules as AddMarkerGraphsSubMenu. Without the
		/// submenu there is a single slot, items are not added to the drop-down, and the loop also
		/// stops at the slot count.
		/// </summary>
		protected virtual void AddSticksGraphsSubMenu(ToolStripMenuItem openStickGraphMenuItem,
			Baton baton) {
			BatonMenuItem menuItem;
			int j;
			int len;
			string name;
			ToolStripMenuItem[] menuGroup = new ToolStripMenuItem[(hasStickGraphSubMenu ? baton.DrawingProfilesN : 1)
				+ (baton.MeanVelocityDrawingProfilesSize > 0 ? 1 : 0)];
			int cnt = 0;
			if (!hasStickGraphSubMenu)
				openStickGraphMenuItem.Text = "Open " + baton.NameStick + " graph";
			for (int k = this.thisDoc.Batons.Count - 1; k >= 0; k--) {
				if (baton == this.thisDoc.Batons[k]) {
					len = this.thisDoc.GetDrawingProfilesN(k);
					j = 0;
					while (j < len && cnt < menuGroup.Length) {
						name = this.thisDoc.GetDrawingProfileName(k, j);
						if (cnt >= this.thisDoc.MarkerVelocityDrawingProfilesIndex || menuGroup[cnt] == null) {
							menuItem = new BatonMenuItem(baton);
							menuItem.Click += OnSticGraphMenuItem;
							if (hasStickGraphSubMenu) {
								openStickGraphMenuItem.DropDownItems.Add(menuItem);
							}
							if (cnt == this.thisDoc.MarkerVelocityDrawingProfilesIndex) {
								name += " speed";
								if (menuItem.Baton.MeanVelocityDrawingProfilesSize > 0) {
									ToolStripMenuItem subItem = new BatonMenuItem(menuItem.Baton)
									{
										Text = name + " mean"
									};
									((BatonMenuItem)subItem).Info = menuItem.Baton.MeanVelocityDrawingProfilesSize;
									menuItem.DropDownItems.Add(subItem);
									subItem.Click += OnSticGraphMenuItem;
									menuItem = new BatonMenuItem(menuItem.Baton)
									{
										Text = name + " data"
									};
									menuItem.Click += OnSticGraphMenuItem;
									menuItem.Info = menuItem.Baton.MeanVelocityDrawingProfilesSize * 2;
									if (hasStickGraphSubMenu)
										openStickGraphMenuItem.DropDownItems.Add(menuItem);
								}
							} else
								menuItem.ToolTipText = name;
							menuGroup[cnt] = menuItem;
						} else
							menuItem = (BatonMenuItem)menuGroup[cnt];
						if (menuItem.Tag == null) {
							menuItem.Tag = k;
						}
						if (menuItem.Text.Length == 0) {
							menuItem.Text = name;
						} else if (!(menuItem.Tag is string)) {
							menuItem.Text += "|" + name;
							menuItem.Tag = menuItem.Tag.ToString() + ", " + k;
						}
						j++;
						cnt++;
					}
					// When slots are full, the help text is only added if the submenu is enabled;
					// otherwise the search just ends.
					if (menuGroup.Length == cnt) {
						// One baton selected, then display a help text.
						if (!hasStickGraphSubMenu) {
							break;
						}
						ToolStripMenuItem helpItem = new BatonMenuItem(baton)
						{
							Text = baton.Name + "1-X, " + baton.Name + "1-Y or " + baton.Name + "1-Z"
						};
						openStickGraphMenuItem.DropDownItems.Add(helpItem);
						break;
					}
				}
			}
		}

		// Sensor bluetooth=====
		protected virtual bool TestAndBuildWlSensorMenu(ContextMenuStrip menu, Point cursorPosition) {
			WlSensor sensor = GetPointedWlSensor(cursorPosition);
			if (sensor != null) {
				this.BuildWlSensorMenu(menu, sensor);
				return false;
			}
			return true;
		}
		/// <summary>
		/// This hit test receives the document itself, while markers use its form.
		/// </summary>
		protected virtual WlSensor GetPointedWlSensor(Point cursorPosition) {
			if (this.thisDoc.WlSensors == null) {
				return null;
			}
			int cnt = this.thisDoc.WlSensors.Count;
			while (cnt > 0) {
				cnt--;
				if (this.thisDoc.WlSensors[cnt].Visible && this.thisDoc.WlSensors[cnt].PointedIn(cursorPosition, this.Document)) {
					return this.thisDoc.WlSensors[cnt];
				}
			}
			return null;
		}

		protected virtual void BuildWlSensorMenu(ContextMenuStrip menu, WlSensor sensor) {
			if (sensor == null) {
				return;
			}

			ToolStripMenuItem openStickGraphMenuItem = new ToolStripMenuItem(Translate("Open sensor graph"))
			{
				ShortcutKeys = Keys.Control | Keys.S
			};

			menu.Items.Add(openStickGraphMenuItem);
		}

		// foot contact=====
		protected virtual bool TestAndBuildFootContactMenu(ContextMenuStrip menu, Point cursorPosition) {
			FootSupport footSupport = GetPointedFootSupport(cursorPosition);
			if (footSupport != null) {
				BuildFootSupportMenu(menu, footSupport);
				return false;
			}
			return true;
		}
		protected virtual FootSupport GetPointedFootSupport(Point cursorPosition) {
			if (this.thisDoc.FootSupports == null) {
				return null;
			}
			int cnt = this.thisDoc.FootSupports.Count;
			while (cnt > 0) {
				cnt--;
				if (this.thisDoc.FootSupports[cnt].Visible && this.thisDoc.FootSupports[cnt].PointedIn(cursorPosition)) {
					return this.thisDoc.FootSupports[cnt];
				}
			}
			return null;
		}

		protected virtual void BuildFootSupportMenu(ContextMenuStrip menu, FootSupport footSupport) {
		}

		// FP==================
		bool TestAndBuildForcePlateMenu(ContextMenuStrip menu, Point cursorPosition) {
			CForcePlate fp = GetPointedForcePlate(cursorPosition);
			if (fp != null) {
				BuildForcePlateMenu(menu, fp);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Unlike the other hit tests, this scans forward, so the lowest-index visible plate wins.
		/// A null document or plate list gives null.
		/// </summary>
		protected virtual CForcePlate GetPointedForcePlate(Point cursorPosition) {
			if (thisDoc == null || thisDoc.ForcePlates == null) {
				return null;
			} else {
				for (int i = 0; i < thisDoc.ForcePlates.Count; i++) {
					if ((thisDoc.ForcePlates[i].Visible)
								&& (thisDoc.ForcePlates[i].PointedIn(cursorPosition))) {
						return thisDoc.ForcePlates[i];
					}
				}
			}
			return null;
		}
		protected virtual void BuildForcePlateMenu(ContextMenuStrip menu, CForcePlate fp) {
			// Without force-plate vector profiles no item is added, even though the plate hit
			// still ends the menu chain.
			if (EnumDrawingProfiles.ForcePlateVectors.ProfileArray.Count == 0) {
				return;
			}

			ToolStripMenuItem openForceGraphMenuItem = new ToolStripMenuItem(Translate("Open force graph"))
			{
				ShortcutKeys = Keys.Control | Keys.S
			};

			menu.Items.Add(openForceGraphMenuItem);
		}

		// camera==============
		bool TestAndBuildCameraMenu(ContextMenuStrip menu, Point cursorPosition) {
			int index = GetPointedCamera(cursorPosition);
			if (index >= 0) {
				BuildCameraMenu(menu, index);
				return false;
			}
			return true;
		}
		/// <summary>
		/// The base class reports no camera, so the camera branch only runs when a derived class
		/// overrides this.
		/// </summary>
		protected virtual int GetPointedCamera(Point cursorPosition) {
			return -1;
		}
		protected virtual void BuildCameraMenu(ContextMenuStrip menu, int cameraIndex) {
		}

		protected virtual void BuildKineContextMenu(ContextMenuStrip menu, Point cursorPosition) {
		}

		public virtual void CopyKinegram() {
		}

		// Show Profiles ============

		protected virtual void BuildElementToAnimMenu(ContextMenuStrip menu) {
			if (EnumDrawingProfiles.Count == 0) {
				return;
			}
			bool useStepToAnimate = UseStepToAnimate;
			ToolStripMenuItem partToAnimMenuItem = new ToolStripMenuItem(
				useStepToAnimate ? Translate("Steps show") : Translate("Parts show")
			);
			ToolStripMenuItem elementsToAnimMenuItem = new ToolStripMenuItem(
				useStepToAnimate ? "Steps to show" : "Parts to show"
			);
			menu.Items.Add(partToAnimMenuItem);

			ToolStripMenuItem partMI = new ToolStripMenuItem(Translate("Show parts"), null, AnimModeMenuItem_Click, "Show features");
			partMI.Checked = !useStepToAnimate;
			partToAnimMenuItem.DropDownItems.Add(partMI);

			ToolStripMenuItem stepMI = new ToolStripMenuItem(Translate("Show steps"), null, AnimModeMenuItem_Click, "Use step analysis");
			stepMI.Checked = useStepToAnimate;
			partToAnimMenuItem.DropDownItems.Add(stepMI);

			partToAnimMenuItem.DropDownItems.Add(elementsToAnimMenuItem);
			AddElementToAnimMenuEntries(elementsToAnimMenuItem);

		}
		/// <summary>
		/// Checked still shows the state from menu construction. Clicking the checked item yields
		/// the current mode and returns. Clicking the unchecked one yields the opposite mode. For
		/// example, in step mode, "Show parts" is unchecked, so useStepToAnimate becomes !true =
		/// false.
		/// </summary>
		void AnimModeMenuItem_Click(object sender, EventArgs e) {
			if (sender == null || thisDoc == null) {
				return;
			}
			bool useStepToAnimate = ((ToolStripMenuItem)sender).Checked ? UseStepToAnimate : !UseStepToAnimate;
			if (useStepToAnimate == UseStepToAnimate) {
				return;
			}
			UseStepToAnimate = useStepToAnimate;
			ToolStripMenuItem partToAnimMenuItem = ((ToolStripMenuItem)sender).OwnerItem as ToolStripMenuItem;
			if (partToAnimMenuItem != null) {
				partToAnimMenuItem.Text = useStepToAnimate ? Translate("Steps show") : Translate("Parts show");
			}
			partToAnimMenuItem = ((ToolStripMenuItem)sender).OwnerItem as ToolStripMenuItem;
			// This updates the last drop-down item, the element list added by
			// BuildElementToAnimMenu.
			partToAnimMenuItem.DropDownItems[partToAnimMenuItem.DropDownItems.Count - 1].Text = Translate(useStepToAnimate ? "Steps to show" : "Parts to show");
			partToAnimMenuItem.DropDownItems[partToAnimMenuItem.DropDownItems.Count - 1].Visible = EnumDrawingProfiles.Count > 0;
			// After the mode changes, profile numbering is reset, then the view repaints and
			// products and graphs are refreshed from preferences.
			thisDoc.ResetProfilesNum();
			thisDoc.Repaint();
			thisDoc.UpdateProductAndGraphsAccordingPrefs();
		}
		/// <summary>
		/// Walks profiles from the last index down, so entries appear in reverse order. Baton, bone
		/// pose and Euler, and rigid-body pose profiles are skipped. So are names with the vector
		/// token after the first character and names carrying a signal axis.
		/// </summary>
		protected virtual void AddElementToAnimMenuEntries(ToolStripMenuItem elementsToAnimMenuItem) {
			DrawingProfile profile;
			ToolStripMenuItem partMI;
			string name;
			int len = thisDoc.GetDrawingProfilesN();
			for (int i = len - 1; i >= 0; i--) {
				profile = thisDoc.GetDrawingProfile(i);
				name = profile.Name;

				if (profile is DrawingProfileBaton) {
					continue;
				}
				else if (profile is DrawingProfileBonePoseVector || profile is DrawingProfileBoneEuler) {
					continue;
				}
				else if (profile is DrawingProfileRigidBodyPose) {
					continue;
				}


				if (name.LastIndexOf(IBone.VectorToken) > 0) {
					continue;
				}
				if (Ralralin.Variables.Graph.BoneSignalToken.GetSignalAxis(name, true) != IMarker.Axis.None) {
					continue;
				}
				partMI = new ToolStripMenuItem(Translate(name), null, ElementToAnimMenuItem_Click);
				EnumDrawingProfiles.CountElements countKink = profile.Count;
				// Partial checks the item, None unchecks it, and All leaves Checked unchanged. Any
				// profile drawn with DrawStyle.None ends up unchecked.
				switch (countKink) {

					case EnumDrawingProfiles.CountElements.Partial:
						partMI.Checked = true;
						break;

					case EnumDrawingProfiles.CountElements.None:
						partMI.Checked = false;
						break;

					case EnumDrawingProfiles.CountElements.All:
						break;
				}
				if (partMI.Checked) {
					switch (profile.DrawStyle) {

						case DrawStyle.None:
							partMI.Checked = false;
							break;
					}
				}
				elementsToAnimMenuItem.DropDownItems.Add(partMI);
			}
		}

		public virtual bool RenumAvailable => true;
		protected virtual void ApplyRenumToSequenceMenuItem_Click(object sender, EventArgs e) {
			if (sender is ToolStripMenuItem menu) {
				// Passes the inverse of the state shown when the menu was built, as the preference
				// handlers below do.
				DialogHelper.ApplyRenumToSequence(this.thisDoc, !menu.Checked);
			}
		}

		protected virtual void DoOnContextMenuOpening(ContextMenuStrip menu) {
		}

		/// <summary>
		/// These preference handlers read Checked at click time. The items have no CheckOnClick, so
		/// they pass the inverse of the state that was shown when the menu was built.
		/// </summary>
		protected virtual void ShowHideAllKinegrams_Click(object sender, EventArgs e) {
			if (sender is ToolStripMenuItem menu) {
				KineUserControl ui = (KineUserControl)thisDoc.FormDocument;
				ui.SetPreferences(PreferencesEnum.MainPreferences, !menu.Checked, null);
				ui.Repaint();
			}
		}
		protected virtual void ShowTrajectories_Click(object sender, EventArgs e) {
			if (sender is ToolStripMenuItem menu) {
				KineUserControl ui = (KineUserControl)thisDoc.FormDocument;
				ui.SetPreferences(PreferencesEnum.MainPreferences, null, !menu.Checked);
				ui.Repaint();
			}
		}
		/// <summary>
		/// Enabling and disabling act on every marker trajectory at once through the user control,
		/// independent of any checked state.
		/// </summary>
		protected virtual void EnableTrajectoriesMenuItem_Click(object sender, EventArgs e) {
			var kineUI = (KineUserControl)thisDoc.FormDocument;

			kineUI.SetAllMarkerTrajectoriesMenu(KineUserControl.KineElementMenu.Trajectory_Enable);
			kineUI.Repaint();
		}
		protected virtual void DisableTrajectoriesMenuItem_Click(object sender, EventArgs e) {
			var kineUI = (KineUserControl)thisDoc.FormDocument;
			kineUI.SetAllMarkerTrajectoriesMenu(KineUserControl.KineElementMenu.Trajectory_Disable);
			kineUI.Repaint();
		}

		protected virtual void ShowAnimKinegram_Click(object sender, EventArgs e) {
			if (sender is ToolStripMenuItem menu) {
				KineUserControl ui = (KineUserControl)thisDoc.FormDocument;
				ui.SetPreferences(PreferencesEnum.VariousPreferences, !menu.Checked, null);
				ui.Repaint();
			}
		}
		protected virtual void ShowKineAtIm_Click(object sender, EventArgs e) {
			if (sender is ToolStripMenuItem menu) {
				KineUserControl ui = (KineUserControl)thisDoc.FormDocument;
				ui.SetPreferences(PreferencesEnum.VariousPreferences, null, !menu.Checked);
				ui.Repaint();
			}
		}
		protected virtual void ShowMarkersAtIm_Click(object sender, EventArgs e) {
			if (sender is ToolStripMenuItem menu) {
				KineUserControl ui = (KineUserControl)thisDoc.FormDocument;
				ui.SetPreferences(PreferencesEnum.MiscPreferences, !menu.Checked, null);
				ui.Repaint();
			}
		}

	}
}
