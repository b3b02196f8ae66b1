/*
 * Carries the choice a capture wizard passes with its Closing event: start or stop preparation, or
 * open configuration. Settable slots for device counts, frame rates and created graph names travel
 * with it.
 */
using System;
using System.Collections.Generic;

namespace Ralralin.CaptureUserControls
{
    public class CaptureWizardEventArgs : EventArgs
    {
        #region Properties

        public bool Prepare { get; set; } // Prepare
        
        public bool Configure { get; set; }

        public int DirectShowCamCount { get; set; }

        public bool DirectShowUsePreferenceFrameRate { get; set; }
        public float DirectShowFrameRate { get; set; }

        public int GenIcamCount { get; set; }

        public bool GenICamUsePreferenceFrameRate { get; set; }
        public float GenIGamFrameRate { get; set; }

        public int MobiEMGChannelCount { get; set; }
        public int WirelessSensorCount { get; set; }
        public int WirelessChannelCount { get; set; }
        public int ADChannelCount { get; set; }
        public int ForcesPlatformsCount { get; set; }

        public List<string> CreatedGraphNames { get; set; }

        #endregion

        /// <summary>
        /// Only the two flags are set here. Every count and rate stays 0, both frame-rate
        /// preference flags stay false and CreatedGraphNames stays null until something assigns
        /// them.
        /// </summary>
        public CaptureWizardEventArgs(bool prepare, bool configure = false)
        {
            Prepare = prepare;
            Configure = configure;
        }
    }
}
