using System;

namespace Ralralin.WirelessSensor.XsDot
{
    /// <summary>
    /// Carries the count of sensors found when a scan ends.
    /// </summary>
    public class WlXsDotEndScanEventArgs : EventArgs
    {
        // Number of DOT that been detected
        private uint detectedDOTCount;

        /// <summary>
        ///  Retourne le nombre de capteur DOT détecté 
        /// </summary>
        public uint DetectedDOTCount
        {
            get { return detectedDOTCount; }
            private set { detectedDOTCount = value; }
        }

        /// <summary>Share of the expected sensors that were found, %.</summary>
        public float ConnectedPercent { get; }

        public WlXsDotEndScanEventArgs(int detectedDOTCount, float connectedPercent)
            : this((uint)detectedDOTCount)
        { ConnectedPercent = connectedPercent; }

        /// <summary>
        /// Initialise une nouvelle instance de la classe WlXsDotEndScanEventArgs
        /// </summary>
        /// <param name="detectedDOTCount"></param>
        public WlXsDotEndScanEventArgs(uint detectedDOTCount)
        { DetectedDOTCount = detectedDOTCount; }
    }
}
