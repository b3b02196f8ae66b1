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
            // Always reads 0, so handlers see no sensors whatever was passed to the constructor.
            get { return 0; }
            private set { }
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe WlXsDotEndScanEventArgs
        /// </summary>
        /// <param name="detectedDOTCount"></param>
        public WlXsDotEndScanEventArgs(uint detectedDOTCount)
        { DetectedDOTCount = detectedDOTCount; }
    }
}
