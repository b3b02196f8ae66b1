using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Measure;
using Ralralin.UserControls;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.ViewForms
{
    /// <summary>
    /// Contract a video-hosting form offers to panels and tools. It covers playback state, time
    /// conversion, mixing, calibration and keyboard modifiers.
    /// </summary>
    public interface IVideoForm
    {
        Form HostForm { get; }
        bool PlayingMode { get; }
        bool Playing { get; }
        MixingModes MixingMode { get; }
        uint CurrMainMode { get; }
        /// <summary>
        /// Index into the video streams, expected below CurrNbStream.
        /// </summary>
        int CurrPointedStream { get; set; }
        int CurrNbStream { get; }
        StaticMeasure.MeasureModes MeasureMode { get; }
        CMeasureArray Measures { get; }
        bool Mute { get; set; }
        /// <summary>
        /// One volume entry per stream.
        /// </summary>
        int[] Volumes { get; set; }

        /// <summary>
        /// Converts a document time into this form's video time. RoundToVideoTime and
        /// GetVideoOffset are the companion conversions.
        /// </summary>
        float GetVideoTime(float docTime);
        float CurrentVideoTime { get; }
        float CurrentTime { get; }
        float VideoTime { get; }
        float RoundToVideoTime(float time);
        /// <summary>
        /// Offset for the video with index nuVideo.
        /// </summary>
        float GetVideoOffset(int nuVideo);

        void SetMixingMode(MixingModes newMixingMode);
        void GetMixingSubMode();

        IDocument Document { get; }
        List<IVideoPanel> VideoPanels { get; }
        ProjectorCalibForm ProjectorCalibrationForm { get; set; }
        bool EnterCalibPtsMode { get; }   // true if the video form accept a new calib point
        ToolTip ToolTip { get; }           // Will be set by the subclass
        int NbVideo { get; }
        int FillingVideoIdx { get; }
        Image GetCurrentImage(int nuVideo);
        void TakePhotoFrom(int nuCamera);
        void OnVideoPlayerDoubleClic(int nuVideo);
        /// <summary>
        /// Modifier key state read by the panels. CtrlShiftKeysClear resets it.
        /// </summary>
        bool ShiftKeyDown { get; }
        bool CtrlKeyDown { get; }
        bool CtrlShiftKeysDown { get; }
        void CtrlShiftKeysClear();
        bool UseAccurateTimer { get; set; }
        void SetPlaybackRateWhenPush();
        void RestorePlaybackRate();

        /// <summary>
        /// Clap (video synchronisation) state driven by ClapForm: one flux flag and one arrow flag
        /// per video, the offsets in seconds to apply, and the callback told of video checks.
        /// </summary>
        event System.EventHandler<ClapEventArg> ClapSetForAll;
        List<bool> FluxParcours { get; }
        List<bool> FluxParcoursArrowsShownOn { get; }
        List<double> ClapOffsets { get; set; }
        PilotVideoDlg OnVideoCheckChanged { get; set; }
        void ClearFluxParcours();
        void ApplyClap();
        void ClapChanged();
    }                    // class IVideoForm
}
