using MBTAPI;

namespace Ralralin.Document_Forms.BluetoothAcq
{
    public partial class BlueChannelsList
    {
        private MBTParamAcq paramAcq;
        private string portName;
        private string fileNameSDCard;
        /// <summary>Scale of the samples, from the gain.</summary>
        private float genScale = 1f;
    }
}
