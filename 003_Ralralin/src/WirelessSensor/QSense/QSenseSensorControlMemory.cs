/*
 * Holds the state of one QSense sensor under a byte handle. Every field is a plain auto-property
 * that callers read and write. Only Handle is fixed: the constructor alone sets it. The linked
 * sensor object is optional and can be attached later.
 */
using System;
using QSenseInterfaces;

namespace Ralralin.WirelessSensor.QSense
{
	public class QSenseSensorControlMemory
	{
		public WlQSenseSensor Sensor
		{
			get;
			set;
		}

		public byte Handle
		{
			get;
			private set;
		}

		public string WhoAmI
		{
			get;
			set;
		}

		public ulong Id
		{
			get;
			set;
		}

		public ulong Address
		{
			get;
			set;
		}

		public byte[] Version
		{
			get;
			set;
		}

		public byte Battery
		{
			get;
			set;
		}

		public byte MotionLevel
		{
			get;
			set;
		}

		public bool OffsetCompensated
		{
			get;
			set;
		}

		public bool MagneticFieldMapped
		{
			get;
			set;
		}

		public ushort MagneticFieldProgress
		{
			get;
			set;
		}

		public float ConnectionInterval
		{
			get;
			set;
		}

		public byte SyncStatus
		{
			get;
			set;
		}

		public ushort Ticks100Hz
		{
			get;
			set;
		}

		public byte[] Pin
		{
			get;
			set;
		}

		public uint Time
		{
			get;
			set;
		}

		public byte Annotation
		{
			get;
			set;
		}

		public ushort DeviceState
		{
			get;
			set;
		}

		public uint UIAnimation
		{
			get;
			set;
		}

		public string DeviceName
		{
			get;
			set;
		}

		public CoreInterfaceParser.DataModes DataMode
		{
			get;
			set;
		}

		public byte Timesync
		{
			get;
			set;
		}

		public byte AlgorithmSelection
		{
			get;
			set;
		}

		public string DonglePortName
		{
			get;
			set;
		}

		/// <summary>
		/// When sensor is omitted, Sensor stays null until a caller sets it.
		/// </summary>
		public QSenseSensorControlMemory(byte handle, WlQSenseSensor sensor = null)
		{
			Handle = handle;
			Sensor = sensor;
		}
	}
}
