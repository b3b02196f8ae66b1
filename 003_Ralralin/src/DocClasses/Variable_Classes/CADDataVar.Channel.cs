using Ralralin.DocClasses.AD_Classes;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// The channel of an analog variable: found in the document's channels by its number, or by
	/// the variable's name when it has none yet.
	/// </summary>
	public partial class CADDataVar
	{
		protected string LocalUnit = "";

		/// <summary>
		/// Hidden variables show no menu of their own.
		/// </summary>
		public bool Browsable { get; set; } = true;

		public CADChannel GetChannel()
		{
			if ( document == null || document.ChanelTab == null )
				return null;
			foreach ( CADChannel channel in document.ChanelTab )
				if ( channel.ChannelNum == channelNumber )
					return channel;
			return null;
		}

		/// <summary>
		/// A variable without a channel takes the one of its name.
		/// </summary>
		public void AutoDetectChannelNumber()
		{
			if ( channelNumber != -1 || document == null || document.ChanelTab == null )
				return;
			foreach ( CADChannel channel in document.ChanelTab )
				if ( channel.Name == VarName )
				{
					channelNumber = (short)channel.ChannelNum;
					return;
				}
		}

		/// <summary>
		/// A channel number that matches no channel of the document is dropped.
		/// </summary>
		public void ForValidChannelAssociation()
		{
			if ( channelNumber != -1 && GetChannel() == null )
				channelNumber = -1;
		}
	}
}
