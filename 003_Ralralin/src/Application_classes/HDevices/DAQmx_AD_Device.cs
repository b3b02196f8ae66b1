using Ralralin.DocClasses.AD_Classes;
using System;
using System.Collections.Generic;
using NationalInstruments.DAQmx;


namespace Ralralin.Application_classes.HDevices
{
	/// <summary>
	/// 
	/// </summary>
	public class DAQmx_AD_Device : CAD_Device
	{
		private AITerminalConfiguration terminalConfiguration;

		private Device daqDevice;

		private Task daqTask;

		private bool isRunning;

		private double scanRate;

		private short lastError;

		private long samplesCount;

		/// <summary>
		/// The unscaled reader returns raw integer codes instead of volts, which matches the short
		/// buffers and the raw-bit offsets.
		/// </summary>
		private AnalogUnscaledReader reader;

		/// <summary>
		/// A two-dimensional buffer of raw codes, indexed by channel and then by sample.
		/// </summary>
		private short[,] dataBuffer;

		private int samplesPerSequence;

		private int lastSequence;

		/// <summary>
		/// Holds the buffers kept during feedback acquisition; GetLastSequence and GetDataSequence
		/// index into this list.
		/// </summary>
		private System.Collections.Generic.List<short[,]> sequences;

		/// <summary>
		/// Holds the record flag given to PrepareToFeedback.
		/// </summary>
		private bool recording;

		private List<CADChannel> scannedChannels = new List<CADChannel>();

		private TriggerAndScanConfig triggerConfig = new TriggerAndScanConfig();

		/// <summary>
		/// The constructor is private, so instances are only obtained through the CreateADDevice
		/// factories.
		/// </summary>
		private DAQmx_AD_Device(Device device)
		{
			daqDevice = device;
			deviceName = device.DeviceID;
			AIPhysicalChannels = device.AIPhysicalChannels;
			DOPhysicalChannels = device.DOLines;
			DIPhysicalChannels = device.DOLines;
			terminalConfiguration = AITerminalConfiguration.Rse;
			InitVarDevice();
			converterResolution = device.Resolution;
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="deviceIndex"></param>
		public static DAQmx_AD_Device CreateADDevice(int deviceIndex)
		{
			// No board: no device.
			string[] devices = DaqSystem.Local.Devices;
			if (deviceIndex < 0 || deviceIndex >= devices.Length)
				return null;
			return new DAQmx_AD_Device(DaqSystem.Local.LoadDevice(devices[deviceIndex]));
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="deviceId"></param>
		public static DAQmx_AD_Device CreateADDevice(string deviceId)
		{
			if (Array.IndexOf(DaqSystem.Local.Devices, deviceId) < 0)
				return null;
			return new DAQmx_AD_Device(DaqSystem.Local.LoadDevice(deviceId));
      }

		/// <summary>
		/// 
		/// </summary>
		public Device DAQmxDevice
		{
			get
			{
				return daqDevice;
			}
		}

		/// <summary>
		/// Get the count of <see cref="P:Ralralin.Application_classes.HDevices.DAQmx_AD_Device.VoltageRangesCount">VoltageRangesCount</see> supported by the device.
		/// </summary>
		public override int VoltageRangesCount
		{
			get
			{
				return daqDevice.AIVoltageRanges.Length / 2;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="voltageRangeIdx"></param>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		public override bool GetVoltageLimits(int voltageRangeIdx, ref double minValue, ref double maxValue)
		{
			if (voltageRangeIdx < 0 || voltageRangeIdx >= VoltageRangesCount)
				return false;
			minValue = daqDevice.AIVoltageRanges[2 * voltageRangeIdx];
			maxValue = daqDevice.AIVoltageRanges[2 * voltageRangeIdx + 1];
			return true;
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="voltageRangeIdx"></param>
		public override string GetVoltageRange(int voltageRangeIdx)
		{
			double min = 0, max = 0;
			return GetVoltageLimits(voltageRangeIdx, ref min, ref max) ? MakeVoltageRange(min, max) : null;
      }

		/// <summary>
		/// Acquires <paramref name="nbSamples" /> of <paramref name="channel" /> signal and calculates its mean in raw bits obtained in the AD converter resolution.
		/// </summary>
		/// <param name="channel">An object describing the chanel to get the Offset.</param>
		/// <param name="nbSamples"></param>
		/// <returns>True</returns>
		public override bool CalibrateChannel(CADChannel channel, int nbSamples)
		{
			// The offset is the mean raw value of nbSamples readings of the channel at rest.
			try
			{
				using (Task task = new Task("Calibration"))
				{
					task.AIChannels.CreateVoltageChannel(GetAIPhysicalChannel(channel.channel), channel.Name, terminalConfiguration, channel.VoltageMin, channel.VoltageMax, AIVoltageUnits.Volts);
					task.Timing.ConfigureSampleClock("", Math.Max(1, channel.Frequency), SampleClockActiveEdge.Rising, SampleQuantityMode.FiniteSamples, nbSamples);
					task.Start();
					short[,] data = new AnalogUnscaledReader(task.Stream).ReadInt16(nbSamples);
					long sum = 0;
					for (int i = 0; i < nbSamples; i++)
						sum += data[0, i];
					Offset[channel.channel] = (short)(sum / nbSamples);
				}
				return true;
			}
			catch (DaqException)
			{
				return false;
			}
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="Channels"></param>
		/// <param name="duration"></param>
		/// <param name="tasc"></param>
		public override short PrepareToScan(CChannelArray Channels, double duration, TriggerAndScanConfig tasc)
		{
			return PrepareTask(Channels, duration, tasc, SampleQuantityMode.FiniteSamples);
      }

		/// <summary>
		/// Has the signature required by the Task.Done event, which is raised when the acquisition
		/// task stops.
		/// </summary>
		private void OnTaskDone(object a, TaskDoneEventArgs b)
		{
			isRunning = false;
			if (b.Error != null)
				lastError = -1;
      }

		/// <summary>
		/// 
		/// </summary>
		public override short StartToScan()
		{
			if (daqTask == null)
				return -1;
			try
			{
				timeOfFirstSample = DateTime.Now;
				isRunning = true;
				daqTask.Start();
				return 0;
			}
			catch (DaqException)
			{
				isRunning = false;
				return lastError = -1;
			}
      }

		/// <summary>
		/// 
		/// </summary>
		public override void StopToScan()
		{
			daqTask?.Stop();
			isRunning = false;
      }

		/// <summary>
		/// 
		/// </summary>
		public override bool IsScanStarted()
		{
			return isRunning;
      }

		/// <summary>
		/// 
		/// </summary>
		public override bool IsScanComplete(bool cleanDAQ)
		{
			bool complete = daqTask == null || daqTask.IsDone;
			if (complete && cleanDAQ)
				isRunning = false;
			return complete;
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="timeOut"></param>
		public override void WaitForStopped(double timeOut)
		{
			daqTask?.WaitUntilDone((int)(timeOut * 1000));
			isRunning = false;
      }

		/// <summary>
		/// 
		/// </summary>
		public override double GetAcquiredDuration()
		{
			return daqTask == null || scanRate <= 0 ? 0.0 : daqTask.Stream.TotalSamplesAcquiredPerChannel / scanRate;
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channels"></param>
		/// <param name="fromIm"></param>
		public override void CollectDataAD(CChannelArray channels, int fromIm)
		{
			// Every sample acquired and not read yet goes to the channels, from image fromIm on.
			short[,] data = reader.ReadInt16(-1);
			int count = data.GetLength(1);
			for (int k = 0; k < scannedChannels.Count; k++)
			{
				CADChannel channel = scannedChannels[k];
				if (channel.Buffer == null || channel.Buffer.Length < fromIm + count)
				{
					short[] buffer = new short[fromIm + count];
					if (channel.Buffer != null)
						Array.Copy(channel.Buffer, buffer, Math.Min(channel.Buffer.Length, buffer.Length));
					channel.Buffer = buffer;
				}
				for (int i = 0; i < count; i++)
					channel.Buffer[fromIm + i] = data[k, i];
				channel.nbIm = fromIm + count;
			}
			samplesCount = fromIm + count;
      }

		/// <summary>
		/// 
		/// </summary>
		public override void CleanUp()
		{
			daqTask?.Dispose();
			daqTask = null;
			reader = null;
			isRunning = false;
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="Channels"></param>
		/// <param name="duration"></param>
		/// <param name="tasc"></param>
		/// <param name="record"></param>
		public override short PrepareToFeedback(CChannelArray Channels, double duration, TriggerAndScanConfig tasc, bool record)
		{
			recording = record;
			short error = PrepareTask(Channels, duration, tasc, SampleQuantityMode.ContinuousSamples);
			if (error != 0)
				return error;
			// one sequence a tenth of a second
			samplesPerSequence = Math.Max(1, (int)(scanRate / 10));
			sequences = new List<short[,]>();
			lastSequence = -1;
			daqTask.SampleComplete += OnSampleComplete;
			return 0;
      }

		/// <summary>
		/// Has the signature required by the task's per-sample completion event, used during
		/// feedback acquisition.
		/// </summary>
		private void OnSampleComplete(object a, SampleCompleteEventArgs b)
		{
			// a full sequence is available: it is read and kept
			if (daqTask.Stream.TotalSamplesAcquiredPerChannel - daqTask.Stream.CurrentReadPosition < samplesPerSequence)
				return;
			short[,] sequence = reader.ReadInt16(samplesPerSequence);
			lock (sequences)
			{
				sequences.Add(sequence);
				lastSequence = sequences.Count - 1;
			}
      }

		/// <summary>
		/// 
		/// </summary>
		public override int GetLastSequence()
		{
			return lastSequence;
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channels"></param>
		/// <param name="indexSequence"></param>
		public override void GetDataSequence(CChannelArray channels, int indexSequence)
		{
			short[,] sequence;
			lock (sequences)
				sequence = sequences[indexSequence];
			for (int k = 0; k < scannedChannels.Count; k++)
				for (int i = 0; i < sequence.GetLength(1); i++)
					scannedChannels[k].RecordFBData(sequence[k, i]);
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channels"></param>
		/// <param name="samplesCount"></param>
		public override void StoreDataAD(CChannelArray channels, long samplesCount)
		{
			// The recorded sequences become the channels' data.
			if (!recording)
				return;
			int count;
			lock (sequences)
				count = (int)Math.Min(samplesCount, (long)sequences.Count * samplesPerSequence);
			for (int k = 0; k < scannedChannels.Count; k++)
			{
				CADChannel channel = scannedChannels[k];
				channel.Buffer = new short[count];
				for (int i = 0; i < count; i++)
					channel.Buffer[i] = sequences[i / samplesPerSequence][k, i % samplesPerSequence];
				channel.nbIm = count;
			}
			this.samplesCount = count;
      }

		/// <summary>
		/// One task for the acquired channels at the frequency of the first, for duration seconds (finite) or until
		/// stopped (continuous), started by the trigger line when the trigger is external.
		/// </summary>
		private short PrepareTask(CChannelArray Channels, double duration, TriggerAndScanConfig tasc, SampleQuantityMode mode)
		{
			CleanUp();
			scannedChannels = new List<CADChannel>();
			foreach (CADChannel channel in Channels)
				if (channel.Acquire)
					scannedChannels.Add(channel);
			if (scannedChannels.Count == 0)
				return lastError = -1;
			try
			{
				daqTask = new Task("AI " + deviceName);
				foreach (CADChannel channel in scannedChannels)
					daqTask.AIChannels.CreateVoltageChannel(GetAIPhysicalChannel(channel.channel), channel.Name, terminalConfiguration,
						channel.VoltageMin, channel.VoltageMax, AIVoltageUnits.Volts);
				scanRate = scannedChannels[0].Frequency;
				int samples = (int)Math.Round(duration * scanRate);
				daqTask.Timing.ConfigureSampleClock("", scanRate, SampleClockActiveEdge.Rising, mode, samples);
				if (tasc != null && tasc.TriggerMode != TriggerAndScanMode.intern)
					daqTask.Triggers.StartTrigger.ConfigureDigitalEdgeTrigger(GetDevicePrefix() + "PFI" + tasc.TriggerLine,
						tasc.TriggerMode == TriggerAndScanMode.externRisingEdge ? DigitalEdgeStartTriggerEdge.Rising : DigitalEdgeStartTriggerEdge.Falling);
				daqTask.Done += OnTaskDone;
				if (mode == SampleQuantityMode.FiniteSamples)
				{
					foreach (CADChannel channel in scannedChannels)
						channel.nbIm = samples;
					Channels.ReserveRequiredSize();
				}
				reader = new AnalogUnscaledReader(daqTask.Stream);
				samplesCount = 0;
				return lastError = 0;
			}
			catch (DaqException)
			{
				CleanUp();
				return lastError = -1;
			}
		}

		private string GetDevicePrefix()
		{
			return "/" + deviceName + "/";
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="PFIsource"></param>
		/// <param name="signalMode"></param>
		public override short SetExternTrigger(int PFIsource, TriggerAndScanMode signalMode)
		{
			triggerConfig.TriggerLine = PFIsource;
			triggerConfig.TriggerMode = signalMode;
			return 0;
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="signalMode"></param>
		public override short SetExternTrigger(TriggerAndScanMode signalMode)
		{
			triggerConfig.TriggerMode = signalMode;
			return 0;
      }

		/// <summary>
		/// 
		/// </summary>
		public override int DOCount
		{
			get
			{
				return DOPhysicalChannels.Length;
			}
		}

		/// <summary>
		/// Set the capture signal.
		/// </summary>
		/// <param name="on"></param>
		public override void SetCaptureSignal(bool on)
		{
			if (DOCount > 0)
				WriteDIOLine(0, (short)(on ? 1 : 0));
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="line"></param>
		/// <param name="state"></param>
		public override short WriteDIOLine(short line, short state)
		{
			try
			{
				using (Task task = new Task("DO"))
				{
					task.DOChannels.CreateChannel(GetDOPhisicalChannel(line), "", ChannelLineGrouping.OneChannelForEachLine);
					new DigitalSingleChannelWriter(task.Stream).WriteSingleSampleSingleLine(true, state != 0);
				}
				return 0;
			}
			catch (Exception)
			{
				return -1;
			}
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="line"></param>
		/// <param name="state"></param>
		public override short ReadDIOLine(short line, out short state)
		{
			state = 0;
			try
			{
				using (Task task = new Task("DI"))
				{
					task.DOChannels.CreateChannel(GetDOPhisicalChannel(line), "", ChannelLineGrouping.OneChannelForEachLine);
					state = (short)(new DigitalSingleChannelReader(task.Stream).ReadSingleSampleSingleLine() ? 1 : 0);
				}
				return 0;
			}
			catch (Exception)
			{
				return -1;
			}
      }
	}
}
