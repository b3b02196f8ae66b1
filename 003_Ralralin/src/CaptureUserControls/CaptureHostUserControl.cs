using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DB;
using Ralralin.UserControls;

namespace Ralralin.CaptureUserControls
{
    /// <summary>
    /// What the program is run for: capturing tests or calibrating.
    /// </summary>
    public enum ModuleType { Capture, Calibration }

    public static class TaskController
    {
        public static ModuleType ModuleType { get; set; } = ModuleType.Capture;
    }

    public enum HybridPlotState { Idle, Preview, Acquisition }

    public enum DeviceState { Idle, GotMouseOver, DataAquisitionMode }

    /// <summary>
    /// The plot of a real-time visualizer: its two axes and the state it draws in.
    /// </summary>
    public class HybridPlot
    {
        public object[] plotAxes = new object[2];

        public HybridPlotState State { get; private set; } = HybridPlotState.Idle;

        /// <summary>
        /// Puts the plot in the state asked; with restart, the axes are made anew.
        /// </summary>
        public void RequestStateChange(HybridPlotState state, bool restart)
        {
            if (restart)
                plotAxes = new object[plotAxes.Length];
            State = state;
        }
    }

    /// <summary>
    /// The machine that records the capture: whether it is reachable, or the capture is simulated.
    /// No recording machine is reached from this program, so a capture can only be simulated.
    /// </summary>
    public class ControllerMachine
    {
        public bool NetworkConnectionEstablished { get; set; }
        public bool SimulateCaptureProcess { get; set; }
    }

    /// <summary>
    /// One value shown by a real-time visualizer, from one sensor.
    /// </summary>
    public class RealtimeValueControl : Label
    {
        public string SensorID { get; set; }
        public DeviceState DeviceState { get; set; }

        /// <summary>
        /// A new value control of the same kind for the same sensor, placed at location.
        /// </summary>
        public Control CloneOnDemand(Point location)
        {
            RealtimeValueControl clone = this is RealtimeScalarValue ? new RealtimeScalarValue() : new RealtimeValueControl();
            clone.SensorID = SensorID;
            clone.Text = Text;
            clone.Location = location;
            clone.Size = Size;
            return clone;
        }
    }

    public class RealtimeScalarValue : RealtimeValueControl
    {
    }

    /// <summary>
    /// The real-time view of a capture: a named plot.
    /// </summary>
    public class CaptureVisualizerRTV : UserControl
    {
        private string displayName = "";

        public event EventHandler<DisplayNameChangedEventArgs> DisplayNameChanged;

        public HybridPlot DelsysPlot { get; } = new HybridPlot();

        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value ?? "";
                DisplayNameChanged?.Invoke(this, new DisplayNameChangedEventArgs(displayName));
            }
        }

        /// <summary>
        /// A new visualizer showing the same, placed at location.
        /// </summary>
        public virtual Control CloneOnDemand(Point location)
        {
            return new CaptureVisualizerRTV { DisplayName = DisplayName, Location = location, Size = Size };
        }
    }

    /// <summary>
    /// A visualizer made of one line of values, one a sensor.
    /// </summary>
    public class LineVisualizerRTV : CaptureVisualizerRTV
    {
        public List<RealtimeValueControl> childControlRTVs = new List<RealtimeValueControl>();

        public override Control CloneOnDemand(Point location)
        {
            var clone = new LineVisualizerRTV { DisplayName = DisplayName, Location = location, Size = Size };
            foreach (RealtimeValueControl child in childControlRTVs)
                clone.childControlRTVs.Add(new RealtimeValueControl { SensorID = child.SensorID, Location = child.Location, Size = child.Size });
            return clone;
        }
    }

    /// <summary>
    /// Runs one capture view: its visualizer, the recording machine, and the information fields
    /// and status bar the chosen window layout asks for.
    /// </summary>
    public class CaptureController
    {
        public CaptureVisualizerRTV CaptureVisualizerRTV { get; set; } = new CaptureVisualizerRTV();
        public ControllerMachine ControllerMachine { get; } = new ControllerMachine();
        public Constants.ReferenceWindowLayout Layout { get; private set; }
        public StatusStrip StatusBar { get; private set; }

        public void CreateInfoFieldsAndStatusBar(Constants.ReferenceWindowLayout layout)
        {
            Layout = layout;
            if (StatusBar == null)
            {
                StatusBar = new StatusStrip { Dock = DockStyle.Bottom };
                CaptureVisualizerRTV.Controls.Add(StatusBar);
            }
            StatusBar.Items.Clear();
            StatusBar.Items.Add(new ToolStripStatusLabel(CaptureVisualizerRTV.DisplayName));
            StatusBar.Items.Add(new ToolStripStatusLabel(layout.ToString()));
        }
    }

    /// <summary>
    /// The control that shows the visualizer of a capture controller.
    /// </summary>
    public class CaptureControllerUserControl : UserControl
    {
        /// <summary>
        /// The context menus of the controls it shows, for the tab that hosts it.
        /// </summary>
        public IEnumerable<ContextMenuStrip> GetControlContextMenuStrips()
        {
            return Controls.Cast<Control>().Select(c => c.ContextMenuStrip).Where(m => m != null).ToList();
        }
    }

    /// <summary>
    /// The capture view of a tab page: loads the capture view of a test (its XML definition) and
    /// shows its visualizer; its definition is saved with the test in the database.
    /// </summary>
    public class CaptureHostUserControl : UserControl
    {
        public const string XmlElem_CaptureView = "CaptureView";
        public const string XmlAttrib_DisplayName = "DisplayName";
        public const string XmlAttrib_Kind = "Kind";
        public const string XmlElem_Sensor = "Sensor";
        public const string XmlAttrib_Id = "Id";

        public event EventHandler ViewLoaded;

        public CaptureHostUserControl()
        {
            CaptureControllerUserControl = new CaptureControllerUserControl { Dock = DockStyle.Fill };
            Controls.Add(CaptureControllerUserControl);
        }

        public CaptureControllerUserControl CaptureControllerUserControl { get; private set; }
        public CaptureController CaptureController { get; private set; }

        /// <summary>
        /// Loads the capture view the test was captured with; false when it has none or it cannot
        /// be read.
        /// </summary>
        public bool LoadCaptureController(Test test)
        {
            byte[] definition = test?.CaptureView?.XmlDefinition;
            if (definition == null || definition.Length == 0)
                return false;
            try
            {
                SetController(FromXml(definition));
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// A view with one visualizer named after the host.
        /// </summary>
        public void LoadDefaultCapture()
        {
            SetController(new CaptureController { CaptureVisualizerRTV = new CaptureVisualizerRTV { DisplayName = Name } });
        }

        private void SetController(CaptureController controller)
        {
            CaptureControllerUserControl.Controls.Clear();
            CaptureController = controller;
            controller.CaptureVisualizerRTV.Dock = DockStyle.Fill;
            CaptureControllerUserControl.Controls.Add(controller.CaptureVisualizerRTV);
            ViewLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateView()
        {
            CaptureControllerUserControl.PerformLayout();
            Invalidate(true);
        }

        /// <summary>
        /// A new host showing the same view, placed at location.
        /// </summary>
        public Control CloneOnDemand(Point location)
        {
            var clone = new CaptureHostUserControl { Name = Name, Location = location, Size = Size, BackColor = BackColor };
            if (CaptureController != null)
                clone.SetController(FromXml(ToXmlBinary()));
            return clone;
        }

        public byte[] ToXmlBinary()
        {
            var stream = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                CaptureVisualizerRTV rtv = CaptureController?.CaptureVisualizerRTV;
                writer.WriteStartElement(XmlElem_CaptureView);
                writer.WriteAttributeString(XmlAttrib_DisplayName, rtv?.DisplayName ?? Name);
                writer.WriteAttributeString(XmlAttrib_Kind, rtv is LineVisualizerRTV ? "Line" : "Plot");
                if (rtv is LineVisualizerRTV line)
                    foreach (RealtimeValueControl child in line.childControlRTVs)
                    {
                        writer.WriteStartElement(XmlElem_Sensor);
                        writer.WriteAttributeString(XmlAttrib_Id, child.SensorID);
                        writer.WriteAttributeString(XmlAttrib_Kind, child is RealtimeScalarValue ? "Scalar" : "Value");
                        writer.WriteEndElement();
                    }
                writer.WriteEndElement();
            }
            return stream.ToArray();
        }

        private static CaptureController FromXml(byte[] definition)
        {
            using (XmlReader reader = XmlReader.Create(new MemoryStream(definition)))
            {
                reader.MoveToContent();
                if (reader.Name != XmlElem_CaptureView)
                    throw new XmlException("No capture view");
                CaptureVisualizerRTV rtv = reader.GetAttribute(XmlAttrib_Kind) == "Line" ? new LineVisualizerRTV() : new CaptureVisualizerRTV();
                rtv.DisplayName = reader.GetAttribute(XmlAttrib_DisplayName);
                if (rtv is LineVisualizerRTV line && !reader.IsEmptyElement)
                {
                    int x = 0;
                    while (reader.Read())
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == XmlElem_Sensor)
                        {
                            RealtimeValueControl child = reader.GetAttribute(XmlAttrib_Kind) == "Scalar" ? new RealtimeScalarValue() : new RealtimeValueControl();
                            child.SensorID = reader.GetAttribute(XmlAttrib_Id);
                            child.Text = child.SensorID;
                            child.Location = new Point(x, 0);
                            x += child.Width;
                            line.childControlRTVs.Add(child);
                            line.Controls.Add(child);
                        }
                }
                return new CaptureController { CaptureVisualizerRTV = rtv };
            }
        }
    }
}
