// Stands in for MBTAPI, the SDK of a Bluetooth EMG acquisition unit: its serial link, its acquisition parameters and
// the data of one received datagram. No unit is present here: the port opens nothing and no datagram arrives.
using System;

namespace MBTAPI
{
	/// <summary>The serial (Bluetooth) link to the unit.</summary>
	public class MBTComPort
	{
		public string PortName { get; set; }
	}

	/// <summary>The acquisition parameters sent to the unit.</summary>
	public class MBTParamAcq
	{
		public int vFramesParDatagram;
		public int vStreamSegment;
		public int vHighPassFilter;
		public bool vCommonMode;
		public bool vFrequenceUtilisateur;
		public bool vEnvelopeEnable;
		public int vEnvelopeTimeConstant;
		public bool vNotch;
		public bool vDERI;
		public bool vFilterSpikes;
		public bool vOffsetCompensation;
		public bool vSDCardSave;
		public bool vBluetoothTransmit;
		public int vGenScale;
		public bool vUniqueGain;
		public int vDerivation;
	}

	/// <summary>The samples of one channel in a received datagram.</summary>
	public class MBTAcqChannel
	{
		public short[] Values = new short[0];
	}

	/// <summary>One received datagram: the samples of each channel.</summary>
	public class MBTAcqData
	{
		public MBTAcqChannel[] Channels = new MBTAcqChannel[0];
	}
}
