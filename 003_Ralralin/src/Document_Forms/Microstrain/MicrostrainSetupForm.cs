using System.Collections;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.Document_Forms.Microstrain
{
	/// <summary>
	/// The document's Microstrain channels and their settings: the base station found on a serial port, the
	/// nodes added to it and their channels, which a node's streaming window shows live; the setup is saved
	/// to a file and read back.
	/// </summary>
	public class MicrostrainSetupForm : DocElementsForm
	{
		private readonly ComboBox portComboBox = new ComboBox { Name = "portComboBox", Width = 150 };
		private readonly Button findStationButton = new Button { Name = "findStationButton", Text = "Find station", AutoSize = true };
		private readonly Label stationLabel = new Label { Name = "stationLabel", AutoSize = true, Text = "No station" };
		private readonly Button addNodeButton = new Button { Name = "addNodeButton", Text = "Add node...", AutoSize = true, Enabled = false };
		private readonly Button streamButton = new Button { Name = "streamButton", Text = "Stream...", AutoSize = true, Enabled = false };
		private readonly Button saveButton = new Button { Name = "saveButton", Text = "Save setup...", AutoSize = true };
		private readonly Button loadButton = new Button { Name = "loadButton", Text = "Load setup...", AutoSize = true };
		private MicrostrainStation station;

		/// <summary>Time a station is given to answer, ms.</summary>
		public static int FindTimeOut { get; set; } = 500;

		public MicrostrainSetupForm()
		{
			Text = "Microstrain";
			Width = 760;
			portComboBox.Items.AddRange(SerialPort.GetPortNames());
			var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 64, WrapContents = true };
			bar.Controls.AddRange(new Control[] { new Label { Text = "Port", AutoSize = true }, portComboBox, findStationButton, stationLabel,
				addNodeButton, streamButton, saveButton, loadButton });
			Controls.Add(bar);
			findStationButton.Click += (s, e) => FindStation();
			addNodeButton.Click += (s, e) =>
			{
				using (var form = new AddNodeForm(station, nodeAddress => true))
					if (form.ShowDialog(this) == DialogResult.OK)
						UpdateChannels();
			};
			streamButton.Click += (s, e) => ShowStreaming();
			saveButton.Click += (s, e) =>
			{
				using (var dialog = new SaveFileDialog { Filter = "Microstrain setup|*.xml", DefaultExt = "xml" })
					if (dialog.ShowDialog(this) == DialogResult.OK)
						SaveSetup(dialog.FileName);
			};
			loadButton.Click += (s, e) =>
			{
				using (var dialog = new OpenFileDialog { Filter = "Microstrain setup|*.xml" })
					if (dialog.ShowDialog(this) == DialogResult.OK)
						LoadSetup(dialog.FileName);
			};
			FormClosed += (s, e) => station?.Dispose();
		}

		/// <summary>The base station in use, null before one is found.</summary>
		public MicrostrainStation Station => station;

		protected override IEnumerable GetElements() => thisDoc.MicrostrainChannels;

		/// <summary>The station on the port given, else the first one that answers.</summary>
		public void FindStation()
		{
			station?.Dispose();
			string port = portComboBox.Text.Trim();
			Cursor = Cursors.WaitCursor;
			station = port.Length > 0 ? MicrostrainStation.FindStationOn(port, FindTimeOut) : MicrostrainStation.FindStation(FindTimeOut, true);
			Cursor = Cursors.Default;
			ShowStation();
		}

		private void ShowStation()
		{
			stationLabel.Text = station == null ? "No station" : station.ModelName + " " + station.SerialNumber + " on " + station.PortName
				+ (station.Connected ? ", firmware " + station.FirmwareVersion : ", not connected");
			addNodeButton.Enabled = streamButton.Enabled = station != null && station.Connected;
		}

		/// <summary>The document's channels are those of the station's nodes, keeping the settings of those it had.</summary>
		private void UpdateChannels()
		{
			thisDoc.MicrostrainChannels.Document = thisDoc;
			thisDoc.MicrostrainChannels.UpdateFrom(station.GetMicrostrainChannels(thisDoc));
			FillList();
			thisDoc.UpdateVariablesChange();
		}

		/// <summary>The streaming window of the node of the channel selected, else of the first node.</summary>
		public void ShowStreaming()
		{
			MicrostrainNode node = (elementsListBox.SelectedItem as MicrostrainChannel)?.Node ?? station?.Nodes?.FirstOrDefault();
			if (node != null)
				new MicrostrainRTStreamingForm(station, node) { Owner = this }.Show();
		}

		public void SaveSetup(string fileName)
		{
			using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
			{
				writer.WriteStartElement("MicrostrainSetup");
				station?.SaveSettings(writer);
				writer.WriteEndElement();
			}
		}

		/// <summary>The station and nodes of a setup file, connected when the station answers on its port.</summary>
		public void LoadSetup(string fileName)
		{
			using (XmlDictionaryReader reader = XmlDictionaryReader.CreateDictionaryReader(XmlReader.Create(fileName, new XmlReaderSettings { IgnoreWhitespace = true })))
			{
				if (!reader.ReadToFollowing(MicrostrainStation.MSSt_RootName))
					return;
				station?.Dispose();
				station = MicrostrainStation.CreateStationFrom(reader);
			}
			station.CreateSerialPort();
			station.CheckStation(true);
			UpdateChannels();
			ShowStation();
		}
	}
}
