/*
 * Keeps the curve the view was bound to in myCurve and shows a deep clone of it in the graph, so
 * most changes edit myCurve first and then hand the graph a new clone. Document notifications
 * reach DocChangeHandler, which, depending on the reason, adds channels, replaces time events,
 * moves cursors, overwrites the curve or redraws sub-windows. Some handlers (time selection, time
 * mode) write only to the graph's clone, so the next clone made from myCurve replaces those edits.
 * The view's settings go to XML through PutTo and are read back through LoadFrom. Printing hands
 * the whole control to the graph as one page, and colour schemes follow the global graph
 * preferences.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Defines a graphical user interface for REHA-Curves.
    /// </summary>
    public partial class CurvesUserControl :
        UserControl, IHostableControl, IPrintableContents
    {
        /// <summary>
        /// Returns the document referenced by this control.
        /// </summary>
        public DocClasses.IDocument Document
        {
            // Null before InitView has run, and also after it when the parent form is not a
            // hosting form, because InitView takes the document only from such a host.
            get { return this.docFromMyHost; }
        }

        /// <summary>
        /// Plain accessor: InitView copies kind into curveGraph.Kind once, so a later set here does
        /// not reach the graph.
        /// </summary>
        public ControlKind Kind
        {
            get { return this.kind; }
            set { this.kind = value; }
        }

        /// <summary>
        /// Reports whether the right-hand panel of the split container is visible; it is the
        /// inverse of Panel2Collapsed.
        /// </summary>
        bool ValuePanelShown
        {
            get { return !splitContainer1.Panel2Collapsed; }
            set
            {
                // The two values are equal only when the panel's state differs from the requested
                // one, e.g. value true with the panel collapsed; only then is the collapse flag
                // flipped.
                if (
                    value == splitContainer1.Panel2Collapsed)
                {
                    splitContainer1.Panel2Collapsed = !value;
                }
            }
        }
        #region "IHostableControl Members"

        /// <summary>
        /// The interface name is a fixed string, independent of the Control.Name inherited from
        /// UserControl.
        /// </summary>
        string IHostableControl.Name
        {
            get { return "normalregular"; }
        }

        /// <summary>
        /// This is the view's own curve, not the clone the graph draws; edits made through it
        /// appear on screen only once a new clone is assigned to the graph.
        /// </summary>
        public DocClasses.Graph_Classes.CCurve Curve
        {
            get { return myCurve; }
        }
        public override System.Drawing.Size MinimumSize { get => base.MinimumSize; set => base.MinimumSize = value; }

        static public void CompleteDictionary(System.Xml.XmlDictionary dictionary)
        {
            AddKeys(dictionary);
        }

        /// <summary>
        /// The keys for version 1.83 and older are added before the current ones, so the dictionary
        /// covers both layouts.
        /// </summary>
        static public void CompleteDictionaryFromV183(System.Xml.XmlDictionary dictionary)
        {
            AddKeysForV183AndLess(dictionary);
            AddKeys(dictionary);
        }

        /// <summary>
        /// Writes one view element that holds the curve's id, the view kind and the label column
        /// width of the graph.
        /// </summary>
        public virtual void PutTo(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(NodeNamesForCurvesUserControl.XMLNodeEMGView);
            writer.WriteElementString(NodeNamesForCurvesUserControl.XMLNodeCurve, myCurve.Id.ToString());
            writer.WriteElementString(NodeNamesForCurvesUserControl.XMLNodeViewType, this.Kind.ToString());

            // This element name is a literal, unlike the names above, which come from
            // NodeNamesForCurvesUserControl.
            writer.WriteElementString("CurveView.LabelDataWidth", curveGraph.Graph.LabelDataWidth.ToString());
            writer.WriteEndElement();
        }

        static public void LoadFrom(System.Xml.XmlReader reader, List<System.ValueTuple<string, object>> additionalParameters)
        {
            // Reading is delegated to the generic helper, with AssembleCurvesUserControl as the
            // factory and the additional parameters passed on unchanged.
            XmlGraphViewHelper.loadGraphViewHelper<CurvesUserControl>(reader, additionalParameters, AssembleCurvesUserControl);
        }


        #endregion

        private void PrioritytoolStripButton_Click(object sender, EventArgs e)
        {
            // The same field is passed for both out values, so it ends up holding whichever one
            // Calculate assigns last; the graph then gets a fresh clone of the recalculated curve.
            myCurve.Calculate(out maxCurveLength, out maxCurveLength);
            curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();
        }

        /// <summary>
        /// Dispatches on the change reason; info is cast to a different type in each case, so a
        /// sender must pass the type that matches its reason, or the cast throws
        /// InvalidCastException.
        /// </summary>
        protected void DocChangeHandler(DocClasses.kDocChgReasons reason, object info)
        {
            DocClasses.TimeEventClasses.TimeEventCategory teCat;
            switch (reason)
            {
                case DocClasses.kDocChgReasons.MainGraphChanged:
                    // The graph normally holds a clone, so this reference test fails only when the
                    // graph holds the main curve object itself.
                    if (curveGraph.Graph.Curve != ((DocClasses.IDocument)info).MainCurve)
                    {
                        // The view's own curve, which its other changes clone again, and the
                        // values shown become those of the main curve; its cursors not placed yet
                        // take the ends of its data, as for the curve the view starts with.
                        myCurve = ((DocClasses.IDocument)info).MainCurve;
                        DocClasses.Graph_Classes.GraphEngine.ConfigureLocalZoomRange(myCurve);
                        valueControl.RegisterCurve(myCurve);
                        curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)((DocClasses.IDocument)info).MainCurve.CSharpDeepClone();
                        UpdateZoomIcons();
                    }
                    break;
                case DocClasses.kDocChgReasons.NewSAGASetting:
                    if (!CGlobalGraphSettingsManager.getInstance().UseGlobaleGraphSettings)
                    {
                        this.MyTheGraph.Graph.ColorScheme = eGraphColorSchemes.White;
                    }
                    break;
                // Arbitrary data is ignored. Every other category is loaded into the graph, but
                // only EMG, two-time-event and VAS data also add a channel id, named after the
                // channel and the file name of its source.
                case DocClasses.kDocChgReasons.AddData:
                    if (((DocClasses.CDataBaseEntry)info).Categorie == CGlobals.EDataCategory.arbitrary)
                    {
                        break;
                    }
                    // The channel type is set on the id list before each Add, so each category
                    // sets its own type first.
                    if (((DocClasses.CDataBaseEntry)info).Categorie == CGlobals.EDataCategory.Egm)
                    {
                        this.Curve.ChannelIDs.ChannelType = DocClasses.Graph_Classes.eChannelTypes.EMG;
                        this.Curve.ChannelIDs.Add(((DocClasses.CDataBaseEntry)info).ChannelName, System.IO.Path.GetFileName(((DocClasses.CDataBaseEntry)info).OrigFile));
                    }
                    else if (((DocClasses.CDataBaseEntry)info).Categorie == CGlobals.EDataCategory.twoTimeEvent)
                    {
                        this.Curve.ChannelIDs.ChannelType = DocClasses.Graph_Classes.eChannelTypes.StrengthTest;
                        this.Curve.ChannelIDs.Add(((DocClasses.CDataBaseEntry)info).ChannelName, System.IO.Path.GetFileName(((DocClasses.CDataBaseEntry)info).OrigFile));
                    }
                    // A separate if rather than an else-if, but a category has one value, so at
                    // most one of the three branches runs.
                    if (((DocClasses.CDataBaseEntry)info).Categorie == CGlobals.EDataCategory.VAS)
                    {
                        this.Curve.ChannelIDs.ChannelType = DocClasses.Graph_Classes.eChannelTypes.VAS;
                        this.Curve.ChannelIDs.Add(((DocClasses.CDataBaseEntry)info).ChannelName, System.IO.Path.GetFileName(((DocClasses.CDataBaseEntry)info).OrigFile));
                    }
                    // Loading, recalculation and re-cloning run in this order, so the clone the
                    // graph receives already holds the new data and lengths.
                    curveGraph.Graph.LoadIn((DocClasses.CDataBaseEntry)info);
                    myCurve.Calculate(out maxCurveLength, out maxCurveLength);
                    curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();

                    break;
                // Unlike AddData, LoadIn runs only inside the three known-category branches; any
                // other non-arbitrary category still recalculates and re-clones, but loads
                // nothing.
                case DocClasses.kDocChgReasons.AddDataAsCopy:
                    if (((DocClasses.CDataBaseEntry)info).Categorie == CGlobals.EDataCategory.arbitrary)
                    {
                        break;
                    }
                    if (((DocClasses.CDataBaseEntry)info).Categorie == CGlobals.EDataCategory.Egm)
                    {
                        this.Curve.ChannelIDs.ChannelType = DocClasses.Graph_Classes.eChannelTypes.EMG;
                        this.Curve.ChannelIDs.Add(((DocClasses.CDataBaseEntry)info).ChannelName, System.IO.Path.GetFileName(((DocClasses.CDataBaseEntry)info).OrigFile));
                        curveGraph.Graph.LoadIn((DocClasses.CDataBaseEntry)info);
                    }
                    else if (((DocClasses.CDataBaseEntry)info).Categorie == CGlobals.EDataCategory.twoTimeEvent)
                    {
                        this.Curve.ChannelIDs.ChannelType = DocClasses.Graph_Classes.eChannelTypes.StrengthTest;
                        this.Curve.ChannelIDs.Add(((DocClasses.CDataBaseEntry)info).ChannelName, System.IO.Path.GetFileName(((DocClasses.CDataBaseEntry)info).OrigFile));
                        curveGraph.Graph.LoadIn((DocClasses.CDataBaseEntry)info);
                    }
                    if (((DocClasses.CDataBaseEntry)info).Categorie == CGlobals.EDataCategory.VAS)
                    {
                        this.Curve.ChannelIDs.ChannelType = DocClasses.Graph_Classes.eChannelTypes.VAS;
                        this.Curve.ChannelIDs.Add(((DocClasses.CDataBaseEntry)info).ChannelName, System.IO.Path.GetFileName(((DocClasses.CDataBaseEntry)info).OrigFile));
                        curveGraph.Graph.LoadIn((DocClasses.CDataBaseEntry)info);
                    }
                    myCurve.Calculate(out maxCurveLength, out maxCurveLength);
                    curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();

                    break;
                // The cursors are moved on the graph's clone, not on myCurve, so a later re-clone
                // from myCurve drops this selection.
                case DocClasses.kDocChgReasons.TimeSelChanged:
                    DocClasses.Graph_Classes.GraphToolBoxInteraction gtbI = (DocClasses.Graph_Classes.GraphToolBoxInteraction)info;
                    MyTheGraph.Graph.Curve.XAxis.Cursors.LeftCursor = gtbI.TimescaleLeftSec;
                    MyTheGraph.Graph.Curve.XAxis.Cursors.RightCursor = gtbI.TimescaleRightSec;
                    MyTheGraph.Graph.Highlight(gtbI.Highlight);

                    MyTheGraph.Graph.DrawGraph(false);
                    // Each sub-window of the document is invalidated so that it repaints against
                    // the new selection.
                    foreach (Document_Forms.CSubWindow subw in (docFromMyHost as DocClasses.CDocument).GetWindowsOfType(typeof(Document_Forms.CSubWindow)))
                    {
                        subw.Invalidate();
                    }
                    if (Document.InApp.CurrentDocWindow != null)
                    {
                        Document_Forms.CSubWindow subwin = Document.InApp.CurrentDocWindow as Document_Forms.CSubWindow;
                        if (subwin != null)
                        {
                            subwin.Invalidate();
                            // Only the first custom property set of the current window is read;
                            // the title shows whether the two signal-list entries are equal.
                            DocClasses.CCustomProperties prop = (DocClasses.CCustomProperties)subwin.GetCustomProperties()[0];
                            if ((CGlobals.ESignalType)prop.GetValue(DocClasses.CustomPropertyKeys.CSignalListNode1To4) ==
                                (CGlobals.ESignalType)prop.GetValue(DocClasses.CustomPropertyKeys.CSignalListNode2To5))
                            {
                                subwin.Text = "Reaktion";
                            }
                            else
                            {
                                subwin.Text = "Reaktion (during Test)";
                            }
                        }
                    }
                    break;
                // Only selections addressed to eToolBox.Unknown are applied; every other target
                // falls through without effect.
                case DocClasses.kDocChgReasons.NewTimeSel:
                    var gtbI1 = (DocClasses.Graph_Classes.GraphToolBoxInteraction)info;
                    double min;
                    double max;
                    switch (gtbI1.SendTo)
                    {
                        case eToolBox.Unknown:
                            gtbI1.GetMinAndMax(out min, out max);
                            MyTheGraph.Graph.Curve.XAxis.Cursors.LeftCursor = min;
                            MyTheGraph.Graph.Curve.XAxis.Cursors.RightCursor = max;
                            MyTheGraph.Graph.Highlight(gtbI1.Highlight);

                            // With no zoom level, the chooser range becomes the selection
                            // truncated to whole seconds, e.g. 2.7 to 14.9 becomes 2 to 14.
                            if (gtbI1.ZoomLevel <= 0.0)
                            {
                                MyTheGraph.Graph.MaxtChooserRange = new System.Windows.Point((long)min, (long)max);
                            }
                            else
                            {
                                // The zoom level is turned into a percentage of the selection
                                // width, truncated to int, e.g. level 5 with min 10 and max 30
                                // gives 5 / 20 * 100 = 25.
                                MyTheGraph.Graph.XZoomAll((int)(gtbI1.ZoomLevel / (max - min) * 100));
                            }
                            // Zoom icons are refreshed before the redraw, so the toolbar and the
                            // graph show the same state.
                            UpdateZoomIcons();

                            MyTheGraph.Graph.DrawGraph(false);
                            foreach (Document_Forms.CSubWindow subw in (docFromMyHost as DocClasses.CDocument).GetWindowsOfType(typeof(Document_Forms.CSubWindow)))
                            {
                                subw.Invalidate();
                            }
                            break;
                        case eToolBox.Reaction:
                            //Not created yet!
                            break;
                        case eToolBox.Strength:
                            //Not created yet!
                            break;
                        case eToolBox.MVC:
                            //Not created yet!
                            break;
                        case eToolBox.Rehearsal:
                            //Not created yet!
                            break;
                        default:
                            break;
                    }
                    break;
                // Bar clicks are ignored by this view.
                case DocClasses.kDocChgReasons.GraphBarClicked:
                    break;
                case DocClasses.kDocChgReasons.NewCurrentTime:
                case DocClasses.kDocChgReasons.NewCurrentIm:
                    // The cursor, and the variables' values at it, follow the document's time.
                    MyTheGraph.UpdateCurrentTime(Document.GetCurrentTime(), info);
                    valueControl.UpdateValues(Document.GetCurrentTime(), true);
                    break;
                case DocClasses.kDocChgReasons.TimeEventsReplaced:
                    // The stop values are set first. Then the events on myCurve are replaced
                    // before the graph gets its clone, so that clone carries the new list.
                    Document_Forms.CLMPAckteil.predefinedButtonLists.SetTimeeventStoppValues();
                    this.Curve.XAxis.TimeEvents.Clear();
                    this.Curve.XAxis.TimeEvents.AddRange(((DocClasses.CTimeEvents)info).Items);
                    curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();
                    break;
                // Replaces myCurve's events with the category's and takes the first event's time
                // as the stop value. The graph is not re-cloned here and the button stop values
                // are not refreshed, so the graph keeps its previous clone until another change
                // re-clones myCurve.
                case DocClasses.kDocChgReasons.TimeEventAdditionOrPosition:
                    teCat = ((DocClasses.DataBaseTimeEvent)info).TimeEventCategory;
                    this.Curve.XAxis.TimeEvents.Clear();
                    this.Curve.XAxis.TimeEvents.AddRange(teCat.TimeEvents);
                    // An empty category leaves the stored stop value unchanged.
                    if (teCat.TimeEvents.Count > 0)
                    {
                        Ralralin.Application_classes.UserPref.Instance.EEMG_STOPPVALUE = teCat.TimeEvents[0].time;
                    }
                    break;
                // The category list is sorted by time before the stop value is read, so the stop
                // value becomes the earliest event, e.g. times 5, 2, 9 give 2.
                case DocClasses.kDocChgReasons.TimeEventAddition:
                    this.Curve.XAxis.TimeEvents.Clear();
                    this.Curve.XAxis.TimeEvents.AddRange(((DocClasses.TimeEventClasses.TimeEventCategory)info).TimeEvents);
                    ((DocClasses.TimeEventClasses.TimeEventCategory)info).TimeEvents.Sort(
                        (first, second) =>
                        first.time.CompareTo(second.time));
                    // Unlike the deletion and replacement cases, there is no Count check here, so
                    // the category must hold at least one event.
                    Ralralin.Application_classes.UserPref.Instance.EEMG_STOPPVALUE = ((DocClasses.TimeEventClasses.TimeEventCategory)info).TimeEvents[0].time;
                    Document_Forms.CLMPAckteil.predefinedButtonLists.SetTimeeventStoppValues();
                    curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();
                    break;
                // Same sequence as replacement: swap in the events, keep the old stop value when
                // the list is empty, refresh the button stop values, then re-clone.
                case DocClasses.kDocChgReasons.TimeEventDeleted:
                    this.Curve.XAxis.TimeEvents.Clear();
                    this.Curve.XAxis.TimeEvents.AddRange(((DocClasses.TimeEventClasses.TimeEventCategory)info).TimeEvents);
                    if (((DocClasses.TimeEventClasses.TimeEventCategory)info).TimeEvents.Count > 0)
                    {
                        Ralralin.Application_classes.UserPref.Instance.EEMG_STOPPVALUE = ((DocClasses.TimeEventClasses.TimeEventCategory)info).TimeEvents[0].time;
                    }
                    Document_Forms.CLMPAckteil.predefinedButtonLists.SetTimeeventStoppValues();
                    curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();
                    break;
                case DocClasses.kDocChgReasons.TimeEventReplacement:
                    this.Curve.XAxis.TimeEvents.Clear();
                    this.Curve.XAxis.TimeEvents.AddRange(((DocClasses.TimeEventClasses.TimeEventCategory)info).TimeEvents);
                    if (((DocClasses.TimeEventClasses.TimeEventCategory)info).TimeEvents.Count > 0)
                    {
                        Ralralin.Application_classes.UserPref.Instance.EEMG_STOPPVALUE = ((DocClasses.TimeEventClasses.TimeEventCategory)info).TimeEvents[0].time;
                    }
                    Document_Forms.CLMPAckteil.predefinedButtonLists.SetTimeeventStoppValues();
                    curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();
                    break;
                // The incoming curve is serialized and read into the existing myCurve object, so
                // every holder of a reference to myCurve sees the new content without being
                // re-registered.
                case DocClasses.kDocChgReasons.OverwriteCurve:
                    myCurve.CSharpDeserialize(((DocClasses.Graph_Classes.CCurve)info).CSharpSerialize());
                    // The loop copies the first 16 channel positions, the channel count that
                    // InitView sets up, from the overwritten curve onto the graph's channels.
                    for (int i = 0; i < 16; ++i)
                    {
                        curveGraph.Graph.GetChannels().ElementAt(i).RelativeDataPosition = myCurve.GetChannels().ElementAt(i).RelativeDataPosition;
                        curveGraph.Graph.GetChannels().ElementAt(i).AbsoluteDataPosition = myCurve.GetChannels().ElementAt(i).AbsoluteDataPosition;
                    }
                    // The stop value follows the left cursor of the loaded curve, and the button
                    // stop values are then refreshed from it.
                    Ralralin.Application_classes.UserPref.Instance.EEMG_STOPPVALUE = myCurve.XAxis.Cursors.LeftCursor;
                    Document_Forms.CLMPAckteil.predefinedButtonLists.SetTimeeventStoppValues();
                    myCurve.Calculate(out maxCurveLength, out maxCurveLength);
                    curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();
                    break;
                default:
                    break;
            }
        }
        private void CurvesUserControl_PreferencesChanged(object sender, Ralralin.Application_classes.PreferencesChangedEventArgs e)
        {
            // The colour scheme is re-applied only when the general preferences, which hold the
            // global graph settings, are among the changed categories.
            if (e.GeneralitiesPrefChanged)
            {
                ApplyColorScheme(CGlobalGraphSettingsManager.getInstance().UseGlobaleGraphSettings);
            }
        }

        /// <summary>
        /// The argument only decides whether the graph is forced to redraw at the end. The
        /// preferences path passes the global-settings flag, while the defaults button passes
        /// false, so a click from that button changes the scheme without a forced redraw.
        /// </summary>
        private void ApplyColorScheme(bool ausgeführtAufFenster)
        {
            // When global settings are in use, every view shows White and the defaults button
            // stays usable.
            if (CGlobalGraphSettingsManager.getInstance().UseGlobaleGraphSettings)
            {
                this.defaultsettingstoolStripButton.Enabled = true;
                this.MyTheGraph.Graph.ColorScheme = eGraphColorSchemes.White;
            }
            else
            {
                eGraphColorSchemes _tmpColorScheme;
                // A print control keeps its current scheme. A screen view falls back to Black, or
                // to White while the first-time initialisation flag is set; e.g. a screen view
                // with the flag cleared gets Black.
                if (isPrintControl)
                {
                    _tmpColorScheme = this.MyTheGraph.Graph.ColorScheme;
                }
                else
                {
                    _tmpColorScheme = eGraphColorSchemes.Black;
                    if (Application_classes.ApplicationSettings.Instance.FirstTimeSAGAInitialisation)
                    {
                        _tmpColorScheme = eGraphColorSchemes.White;
                    }
                }

                this.defaultsettingstoolStripButton.Enabled = false;

                this.MyTheGraph.Graph.ColorScheme = _tmpColorScheme;
            }
            // curveGraph is still null until InitView has run, so a preferences change that
            // arrives earlier skips the forced redraw.
            if (ausgeführtAufFenster && curveGraph != null)
            {
                // Wenn in der SAGA-Konfigurieren-Dialog Änderungen für alle Fenster übernommen werden, wird
                // eine neue Farbskala für die einzelnen Grafiken ausgewählt, anstatt der globale.
                MyTheGraph.Graph_Via_Eyes_dynamicErzwingung();
                if (Ralralin.DocClasses.PrintingGraphGenerator.Instance.CurrentLayoutType == Ralralin.DocClasses.esPrintLayoutType.InDesign)
                {
                    Ralralin.DocClasses.PrintingGraphGenerator.Instance.CurrentLayoutType = Ralralin.DocClasses.esPrintLayoutType.InDesign;
                }
                MyTheGraph.RedrawGraph();
            }
        }

        private void defaultsettingstoolStripButton_Click(object sender, EventArgs e)
        {
            ApplyColorScheme(false);
        }
        /// <summary>
        /// The printed size is the control's current on-screen size.
        /// </summary>
        public int GetWidth()
        {
            return this.Width;
        }

        public int GetHeight()
        {
            return this.Height;
        }

        /// <summary>
        /// The whole view always prints as one page, so vOffset is the only placement the graph
        /// receives.
        /// </summary>
        public int GetNbPages()
        {
            return 1;
        }

        public void PrintContents(System.Drawing.Printing.PrintPageEventArgs e, System.Drawing.Graphics g, int vOffset)
        {
            // reportDiv is passed through unchanged to the graph, which does all of the drawing.
            this.MyTheGraph.PrintContents(e, g, vOffset, this.reportDiv);
        }

        #region "IPrintableContents Members"

        public SendTo WhereToSend
        {
            get { return whereToSend; }
        }

        #endregion

        /// <summary>
        /// Any sender other than the hours item is treated as the absolute-date item. Clicking the
        /// item that is already checked does nothing, so exactly one of the two stays checked.
        /// </summary>
        private void TimemodeoptioncontextMenu_ItemClick(object sender, EventArgs e)
        {
            if (sender == this.HoursmintoolStripMenuItem)
            {
                if (!this.HoursmintoolStripMenuItem.Checked)
                {
                    this.HoursmintoolStripMenuItem.Checked = true;
                    // Only the graph's clone changes its axis type; myCurve keeps its own, so the
                    // next re-clone from myCurve restores that type.
                    MyTheGraph.Graph.Curve.XAchsisType = CGraphTimeUnit.TimeType.GraphTimePoint;
                    this.AbsolutedatetimetoolStripMenuItem.Checked = false;
                    // The cursor labels are rendered again so that they show the cursor times in
                    // the newly chosen unit.
                    CurveCursorLeft.Text = CGraphTimeUnit.TimeToHumanString(MyTheGraph.Graph.Curve.XAxis.Cursors.LeftCursor, MyTheGraph.Graph.Curve.XAxis);
                    CurveCursorRight.Text = CGraphTimeUnit.TimeToHumanString(MyTheGraph.Graph.Curve.XAxis.Cursors.RightCursor, MyTheGraph.Graph.Curve.XAxis);
                }
            }
            else
            {
                if (!this.AbsolutedatetimetoolStripMenuItem.Checked)
                {
                    this.AbsolutedatetimetoolStripMenuItem.Checked = true;
                    this.HoursmintoolStripMenuItem.Checked = false;
                    MyTheGraph.Graph.Curve.XAchsisType = CGraphTimeUnit.TimeType.GraphTimeAbsoluteDateTime;
                    CurveCursorLeft.Text = CGraphTimeUnit.TimeToHumanString(MyTheGraph.Graph.Curve.XAxis.Cursors.LeftCursor, MyTheGraph.Graph.Curve.XAxis);
                    CurveCursorRight.Text = CGraphTimeUnit.TimeToHumanString(MyTheGraph.Graph.Curve.XAxis.Cursors.RightCursor, MyTheGraph.Graph.Curve.XAxis);
                }
            }

        }
        private void GraphTypeChooserContextMenu_ItemClick(object sender, EventArgs e)
        {
            // The menu item's text must match the XML name of a GraphTypes value, because it is
            // parsed back into the graph type.
            myCurve.GraphType = (DocClasses.Graph_Classes.GraphTypes)OverModelHelperMethods.getXMLEnumFrom(typeof(DocClasses.Graph_Classes.GraphTypes), ((ToolStripMenuItem)sender).Text);
            GraphTypeChooserContextMenuSplit.Text = ((ToolStripMenuItem)sender).Text;
            // The type is set on myCurve before cloning, so it survives later re-clones, and
            // Refresh repaints the graph with it.
            curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();
            curveGraph.Graph.Refresh();
        }

        private void CurveGetSettingsButton_Click(object sender, EventArgs e)
        {
            // Needs docFromMyHost, which is set only when the control sits in a hosting form.
            docFromMyHost.InApp.SAGASetupShow();
        }


        private void SuperGridtoolStripButton_Click(object sender, EventArgs e)
        {
            // Sixteen horizontal graphs with the super grid, eight without, the same value
            // InitView starts with.
            if (SupergridtoolStripButton.Checked == true)
            {
                nrHorGraphs = 16;
            }
            else
            {
                nrHorGraphs = 8;
            }
            // The channel flags are updated before the full redraw so that the redraw already uses
            // them.
            UpdateSuperGrid();
            curveGraph.Graph.DrawGraph(true);
        }

        /// <summary>
        /// Recomputes every channel's super-grid flag from the button's checked state, so it can be
        /// called again after each toggle with no separate reset.
        /// </summary>
        private void UpdateSuperGrid()
        {
            for (int i = 0; i < 16; ++i)
            {
                this.curveGraph.Graph.GetChannels()[i].SuperGrid = false;
                if (i < 8 && i > 0)
                {
                    if (SupergridtoolStripButton.Checked == true)
                    {
                        this.curveGraph.Graph.GetChannels()[i].SuperGrid = true;
                        this.curveGraph.Graph.GetChannels()[i + 8].SuperGrid = true;
                    }
                }
            }
        }
        private void TimeunitstoolStripButton_Click(object sender, EventArgs e)
        {
            // Acts only when the curve's axis is in hours/minutes mode; in absolute date-time mode
            // the click does nothing.
            if (myCurve.XAchsisType == CGraphTimeUnit.TimeType.GraphTimePoint)
            {
                double minValue;
                double maxValue;
                // The min and max are only local; the call is made for the recalculation it
                // performs on myCurve.
                myCurve.Calculate(out minValue, out maxValue);

                if (myCurve.XAchsisType == CGraphTimeUnit.TimeType.GraphTimePoint)
                {
                    // Hours/minutes mode uses 60-second bars with no bottom axis labels, matching
                    // the setup InitView chooses for this axis type.
                    HoursmintoolStripMenuItem.Checked = true;
                    AbsolutedatetimetoolStripMenuItem.Checked = false;
                    MyTheGraph.Graph.BarWidthInSec = 60;
                    MyTheGraph.Graph.AxisBottom.IncludeAxisLabels = false;
                }
                else
                {
                    HoursmintoolStripMenuItem.Checked = false;
                    AbsolutedatetimetoolStripMenuItem.Checked = true;
                    MyTheGraph.Graph.BarWidthInSec = 3600;
                    MyTheGraph.Graph.AxisBottom.IncludeAxisLabels = true;
                    this.valueControl.RegisterCurve(this.curveGraph.Graph.Curve);

                }

                // With a document present, the value control follows myCurve, the original, and
                // not the graph's clone.
                if (docFromMyHost != null)
                {
                    this.valueControl.RegisterCurve(myCurve);
                }
                CurveCursorLeft.Text = CGraphTimeUnit.TimeToHumanString(myCurve.XAxis.Cursors.LeftCursor, myCurve.XAxis);
                CurveCursorRight.Text = CGraphTimeUnit.TimeToHumanString(myCurve.XAxis.Cursors.RightCursor, myCurve.XAxis);

                // Re-cloning last lets the graph pick up the recalculated curve.
                curveGraph.Graph.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();


            }


        }

        /// <summary>
        /// Holds the control a drag started on, together with its start and current positions.
        /// </summary>
        private class DragInfo
        {
            private CurvesUserControl source;
            private int startX;
            private int startY;
            private int currentX;
            private int currentY;

            public DragInfo(CurvesUserControl source, int startX, int startY, int currentX, int currentY)
            {
                this.Source = source;
                this.StartX = startX;
                this.StartY = startY;
                this.CurrentX = currentX;
                this.CurrentY = currentY;
            }

            /// <summary>
            /// Source and StartX can be set only by the constructor, while StartY and the current
            /// position stay writable as the drag moves.
            /// </summary>
            public CurvesUserControl Source
            {
                get
                {
                    return this.source;
                }
                private set
                {
                    this.source = value;
                }
            }

            public int StartX
            {
                get
                {
                    return this.startX;
                }
                private set
                {
                    this.startX = value;
                }
            }

            public int StartY
            {
                get
                {
                    return this.startY;
                }
                set
                {
                    this.startY = value;
                }
            }

            public int CurrentX
            {
                get
                {
                    return this.currentX;
                }
                set
                {
                    this.currentX = value;
                }
            }

            public int CurrentY
            {
                get
                {
                    return this.currentY;
                }
                set
                {
                    this.currentY = value;
                }
            }
        }
    }
}
