using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using MovellaDotPcSdk;
using Ralralin.Application_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor.Delsys;
using Ralralin.WirelessSensor.QSense;
using Ralralin.WirelessSensor.Wit;
using Ralralin.WirelessSensor.XsDot;
using Ralralin.WirelessSensor.Yost;

namespace Ralralin.WirelessSensor
{
	/// <summary>
	/// The document's wireless sensors and their settings. Scan looks for the sensors of each family the
	/// preferences enable and merges those found into the document; they then stream, and record into the
	/// document for the duration given, each recorded channel becoming a variable of the document.
	/// </summary>
	public class WirelessSensorSetupForm : DocElementsForm
	{
		private readonly ComboBox donglePortComboBox = new ComboBox { Name = "donglePortComboBox", Width = 150 };
		private readonly ComboBox witPortComboBox = new ComboBox { Name = "witPortComboBox", Width = 150 };
		private readonly NumericUpDown durationUpDown = new NumericUpDown { Name = "durationUpDown", DecimalPlaces = 1, Minimum = 0.1m, Maximum = 3600, Value = 10, Width = 60 };
		private readonly Button scanButton = new Button { Name = "scanButton", Text = "Scan", AutoSize = true };
		private readonly Button streamButton = new Button { Name = "streamButton", Text = "Start streaming", AutoSize = true, Enabled = false };
		private readonly Button stopButton = new Button { Name = "stopButton", Text = "Stop", AutoSize = true, Enabled = false };
		private readonly Button recordButton = new Button { Name = "recordButton", Text = "Record", AutoSize = true, Enabled = false };
		private readonly Button saveButton = new Button { Name = "saveButton", Text = "Save setup...", AutoSize = true };
		private readonly Button loadButton = new Button { Name = "loadButton", Text = "Load setup...", AutoSize = true };

		/// <summary>The sensors the last scan found, as their drivers stream them, by family.</summary>
		private readonly Dictionary<WlSensorManufacturers, WlSensorList> scanned = new Dictionary<WlSensorManufacturers, WlSensorList>();
		private WlYost yost;
		private WlWit wit;
		private WlDelsys delsys;
		private WlQSense qSense;
		private bool streaming;

		/// <summary>Time the Yost dongles are given to answer the scan (the Movella DOTs twice as long).</summary>
		public static int ScanTimeoutMs { get; set; } = 3000;

		public WirelessSensorSetupForm()
		{
			Text = "Wireless sensors";
			Width = 760;
			foreach (ComboBox ports in new[] { donglePortComboBox, witPortComboBox })
				ports.Items.AddRange(SerialPort.GetPortNames());
			var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 64, WrapContents = true };
			bar.Controls.AddRange(new Control[]
			{
				new Label { Text = "Yost dongle port", AutoSize = true }, donglePortComboBox,
				new Label { Text = "Wit port", AutoSize = true }, witPortComboBox, scanButton,
				new Label { Text = "Duration (s)", AutoSize = true }, durationUpDown, streamButton, stopButton, recordButton, saveButton, loadButton,
			});
			Controls.Add(bar);
			scanButton.Click += (s, e) => Scan();
			streamButton.Click += (s, e) => StartStreaming();
			stopButton.Click += (s, e) => StopStreaming();
			recordButton.Click += (s, e) => Record();
			saveButton.Click += (s, e) =>
			{
				using (var dialog = new SaveFileDialog { Filter = "Wireless sensors setup|*.xml", DefaultExt = "xml" })
					if (dialog.ShowDialog(this) == DialogResult.OK)
						SaveSetup(dialog.FileName);
			};
			loadButton.Click += (s, e) =>
			{
				using (var dialog = new OpenFileDialog { Filter = "Wireless sensors setup|*.xml" })
					if (dialog.ShowDialog(this) == DialogResult.OK)
						LoadSetup(dialog.FileName);
			};
			FormClosed += (s, e) => { StopStreaming(); wit?.FreeWit(); };
		}

		protected override IEnumerable GetElements() => thisDoc.WirelessSensors;

		/// <summary>
		/// The sensors scanned stay with the document: closed by the user, the window stops their streaming and
		/// only hides, to show again as it was; it closes with its document.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && thisDoc != null)
			{
				e.Cancel = true;
				StopStreaming();
				Hide();
			}
			else
				base.OnFormClosing(e);
		}

		/// <summary>
		/// Scans each family the preferences enable and merges the sensors found into the document's list. When
		/// none is found, the status window tells what each family failed to find.
		/// </summary>
		public void Scan()
		{
			StopStreaming();
			wit?.FreeWit();
			scanned.Clear();
			var failures = new List<string>();
			Preferences.WirelessSensorsPref prefs = Preferences.WirelessSensors;
			Cursor = Cursors.WaitCursor;
			using (var status = new WlSensorStatusForm(null, "Trying to sync wireless sensors. Please wait."))
			{
				status.Show(this);
				// The Movella DOTs are looked for on their own thread while the other families are scanned.
				WlXsDot dot = null;
				var dotScanned = new ManualResetEventSlim();
				EventHandler<WlXsDotEndScanEventArgs> dotScanComplete = (s, e) => dotScanned.Set();
				if (prefs.EnableMovellaDotSensors)
				{
					dot = WlXsDot.XsDotManager;
					if (dot.Initialize())
					{
						dot.Init(new WlSensorList());
						dot.SensorsScanComplete += dotScanComplete;
						dot.ScanSensors();
					}
					else
					{
						failures.Add("Movella DOT: the connection manager does not start");
						dot = null;
					}
				}
				if (prefs.EnableYostSensors)
				{
					status.MainMessage = "Looking for Yost dongles...";
					ScanFamily(WlSensorManufacturers.Yost, failures, list =>
					{
						if (YostPort.YostPorts == null)
							YostPort.YostPorts = new List<YostPort>();
						string port = donglePortComboBox.Text.Trim();
						if (port.Length > 0 && !YostPort.IsPortUsed(port))
							try
							{
								YostPort.Open(port);
							}
							catch (Exception e)
							{
								failures.Add("Yost: " + port + " does not open (" + e.Message + ")");
							}
						yost = WlSensorList.Yost ?? new WlYost();
						using (var detected = new ManualResetEventSlim())
						{
							if (!yost.Init(list, detected.Set))
								return "Yost: no dongle";
							detected.Wait(ScanTimeoutMs);
						}
						return list.Count == 0 ? "Yost: no sensor answered its dongle" : null;
					});
				}
				if (prefs.EnableWitSensors)
				{
					status.MainMessage = "Looking for Wit sensors...";
					ScanFamily(WlSensorManufacturers.Wit, failures, list =>
					{
						wit = new WlWit();
						if (witPortComboBox.Text.Trim().Length > 0)
							wit.PortNames.Add(witPortComboBox.Text.Trim());
						// The ports of the document's Wit sensors are looked at again.
						wit.PortNames.AddRange(thisDoc.WirelessSensors.OfType<WlWitSensor>().Select(s => s.PortName));
						return wit.Init(list) ? null : "Wit: no sensor streams" + (wit.PortNames.Count > 0 ? " on " + wit.PortNames[0] : "");
					});
				}
				if (prefs.EnableDelsysSensors)
				{
					status.MainMessage = "Looking for a Delsys base station...";
					ScanFamily(WlSensorManufacturers.Delsys, failures, list =>
					{
						delsys = new WlDelsys();
						return delsys.Init(list) ? null : "Delsys: no base station";
					});
				}
				if (prefs.EnableQSenseSensors)
				{
					status.MainMessage = "Looking for QSense dongles...";
					ScanFamily(WlSensorManufacturers.QSense, failures, list =>
					{
						qSense = new WlQSense();
						return qSense.Init(list) ? null : "QSense: no dongle";
					});
				}
				if (dot != null)
				{
					status.MainMessage = "Looking for Movella DOTs...";
					ScanFamily(WlSensorManufacturers.Movella, failures, list =>
					{
						dotScanned.Wait(2 * ScanTimeoutMs);
						dot.SensorsScanComplete -= dotScanComplete;
						foreach (XsPortInfo port in dot.LockedDetectedDots.get())
							list.Add(WlXsDotSensor.CreateFrom(port));
						dot.Init(list);
						return list.Count == 0 ? "Movella DOT: no sensor" : null;
					});
				}
				status.Close();
			}
			Cursor = Cursors.Default;
			FillList();
			thisDoc.UpdateVariablesChange();
			bool found = scanned.Values.Any(list => list.Count > 0);
			streamButton.Enabled = recordButton.Enabled = found;
			if (!found)
				using (var status = new WlSensorStatusForm(failures, "No wireless sensor found."))
					status.ShowDialog(this);
		}

		/// <summary>
		/// Runs the scan of one family into a list of its own, then merges what it found into the document; the
		/// scan answers why it found nothing, or null.
		/// </summary>
		private void ScanFamily(WlSensorManufacturers manufacturer, List<string> failures, Func<WlSensorList, string> scan)
		{
			var list = new WlSensorList();
			string failure;
			try
			{
				failure = scan(list);
			}
			catch (Exception e)
			{
				failure = manufacturer + ": " + e.Message;
			}
			if (failure != null)
				failures.Add(failure);
			lock (list)
			{
				scanned[manufacturer] = list;
				thisDoc.WirelessSensors.UpdateWithScan(list, manufacturer);
			}
		}

		/// <summary>The families that found sensors, with the driver steps of a recording.</summary>
		private IEnumerable<(Action<double> Prepare, Action Start, Action Stop)> Drivers()
		{
			bool Found(WlSensorManufacturers m) => scanned.TryGetValue(m, out WlSensorList list) && list.Count > 0;
			if (Found(WlSensorManufacturers.Yost))
				yield return (yost.PrepareToRecord, yost.Start, yost.Stop);
			if (Found(WlSensorManufacturers.Wit))
				yield return (wit.PrepareToRecord, wit.Start, wit.Stop);
			if (Found(WlSensorManufacturers.Delsys))
				yield return (delsys.PrepareToRecord, delsys.Start, () => { delsys.Stop(); delsys.EndRecording(); });
			if (Found(WlSensorManufacturers.QSense))
				yield return (qSense.PrepareToRecord, qSense.Start, () => { qSense.Stop(); qSense.EndRecording(); });
			if (Found(WlSensorManufacturers.Movella))
			{
				WlXsDot dot = WlXsDot.XsDotManager;
				yield return (d => { if (WlXsDot.ConnectionManager == null) dot.Initialize(); dot.PrepareToRecord(d); }, dot.Start, () => { dot.EndRecording(); dot.Stop(); });
			}
		}

		/// <summary>
		/// The sensors found stream into their channels (for the duration given at most), which the document's
		/// channel variables follow.
		/// </summary>
		public void StartStreaming()
		{
			if (streaming)
				return;
			double duration = (double)durationUpDown.Value;
			foreach (var driver in Drivers().ToList())
			{
				driver.Prepare(duration);
				driver.Start();
			}
			streaming = true;
			RegisterChannelVariables(scanned.Values.SelectMany(list => list));
			scanButton.Enabled = streamButton.Enabled = recordButton.Enabled = false;
			stopButton.Enabled = true;
		}

		public void StopStreaming()
		{
			if (!streaming)
				return;
			foreach (var driver in Drivers().ToList())
				driver.Stop();
			streaming = false;
			scanButton.Enabled = streamButton.Enabled = recordButton.Enabled = true;
			stopButton.Enabled = false;
		}

		/// <summary>
		/// Streams for the duration given, then takes what the sensors recorded into the document's sensors,
		/// whose channels are the document's variables.
		/// </summary>
		public void Record()
		{
			StopStreaming();
			StartStreaming();
			var watch = Stopwatch.StartNew();
			while (watch.Elapsed.TotalSeconds < (double)durationUpDown.Value)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			TakeRecording();
		}

		/// <summary>
		/// Stops the streaming and takes what the sensors recorded into the document's sensors, whose channels
		/// are the document's variables: the end of a recording, from this window or from the capture.
		/// </summary>
		public void TakeRecording()
		{
			if (!streaming)
				return;
			StopStreaming();
			foreach (var family in scanned)
				thisDoc.WirelessSensors.UpdateWithScan(family.Value, family.Key);
			RegisterChannelVariables(thisDoc.WirelessSensors.Where(s => s.IsFound));
			FillList();
			thisDoc.ConfirmNewData(kDocChgReasons.AllDataChanged);
		}

		/// <summary>Writes the setup of the document's sensors to a file.</summary>
		public void SaveSetup(string fileName)
		{
			using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
			{
				writer.WriteStartElement(WlSensorList.XmlElem_WirelessSensors);
				thisDoc.WirelessSensors.PutSetupTo(writer);
				writer.WriteEndElement();
			}
		}

		/// <summary>The document's sensors become those of a setup file, and their channels the document's variables.</summary>
		public void LoadSetup(string fileName)
		{
			StopStreaming();
			using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { IgnoreWhitespace = true }))
				if (reader.ReadToFollowing(WlSensorList.XmlElem_WirelessSensors) && !reader.IsEmptyElement)
				{
					reader.ReadStartElement();
					thisDoc.WirelessSensors.GetSetupFrom(reader);
				}
				else
					thisDoc.WirelessSensors.Clear();
			FillList();
			RegisterChannelVariables(thisDoc.WirelessSensors);
		}

		/// <summary>Each channel of the sensors is a variable of the document, named after its sensor and itself.</summary>
		private void RegisterChannelVariables(IEnumerable<WlSensor> sensors)
		{
			foreach (WlSensor sensor in sensors.ToList())
				for (int i = 0; i < sensor.Count; i++)
				{
					var variable = new CWlChannelVar { Document = thisDoc };
					variable.Init(sensor[i].GetDisplayStr(), sensor[i], null, i);
					thisDoc.RegisterOrReplaceVariable(variable);
				}
			thisDoc.UpdateVariablesChange();
		}
	}
}
