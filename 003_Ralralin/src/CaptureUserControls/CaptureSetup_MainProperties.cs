/*
 * A plain data holder for a capture setup: its name, creation date and how many devices or
 * channels of each kind it includes. It can be built from the name alone or with every value at
 * once.
 */
namespace Ralralin.CaptureUserControls
{
    using System;

    public class CaptureSetup_MainProperties
    {
        public string Name;
        public DateTime CreationDate;
        public int DirectshowDeviceCount;
        public int GenICamDeviceCount;
        public int MobiEmgChannelCount;
        public int AdChannelCount;
        public int WirelessSensorCount;
        public int ForcePlatformCount;

        /// <summary>
        /// CreationDate stays at DateTime.MinValue and every count stays at zero, because only the
        /// name is set.
        /// </summary>
        public CaptureSetup_MainProperties(string name)
        {
            Name = name;
        }

        public CaptureSetup_MainProperties(string name, DateTime creationDate, int directshowDeviceCount, int genICamDeviceCount, int mobiEmgChannelCount, int adChannelCount, int wirelessSensorCount, int forcePlatformCount)
        {
            Name = name;
            CreationDate = creationDate;
            DirectshowDeviceCount = directshowDeviceCount;
            GenICamDeviceCount = genICamDeviceCount;
            MobiEmgChannelCount = mobiEmgChannelCount;
            AdChannelCount = adChannelCount;
            WirelessSensorCount = wirelessSensorCount;
            ForcePlatformCount = forcePlatformCount;
        }
    }
}
