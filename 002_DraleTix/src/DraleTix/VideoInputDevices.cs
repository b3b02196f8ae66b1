using System.Collections.Generic;
using CaptureNative;

namespace DraleTix
{
    /// <summary>
    /// The video capture devices; Magewell "Pro Capture" cards expose one device per channel and
    /// input, of which only the pairs (channel, input) in MagewellValidChannels are offered.
    /// </summary>
    public static class VideoInputDevices
    {
        private static readonly List<int> magewellValidChannels = new List<int>();

        /// <summary>
        /// Pairs: channel number at even indexes, input index at the next odd index.
        /// </summary>
        public static List<int> MagewellValidChannels => magewellValidChannels;

        public static unsafe bool IsMagewellDevice(DsFilter* captureFilter)
        {
            string name = captureFilter == null ? null : DsFilter.FriendlyName(captureFilter);
            return name != null && name.Contains("Pro Capture");
        }
    }
}
