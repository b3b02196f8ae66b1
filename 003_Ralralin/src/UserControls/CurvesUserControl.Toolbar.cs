/*
 * Part of CurvesUserControl that builds the curve view: three tool strips above a split panel
 * holding the graph and a value display. The remaining members keep the toolbar in step with the
 * graph. They enable the "show all" commands while zoomed, fill the cursor labels, check the
 * current graph type and apply the default margins. They also register curves, and they write and
 * read the XML node names used to store the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.UserControls
{
    public partial class CurvesUserControl
    {
        private Document_Forms.Graph_Forms.CGraphContainer MyTheGraph;
        private ToolStripLabel CurveCursorLeft;
        private ToolStripLabel CurveCursorRight;
        private bool isPrintControl;

        /// <summary>
        /// Read from a static field on each access, so every control sees the same lists.
        /// </summary>
        private PredefinedButtonLists predefinedButtonLists => Document_Forms.CLMPAckteil.predefinedButtonLists;

        /// <summary>
        /// Strips are added to the top panel in the order grids, time and velocity, then the curves
        /// strip, and each button is wired to this control's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            CurveToolStripContainer = new ToolStripContainer();
            previousToolStrip = new ToolStrip();
            emgViewstToolStripLabel = new ToolStripLabel();
            UserslotquantoolStripButton = new ToolStripButton();
            VelocityTimescaletoolStrip = new ToolStrip();
            AddChannelstoolStripButton = new ToolStripButton();
            LessChannelstoolStripButton = new ToolStripButton();
            ChannelsplittertoolStripSeparator = new ToolStripSeparator();
            MorechannelstoolStripButton = new ToolStripButton();
            LesschannelstoolStripButton = new ToolStripButton();
            TimeandvelocitysplittertoolStripSeparator = new ToolStripSeparator();
            TimeselectortoolStripSplitButton = new ToolStripSplitButton();
            TimemodeoptioncontextMenuStrip = new ContextMenuStrip(components);
            HoursmintoolStripMenuItem = new ToolStripMenuItem();
            AbsolutedatetimetoolStripMenuItem = new ToolStripMenuItem();
            CurveCursorLeft = new ToolStripLabel();
            CurveCursorRight = new ToolStripLabel();
            rangecursorToolStripSplitButton = new ToolStripSplitButton();
            rangesawToolStripSplitButton = new ToolStripButton();
            AddrightvelocitytoolStripButton5 = new ToolStripButton();
            GridstoolStrip = new ToolStrip();
            SupergridtoolStripButton = new ToolStripButton();
            SupergridsplittertoolStripSeparator = new ToolStripSeparator();
            linewidthsplittertoolStripSeparator = new ToolStripSeparator();
            ZoomoutfromverticalalltoolStripButton = new ToolStripButton();
            ZoominfromverticalalltoolStripButton = new ToolStripButton();
            VerticalshiftzeromultitoolStripButton = new ToolStripButton();
            VerticalshiftzeroindividualtoolStripButton = new ToolStripButton();
            VerticalautozoominsinglechanneltoolStripButton = new ToolStripButton();
            VerticalautozoomallchannelstoolStripButton = new ToolStripButton();
            GraphselectortoolStripLabel = new ToolStripLabel();
            GraphTypeChooserContextMenuSplit = new ToolStripSplitButton();
            GraphTypeChooserStrip = new ContextMenuStrip(components);
            ShowEMG = new ToolStripMenuItem();
            ShowAcceleration = new ToolStripMenuItem();
            ShowVelocity = new ToolStripMenuItem();
            Defaultssplitter = new ToolStripSeparator();
            defaultsettingstoolStripButton = new ToolStripButton();
            DefaultAndRefreshStripDown = new ToolStripDropDownButton();
            advtContextMenuStrip = new ContextMenuStrip(components);
            allesAnzeigenToolStripMenuItem = new ToolStripMenuItem();
            einpassenToolStripMenuItem = new ToolStripMenuItem();
            infoToolStripMenuItem = new ToolStripMenuItem();
            splitContainer1 = new SplitContainer();
            MyTheGraph = new Document_Forms.Graph_Forms.CGraphContainer(null, this);
            valueControl = new Document_Forms.Graph_Forms.CVarValue();

            // previousToolStrip
            emgViewstToolStripLabel.Text = "Curves";
            UserslotquantoolStripButton.Name = "UserslotquantoolStripButton";
            UserslotquantoolStripButton.Text = "Priority";
            UserslotquantoolStripButton.Click += PrioritytoolStripButton_Click;
            previousToolStrip.Items.AddRange(new ToolStripItem[] { emgViewstToolStripLabel, UserslotquantoolStripButton });

            // VelocityTimescaletoolStrip
            AddChannelstoolStripButton.Text = "+";
            LessChannelstoolStripButton.Text = "-";
            MorechannelstoolStripButton.Text = "++";
            LesschannelstoolStripButton.Text = "--";
            HoursmintoolStripMenuItem.Text = "Hours:min";
            HoursmintoolStripMenuItem.Click += TimemodeoptioncontextMenu_ItemClick;
            AbsolutedatetimetoolStripMenuItem.Text = "Absolute date/time";
            AbsolutedatetimetoolStripMenuItem.Click += TimemodeoptioncontextMenu_ItemClick;
            TimemodeoptioncontextMenuStrip.Items.AddRange(new ToolStripItem[] { HoursmintoolStripMenuItem, AbsolutedatetimetoolStripMenuItem });
            TimeselectortoolStripSplitButton.Name = "TimeselectortoolStripSplitButton";
            TimeselectortoolStripSplitButton.Text = "Time";
            TimeselectortoolStripSplitButton.DropDown = TimemodeoptioncontextMenuStrip;
            TimeselectortoolStripSplitButton.ButtonClick += TimeunitstoolStripButton_Click;
            CurveCursorLeft.Name = "CurveCursorLeft";
            CurveCursorRight.Name = "CurveCursorRight";
            rangecursorToolStripSplitButton.Text = "Cursors";
            rangesawToolStripSplitButton.Name = "rangesawToolStripSplitButton";
            rangesawToolStripSplitButton.Text = "All";
            AddrightvelocitytoolStripButton5.Text = "Velocity";
            VelocityTimescaletoolStrip.Items.AddRange(new ToolStripItem[] { AddChannelstoolStripButton, LessChannelstoolStripButton,
                ChannelsplittertoolStripSeparator, MorechannelstoolStripButton, LesschannelstoolStripButton, TimeandvelocitysplittertoolStripSeparator,
                TimeselectortoolStripSplitButton, CurveCursorLeft, CurveCursorRight, rangecursorToolStripSplitButton, rangesawToolStripSplitButton,
                AddrightvelocitytoolStripButton5 });

            // GridstoolStrip
            SupergridtoolStripButton.Name = "SupergridtoolStripButton";
            SupergridtoolStripButton.Text = "Super grid";
            SupergridtoolStripButton.CheckOnClick = true;
            SupergridtoolStripButton.Click += SuperGridtoolStripButton_Click;
            ZoomoutfromverticalalltoolStripButton.Text = "Zoom out";
            ZoominfromverticalalltoolStripButton.Text = "Zoom in";
            VerticalshiftzeromultitoolStripButton.Text = "Zero all";
            VerticalshiftzeroindividualtoolStripButton.Text = "Zero";
            VerticalautozoominsinglechanneltoolStripButton.Text = "Fit";
            VerticalautozoomallchannelstoolStripButton.Text = "Fit all";
            VerticalautozoomallchannelstoolStripButton.Click += (s, e) => CurveVerticalAutozoomAllChannels();
            GraphselectortoolStripLabel.Text = "Graph";
            ShowEMG.Text = nameof(DocClasses.Graph_Classes.GraphTypes.kMonoVar);
            ShowAcceleration.Text = nameof(DocClasses.Graph_Classes.GraphTypes.kMultiVar);
            ShowVelocity.Text = nameof(DocClasses.Graph_Classes.GraphTypes.kVary_Varx);
            foreach (ToolStripMenuItem item in new[] { ShowEMG, ShowAcceleration, ShowVelocity })
                item.Click += GraphTypeChooserContextMenu_ItemClick;
            GraphTypeChooserStrip.Items.AddRange(new ToolStripItem[] { ShowEMG, ShowAcceleration, ShowVelocity });
            GraphTypeChooserContextMenuSplit.DropDown = GraphTypeChooserStrip;
            defaultsettingstoolStripButton.Text = "Defaults";
            defaultsettingstoolStripButton.Click += defaultsettingstoolStripButton_Click;
            DefaultAndRefreshStripDown.Text = "Settings";
            DefaultAndRefreshStripDown.Click += CurveGetSettingsButton_Click;
            GridstoolStrip.Items.AddRange(new ToolStripItem[] { SupergridtoolStripButton, SupergridsplittertoolStripSeparator,
                ZoomoutfromverticalalltoolStripButton, ZoominfromverticalalltoolStripButton, linewidthsplittertoolStripSeparator,
                VerticalshiftzeromultitoolStripButton, VerticalshiftzeroindividualtoolStripButton, VerticalautozoominsinglechanneltoolStripButton,
                VerticalautozoomallchannelstoolStripButton, GraphselectortoolStripLabel, GraphTypeChooserContextMenuSplit, Defaultssplitter,
                defaultsettingstoolStripButton, DefaultAndRefreshStripDown });

            // advtContextMenuStrip
            allesAnzeigenToolStripMenuItem.Text = "Show all";
            einpassenToolStripMenuItem.Text = "Fit";
            einpassenToolStripMenuItem.Click += (s, e) => CurveVerticalAutozoomAllChannels();
            infoToolStripMenuItem.Text = "Info";
            advtContextMenuStrip.Items.AddRange(new ToolStripItem[] { allesAnzeigenToolStripMenuItem, einpassenToolStripMenuItem, infoToolStripMenuItem });

            // splitContainer1: the graph, and the values of the variables at the cursors
            MyTheGraph.Name = "MyTheGraph";
            MyTheGraph.Dock = DockStyle.Fill;
            MyTheGraph.BackgroundImageLayout = ImageLayout.None;
            MyTheGraph.ContextMenuStrip = advtContextMenuStrip;
            valueControl.Dock = DockStyle.Fill;
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Panel1.Controls.Add(MyTheGraph);
            splitContainer1.Panel2.Controls.Add(valueControl);

            CurveToolStripContainer.Dock = DockStyle.Fill;
            CurveToolStripContainer.ContentPanel.Controls.Add(splitContainer1);
            CurveToolStripContainer.TopToolStripPanel.Controls.Add(GridstoolStrip);
            CurveToolStripContainer.TopToolStripPanel.Controls.Add(VelocityTimescaletoolStrip);
            CurveToolStripContainer.TopToolStripPanel.Controls.Add(previousToolStrip);

            Controls.Add(CurveToolStripContainer);
            Name = "CurvesUserControl";
            Size = new Size(600, 400);
        }

        private void BindCurve(DocClasses.Graph_Classes.CCurve curve)
        {
            valueControl.RegisterCurve(curve);
            Document_Forms.Graph_Forms.CMepBackPlotWindow.GetInstance().Bindings.Add(curve);
        }

        /// <summary>
        /// "All" and "Show all" are offered while the graph shows less than the whole recording; the
        /// cursor labels show the cursors of the curve drawn.
        /// </summary>
        private void UpdateZoomIcons()
        {
            DocClasses.Graph_Classes.CCurve shown = curveGraph.Graph.Curve;
            // With no curve drawn the buttons and labels are left unchanged.
            if (shown == null)
                return;
            curveGraph.Graph.GetTimeWindow(out double from, out double to);
            shown.Calculate(out double start, out double stop);
            // Zoomed when the visible window starts later or ends earlier than the curve: a window
            // of 2 to 8 on a curve from 0 to 10 enables both commands.
            bool zoomed = from > start || to < stop;
            rangesawToolStripSplitButton.Enabled = zoomed;
            allesAnzeigenToolStripMenuItem.Enabled = zoomed;
            CurveCursorLeft.Text = CGraphTimeUnit.TimeToHumanString(shown.XAxis.Cursors.LeftCursor, shown.XAxis);
            CurveCursorRight.Text = CGraphTimeUnit.TimeToHumanString(shown.XAxis.Cursors.RightCursor, shown.XAxis);
        }

        /// <summary>
        /// The default time scale settings are the graph's margins (left, top, right, bottom).
        /// </summary>
        private void ApplyTimeScale()
        {
            Properties.Settings settings = Properties.Settings.Default;
            // The settings are cast to int, so any fraction is dropped.
            MyTheGraph.Graph.Margins = new Padding((int)settings.DefaultTimeScaleLeft, (int)settings.DefaultTimeScaleTop,
                (int)settings.DefaultTimeScaleRight, (int)settings.DefaultTimeScaleBottom);
        }

        private void kModZoom(object sender, Utility_classes.BindingListChangeEventArgs e)
        {
            UpdateZoomIcons();
            curveGraph.Graph.DrawGraph(false);
        }

        private void PrepareTempDocument()
        {
            kSAScharfDalcroze.kTempDokument.Curve = (DocClasses.Graph_Classes.CCurve)myCurve.CSharpDeepClone();
        }

        private void ShowTempDocument()
        {
            foreach (Document_Forms.CDataView view in kSAScharfDalcroze.kTempDokument.Views)
                if (!view.Visible)
                    view.Show();
        }

        /// <summary>
        /// The graph type chooser shows and checks the curve's graph type.
        /// </summary>
        private void FillupNodelistForSplitButton()
        {
            string type = myCurve.GraphType.ToString();
            GraphTypeChooserContextMenuSplit.Text = type;
            foreach (ToolStripMenuItem item in GraphTypeChooserStrip.Items)
                item.Checked = item.Text == type;
        }

        private void myParentLosingActive(object sender, EventArgs e)
        {
            // Both mouse flags are cleared, and Closing is raised only when the arguments are
            // CancelEventArgs.
            isMouseDown = false;
            mouseDown = false;
            if (e is CancelEventArgs)
                Closing?.Invoke(this, e);
        }

        private void CurveVerticalAutozoomAllChannels()
        {
            // Every channel is set to 1.0 before a single redraw.
            foreach (DocClasses.Graph_Classes.CurveChannel channel in curveGraph.Graph.GetChannels())
                channel.RelativeDataPosition = 1.0;
            curveGraph.Graph.DrawGraph(true);
        }

        static void AddKeys(XmlDictionary dictionary)
        {
            dictionary.Add(NodeNamesForCurvesUserControl.XMLNodeEMGView);
            dictionary.Add(NodeNamesForCurvesUserControl.XMLNodeCurve);
            dictionary.Add(NodeNamesForCurvesUserControl.XMLNodeViewType);
            dictionary.Add(NodeNamesForCurvesUserControl.XMLNodeLabelDataWidth);
        }

        static void AddKeysForV183AndLess(XmlDictionary dictionary)
        {
            dictionary.Add(NodeNamesForCurvesUserControl.XMLNodeEMGViewV183);
            dictionary.Add(NodeNamesForCurvesUserControl.XMLNodeCurveV183);
        }

        /// <summary>
        /// A new control of the view kind read; it is handed back in the additional parameters, with
        /// the label width, for the host to place.
        /// </summary>
        static CurvesUserControl AssembleCurvesUserControl(Dictionary<string, string> values, List<(string, object)> additionalParameters)
        {
            var control = new CurvesUserControl();
            // Kind is set only when the node is present.
            if (values.TryGetValue(NodeNamesForCurvesUserControl.XMLNodeViewType, out string kind))
                control.Kind = kind.BArrayToType<ControlKind>();
            // The control is returned either way; only a non-null list receives it and the parsed
            // label width.
            if (additionalParameters != null)
            {
                additionalParameters.Add((nameof(CurvesUserControl), control));
                if (values.TryGetValue(NodeNamesForCurvesUserControl.XMLNodeLabelDataWidth, out string width))
                    additionalParameters.Add((NodeNamesForCurvesUserControl.XMLNodeLabelDataWidth, width.BParse2<int>()));
            }
            return control;
        }
    }
}
