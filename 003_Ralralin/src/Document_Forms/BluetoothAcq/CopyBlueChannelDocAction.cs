using System;
using Ralralin.DocClasses;

namespace Ralralin.Document_Forms.BluetoothAcq
{
    /// <summary>
    /// Puts a copy of a Bluetooth channel (its new calibration) in the place of the document's channel of the same
    /// number.
    /// </summary>
    public class CopyBlueChannelDocAction : IDisposable
    {
        private CDocument document;

        public CopyBlueChannelDocAction(CDocument document)
        {
            this.document = document;
        }

        public BlueChannel SrcBlueChannel { get; set; }

        public void PerformDispatch()
        {
            var channels = document?.BlueChannels;
            if (channels == null || SrcBlueChannel == null)
                return;
            int index = channels.FindIndex(c => c != null && c.ChannelNum == SrcBlueChannel.ChannelNum);
            if (index >= 0 && !ReferenceEquals(channels[index], SrcBlueChannel))
                channels[index] = SrcBlueChannel.Copy();
        }

        public void Dispose()
        {
            document = null;
            SrcBlueChannel = null;
        }
    }
}
