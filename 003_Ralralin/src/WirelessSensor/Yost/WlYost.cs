using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Timers;
using Ralralin.Utility_classes;

namespace Ralralin.WirelessSensor.Yost
{
	/// <summary>
	/// Driver for one Yost wireless system. Its channel lists come from the WlSensorList set as
	/// WirelessSensors, which PrepareToRecord and Stop walk without a null check.
	/// </summary>
	public class WlYost
	{
		private List<YostPort> ports = null;

		private System.Timers.Timer recTimer;   // Used to wait during Start and Stop 
												//  while certain things happen.
		private Action doSensorsDetected;
		private WlSensorList wirelessSensors;

		private List<WlYostSensor> pollSensors;
		private Stopwatch clock;
		private bool fastLogStarted;

		public WlYost() { }

		/// <summary>
		/// Opens the dongles' ports, then asks each dongle (and each port the program already holds) for its serial
		/// number and for the sensor at each logical id. The sensors join wirelessSensors as the replies come;
		/// doOnSensorsDetected runs when a dongle has answered for all of its ids. False when there is no port.
		/// </summary>
		public bool Init(WlSensorList wirelessSensors, Action doOnSensorsDetected)
		{
			WirelessSensors = wirelessSensors;
			doSensorsDetected = doOnSensorsDetected;
			WlSensorList.Yost = this;
			if (YostPort.YostPorts == null)
				YostPort.YostPorts = new List<YostPort>();
			foreach (var dongle in GetDongles())
			{
				if (YostPort.IsPortUsed(dongle.PortName))
					continue;
				try
				{
					YostPort.Open(dongle.PortName);
				}
				catch (Exception e)
				{
					Log.Debug("Yost dongle {0} ({1}) does not open: {2}", dongle.PortName, dongle.Name, e.Message);
				}
			}
			ports = new List<YostPort>(YostPort.YostPorts);
			foreach (YostPort port in ports)
			{
				port.CommandReceivedInStream -= YostSensorCommandReceived;
				port.CommandReceivedInStream += YostSensorCommandReceived;
				port.Listening = true;
				port.SendDongleCommand(YostDongleCmds.GetSN);
			}
			return ports.Count > 0;
		}

		/// <summary>
		/// Free open USB/serial ports. If any USB/serial devices are open which do not belong
		/// to us, QuabeVex is unable to read any sensor data. This method, which may be called by
		/// the user in case of sensor sync failure, releases any COM/USB ports in use by YOST.
		/// This handles the vast majority of cases in which the user experiences sync errors
		/// involving YOST dongle(s).
		/// </summary>
		public void FreePorts()
		{
			// Ports stay null until opened, so calling this before any port is opened does
			// nothing.
			if (ports != null)
			{
				foreach (YostPort p in ports)
				{
					p.Close();
				}
			}
		}

		/// <summary>The sensors stream at the rate the program sets.</summary>
		public bool VariableFrequency => true;

		/// <summary>The ports the sensors stream through.</summary>
		public List<YostPort> DataServers => YostPort.YostPorts;

		public WlSensorList WirelessSensors
		{
			get => wirelessSensors;
			private set => wirelessSensors = value;
		}

		/// <summary>
		/// The serial ports the system names as dongles; empty where the system has no device query.
		/// </summary>
		public static List<(string PortName, string Name)> GetDongles()
		{
			var dongles = new List<(string PortName, string Name)>();
			try
			{
				using (var searcher = new ManagementObjectSearcher("SELECT DeviceID, Name FROM Win32_SerialPort"))
					foreach (ManagementObject port in searcher.Get())
						if (port["Name"]?.ToString().IndexOf("Dongle", StringComparison.OrdinalIgnoreCase) >= 0)
							dongles.Add((port["DeviceID"].ToString(), port["Name"].ToString()));
			}
			catch (Exception e)
			{
				// No device query on this system.
				Log.Debug("Yost dongles are not listed: {0}", e.Message);
			}
			return dongles;
		}

		private void prepareSensorPolling()
		{
		}

		void replotKalmanTimerFnc(object sender, ElapsedEventArgs e)
		{
		}

		/// <summary>
		/// Called at the end of PrepareToRecord, which stores fields indicating which channels
		/// are to remain active during recording.
		/// </summary>
		/// <param name="duration">Next recording duration in seconds.</param>
		public void PrepareToRecord(double duration)
		{
			// Prepare the sensors and their channels for recording.
			wirelessSensors.ForEach(s => s.PrepareToRecord(duration));

			// We cannot write unless the output has been disabled earlier, which is handled
			// in Stop. Thus we write AHRS enable flags and values during PrepareToRecord
			// rather than waiting for Start.
			if (WlYostSensor.YostEmbeddedAlgorithm == YostFilterMode.IMU)
				wirelessSensors.ForEach(ss => ((WlYostSensor)ss).WriteAHRS());
		}

		/// <summary>
		/// Called at the end of each recording.
		/// </summary>
		public void EndRecording()
		{
		}

		/// <summary>
		/// Get recording state.
		/// </summary>
		/// <returns>True if late start and end of recording completed, false otherwise.</returns>
		public bool IsRecordingFinished => true;

		/// <summary>
		/// Start the sensor running.
		/// </summary>
		public void Start()
		{
			// Wait until the recording timer has stopped.
			while (recTimer != null && recTimer.Enabled) { }
			wirelessSensors.ForEach(s => ((WlYostSensor)s).StartStreaming());
		}

		private void turnOnPolling()
		{
		}

		/// <summary>
		/// Called at the beginning of the end-of-recording wait period. Resets the fast logging
		/// flag and ends recording on all channels.
		/// </summary>
		public void Stop()
		{
			// Cleared before the channels end recording, so the fast logging state never outlives
			// the current recording.
			fastLogStarted = false;
			wirelessSensors.ForEach(s => ((WlYostSensor)s).Stop());

			// Each channel copies its samples into recordedData here, so Stop must run before any
			// of that data is read or saved.
			wirelessSensors.ForEach(s => s.Channels.ForEach(c => c.EndRecording()));
		}

		#region Event handlers

		private void YostSensorCommandReceived(object sender, YostCommandReceivedEventArgs e)
		{
			Log.Debug("-YostSensorCommandReceived-" + e.Command.ToString());
			byte[] receivedData = e.Data;
			YostPort dongle = sender as YostPort;
			switch (e.Command)
			{
				case (byte)YostDongleCmds.GetSN:
					if (!e.Succeeded)
						break;
					dongle.DongleSN = BitConverter.ToInt32(receivedData, 0);
					dongle.RequestSerialAt(0);
					break;
				case (byte)YostDongleCmds.GetSNatID:
					{
						byte id = dongle.SerialRequestId;
						int sid = e.Succeeded ? BitConverter.ToInt32(receivedData, 0) : 0;
						if (sid != 0)
						{
							var info = new YostSensorInfoChecked(id, sid, dongle.DongleSN);
							WlYostSensor sensor = WlYostSensor.CreateFrom(info) ?? new WlYostSensor(WlSensorModels.YOST_WIRELESS, sid);
							WlPool.Instance.Add(sensor);
							sensor.Connect(dongle, info);
							lock (wirelessSensors)
								wirelessSensors.Add(sensor);
						}
						if (id + 1 < WlYostSensor.MaxSensorsByDongle)
							dongle.RequestSerialAt((byte)(id + 1));
						else
							doSensorsDetected?.Invoke();
					}
					break;
				default:
					// The command is matched in the default branch so the byte value of the enum
					// can be compared with the received command.
					if (e.Command == (byte)GenuineXbusMessage.WIRELESS_MASTER_READ_IRAT_COMMAND)
					{
						// The sender is expected to be a YostPort. Any other sender gives a null
						// port and a NullReferenceException on the next line.
						YostPort port = sender as YostPort;
						Log.Debug("IRAT readings received: {0} count={1}",
							port.ComPortNamePnP, receivedData.Length);
						foreach (var item in receivedData)
							Log.Debug("{0} ", item);
						break;
					}

					break;
			}
		}

		private void YostSensorMessageReceived(WlSensor sensor)
		{
			Log.Debug("YostSensorMessageReceived");
		}

		#endregion
	}


}
