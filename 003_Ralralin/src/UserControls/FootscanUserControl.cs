using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Ralralin.Application_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Pressures;
#if IntegratePython
using Ralralin.PythonIntegration;
#endif
using Footscan = Ralralin.DocClasses.Pressures.Footscan;
using FootscanHandler = Ralralin.DocClasses.Pressures.FootscanHandler;
using FootscanEventArgs = Ralralin.DocClasses.Pressures.FootscanEventArgs;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Xml.Serialization;
using Ralralin.UserControls;

namespace Ralralin.UserControls
{
    public partial class FootscanUserControl : System.Windows.Forms.UserControl, IHostableControl, IPrintableContents
    {

        #region Events
        public event EventHandler Closing;
        #endregion

        #region Constructors
        public FootscanUserControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion

        #region Fields
        CDocument document;

        docChangeDlg docChangeDelegate;

        Footscan footscan;
        FootscanHandler footscanHandler;
        IxlaLix.TimeAndSample timeAndSample = new IxlaLix.TimeAndSample();
        bool plotCleared;
        ToolStripMenuItem checkedMenuItem;

        bool isUpdating;
        bool isInitialized;
        bool isSynchronized;
        bool isPrinting;
        ControlKind kind;
        bool isModified;
        bool isDetectingEvents;

        double currentTime;
        double lastTime;
        bool isDragging;
        bool isSelecting;
        long lastUpdateTicks;

        protected SendTo whereToSend;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel eventsStatusLabel;
        private ToolStripProgressBar progressBar;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        protected ToolStrip toolStrip1;
        private ToolStripButton textButton;
        private ToolStrip toolStrip2;
        private ToolStripSplitButton visibilitySplitButton;
        private ToolStripMenuItem visibleMenuItem;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripButton showTextButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton verticalValuesButton;
        private ToolStripButton eventsButton;
        private ToolStripButton horizontalValuesButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton horizontalAxisButton;
        private System.Windows.Forms.Panel panel1;
        private ToolStripButton verticalAxisButton;
        private ToolStripSplitButton eventsLayoutSplitButton;
        private ToolStripSeparator toolStripSeparator3;

        #endregion

        #region Overriden
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region IHostableControl interface
        public void Init(CDocument doc, List<(string, object)> additionalParameters = null)
        {
            document = doc;
            footscan = doc.Footscan;
            footscanHandler = footscan.Handler;

            if (Kind == ControlKind.Normal)
            {
                toolStrip1.Visible = true;
                contextMenuStrip1.Enabled = true;

                // The document's working sequence of its videos, in ms.
                var streamSize = doc.GetFNTime() - doc.GetDBTime();
                if (streamSize > 0)
                {
                    timeAndSample.TimeStart = doc.GetDBTime() / 1000.0;
                    timeAndSample.TimeStop = doc.GetFNTime() / 1000.0;
                }
                else
                    timeAndSample.TimeStop = footscanHandler.Duration / 1000.0;

                footscan.FeetDataEvent -= HandleEvent;
                footscan.FeetDataEvent += HandleEvent;
            }
            ReBuildPlot();
        }


        public SendTo WhereToSend
        {
            get { return whereToSend; }
        }

        public IDocument Document
        {
            get { return document; }
        }

        public ControlKind Kind
        {
            get { return kind; }
            set
            {
                kind = value;
            }
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.Add(Ralralin.Xml.Node.FootscanUserCtrl);
            dictionary.Add(Ralralin.Xml.Node.Bounds);
            dictionary.Add(Ralralin.Xml.Node.Kind);
            dictionary.Add(Ralralin.Xml.Node.SendTo);
        }

        public virtual void PutTo(XmlWriter writer)
        {
        }
        public static void LoadFrom(XmlReader reader, List<(string, object)> additionalParameters)
        {
        }
        #endregion

        #region Overriden
        public override void Refresh()
        {
            base.Refresh();
            if (isUpdating)
            {
                return;
            }
            ReBuildPlot();
        }
        void UpdateActionsBar()
        {
            visibleMenuItem.Checked = footscan.Visible;

            showTextButton.Checked = footscan.ShowText;
            horizontalAxisButton.Checked = footscan.ShowHorizontalAxis;
            horizontalValuesButton.Checked = footscan.ShowHorizontalValues;
            verticalAxisButton.Checked = footscan.ShowVerticalAxis;
            verticalValuesButton.Checked = footscan.ShowVerticalValues;
            eventsButton.Checked = footscan.ShowEvents;
            eventsLayoutSplitButton.Image = footscan.EventsLayout == "h" ? global::Ralralin.Properties.Resources.HorizontalyFirst :
                                                    global::Ralralin.Properties.Resources.VerticalyFirst;
            toolStripMenuItem4.Checked = false;
            toolStripMenuItem5.Checked = false;

            eventsStatusLabel.Visible = false;
            progressBar.Visible = false;
        }
        #endregion  // Overriden

        #region Methods
        public void SetPosition(double time)
        {
            timeAndSample.TimeCurrent = time;
        }

        /// <summary>
        /// Draws the steps again: their outline, their centre-of-pressure path and the events.
        /// </summary>
        void ReBuildPlot()
        {
            plotCleared = false;
            panel1.Invalidate();
        }

        void ClearPlot()
        {
            plotCleared = true;
            panel1.Invalidate();
        }

        void RefreshEventsDisplay()
        {
            eventsStatusLabel.Text = footscan.Events.Count + " events";
            eventsStatusLabel.Visible = footscan.HasEvents();
            progressBar.Visible = false;
            ReBuildPlot();
        }

        /// <summary>
        /// The plate fills the panel: each step's outline and centre-of-pressure path in plate
        /// cells, and the events as ticks along the bottom over the interval shown.
        /// </summary>
        void panel1_Paint(object sender, PaintEventArgs e)
        {
            if (plotCleared || footscan == null || !footscan.Visible || footscan.Steps.Count == 0)
                return;
            int plateWidth = 1, plateHeight = 1;
            foreach (var step in footscan.Steps)
            {
                plateWidth = Math.Max(plateWidth, step.Descriptor.Left + step.Descriptor.Width);
                plateHeight = Math.Max(plateHeight, step.Descriptor.Bottom + step.Descriptor.Height);
            }
            float scale = Math.Min((float)panel1.Width / plateWidth, (float)panel1.Height / plateHeight);
            // one plate cell, one block of colour
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            foreach (var step in footscan.Steps)
            {
                // the pressures of the step at the current time, else at its heaviest frame
                int frame = footscanHandler.FrameAt(step, timeAndSample.TimeCurrent);
                if (frame < 0)
                    frame = Array.IndexOf(step.pressuresSum, step.pressuresSum.Max());
                if (step.Images != null && frame >= 0)
                    e.Graphics.DrawImage(step.Images[frame], step.Descriptor.Left * scale, step.Descriptor.Bottom * scale, step.Descriptor.Width * scale, step.Descriptor.Height * scale);
                Pen pen = step.Descriptor.LeftRight ? Pens.Blue : Pens.Red;
                e.Graphics.DrawRectangle(pen, step.Descriptor.Left * scale, step.Descriptor.Bottom * scale, step.Descriptor.Width * scale, step.Descriptor.Height * scale);
                if (step.CoPGraphicsPath != null)
                {
                    GraphicsState state = e.Graphics.Save();
                    e.Graphics.ScaleTransform(scale, scale);
                    e.Graphics.DrawPath(pen, step.CoPGraphicsPath);
                    e.Graphics.Restore(state);
                }
                if (footscan.ShowText)
                    e.Graphics.DrawString(step.StartTime.ToString("0.00"), Font, Brushes.Black, step.Descriptor.Left * scale, step.Descriptor.Bottom * scale);
            }
            double span = timeAndSample.TimeStop - timeAndSample.TimeStart;
            if (footscan.ShowEvents && span > 0)
                foreach (var ev in footscan.Events)
                {
                    float x = (float)((ev.time - timeAndSample.TimeStart) / span * panel1.Width);
                    e.Graphics.DrawLine(Pens.Green, x, panel1.Height - 8, x, panel1.Height);
                }
        }

        #endregion

        #region Delegate Events

        /// <summary>
        ///		Manages changes in the document that concern the footscan view.
        ///	</summary>
        protected void DocChangeHandler(kDocChgReasons reason, object info)
        {
            switch (reason)
            {
                case kDocChgReasons.ChgFootscan1:
                    ReBuildPlot();
                    break;
                case kDocChgReasons.ChangeFootscan:
                    var reasons = (FootscanReasons)info;

                    if ((reasons & FootscanReasons.mVisibility) != 0)
                        visibleMenuItem.Checked = footscan.Visible;

                    if ((reasons & FootscanReasons.mEventsVisibility) != 0)
                        eventsButton.Checked = footscan.ShowEvents;

                    if ((reasons & FootscanReasons.mEventsLayout) != 0)
                        eventsLayoutSplitButton.Image = (footscan.EventsLayout == "h") ?
                                            global::Ralralin.Properties.Resources.HorizontalyFirst :
                                             global::Ralralin.Properties.Resources.VerticalyFirst;
                    break;
            }
        }

        private void OnFootscanMessage(
            int       message,
            object data) {
            if (Footscan.FootEventMsg == message) {
                OnFootscanEvent((FootscanEventArgs)data);
            } else if (Footscan.ChangedMsg == message) {
                OnFootscanChanged((FootscanReasons)data);
            }
        }
        private void OnFootscanEvent(
            FootscanEventArgs   args) {

            switch (args.Reason) {
                case FootscanReasons.mEvents:
                    isDetectingEvents = false;
                    break;
            }
        }

        private void OnFootscanChanged(
            FootscanReasons reasons) {
            if ((reasons & FootscanReasons.mEvents) != 0)
                RefreshEventsDisplay();
        }
        #endregion

        #region Events
        public void StepCurrentTime(int step)
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion  // Events

        #region Helper methods
        private void textButton_Click(object sender, EventArgs e)
        {
            footscan.ShowText = !footscan.ShowText;
            UpdateActionsBar();
        }

        private void horizontalAxisButton_Click(object sender, EventArgs e)
        {
            footscan.ShowHorizontalAxis = !footscan.ShowHorizontalAxis;
            horizontalAxisButton.Checked = footscan.ShowHorizontalAxis;
        }

        private void horizontalValuesButton_Click(object sender, EventArgs e)
        {
            footscan.ShowHorizontalValues = !footscan.ShowHorizontalValues;
            horizontalValuesButton.Checked = footscan.ShowHorizontalValues;
        }

        private void verticalAxisButton_Click(object sender, EventArgs e)
        {
            footscan.ShowVerticalAxis = !footscan.ShowVerticalAxis;
            verticalAxisButton.Checked = footscan.ShowVerticalAxis;
        }

        private void ToggleVerticalValues(ToolStripMenuItem item)
        {
            footscan.ShowVerticalValues = !footscan.ShowVerticalValues;
            verticalValuesButton.Checked = footscan.ShowVerticalValues;
        }

        private void eventsButton_Click(object sender, EventArgs e)
        {
            footscan.ShowEvents = !footscan.ShowEvents;
            eventsButton.Checked = footscan.ShowEvents;
        }

        private void horizontalLayoutMenuItem_Click(object sender, EventArgs e)
        {
            footscan.EventsLayout = "h";
            eventsLayoutSplitButton.Image = global::Ralralin.Properties.Resources.HorizontalyFirst;
        }

        private void verticalLayoutMenuItem_Click(object sender, EventArgs e)
        {
            footscan.EventsLayout = "v";
            eventsLayoutSplitButton.Image = global::Ralralin.Properties.Resources.VerticalyFirst;
        }

        private void detectEventsButton_Click(object sender, EventArgs e)
        {

            if (footscan.CanDetectEvents())
            {
                if (footscan.HasEvents())
                    eventsStatusLabel.Visible = true;

                progressBar.Visible = false;
                ClearPlot();
                progressBar.Visible = true;
                progressBar.Value = 75;

                footscan.DetectEvents();
            }
            else
            {

                MessageBox.Show(footscan.Message);
            }
        }

        private void HideStatusBar()
        {
        }

        private void clearEventsButton_Click(object sender, EventArgs e)
        {
            footscan.ClearEvents();
            footscan.Modified = true;
            document.BroadcastDocChanged(kDocChgReasons.ChangeFootscan, FootscanReasons.mEvents);
        }

        protected virtual void DoPreview()
        {
            Program.MainApplication.DoPreview(this, this);
        }

        private void printPreviewMenuItem_Click(object sender, EventArgs e)
        {
        }

        protected virtual void PrepareToPrint()
        {
        }

        public virtual int GetWidth()
        {
            return 0;
        }

        public virtual int GetHeight()
        {
            return 0;
        }

        public virtual int GetNbPages()
        {
            return 1;
        }

        public void PrintContents(System.Drawing.Printing.PrintPageEventArgs e, Graphics g, int vOffset)
        {
        }
        #endregion

        void HandleEvent(object sender, EventArgs e)
        {
            OnFootscanEvent((FootscanEventArgs)e);
            OnFootscanChanged(((FootscanEventArgs)e).Reason);
        }

        void meanButton_Click(object sender, EventArgs e)
        {
        }

        private void sendToMenuItem_Click(object sender, EventArgs e)
        {
        }

        protected virtual void DoSendTo()
        {
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
        }

    }
}
