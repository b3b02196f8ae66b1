using Microsoft.EntityFrameworkCore;
using System;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Ccs User Control Class defines a user group widgets dedicated to the selection of clinical
    /// gait analysis markers, the marker used to determine the walking direction, in other words
    /// what to assign as left, right, front, etc... Left, right gait markers are the heel or toe markers.
    /// Front, left, right second gait makers if exist are articulation markers.
    /// </summary>
    public partial class GaitProcessUserControl : UserControl
    {
        
        #region EVENTS

        /// <summary>
        /// Raised when a heel or forefoot marker is chosen, with its kind and name.
        /// </summary>
        public event EventHandler<PSTsMarkerChangedEventArg> PSTsMarkerChanged;

        #endregion

        #region LIFECYCLE

        public GaitProcessUserControl()
        {
            InitializeComponent();
            UseSecondMarkerCb_CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Markers are loaded before the axis is set. The same name list fills all four combo
        /// boxes.
        /// </summary>
        public GaitProcessUserControl(string[] markersNames, int travelAxis = 0)
        {
            //inizialize widgets
            InitializeComponent();
            //mark names
            MarkersNames = markersNames;
            // TravelAxis is get-only, so this assignment runs only inside the constructor, and the
            // parameterless constructor leaves it at 0.
            this.TravelAxis = travelAxis;
            UseSecondMarkerCb_CheckedChanged(this, EventArgs.Empty);
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Get the markers names to select from.
        /// </summary>
        public string[] MarkersNames
        {
            // Write-only; each set appends to the existing items, so calling it twice duplicates
            // entries.
            set
            {
                leftMarkerCoB.Items.AddRange(value);
                rightMarkerCoB.Items.AddRange(value);
                leftSecondMarkerCoB.Items.AddRange(value);
                rightSecondMarkerCoB.Items.AddRange(value);
            }
        }

        /// <summary>
        /// Get the user selected left heel marker name.
        /// </summary>
        public string LeftMarkerName
        {
            // Null when nothing is selected, so free text typed into the box is not returned.
            get { return leftMarkerCoB.SelectedIndex == -1 ? null : leftMarkerCoB.Text; }
            // A name not in the list leaves the selection unchanged.
            set { leftMarkerCoB.SelectedItem = value; }
        }

        /// <summary>
        /// Get the user selected left second marker name (if exist).
        /// </summary>
        public string LeftForefootMarkerName
        {
            // Same null rule as LeftMarkerName, and it holds whatever UseForefootsMarkers says.
            get { return leftSecondMarkerCoB.SelectedIndex == -1 ? null : leftSecondMarkerCoB.Text; }
            set { leftSecondMarkerCoB.SelectedItem = value; }
        }

        /// <summary>
        /// Get the user selected right heel marker name.
        /// </summary>
        public string RightMarkerName
        {
            get { return rightMarkerCoB.SelectedIndex == -1 ? null : rightMarkerCoB.Text; }
            set { rightMarkerCoB.SelectedItem = value; }
        }

        /// <summary>
        /// Get the user selected right second marker (if exist).
        /// </summary>
        public string RightForefootMarkerName
        {
            get { return rightSecondMarkerCoB.SelectedIndex == -1 ? null : rightSecondMarkerCoB.Text; }
            set { rightSecondMarkerCoB.SelectedItem = value; }
        }

        /// <summary>
        /// Indicates whether forefoot markers should be used (other two more phalanges to the foot metatarsus).
        /// </summary>
        public bool UseForefootsMarkers
        {
            get { return useSecondMarkerCb.Checked; }
            // Setting it raises CheckedChanged only when the value actually changes.
            set { useSecondMarkerCb.Checked = value; }
        }

        /// <summary>
        /// Get the user selected travel axis.
        /// </summary>
        /// <remarks>Identified with index of.</remarks>
        public int TravelAxis { get; }

        #endregion

        #region WIDGETS EVENTS CALLBACKS

        /// <summary>
        /// The forefoot markers are chosen only when they are used.
        /// </summary>
        private void UseSecondMarkerCb_CheckedChanged(object sender, EventArgs e)
        {
            leftSecondMarkerCoB.Enabled = rightSecondMarkerCoB.Enabled = UseForefootsMarkers;
            leftSecondMarkerLabel.Enabled = rightSecondMarkerLabel.Enabled = UseForefootsMarkers;
        }

        private void LeftMarkerCoB_SelectedIndexChanged(object sender, EventArgs e)
        {
            PSTsMarkerChanged?.Invoke(this, new PSTsMarkerChangedEventArg(PSTsMarkerTypes.LeftHeel, LeftMarkerName));
        }

        private void RightMarkerCoB_SelectedIndexChanged(object sender, EventArgs e)
        {
            PSTsMarkerChanged?.Invoke(this, new PSTsMarkerChangedEventArg(PSTsMarkerTypes.RightHeel, RightMarkerName));
        }

        private void RightSecondMarkerCoB_SelectedIndexChanged(object sender, EventArgs e)
        {
            PSTsMarkerChanged?.Invoke(this, new PSTsMarkerChangedEventArg(PSTsMarkerTypes.RightToe, RightForefootMarkerName));
        }

        private void LeftSecondMarkerCoB_SelectedIndexChanged(object sender, EventArgs e)
        {
            PSTsMarkerChanged?.Invoke(this, new PSTsMarkerChangedEventArg(PSTsMarkerTypes.LeftToe, LeftForefootMarkerName));
        }
        

        #endregion
    }
}
