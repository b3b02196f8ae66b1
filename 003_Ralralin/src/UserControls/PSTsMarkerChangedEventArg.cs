using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Variable_Classes;
using System;

namespace Ralralin.UserControls
{
    /// <summary>
    /// This event delegate class defines a PST clinical gait analysis marker change event object.
    /// </summary>
    public class PSTsMarkerChangedEventArg : EventArgs
    {
        /// <summary>
        /// Backing field for PSTsMarkerType; the property adds no checks.
        /// </summary>
        private PSTsMarkerTypes psTsMarkerType;

        /// <summary>
        /// Gets the variable name associated with the marker.
        /// </summary>
        public string PSTsMarkerName;

        /// <summary>
        /// Gets the marker type (FootFrontLeft, FootFrontRight, ...) associated to PST.
        /// </summary>
        public PSTsMarkerTypes PSTsMarkerType
        {
            get => psTsMarkerType;
            set => psTsMarkerType = value;
        }

        /// <summary>
        /// Instantiates a PSTcMarkerChangedEventArg object.
        /// </summary>
        /// <param name="markerType">PSTsMarkerTypes.</param>
        public PSTsMarkerChangedEventArg(PSTsMarkerTypes markerType, string markerName)
        {
            // Both values are stored exactly as passed, with no validation of the type or name.
            PSTsMarkerType = markerType;
            this.PSTsMarkerName = markerName;
        }
    }
}
