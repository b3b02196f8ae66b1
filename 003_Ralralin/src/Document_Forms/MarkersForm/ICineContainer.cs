using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.MarkersForm
{
    /// <summary>
    /// Interaction modes for the left mouse button in the cine view. Only one mode applies at a
    /// time.
    /// </summary>
    public enum LeftButtonUsages
    {
        ViewControl,    // Bouge le viewport de la video.
        StickDesing,    // Déssinne une ligne sur la figure.
        MarkerExchange, // Permet d'echanger des markers.
        Angles3Pts,     // Mesure d'angle par 3 points
        AngleH,          // Mesure un angle horizontal
        AngleV          // Mesure un angle vertical
    }

    /// <summary>
    /// Contract between the marker tools and the view that shows the cine images. It gives display
    /// toggles, marker picking and numbering actions.
    /// </summary>
    public interface ICineContainer
    {
        //properties
        bool HasVideoProjector { get; }

        bool FullDurationTrajAndKine { get; set; }
        bool AllKinegramsVisible { get; set; }
        bool TrajectoriesVisible { get; set; }
        bool AnimatedKinegramVisible { get; set; }
        bool MarkersAtImVisible { get; set; }
        bool KineAtImVisible { get; set; }
        bool DynMeasuresAtImVisible { get; set; }
        /// <summary>
        /// Read-only, unlike the display toggles around it. Callers can test it but cannot switch
        /// it.
        /// </summary>
        bool RenumAvailable { get; }
        bool VideoProjectorsVisible { get; set; }
        bool ForcesAndForcePlatesVisible { get; set; }
        bool AllForcesVisible { get; set; }
        bool CoFVisible { get; set; }
        bool EndForcesLinesVisible { get; set; }
        bool CurrForcesVisible { get; set; }

        bool PressuresAndFPressurePlatesVisible { get; set; }
        bool AllPressuresVisible { get; set; }
        bool CoPVisible { get; set; }   //Center of pressuyre
        bool EndPressuresLinesVisible { get; set; }
        bool CurrPressuresVisible { get; set; }

        bool EnforceVerticalPressures { get; set; }

        /// <summary>How the view's context menu last closed; the menu sets it back to ItemClicked on closing.</summary>
        ToolStripDropDownCloseReason ContextMenuStripItemsClickedBehaivor { get; set; }

        /// <summary>
        /// Read-only access to the 2D data shown in the view.
        /// </summary>
        CData2DAccess Data2DAccess { get; }

        //Methods
        int GetImageIdx(double docTimeValue);

        /// <summary>
        /// pickInside widens or narrows what counts as a hit; the result is a Marker or whatever
        /// the implementation returns on a miss.
        /// </summary>
        Marker GetPointedMarker(Point cursorPosition, bool pickInside);

        Marker GetPointedMarkerTrajectory(Point cursorPosition);

        /// <summary>
        /// Takes two markers: the one whose number changes and the one supplying the number.
        /// </summary>
        void SetMarkerNumber(Marker markerToRename, Marker marker);
        Baton GetPointedBaton(Point cursorPosition);
        void CtrlShiftKeysClear();
        void Refresh();
        /// <summary>
        /// The Before, All and After variants differ only in the range of images they act on. Keep
        /// the three in step when one changes.
        /// </summary>
        void ApplyRenumBefore();
        void ApplyRenumAll();
        void ApplyRenumAfter();

        /// <summary>
        /// Return the marker location in the video frame at the given time
        /// </summary>
        bool GetMarkerLocation(int markerNum, ref Point location, float timeValue);

        /// <summary>
        /// Same Before, All and After pattern as the renumbering methods, applied to clearing
        /// numbers.
        /// </summary>
        void ApplyClearNumsBefore();
        void ApplyClearNumsAll();
        void ApplyClearNumsAfter();
        /// <summary>
        /// Two numbering orders that mirror each other.
        /// </summary>
        void NumberTopDown();
        void NumberDownTop();
        /// <summary>
        /// Same Before, All and After pattern, applied to tracking.
        /// </summary>
        void TrackBefore();
        void TrackAll();
        void TrackAfter();
    }
}
