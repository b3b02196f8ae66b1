using Ralralin.DocClasses.AD_Classes;
using Microsoft.Win32;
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

		/// <summary>
		/// The constructor is private, so instances are only obtained through the CreateADDevice
		/// factories.
		/// </summary>
		private DAQmx_AD_Device(Device device)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="deviceIndex"></param>
		public static DAQmx_AD_Device CreateADDevice(int deviceIndex)
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="deviceId"></param>
		public static DAQmx_AD_Device CreateADDevice(string deviceId)
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		public Device DAQmxDevice
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Get the count of <see cref="P:Ralralin.Application_classes.HDevices.DAQmx_AD_Device.VoltageRangesCount">VoltageRangesCount</see> supported by the device.
		/// </summary>
		public override int VoltageRangesCount
		{
			get
			{
				return 0;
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
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="voltageRangeIdx"></param>
		public override string GetVoltageRange(int voltageRangeIdx)
		{
			return null;
		}

		/// <summary>
		/// Acquires <paramref name="nbSamples" /> of <paramref name="channel" /> signal and calculates its mean in raw bits obtained in the AD converter resolution.
		/// </summary>
		/// <param name="channel">An object describing the chanel to get the Offset.</param>
		/// <param name="nbSamples"></param>
		/// <returns>True</returns>
		public override bool CalibrateChannel(CADChannel channel, int nbSamples)
		{
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="Channels"></param>
		/// <param name="duration"></param>
		/// <param name="tasc"></param>
		public override short PrepareToScan(CChannelArray Channels, double duration, TriggerAndScanConfig tasc)
		{
			return 0;
		}

		/// <summary>
		/// Has the signature required by the Task.Done event, which is raised when the acquisition
		/// task stops.
		/// </summary>
		private void OnTaskDone(object a, TaskDoneEventArgs b)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public override short StartToScan()
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		public override void StopToScan()
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public override bool IsScanStarted()
		{
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		public override bool IsScanComplete(bool cleanDAQ)
		{
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="timeOut"></param>
		public override void WaitForStopped(double timeOut)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public override double GetAcquiredDuration()
		{
			return 0.0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channels"></param>
		/// <param name="fromIm"></param>
		public override void CollectDataAD(CChannelArray channels, int fromIm)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public override void CleanUp()
		{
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
			return 0;
		}

		/// <summary>
		/// Has the signature required by the task's per-sample completion event, used during
		/// feedback acquisition.
		/// </summary>
		private void OnSampleComplete(object a, SampleCompleteEventArgs b)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public override int GetLastSequence()
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channels"></param>
		/// <param name="indexSequence"></param>
		public override void GetDataSequence(CChannelArray channels, int indexSequence)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channels"></param>
		/// <param name="samplesCount"></param>
		public override void StoreDataAD(CChannelArray channels, long samplesCount)
		{
		}

		private string GetDevicePrefix()
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="PFIsource"></param>
		/// <param name="signalMode"></param>
		public override short SetExternTrigger(int PFIsource, TriggerAndScanMode signalMode)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="signalMode"></param>
		public override short SetExternTrigger(TriggerAndScanMode signalMode)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		public override int DOCount
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Set the capture signal.
		/// </summary>
		/// <param name="on"></param>
		public override void SetCaptureSignal(bool on)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="line"></param>
		/// <param name="state"></param>
		public override short WriteDIOLine(short line, short state)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="line"></param>
		/// <param name="state"></param>
		public override short ReadDIOLine(short line, out short state)
		{
			// An out parameter must be assigned before returning, so state is set to 0 even when
			// the read is not performed.
			state = 0;
			// This returns -1 where the base class returns 0, so callers must check the return
			// code before using state.
			return -1;
		}
	}
}
