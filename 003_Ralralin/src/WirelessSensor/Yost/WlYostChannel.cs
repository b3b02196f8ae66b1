using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Ralralin.WirelessSensor.Yost
{
	/// <summary>
	/// A single communications channel of a YOST RF wireless sensor.
	/// </summary>
	public class WlYostChannel : WlChannel
	{
		private List<float> dataTracker = null;

		/// <summary>
		/// Back memory for DiagnosticData property.
		/// </summary>
		protected List<float> recordedData;

		/// <summary>
		/// Pointer to preallocated buffer which holds sampled data during recording.
		/// </summary>
		protected float[] FBdata;

		/// <summary>
		/// Single.MinValue is a marker meaning no sample has been seen yet.
		/// </summary>
		private float previousData = Single.MinValue;

		private List<bool> lostFlags = null;

		/// <summary>
		/// Back memory for LostFlags property.
		/// </summary>
		protected List<bool> recordedLostFlags;

		/// <summary>
		/// Pointer to preallocated buffer which holds whether the data is lost w.r.t its succesor,
		/// Holds data corresponding to data[i] in the same index.
		/// </summary>
		protected bool[] FBlostFlags;

		/// <summary>
		/// Number of data items for which we expect to record.
		/// </summary>
		protected int expectedDataCount;

		/// <summary>
		/// Length of FBdata and FBlostFlags.
		/// </summary>
		protected const int FBdataLength = 1000;

		/// <summary>
		/// Index into FBdata and FBlostFlags buffers.
		/// </summary>
		protected int FBDataIdx;

		private int recordingNumber = 0;

		/// <summary>
		/// Nominal recording start and stop times.
		/// </summary>
		protected DateTime startTime, stopTime;

		/// <summary>
		/// Fixed at construction from the channel type. A later change of type does not update it.
		/// </summary>
		private readonly bool isIMU = false;

		private float[] seq_data;

		private float[] missing_sequences;

		/// <summary>
		/// Sequence number and time (ms) of each sample in dataTracker, slot by slot.
		/// </summary>
		protected List<float> sequenceTracker, massDataTracker;

		/// <summary>
		/// Time of LateStartTimeBase at which the current recording started.
		/// </summary>
		public static TimeSpan LateStartTimeOffsetTime { get; private set; }


		public const string XmlElem_WlYostChannel = "WlYostChannel";

		/// <summary>
		/// Create an empty channel.
		/// </summary>
		protected WlYostChannel() { }

		/// <summary>
		/// Create a channel of one of the derived kinds, whose type follows from the kind.
		/// </summary>
		protected WlYostChannel(WlYostSensor ownerSensor, int channelIndex = 0, WlSensorAxis axis = WlSensorAxis.NONE)
				: base(ownerSensor, WlChannelTypes.NONE, channelIndex, axis)
		{
			channelType = this is WlYostAcceleroChannel ? WlChannelTypes.kAccelerometers
					: this is WlYostGyroChannel ? WlChannelTypes.kGyroscope
					: this is WlYostMagnetoChannel ? WlChannelTypes.kMagnetometers
					: this is WlYostQuaternionChannel ? WlChannelTypes.kQuaternions
					: WlChannelTypes.kEulerAngles;
			isIMU = true;
		}

		public new WlYostSensor OwnerSensor => base.OwnerSensor as WlYostSensor;

		public WlYostSensor YostWlSensor => OwnerSensor;

		/// <summary>
		/// Create a channel belonging to the specified sensor.
		/// </summary>
		/// <param name="ownerSensor">Sensor instance that owns this channel.</param>
		public WlYostChannel(WlYostSensor ownerSensor,
				WlChannelTypes channelType)
				: this(ownerSensor, channelType, 0)
		{ }

		public WlYostChannel(WlYostSensor ownerSensor,
								WlChannelTypes channelType, int channelIndex)
				: this(ownerSensor, channelType, channelIndex, WlSensorAxis.NONE)
		{ }

		/// <summary>
		/// Create a channel for the specified axis belonging to the specified sensor.
		/// </summary>
		public WlYostChannel(WlYostSensor ownerSensor,
								WlChannelTypes channelType, int channelIndex, WlSensorAxis axis)
				: base(ownerSensor, channelType, channelIndex, axis)
		{
			// Determine if this is an IMU channel for any size on the associated sensor.
			isIMU = (channelType == WlChannelTypes.kAccelerometers
					|| channelType == WlChannelTypes.kGyroscope
					|| channelType == WlChannelTypes.kMagnetometers
					|| channelType == WlChannelTypes.kQuaternions
					|| channelType == WlChannelTypes.kRotationMatrix
					|| channelType == WlChannelTypes.kTemperature
					|| channelType == WlChannelTypes.kEulerAngles
					|| channelType == WlChannelTypes.kRssi
					|| channelType == WlChannelTypes.kLinearAcceleration
					|| channelType == WlChannelTypes.kFreeAcceleration);
		}

		protected override void Init()
		{
			base.Init();
			if (OwnerSensor != null)
				Ralralin.Utility_classes.Log.Debug("Init: " + OwnerSensor.SensorType.ToString() + " : " + ChannelType.ToString());
			else
				Ralralin.Utility_classes.Log.Debug("Init: Unkown : " + ChannelType.ToString());

			// Every buffer below has room for FBdataLength (1000) samples, so a larger expected
			// count has to fail here rather than overrun later.
			expectedDataCount = DataCount;
			if (expectedDataCount > FBdataLength)
				throw new Exception("WlChange11::Init: insufficient space in data buffer.");
			// One slot per sample, and one past the last for samples beyond the expected count.
			sequenceTracker = new List<float>();
			massDataTracker = new List<float>();
			seq_data = new float[FBdataLength + 1];
			missing_sequences = new float[FBdataLength + 1];
			dataTracker = new List<float>();
			lostFlags = new List<bool>();
			FBdata = new float[FBdataLength];
			FBlostFlags = new bool[FBdataLength];
			// Empty until EndRecording fills it: till then the samples read are those streamed.
			recordedData = new List<float>();
			recordedLostFlags = new List<bool>((new bool[FBdataLength]));
		}

		/// <summary>
		/// Get the number of data points which this channel generates during a recording.
		/// </summary>
		public override int DataCount => ((WlYostSensor)OwnerSensor).ExpectedDataCount;

		public override object RawData => null;	// Not applicable.

		public override bool FrequencyIsProgrammable => ((WlYost)OwnerSensor.OwnerMonitorController).VariableFrequency
				// Assume that if external hardware clock is not in use, then the
				//  input is enabled by the internal conversion start pulse at
				//  the user-programmable sampling frequency.
				&& ((WlYostSensor)OwnerSensor).Frequency == null;

		/// <summary>
		/// Get or set the input sample rate for this channel: the rate its sensor streams at.
		/// </summary>

		public override float Frequency
		{
			get => OwnerSensor.DataFrequency;
			set { return; /* To be ignored anyway, controlled at the sensor level. */ }
		}

		/// <summary>
		/// Read/write the low scaling factor array for this channel.
		/// </summary>
		public override float[] ScaleMinValues
		{
			get => null;
			set => throw new NotSupportedException("WlYostChannel::ScaleMinValues - field value is immutable.");
		}

		/// <summary>
		/// Read/write the high scaling factor array for this channel.
		/// </summary>
		public override float[] ScaleMaxValues
		{
			get => null;
			set => throw new NotSupportedException("WlYostChannel::ScaleMaxValues - field value is immutable.");
		}

		/// <summary>
		/// Called at the end of SensorForDaq::PrepareToRecord to perform any channel-specific recording setup.
		/// </summary>
		/// <param name="duration">The presumptive duration of the upcoming recording, in seconds.</param>
		public override void PrepareToRecord(double duration)
		{
			// A new recording starts from empty buffers.
			Init();
			// Zero is passed to the base on purpose. The sample count comes from the sensor's
			// ExpectedDataCount, not from the duration.
			base.PrepareToRecord(0);

			// Recompute to allow for the possibility that sensor frequency has been changed after constructor invocation.
			expectedDataCount = DataCount;
			// Checked again because the sensor frequency may have changed after Init, and the
			// buffers stay fixed at 1000 entries.
			if (expectedDataCount > FBdataLength)
				throw new Exception(ChannelType.ToString() + $"::PrepareToRecord: Too many data points coming in expected: {expectedDataCount}, arrived: {FBDataIdx}?");

			// Reset data pointers.
			dataIdx = -1;               // Value returned by wlSensor.GetDataCount.
			FBDataIdx = 0;              // Next open FBdata array element.

			// Initialize all FBdata array elements so that
			//  we can see if any are not written to (later, in EndRecording).
			for (int i = 0; i < FBdataLength; i++)
				FBdata[i] = float.NaN;

			var yel = OwnerSensor as WlYostSensor;
			startTime = stopTime = DateTime.MinValue;
			Ralralin.Utility_classes.Log.Debug("Pre recording finish");
			LateStart();

			// Assumes the monitor controller has at least one data server. First() throws when
			// there are none.
			OwnerSensor.OwnerMonitorController.DataServers.First().recordingSw.Start(); // for debugging. 
		}

		/// <summary>
		/// Do cleanup after a recording is finished.
		/// </summary>
		public override void EndRecording()
		{
			// The dongle's reader may still push a sample in flight: the two take turns.
			lock (this)
			if (dataTracker?.Count > 0)
			{
				// Filled with 1000 zeros, so the samples can be assigned by index without calling Add.
				recordedData.AddRange(new float[FBdataLength]);
				// FBDataIdx points at the next free slot, so after this decrement it is the last
				// written index. It must not exceed the length of dataTracker.
				FBDataIdx--;
				int i = recordingNumber;
				int j = FBDataIdx;
				// Copies from the end back to index 0. Each copied value is compared with its
				// later neighbour, and a run of equal nonzero values is logged as an alignment
				// problem.
				recordedData[j] = dataTracker[j];
				recordedLostFlags[j] = lostFlags[j];

				while (j > 0)
				{
					recordedData[--j] = dataTracker[j];
					recordedLostFlags[j] = lostFlags[j];

					if ((recordedData[j] == recordedData[j + 1]) && recordedData[j]!= 0)
					{ // for debugging.
						Ralralin.Utility_classes.Log.Debug("Problem with data alignment: " + recordingNumber.ToString());
						Ralralin.Utility_classes.Log.Debug("dataTracker: " + obj2string(dataTracker));
						Ralralin.Utility_classes.Log.Debug("recordedData: " + obj2string(recordedData));
						Ralralin.Utility_classes.Log.Debug("Problemed Channel: " + ChannelType + ChannelIndex.ToString() + Axis);
						Ralralin.Utility_classes.Log.Debug("Channelcount: " + recordingNumber);
						Ralralin.Utility_classes.Log.Debug("Sequence count: " + ((WlYostChannel)OwnerSensor.Channels[0]).FBDataIdx);
						Ralralin.Utility_classes.Log.Debug("if no problem was found on alignment the current channel:" + ((WlYostChannel)OwnerSensor.Channels[0]).dataTracker?.Count);
						Ralralin.Utility_classes.Log.Debug("FBDataIdx should be the same across both: current " + FBDataIdx + "sequences: " + ((WlYostChannel)OwnerSensor.Channels[0]).FBDataIdx);
						Ralralin.Utility_classes.Log.Debug("dataTracker should be the same across both: current " + dataTracker.Count + " sequences: " + ((WlYostChannel)OwnerSensor.Channels[0]).dataTracker?.Count);
						Ralralin.Utility_classes.Log.Debug("if everything breaks: delete this log, revert the change on yost channel, and run again. The problem resolves itself sometimes");
					}
					Ralralin.Utility_classes.Log.Debug(recordedData[j].ToString());
				}
				j = FBDataIdx + 1;
				// Any slots between the last received sample and the expected count are filled
				// with NaN and marked lost.
				while (j < expectedDataCount)
				{
					recordedData[j] = float.NaN;
					recordedLostFlags[j] = true;
					++j;
				}

				FBDataIdx = dataCount;
				PostprocessData();
				float[] targetArray = new float[expectedDataCount];
				try
				{
					Ralralin.Utility_classes.Log.Debug(recordingNumber + ") RecordedDataCount: " + recordedData.Count + " Pointer: " + FBDataIdx +
							"\nTarget Array Length: " + targetArray.Length);

					// Copies into a local array that is then discarded. A failed copy is only
					// written to the debug output, and recording goes on.
					recordedData.CopyTo(0, targetArray, 0, expectedDataCount);
				}
				catch (Exception e)
				{
					System.Diagnostics.Debug.WriteLine($"recordedData copy failure: {e}", "RECORDING ERROR");
				}
				recordingNumber++; // for debugging
				// Setting dataTracker to null means a second EndRecording call does nothing, and
				// PushData ignores samples until Init runs again. recordedLostFlags is dropped
				// too, so a new recording needs Init before its flags can be written.
				dataTracker = null;
				recordedLostFlags = null;
			}
		}

		/// <summary>
		/// Get recording state.
		/// </summary>
		/// <returns>True if late start and end of recording completed, false otherwise.</returns>
		public override bool IsRecordingFinished
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Starts the time base of the samples received without a timestamp channel, from this recording on.
		/// </summary>
		private void LateStart()
		{
			if (!WlYostSensor.LateStartTimeBase.IsRunning)
				WlYostSensor.LateStartTimeBase.Start();
			LateStartTimeOffsetTime = WlYostSensor.LateStartTimeBase.Elapsed;
		}

		/// <summary>
		/// Marks the channel lost when a sample of the recording was missing.
		/// </summary>
		private void PostprocessData()
		{
			if (recordedLostFlags.Contains(true))
				OnLost();
		}

		private static string obj2string<T>(IEnumerable<T> values) => string.Join(" ", values);

		/// <summary>
		/// Samples of the last recording.
		/// </summary>
		protected List<float> DiagnosticData => recordedData;

		public virtual void PushData(float data, uint di)
		{
			// A sequence number of 0 is treated as no sample and ignored.
			lock (this)
			if ((dataTracker != null) && (di != 0))
			{
				// Slot of a sequence number already received, else the next one.
				int seqIdx = sequenceTracker.IndexOf(di);
				if (seqIdx < 0)
					seqIdx = sequenceTracker.Count;
				// A stored value of 0 means the slot is unset. The first value is kept, and
				// repeats are only checked in debug builds.
				if (seq_data[seqIdx] == 0)
				{
					seq_data[seqIdx] = Convert.ToSingle(data);
				}
				else
				{
					System.Diagnostics.Debug.Assert(seq_data[seqIdx] == data);
				}
				// Point to data items for timing.
				WlYostChannel timeChannel = OwnerSensor.ChannelsByType[WlChannelTypes.kTimestamp] as WlYostChannel;

				int timeIndex = dataTracker.Count;

				// Samples beyond the expected count are dropped, so the buffers never grow past
				// the recording length.
				if (timeIndex < expectedDataCount)
				{
					// If the data was missed, then missing sequences would contain the time that was missed.
					// In that case, it allows us to fill out the time array, and the data array, with the interpolated data.
					if (missing_sequences[seqIdx] != 0)
					{
						Ralralin.Utility_classes.Log.Debug("Adding Missing: " + missing_sequences[seqIdx]);
						double s_1 = 0;
						double s_2 = 0;
						if (this.ChannelType == WlChannelTypes.kGyroscope)
						{
							// For gyroscope channels s_1 stays 0, so the filled gap ramps linearly
							// from 0 up to the new value.
							s_2 = data;
						}
						else
						{
							if (timeIndex > 0)
							{
								s_1 = dataTracker[timeIndex - 1];
								if (seq_data[timeIndex - 1] == 0)
								{
									System.Diagnostics.Debug.Assert(seq_data[timeIndex - 1] != 0);
								}
							}
						}

						// Example: with 3 missing samples div is 0.25, and the loop fills the
						// values at i=2,1,0, which are s_1 + (s_2−s_1)×0.5, ×0.25 and ×0.
						float div = (float)1 / ((float)missing_sequences[seqIdx] + 1f);
						for (int i = (int)missing_sequences[seqIdx] - 1; i >= 0; i--)
						{
							timeIndex = dataTracker.Count;
							float jfloat = (float)i;
							if (timeIndex < expectedDataCount)
							{
								var fmc = jfloat * div;
								dataTracker.Add((float)(s_1 + (s_2 - s_1) * fmc));
								// If both end values are equal the interpolation carries no
								// information, so the filled samples are flagged as lost.
								if (s_1 == s_2)
								{
									lostFlags.Add(true);
								}
								else
								{
									lostFlags.Add(false);
								}
								var filled_sequence = (uint)((float)sequenceTracker[sequenceTracker.Count - 1] + jfloat);
								// The time step is extrapolated from the last two massDataTracker
								// entries, which requires at least two entries to exist.
								var filled_time = massDataTracker[massDataTracker.Count - 1] + (massDataTracker[massDataTracker.Count - 1] - massDataTracker[massDataTracker.Count - 2]) * (jfloat);
								sequenceTracker.Add((filled_sequence + div));
								if ((filled_time == massDataTracker[massDataTracker.Count - 1] + (massDataTracker[massDataTracker.Count - 1] - massDataTracker[massDataTracker.Count - 2]) * (jfloat)) && jfloat != 0)
									System.Diagnostics.Debug.Assert(filled_time > massDataTracker[massDataTracker.Count - 1]);
								massDataTracker.Add(filled_time);
								FBDataIdx++;
							}
						}
					}
					dataTracker.Add(data);
					lostFlags.Add(false);
					sequenceTracker.Add(di);
					if (timeChannel.dataTracker != null)
					{
						// Takes the newest timestamp channel value. This relies on the timestamp
						// channel having pushed its sample before this channel.
						massDataTracker.Add(timeChannel.dataTracker[timeChannel.dataTracker.Count - 1]);
					}
					else
					{
						massDataTracker.Add((float)(WlYostSensor.LateStartTimeBase.Elapsed - WlYostChannel.LateStartTimeOffsetTime).TotalMilliseconds);
					}
					FBDataIdx++;
					DataReceived?.Invoke();
				}
			}
		}

		public override void CorrectBiasFB(int beforeIndex, int indexOffset, double bias)
		{
		}

		/// <summary>
		/// Correct for sensor-to-sensor bias in the specified channel output.
		/// </summary>
		/// <param name="indexBeforeLastIdx">All data with indices up to and including this index will be adjusted.</param>
		public override void CorrectBias(int indexBeforeLastIdx, double bias)
		{
			// The sensor's zero offset is subtracted first. If the remaining bias is NaN or
			// exactly 0, no sample is changed, including the NaN fill of the tail.
			bias -= OwnerSensor.ZeroOffset(ChannelType);

			// Nothing to compensate if NaN or 0.
			if (double.IsNaN(bias) || bias == 0)
				return;

			// Adjust each sample.
			for (int i = 0; i <= indexBeforeLastIdx; i++)
				recordedData[i] = (float)(recordedData[i] - bias);

			// Mark the remaining samples as NaN.
			for (int i = indexBeforeLastIdx + 1; i < expectedDataCount; i++)
				recordedData[i] = float.NaN;
		}

		/// <summary>
		/// Count the recorded samples around the given index range whose values lie between the values at both ends.
		/// </summary>
		public override int GetDataCountReceivedBetween(int oldIndex, int newIndex)
		{
			if (oldIndex == newIndex)       // For clarity only.
				return 0;

			float lower, upper;
			lower = recordedData[oldIndex];
			upper = recordedData[newIndex];
			if (lower > upper)
			{
				float temp = lower;
				lower = upper;
				upper = temp;
			}

			int count = 0;

			// The range is widened by one sample on each side. Indices outside recordedData are
			// skipped, so the result can be up to two more than the span.
			for (int i = oldIndex - 1; i <= newIndex + 1; i++)
			{
				if ((i < 0) || (i >= recordedData.Count))
					continue;

				if (recordedData[i] >= lower && recordedData[i] <= upper)
					count++;
			}

			return count;
		}

		/// <summary>
		/// Get a data value, from the recorded data if available, otherwise from the streamed data.
		/// </summary>
		/// <param name="index">The index of the sample to recover.</param>
		/// <param name="value">Value of the indexed sample.</param>
		/// <returns>True if a value was returned.</returns>
		public override bool GetData(int index, out double value)
		{
			// A sample not received yet, or past those the recording holds, is none.
			value = double.NaN;
			if (recordedData.Count > 0)
				return index < DataCount && GetData4Interpol(index, out value);
			if (dataTracker == null || index < 0 || index >= dataTracker.Count)
				return false;
			value = dataTracker[index];
			return true;
		}

		public override bool GetFBData(int beforeIndex, int indexOffset, out double value)
		{
			value = double.NaN;
			return false;
		}

		public override WlChannel Copy()
		{
			var result = new WlYostChannel();
			base.CopyTo(result);
			return result;
		}

		public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
		{
			WlYostChannel toCopy = (WlYostChannel)channel;
			base.Copy(channel);
			if (channelDataCopyMode != ChannelDataCopyModes.nocopy)
				recordedData = toCopy.recordedData;
		}

		public override void RemoveSpuriousPeaks(int windowWidth = 5)
		{
		}

		/// <summary>
		/// Device-specific override of WlChannel::SetData4Interpol.
		/// </summary>
		/// <param name="index">One-based index of the (sampled) value of value.</param>
		/// <param name="value">Value to set, which holds a filtered version of the corresponding data item in FBData[]. </param>
		protected override void SetData4Interpol(int index, double value)
		{
		}

		/// <summary>
		/// Device-specific override of WlChannel::GetFBData4Interpol.
		/// </summary>
		/// <param name="index">The one-based index of the sample and time point to recover.</param>
		/// <param name="value">Value of the indexed sample.</param>
		/// <returns>True if no lost samples, false otherwise.</returns>
		protected override bool GetData4Interpol(int index, out double value)
		{
			// Indices that are out of range, or at the last position, return the last recorded
			// value instead of failing.
			if (index < 0 || index >= recordedData.Count - 1)
			{
				value = recordedData[recordedData.Count - 1];
				return true;
			}
			value = recordedData[index];
			return true;
		}

		/// <summary>
		/// Device-specific override of WlChannel::SetData4Smooth.
		/// </summary>
		/// <param name="index">One-based index of the sample and time point to recover.</param>
		/// <param name="value">Value of sample before conversion to floating.</param>
		protected override void SetData4Smooth(int index, double value)
		{
		}

		/// <summary>
		/// Device-specific override of WlChannel::GetData4Smooth.
		/// </summary>
		/// <param name="index">One-based index of the sample and time point to recover.</param>
		/// <param name="value">Value of the indexed sample.</param>
		/// <returns>True if no lost samples, false otherwise.</returns>
		protected override bool GetData4Smooth(int index, out double value)
		{
			if (index < 0 || index >= recordedData.Count - 1)
			{
				value = recordedData[recordedData.Count - 1];
				return true;
			}
			value = recordedData[index];
			return true;
		}

		public override void PutTo(BinaryWriter writer)
		{
			base.PutTo(writer);

			// Only if this channel was actually recorded to; else an empty record.
			if (DiagnosticData == null)
				writer.Write(0);
			else
			{
				// Number of data items to write in back-memory.
				writer.Write(DiagnosticData.Count);

				// Write entire back-memory sample array.
				byte[] byteBuffer = new byte[DiagnosticData.Count * sizeof(float)];
				Buffer.BlockCopy(recordedData.ToArray(), 0, byteBuffer, 0, byteBuffer.Length);
				writer.Write(byteBuffer);
			}
		}

		public override void GetFrom(BinaryReader reader, int version)
		{
			base.GetFrom(reader, version);

			// The record PutTo writes, possibly empty.
			{
				int interval = reader.ReadInt32();
				byte[] readData = reader.ReadBytes(interval * sizeof(float));
				float[] values = new float[interval];
				Buffer.BlockCopy(readData, 0, values, 0, readData.Length);

				// Instantiate data object and save it off.
				recordedData = new List<float>(values);
			}
		}

		public static void CompleteDictionary(XmlDictionary dictionary)
		{
		}

		public override void GetSetupFrom(XmlReader reader)
		{
			// Moves to this channel's element first, so the base class reads the fields written
			// inside it by PutSetupTo.
			reader.ReadToDescendant(XmlElem_WlYostChannel);

			// Call methods specialized to Device type to obtain device-specific static
			// members from XML.

			base.GetSetupFrom(reader);
			reader.ReadEndElement();
			reader.ReadEndElement();
			// A channel of this class closes the element the sensor wrote around it; the derived ones close
			// theirs after their own fields.
			if (GetType() == typeof(WlYostChannel))
				reader.ReadEndElement();
		}

		public override void PutSetupTo(XmlWriter writer)
		{
			// Call methods specialized to Device type to output device-specific
			// members as XML.

			writer.WriteStartElement(XmlElem_WlYostChannel);
			base.PutSetupTo(writer);
			writer.WriteEndElement();
		}

	}
}
