/*
 * Works out the byte offset of each optional field in a response, given which header options are
 * set and whether the reply carries the wireless header. Init walks the option flags in a fixed
 * order and places each chosen field right after the one before it. It ends with the total header
 * length, and callers read the offsets through the properties.
 */
using Ralralin.WirelessSensor.Yost;

namespace Ralralin.WirelessSensor.Yost
{
	/// <summary>
	/// Fields hold array indices to data in byte array returned for command.
	/// </summary>
	public partial class ResponseHeaderIndexes
	{
		private ResponseHeaderOptions mask;
		private bool iswirelessHeader;

		/// <summary>
		/// With no options and the wireless header on, HeaderLength comes to 7.
		/// </summary>
		public ResponseHeaderIndexes() : this(ResponseHeaderOptions.ResponseHeader_NoOptions) { }

		public ResponseHeaderIndexes(ResponseHeaderOptions options, bool wirelessHeader = true)
		{
			Init(options, wirelessHeader);
		}

		public void Init(ResponseHeaderOptions options, bool wirelessHeader)
		{
			mask = options;
			WirelessHeader = wirelessHeader;

			int calcIndex = 5;		// Start with the preable (0xFA), bus ID (0xFF), MID, and LEN bytes

			if (wirelessHeader)		// Write channel and list index.
				calcIndex += 2;

			// Fields are laid out in the order these checks run. An option that is off takes no
			// bytes and leaves its index unchanged, which is 0 on a new instance.
			if ((options & ResponseHeaderOptions.ResponseHeader_Byte1_SuccessFailure) != 0)
			{
				SuccessFailure = calcIndex;
				calcIndex += 1;
			}

			if ((options & ResponseHeaderOptions.ResponseHeader_Byte4_Timestamp) != 0)
			{
				Timestamp = calcIndex;
				calcIndex += 4;
			}

			if ((options & ResponseHeaderOptions.ResponseHeader_Byte1_CommandEcho) != 0)
			{
				CommandEcho = calcIndex;
				calcIndex += 1;
			}

			if ((options & ResponseHeaderOptions.ResponseHeader_Byte1_AddChecksum) != 0)
			{
				AddChecksum = calcIndex;
				calcIndex += 1;
			}

			if ((options & ResponseHeaderOptions.ResponseHeader_Byte4_LogicalID) != 0)
			{
				LogicalID = calcIndex;
				calcIndex += 4;
			}

			if ((options & ResponseHeaderOptions.ResponseHeader_Byte4_SN) != 0)
			{
				SN = calcIndex;
				calcIndex += 4;
			}

			if ((options & ResponseHeaderOptions.ResponseHeader_Byte1_DataLength) != 0)
			{
				DataLength = calcIndex;
				calcIndex += 1;
			}

			// Example: wireless header with success/failure and timestamp gives SuccessFailure 7,
			// Timestamp 8 and HeaderLength 12.
			HeaderLength = calcIndex;
		}

		public bool WirelessHeader { get => iswirelessHeader; private set => iswirelessHeader = value; }

		public int SuccessFailure { get; private set; }
		public int Timestamp { get; private set; }
		public int CommandEcho { get; private set; }
		public int AddChecksum { get; private set; }
		public int LogicalID { get; private set; }
		public int SN { get; private set; }
		public int DataLength { get; private set; }
		public int HeaderLength { get; private set; }
	}
}
