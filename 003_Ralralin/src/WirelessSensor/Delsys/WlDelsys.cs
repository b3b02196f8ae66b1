/*
 * Tracks one base station and a recording session for the Delsys sensors in a shared sensor list.
 * Init stores the list and, when a base station is held, builds a pipeline and configures it.
 * PrepareToRecord resets the counters and derives the expected frame count, Start stamps the start
 * time, and Stop marks the session done. IsRecordingFinished combines the stop flag with the
 * counters, so calls run in the order Init, PrepareToRecord, Start, then Stop.
 */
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
	public class WlDelsys
	{
		/// <summary>
		/// Static, so every instance shares the same base station; DelsysDevice exposes it.
		/// </summary>
		private static IDelsysDevice delsysDevice;

		private Pipeline pipeline;

		private ITransformManager transformManager;

		private bool recordingFinished;

		private int recordedFrames;

		private int expectedFrames;

		/// <summary>
		/// The base station found, null while none is.
		/// </summary>
		public static IDelsysDevice DelsysDevice
		{
			get
			{
				return delsysDevice;
			}
		}

		public WlSensorList WirelessSensors
		{
			get;
			set;
		}

		public DateTime StartTime
		{
			get;
			private set;
		}

		/// <summary>
		/// True once the frames expected for the recording have come, or the recording was stopped.
		/// </summary>
		public bool IsRecordingFinished
		{
			get
			{
				// The expectedFrames > 0 guard matters when no activated Delsys sensor was
				// prepared: expected stays 0, and only Stop can end the session.
				return recordingFinished || (expectedFrames > 0 && recordedFrames >= expectedFrames);
			}
		}

		public event EventHandler SensorsScanComplete;

		public WlDelsys()
		{
		}

		/// <summary>
		/// Takes the list the sensors of the base station join; false when no base station is found.
		/// </summary>
		public bool Init(WlSensorList wirelessSensors)
		{
			WirelessSensors = wirelessSensors;
			// WirelessSensors is already stored even when this returns false.
			if (delsysDevice == null)
				return false;
			pipeline = CreateDelsysPipeline(delsysDevice);
			// A preference of zero or below falls back to a throughput of 2.
			ConfigurePipeline(Application_classes.Preferences.WirelessSensors.DelsysFrameThroughput > 0 ? Application_classes.Preferences.WirelessSensors.DelsysFrameThroughput : 2);
			return pipeline != null;
		}

		public static Pipeline GetPipeline(IDelsysDevice device)
		{
			// A null device gives a null pipeline, which CreateDelsysPipeline and Init pass on as
			// failure.
			return device == null ? null : new Pipeline();
		}

		public Pipeline CreateDelsysPipeline(IDelsysDevice ds)
		{
			pipeline = GetPipeline(ds);
			if (pipeline != null)
				SetupPipelineEvents();
			return pipeline;
		}

		public void FreeDelsys()
		{
			// Drops both references, so Init must run again before the pipeline is used.
			pipeline = null;
			transformManager = null;
		}

		private void SetupPipelineEvents()
		{
		}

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

		public void PrepareToRecord(double duration)
		{
			recordingFinished = false;
			recordedFrames = 0;
			expectedFrames = 0;
			// A null list is treated as empty, so nothing is prepared and expectedFrames stays 0.
			foreach (WlSensor sensor in WirelessSensors ?? new WlSensorList())
				if (sensor.IsDelsysModel && sensor.IsActivated)
				{
					sensor.PrepareToRecord(duration);
					// The fastest sensor sets the target: for 2.5 s, a 30 Hz sensor needs 75
					// frames and a 148 Hz sensor needs 370, so expectedFrames becomes 370.
					expectedFrames = Math.Max(expectedFrames, (int)Math.Ceiling(duration * sensor.DataFrequency));
				}
		}

		public void EndRecording()
		{
			// Covers every Delsys-model sensor, activated or not, unlike PrepareToRecord.
			foreach (WlSensor sensor in WirelessSensors ?? new WlSensorList())
				if (sensor.IsDelsysModel)
					sensor.Channels.ForEach(c => c.EndRecording());
		}

		public void Start()
		{
			StartTime = DateTime.Now;
			recordingFinished = false;
		}

		public void Stop()
		{
			// Ends the session whatever the frame counts are.
			recordingFinished = true;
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
