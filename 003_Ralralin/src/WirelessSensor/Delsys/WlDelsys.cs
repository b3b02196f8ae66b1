using System;
using DelsysAPI;
using DelsysAPI.Components;
using DelsysAPI.Components.TrignoRf;
using DelsysAPI.Configurations;
using DelsysAPI.Contracts;
using DelsysAPI.DelsysDevices;
using DelsysAPI.Events;
using DelsysAPI.Pipelines;
using DelsysAPI.Transforms;

namespace Ralralin.WirelessSensor.Delsys
{
	/// <summary>
	/// Wraps one Delsys device session; the device field is static, so it is shared by every
	/// instance.
	/// </summary>
	public class WlDelsys
	{
		private static IDelsysDevice delsysDevice;

		private Pipeline pipeline;

		private ITransformManager transformManager;

		private bool recordingFinished;

		private int recordedFrames;

		private int expectedFrames;

		/// <summary>
		/// Always returns null as written, whatever the static field holds.
		/// </summary>
		public static IDelsysDevice DelsysDevice
		{
			get
			{
				return null;
			}
		}

		public WlSensorList WirelessSensors
		{
			get;
			set;
		}

		public DateTime StartTime
		{
			get
			{
				return default(DateTime);
			}
		}

		/// <summary>
		/// Always reports true, so callers waiting on it never block.
		/// </summary>
		public bool IsRecordingFinished
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Raised for listeners once a component scan completes.
		/// </summary>
		public event EventHandler SensorsScanComplete;

		public WlDelsys()
		{
		}

		/// <summary>
		/// Always returns true and leaves the sensor list unchanged.
		/// </summary>
		public bool Init(WlSensorList wirelessSensors)
		{
			return true;
		}

		public static Pipeline GetPipeline(IDelsysDevice device)
		{
			return null;
		}

		public Pipeline CreateDelsysPipeline(IDelsysDevice ds)
		{
			return null;
		}

		public void FreeDelsys()
		{
		}

		private void SetupPipelineEvents()
		{
		}

		/// <summary>
		/// By default, two frames are delivered per throughput step unless the caller passes
		/// another value.
		/// </summary>
		public void ConfigurePipeline(int frameThroughput = 2)
		{
		}

		private void ConfigureTransforms()
		{
		}

		private OutputConfig CreateOutputConfig()
		{
			return null;
		}

		/// <summary>
		/// The duration is in the units the caller uses for recording length.
		/// </summary>
		public void PrepareToRecord(double duration)
		{
		}

		public void EndRecording()
		{
		}

		public void Start()
		{
		}

		public void Stop()
		{
		}

		private void OnComponentScanCompleted(object sender, ComponentScanCompletedEventArgs e)
		{
		}

		private void OnComponentNotResponding(object sender, ComponentNotRespondingArgs e)
		{
		}

		private void OnComponentRemoved(object sender, ComponentRemovedEventArgs e)
		{
		}

		private void OnComponentLost(object sender, ComponentLostEventArgs e)
		{
		}

		private void OnComponentAdded(object sender, ComponentAddedEventArgs e)
		{
		}

		private void OnCollectionStarted(object sender, CollectionStartedEvent e)
		{
		}

		private void OnComponentDataReady(object sender, ComponentDataReadyEventArgs e)
		{
		}

		private void OnCollectionComplete(object sender, CollectionCompleteEvent e)
		{
		}
	}
}
