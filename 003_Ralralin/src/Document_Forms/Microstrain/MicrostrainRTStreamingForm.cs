/*
 * Plots live samples from one wireless node in a panel, with one coloured curve per channel, while
 * a background worker keeps the node streaming. Loading the form sizes the plot and starts the
 * worker. Each time the node invokes the streaming callback, UpdateData appends the newest value
 * of every channel to data and posts a repaint to the UI thread. Painting and appending share data
 * under drawMutex, and each channel keeps at most one sample per pixel of panel width. Closing the
 * form tells the node to stop and waits for its streaming to end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.Document_Forms.Microstrain
{
    public class MicrostrainRTStreamingForm : Form
    {
        #region Variables
        private MicrostrainStation station;
        private MicrostrainNode node;
        private MicrostrainChannels docChannels;
        /// <summary>
        /// One list per channel, oldest sample first. OnNodeData writes it on the streaming thread
        /// and painting reads it on the UI thread, both under drawMutex.
        /// </summary>
        private List<float>[] data;

        private static int delay = 2000;

        /// <summary>
        /// Most samples kept per channel: the panel's client width, at least 1. It is -1 until the
        /// first resize, and trimming is off while it is not positive.
        /// </summary>
        private int maxDataCount;
        private int offset;
        private static Color[] colors = new Color[] { Color.Red, Color.Green, Color.Blue, Color.Chocolate };

        private double minY;
        private double maxY;
        private double scaleX;
        private double scaleY;

        private Bitmap backup;

        private System.ComponentModel.BackgroundWorker worker;

        private static Color backgroundColor = Color.Black;
        private static Color graphBackgroundColor = Color.WhiteSmoke;
        private static Color gridColor = Color.LightGray;

        /// <summary>
        /// Held around every read or write of data so that a paint never sees a list while a sample
        /// is being appended.
        /// </summary>
        Mutex drawMutex;
        private Pen pen;

        private SolidBrush brush;

        /// <summary>
        /// Last mouse position over the panel. hoverIndex is the sample column it falls on, clamped
        /// by UpdateTips.
        /// </summary>
        private int hoverX;
        private int hoverY;
        private int hoverIndex;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonNodeDetail;
        private System.Windows.Forms.NumericUpDown numericUpDownPrerollDuration;
        #endregion

        #region Constructor/Destructor
        public MicrostrainRTStreamingForm(MicrostrainStation station, MicrostrainNode node)
        {
            InitializeComponent();

            drawMutex = new Mutex();

            // Model and serial numbers are shown in padded hex: model 0x1F4 gives 01F4 and serial
            // number 0x2A gives 00002A.
            Text = "" + node.ModelName + " (" + node.ModelNumber.ToString("X4") + ") "
                      + node.SerialID.ToString("X4") + "." + node.SerialNumber.ToString("X6");

            this.station = station;
            this.node = node;

            backup = null;

            int channelsCount = node.ActiveChannelsCount;
            int firstChannelIndex = node.ChannelMask;

            maxDataCount = -1;

            // Sized from the node's active channels. OnNodeData rebuilds it when the node reports
            // a different channel count.
            data = new List<float>[channelsCount];

            for (int i = 0; i < channelsCount; i++)
                data[i] = new List<float>();

            pen = new Pen(gridColor);
            brush = new SolidBrush(Color.Black);
            worker = new BackgroundWorker();
            worker.DoWork += worker_DoWork;
            panel1.Resize += panel1_Resize;
            panel1.MouseMove += (s, e) => { hoverX = e.X; hoverY = e.Y; UpdateTips(); };
            buttonNodeDetail.Click += buttonNodeDetail_Click;
            FormClosing += MicrostrainRTStreamingForm_FormClosing;
            // Reports an exception that escaped DoWork. This handler runs on the UI thread, so it
            // can touch the status strip.
            worker.RunWorkerCompleted += (s, e) => { if (e.Error != null) statusStrip1.Items.Add(e.Error.Message); };
            // The resize must run before streaming starts so that maxDataCount is set when the
            // first samples arrive.
            Load += (s, e) => { panel1_Resize(panel1, e); worker.RunWorkerAsync(); };
        }

        /// <summary>Samples the node streamed, per channel, oldest first.</summary>
        public IReadOnlyList<float>[] Data => data;
        #endregion
        #region Form Callbacks
        private void MicrostrainRTStreamingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The node stops streaming, and the form waits for the end of its reading.
            node.Stopped = true;
            // The node is stopped and waited for only when sampling actually began. Stopped is set
            // first in either case.
            if (node.SamplingStarted)
            {
                station.StopNode(node.Address);
                node.WaitEndOfRTStreaming();
            }
        }

        private void OnDocumentsChanged(object sender, EventArgs e)
        {
            Refreshdocuments();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The node streams into its channels for as long as the form is open.
            node.Stopped = false;
            // The argument is 3600 times the channels' frequency and never less than 1000: a
            // frequency of 32 gives 115200, and 0.1 gives 1000.
            node.PrepareChannels((int)Math.Max(1000, 3600 * node.Channels.Frequency));
            try
            {
                // Each callback ignores its flag and reads the newest value of every channel
                // through UpdateData.
                node.InitiateRTStreaming(station.Port, isSweepEndList => UpdateData());
            }
            catch (MSException ex)
            {
                // DoWork runs off the UI thread, so the message is marshalled to the status strip
                // with BeginInvoke.
                BeginInvoke(new Action(() => statusStrip1.Items.Add(ex.Message)));
            }
        }
        #endregion
        #region Drawing

        #region Background

        private void FillBackground(Graphics g)
        {
            g.Clear(graphBackgroundColor);
            // Grid lines are drawn every 50 pixels, starting at the top-left corner.
            for (int x = 0; x < panel1.Width; x += 50)
                g.DrawLine(pen, x, 0, x, panel1.Height);
            for (int y = 0; y < panel1.Height; y += 50)
                g.DrawLine(pen, 0, y, panel1.Width, y);
        }

        #endregion

        private void panel1_Resize(object sender, EventArgs e)
        {
            // Keeps one sample per pixel column, because painting uses scaleX = 1: a
            // 600-pixel-wide panel keeps 600 samples per channel.
            maxDataCount = Math.Max(1, panel1.ClientSize.Width);
            panel1.Invalidate();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // The curves of the channels over the range of their samples, the newest on the right.
            FillBackground(e.Graphics);
            GraphicsPath[] paths = new GraphicsPath[data.Length];
            // Only building the paths holds the lock. Drawing happens after release, so appends
            // from the streaming thread wait only for the path building.
            drawMutex.WaitOne();
            try
            {
                var all = data.SelectMany(d => d).ToList();
                // Empty data gives the range 0 to 1. A flat signal (max equal to min) is widened
                // by 1, so the scale never divides by zero.
                minY = all.Count > 0 ? all.Min() : 0;
                maxY = all.Count > 0 ? all.Max() : 1;
                if (maxY <= minY)
                    maxY = minY + 1;
                scaleX = 1;
                // Maps minY to the bottom pixel row and maxY to the top. With client height 101,
                // min 2 and max 6, scaleY is 25, so 6 lands at y 0 and 2 at y 100.
                scaleY = (panel1.ClientSize.Height - 1) / (maxY - minY);
                for (int i = 0; i < data.Length; i++)
                {
                    paths[i] = new GraphicsPath();
                    PointF[] points = data[i].Select((v, k) => new PointF((float)(k * scaleX), (float)(panel1.ClientSize.Height - 1 - (v - minY) * scaleY))).ToArray();
                    // AddLines needs at least two points, so a channel with a single sample draws
                    // nothing.
                    if (points.Length > 1)
                        paths[i].AddLines(points);
                }
            }
            finally
            {
                drawMutex.ReleaseMutex();
            }
            DrawCurves(e.Graphics, paths);
            DrawTips(e.Graphics);
        }

        #region Tips
        private void UpdateTips()
        {
            if (maxDataCount <= 0 || data.Length == 0)
                return;
            // Clamps the column to the range 0 to the longest channel's length minus 1. When every
            // list is empty, the upper bound is -1 and the index becomes 0, which DrawTips then
            // skips.
            hoverIndex = Math.Max(0, Math.Min(hoverX, data.Max(d => d.Count) - 1));
            panel1.Invalidate();
        }


        private void DrawTips(Graphics g)
        {
            // The values of the channels at the sample under the mouse.
            Point location = GetTipLocation(hoverX, hoverY);
            // Channels shorter than hoverIndex are skipped. Lines are stacked 14 pixels apart in
            // the curve colours.
            for (int i = 0; i < data.Length; i++)
                if (hoverIndex < data[i].Count)
                {
                    brush.Color = colors[i % colors.Length];
                    g.DrawString(node.Channels[i].Name + ": " + data[i][hoverIndex], Font, brush, location.X, location.Y + 14 * i);
                }
        }

        /// <summary>
        /// Offsets the tip 10 pixels from the mouse, but keeps it at least 120 pixels from the
        /// right edge and 14 pixels per channel from the bottom. On a 600-wide panel, a mouse x of
        /// 550 gives 480.
        /// </summary>
        private Point GetTipLocation(int x, int y)
        {
            // Beside the mouse, kept inside the panel.
            return new Point(Math.Min(x + 10, Math.Max(0, panel1.ClientSize.Width - 120)), Math.Min(y + 10, Math.Max(0, panel1.ClientSize.Height - 14 * data.Length)));
        }

        private void DrawCurves(Graphics g, GraphicsPath[] paths)
        {
            // Colours repeat every four channels. Each pen is disposed once its path is drawn.
            for (int i = 0; i < paths.Length; i++)
                using (Pen curve = new Pen(colors[i % colors.Length], 2))
                    g.DrawPath(curve, paths[i]);
        }

        #endregion

        private void buttonNodeDetail_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Address: " + node.Address + Environment.NewLine + "Model: " + node.ModelName + " (" + node.ModelNumber.ToString("X4") + ")"
                + Environment.NewLine + "Serial: " + node.SerialID.ToString("X4") + "." + node.SerialNumber.ToString("X6")
                + Environment.NewLine + "Channels: " + string.Join(", ", node.Channels.Select(c => c.Name + c.Unit)), Text);
        }

        #region Update and Refresh
        //--------------------------------------------
        //              Updating
        //--------------------------------------------
        private void UpdateData()
        {
            // The last sample of each channel.
            float[] values = new float[node.Channels.Count];
            // Index SamplesCount - 1 is the newest sample. A channel with no samples yet is asked
            // for index -1.
            for (int i = 0; i < values.Length; i++)
                values[i] = (float)node.Channels[i].GetValue(node.Channels[i].SamplesCount - 1);
            OnNodeData(node, values);
        }

        private void OnNodeData(MicrostrainNode sourceNode, float[] values)
        {
            drawMutex.WaitOne();
            try
            {
                // A channel count that differs from the node's drops every collected sample and
                // starts fresh lists.
                if (data.Length != values.Length)
                    data = values.Select(v => new List<float>()).ToArray();
                for (int i = 0; i < values.Length; i++)
                {
                    data[i].Add(values[i]);
                    // Each append removes at most one old sample, so once the lists are full the
                    // window slides by one per sweep.
                    if (maxDataCount > 0 && data[i].Count > maxDataCount)
                        data[i].RemoveAt(0);
                }
            }
            finally
            {
                drawMutex.ReleaseMutex();
            }
            // No repaint is posted before the window handle exists. BeginInvoke does not wait, so
            // the streaming thread carries on.
            if (IsHandleCreated)
                BeginInvoke(new EventHandler(OnRefresh), this, EventArgs.Empty);
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            Refresh();
        }

        private void Refreshdocuments()
        {
            return;
        }
        #endregion
        #endregion
        #region Static Methods
        public static string CategoryName => "MicrostrainRTStreaming";

        public static void LoadSettings(XmlReader reader)
        {
            // Reads forward to the next Delay element. delay keeps its value when no such element
            // follows or its text is not an integer.
            if (reader.ReadToFollowing("Delay") && int.TryParse(reader.ReadElementContentAsString(), out int value))
                delay = value;
        }

        public static void SaveSettings(XmlWriter writer)
        {
            writer.WriteElementString("Delay", delay.ToString());
        }

        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Releases only the designer's component container, then the form itself.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label1;
            this.panel1 = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonNodeDetail = new System.Windows.Forms.Button();
            this.numericUpDownPrerollDuration = new System.Windows.Forms.NumericUpDown();
            label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrerollDuration)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(191, 19);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(49, 13);
            label1.TabIndex = 5;
            label1.Text = "Duration";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(7, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(608, 479);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 489);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(623, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Preroll Duration";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(470, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(136, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "PrepareForRecord";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // buttonNodeDetail
            // 
            this.buttonNodeDetail.Location = new System.Drawing.Point(301, 13);
            this.buttonNodeDetail.Name = "buttonNodeDetail";
            this.buttonNodeDetail.Size = new System.Drawing.Size(136, 23);
            this.buttonNodeDetail.TabIndex = 8;
            this.buttonNodeDetail.Text = "Node details";
            this.buttonNodeDetail.UseVisualStyleBackColor = true;
            // 
            // numericUpDownPrerollDuration
            // 
            this.numericUpDownPrerollDuration.Location = new System.Drawing.Point(104, 15);
            this.numericUpDownPrerollDuration.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownPrerollDuration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPrerollDuration.Name = "numericUpDownPrerollDuration";
            this.numericUpDownPrerollDuration.Size = new System.Drawing.Size(67, 20);
            this.numericUpDownPrerollDuration.TabIndex = 9;
            this.numericUpDownPrerollDuration.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // MicrostrainRTStreamingForm
            // 
            this.ClientSize = new System.Drawing.Size(623, 511);
            this.Controls.Add(this.numericUpDownPrerollDuration);
            this.Controls.Add(this.buttonNodeDetail);
            this.Controls.Add(this.button1);
            this.Controls.Add(label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.Name = "MicrostrainRTStreamingForm";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrerollDuration)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion designer
    }

}
