/*
 * Defines the channel types of one wireless sensor family (acceleration, rotation rate, magnetic
 * field, one quaternion component and one angle component) and a per-model record of sample modes.
 * Each channel derives from WlYostChannel. Its Init runs the base setup first and then sets its
 * own gain, a zero offset and its unit. Copy() builds an empty instance of the same type and fills
 * it through Copy(channel, copyValue), which acts only when the source has that same type. Setup
 * is saved as an XML element named after the type, with the base setup inside it, and is read back
 * only when the reader stands on that element. The quaternion and angle channels take their Name,
 * and so their Suffix, from the owner sensor each time their component changes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using static Ralralin.Trace.BioTrace;

namespace Ralralin.WirelessSensor.Yost
{
	/// <summary>
	/// Accelerometer axis channel. Its scale limits always read null and ignore assignment, and its
	/// noise level reads 0.
	/// </summary>
	public class WlYostAcceleroChannel : WlYostChannel
	{
		private float[] scaleMinValues;

		private float[] scaleMaxValues;

		public const string XmlElem_WlYostAcceleroChannel = "WlYostAcceleroChannel";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostAcceleroChannel()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostAcceleroChannel(WlYostSensor ownerSensor)
			: base(ownerSensor)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostAcceleroChannel(WlYostSensor ownerSensor, int channelIndex)
			: base(ownerSensor, channelIndex)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostAcceleroChannel(WlYostSensor ownerSensor, int channelIndex, WlSensorAxis axis)
			: base(ownerSensor, channelIndex, axis)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Init()
		{
			// The base runs first, so the gain, offset and unit assigned after it take precedence
			// over any values the base sets.
			base.Init();
			// The gain is read from the owner sensor's accelerometer output range at the time Init
			// runs, so Init needs YostWlSensor to be available.
			GainFactor = base.YostWlSensor.GetAcceleroOutputRange();
			SampleOffset = default(float);
			Unit = WlSensorMeasurementUnit.AccG;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override WlChannel Copy()
		{
			// The parameterless constructor gives the copy no owner sensor; all of its state then
			// comes from this channel through the copy below.
			WlYostAcceleroChannel channelCopy = new WlYostAcceleroChannel();
			// copyValue is passed instead of the parameter's default, copyReference.
			channelCopy.Copy(this, ChannelDataCopyModes.copyValue);
			return channelCopy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
		{
			// A null source or a channel of another type leaves this instance unchanged and raises
			// no error.
			if (channel != null && channel is WlYostAcceleroChannel)
			{
				base.Copy(channel, channelDataCopyMode);
			}
		}

		public override bool UniqueChannelInType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The getter always returns null and the setter discards the value, so callers can't set
		/// or read scale limits through this property.
		/// </summary>
		public override float[] ScaleMinValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public override float[] ScaleMaxValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public override float NoiseLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0f;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			// The type's element name is registered before the base channel strings, so one
			// dictionary holds every name this channel's setup XML uses.
			WlChannel.AddStringToDictionary(dictionary, "WlYostAcceleroChannel");
			WlChannel.CompleteDictionary(dictionary);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void GetSetupFrom(XmlReader reader)
		{
			// If the reader isn't on this element, nothing is consumed and the current setup stays
			// as it is.
			if (reader.IsStartElement("WlYostAcceleroChannel"))
			{
				base.GetSetupFrom(reader);
				reader.ReadEndElement();
				reader.ReadEndElement();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PutSetupTo(XmlWriter writer)
		{
			// GetSetupFrom recognises only this element name, so the two must stay identical.
			writer.WriteStartElement("WlYostAcceleroChannel");
			base.PutSetupTo(writer);
			writer.WriteEndElement();
		}
	}
}
namespace Ralralin.WirelessSensor.Yost
{
	/// <summary>
	/// Gyroscope axis channel built on the same pattern as the accelerometer channel; it differs
	/// only in where its gain comes from and in its unit.
	/// </summary>
	public class WlYostGyroChannel : WlYostChannel
	{
		private float[] scaleMinValues;

		private float[] scaleMaxValues;

		public const string XmlElem_WlYostGyroChannel = "WlYostGyroChannel";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostGyroChannel()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostGyroChannel(WlYostSensor ownerSensor)
			: base(ownerSensor)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostGyroChannel(WlYostSensor ownerSensor, int channelIndex)
			: base(ownerSensor, channelIndex)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostGyroChannel(WlYostSensor ownerSensor, int channelIndex, WlSensorAxis axis)
			: base(ownerSensor, channelIndex, axis)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Init()
		{
			base.Init();
			// The gain comes from the owner sensor's gyroscope output range, read when Init runs.
			GainFactor = base.YostWlSensor.GetGyroOutputRange();
			SampleOffset = default(float);
			Unit = WlSensorMeasurementUnit.deg_per_sec;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override WlChannel Copy()
		{
			WlYostGyroChannel channelCopy = new WlYostGyroChannel();
			channelCopy.Copy(this, ChannelDataCopyModes.copyValue);
			return channelCopy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
		{
			// Copying happens only from another gyroscope channel; any other source is ignored.
			if (channel != null && channel is WlYostGyroChannel)
			{
				base.Copy(channel, channelDataCopyMode);
			}
		}

		public override bool UniqueChannelInType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public override float[] ScaleMinValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public override float[] ScaleMaxValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public override float NoiseLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0f;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			WlChannel.AddStringToDictionary(dictionary, "WlYostGyroChannel");
			WlChannel.CompleteDictionary(dictionary);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void GetSetupFrom(XmlReader reader)
		{
			// The element name must match the one written by PutSetupTo, or loading skips this
			// channel's setup.
			if (reader.IsStartElement("WlYostGyroChannel"))
			{
				base.GetSetupFrom(reader);
				reader.ReadEndElement();
				reader.ReadEndElement();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PutSetupTo(XmlWriter writer)
		{
			writer.WriteStartElement("WlYostGyroChannel");
			base.PutSetupTo(writer);
			writer.WriteEndElement();
		}
	}
}
namespace Ralralin.WirelessSensor.Yost
{
	/// <summary>
	/// Magnetometer axis channel on the same pattern. It doesn't override NoiseLevel, so that value
	/// comes from the base.
	/// </summary>
	public class WlYostMagnetoChannel : WlYostChannel
	{
		private float[] scaleMinValues;

		private float[] scaleMaxValues;

		public const string XmlElem_WlYostMagnetoChannel = "WlYostMagnetoChannel";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostMagnetoChannel()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostMagnetoChannel(WlYostSensor ownerSensor)
			: base(ownerSensor)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostMagnetoChannel(WlYostSensor ownerSensor, int channelIndex)
			: base(ownerSensor, channelIndex)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostMagnetoChannel(WlYostSensor ownerSensor, int channelIndex, WlSensorAxis axis)
			: base(ownerSensor, channelIndex, axis)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Init()
		{
			base.Init();
			// The gain comes from the owner sensor's magnetic output range, read when Init runs.
			GainFactor = base.YostWlSensor.GetMagenticOutputRange();
			SampleOffset = default(float);
			Unit = WlSensorMeasurementUnit.tesla;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override WlChannel Copy()
		{
			WlYostMagnetoChannel channelCopy = new WlYostMagnetoChannel();
			channelCopy.Copy(this, ChannelDataCopyModes.copyValue);
			return channelCopy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
		{
			if (channel != null && channel is WlYostMagnetoChannel)
			{
				base.Copy(channel, channelDataCopyMode);
			}
		}

		public override bool UniqueChannelInType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public override float[] ScaleMinValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public override float[] ScaleMaxValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			WlChannel.AddStringToDictionary(dictionary, "WlYostMagnetoChannel");
			WlChannel.CompleteDictionary(dictionary);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void GetSetupFrom(XmlReader reader)
		{
			// The element name must match PutSetupTo for the setup to load.
			if (reader.IsStartElement("WlYostMagnetoChannel"))
			{
				base.GetSetupFrom(reader);
				reader.ReadEndElement();
				reader.ReadEndElement();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PutSetupTo(XmlWriter writer)
		{
			writer.WriteStartElement("WlYostMagnetoChannel");
			base.PutSetupTo(writer);
			writer.WriteEndElement();
		}
	}
}
namespace Ralralin.WirelessSensor.Yost
{
	/// <summary>
	/// Channel that carries one quaternion component. It keeps that component in XML setup, in
	/// binary data and in copies.
	/// </summary>
	public class WlYostQuaternionChannel : WlYostChannel, IQuaternionChannel
	{
		/// <summary>
		/// Starts at -1, so the first assignment through the property of any other value gets past
		/// the equality guard and names the channel.
		/// </summary>
		private WlSensorQuaternionComp quaternionComponent = (WlSensorQuaternionComp)(-1);

		private float[] scaleMinValues;

		private float[] scaleMaxValues;

		public const string XmlElem_WlYostQuaternionChannel = "WlYostQuaternionChannel";

		public const string XmlElem_QuaternionComponent = "QuaternionComponent";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostQuaternionChannel()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostQuaternionChannel(WlYostSensor ownerSensor)
			: base(ownerSensor)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostQuaternionChannel(WlYostSensor ownerSensor, int channelIndex, WlSensorQuaternionComp quaternionComponent)
			: base(ownerSensor, channelIndex)
		{
			// This goes through the property rather than the field, so Name is set from the owner
			// sensor at construction.
			QuaternionComponent = quaternionComponent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Init()
		{
			base.Init();
			// A gain of 1 and an offset of 0 leave quaternion values unscaled.
			GainFactor = 1f;
			SampleOffset = default(float);
			Unit = WlSensorMeasurementUnit.quaternion;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override WlChannel Copy()
		{
			WlYostQuaternionChannel channelCopy = new WlYostQuaternionChannel();
			channelCopy.Copy(this, ChannelDataCopyModes.copyValue);
			return channelCopy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
		{
			// The component is copied with the base fields: the sensor reads its orientation by it.
			if (channel != null && channel is WlYostQuaternionChannel)
			{
				base.Copy(channel, channelDataCopyMode);
				// This sets the field directly, so the property's renaming doesn't run during a
				// copy.
				quaternionComponent = ((WlYostQuaternionChannel)channel).quaternionComponent;
			}
		}

		public override bool UniqueChannelInType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public WlSensorQuaternionComp QuaternionComponent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return quaternionComponent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Assigning the current value does nothing: Name keeps its value and the owner
				// sensor isn't asked again.
				if (quaternionComponent != value)
				{
					quaternionComponent = value;
					// Name comes from the owner sensor's string for the new component.
					Name = base.YostWlSensor.GetQuaternionComponentString(value);
				}
			}
		}

		public override string Suffix
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The suffix is the Name that the QuaternionComponent setter keeps in step with
				// the component.
				return Name;
			}
		}

		public override float[] ScaleMinValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public override float[] ScaleMaxValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			WlChannel.AddStringToDictionary(dictionary, "WlYostQuaternionChannel");
			// The component element name is registered as well, because PutSetupTo writes it
			// inside this channel's element.
			WlChannel.AddStringToDictionary(dictionary, "QuaternionComponent");
			WlChannel.CompleteDictionary(dictionary);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void GetSetupFrom(XmlReader reader)
		{
			if (reader.IsStartElement("WlYostQuaternionChannel"))
			{
				base.GetSetupFrom(reader);
				// The component is read after the base setup, in the order PutSetupTo wrote it.
				// The integer content is cast to the enum (for example "2" becomes component 2)
				// and assigned through the property, so Name is refreshed.
				QuaternionComponent = (WlSensorQuaternionComp)reader.ReadElementContentAsInt("QuaternionComponent", "");
				reader.ReadEndElement();
				reader.ReadEndElement();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PutSetupTo(XmlWriter writer)
		{
			writer.WriteStartElement("WlYostQuaternionChannel");
			base.PutSetupTo(writer);
			// XmlConvert writes the integer without culture-specific formatting, to match
			// ReadElementContentAsInt on load.
			writer.WriteElementString("QuaternionComponent", XmlConvert.ToString((int)QuaternionComponent));
			writer.WriteEndElement();
		}

		/// <summary>The component follows the recording, as in the setup.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PutTo(System.IO.BinaryWriter writer)
		{
			base.PutTo(writer);
			// The component is appended after the base payload; GetFrom must read it at the same
			// position.
			writer.Write((int)quaternionComponent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void GetFrom(System.IO.BinaryReader reader, int version)
		{
			base.GetFrom(reader, version);
			// The component is read right after the base data, as PutTo wrote it, and stored in
			// the field, so Name isn't recomputed here.
			quaternionComponent = (WlSensorQuaternionComp)reader.ReadInt32();
		}
	}
}
namespace Ralralin.WirelessSensor.Yost
{
	/// <summary>
	/// Channel that carries one angle component, with gain and unit set for degrees.
	/// </summary>
	public class WlYostAngleChannel : WlYostChannel
	{
		/// <summary>
		/// Starts at -1, so the first assignment through the property of any other value passes the
		/// guard and sets Name.
		/// </summary>
		private WlSensorAngleComp angleComponent = (WlSensorAngleComp)(-1);

		private float[] scaleMinValues;

		private float[] scaleMaxValues;

		public const string XmlElem_WlYostAngleChannel = "WlYostAngleChannel";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostAngleChannel()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostAngleChannel(WlYostSensor ownerSensor)
			: base(ownerSensor)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WlYostAngleChannel(WlYostSensor ownerSensor, int channelIndex, WlSensorAngleComp angleComponent)
			: base(ownerSensor, channelIndex)
		{
			// This goes through the property, so Name is taken from the owner sensor at
			// construction.
			AngleComponent = angleComponent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Init()
		{
			base.Init();
			// 180/π ≈ 57.2958, the factor from radians to degrees; for example π/2 × 57.2958 ≈ 90.
			GainFactor = (float)(180.0 / System.Math.PI);
			SampleOffset = default(float);
			Unit = WlSensorMeasurementUnit.deg;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override WlChannel Copy()
		{
			WlYostAngleChannel channelCopy = new WlYostAngleChannel();
			channelCopy.Copy(this, ChannelDataCopyModes.copyValue);
			return channelCopy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
		{
			if (channel != null && channel is WlYostAngleChannel)
			{
				base.Copy(channel, channelDataCopyMode);
			}
		}

		public override bool UniqueChannelInType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public WlSensorAngleComp AngleComponent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return angleComponent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// An unchanged value skips both the assignment and the owner sensor lookup.
				if (angleComponent != value)
				{
					angleComponent = value;
					// Name comes from the owner sensor's string for the new angle component.
					Name = base.YostWlSensor.GetAngleComponentString(value);
				}
			}
		}

		public override string Suffix
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns the Name that the AngleComponent setter maintains.
				return Name;
			}
		}

		public override float[] ScaleMinValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public override float[] ScaleMaxValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			WlChannel.AddStringToDictionary(dictionary, "WlYostAngleChannel");
			WlChannel.CompleteDictionary(dictionary);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void GetSetupFrom(XmlReader reader)
		{
			if (reader.IsStartElement("WlYostAngleChannel"))
			{
				base.GetSetupFrom(reader);
				// The component is read after the base setup, in the order PutSetupTo writes it,
				// and assigned through the property so Name follows.
				AngleComponent = (WlSensorAngleComp)reader.ReadElementContentAsInt("AngleComponent", "");
				reader.ReadEndElement();
				reader.ReadEndElement();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PutSetupTo(XmlWriter writer)
		{
			writer.WriteStartElement("WlYostAngleChannel");
			base.PutSetupTo(writer);
			// The component is written as an invariant integer, in the form
			// ReadElementContentAsInt parses back.
			writer.WriteElementString("AngleComponent", XmlConvert.ToString((int)AngleComponent));
			writer.WriteEndElement();
		}
	}
}
namespace Ralralin.WirelessSensor.Yost
{
	/// <summary>
	/// Record of the sample modes one sensor model offers, with the default mode and the device
	/// settings that go with it.
	/// </summary>
	public class YostSensorsSampleModes
	{
		public string SensorModel;

		public List<string> SampleModes;

		/// <summary>
		/// Stored as given; nothing here checks it against the number of entries in SampleModes.
		/// </summary>
		public int DefaultMode;

		/// <summary>
		/// Device settings of the mode: range indexes, and the output and calibration modes to write
		/// (null keeps the device's).
		/// </summary>
		public int AccelScale, GyroScale;

		public uint? OutputControl;

		public int? CalibrationMode;

		public bool AutoCalibrate;

		/// <summary>
		/// Leaves every field at its default: SensorModel and SampleModes null, DefaultMode and
		/// both scales 0, OutputControl and CalibrationMode null, AutoCalibrate false.
		/// </summary>
		public YostSensorsSampleModes()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public YostSensorsSampleModes(string SensorModel, List<string> SampleModes, int DefaultMode)
		{
			this.SensorModel = SensorModel;
			// The caller's list is stored by reference, so later changes to that list show through
			// this record.
			this.SampleModes = SampleModes;
			this.DefaultMode = DefaultMode;
		}
	}
}
