/*
 * Document-wide constants hold the format numbers of each saved file kind, the two animation
 * directions, a time bound for views and the codes sent with document change notices. The change
 * codes are the reason argument of IDocument.BroadcastDocChanged, which sends an untyped info
 * object along with each code.
 */
namespace Ralralin.DocClasses
{
    public struct VersionFile
    {
        /// <summary>
        /// Most file kinds have two constants here, a V name and a Vm name. VWireless has no Vm
        /// partner.
        /// </summary>
        public const int VSESSION = 15;
        public const int VmSESSION = 1;
        public const int VFILE2D = 8;
        public const int VmFILE2D = 3;
        public const int VFILE3D = 6;
        public const int VmFILE3D = 4;
        public const int VMODEL = 6;
        public const int VmMODEL = 1;
        public const int VSEGMENT = 1;
        public const int VmSEGMENT = 1;
        public const int VGRAPH = 3;
        public const int VmGRAPH = 1;
        public const int VVARIABLE = 9;
        public const int VmVARIABLE = 1;
        public const int VPLAN = 1;
        public const int VmPLAN = 1;
        public const int VANALOG = 8;
        public const int VmANALOG = 2;
        public const int VCONFAD = 3;
        public const int VmCONFAD = 2;
        public const int VFICHE = 1;
        public const int VmFICHE = 1;
        public const int VTIMEEVENTS = 7;
        public const int VmTIMEEVENTS = 1;
        public const int VSUBJECTINFO = 1;
        public const int VmSUBJECTINFO = 1;
        public const int VMarkersDef = 3;
        public const int VmMarkersDef = 1;
        public const int VFOOTSCAN = 1;
        public const int VmFOOTSCAN = 1;
        public const int VMobiEmgBT = 3;
        public const int VmMobiEmgBT = 1;
        public const int VBodyModel = 1;
        public const int VmBodyModel = 1;
        public const int VDynMeasures = 1;
        public const int VmDynMeasures = 1;
        public const int VWireless = 10;
    }

    public struct kAnimation
    {
        /// <summary>
        /// Signed unit steps let a direction scale a time step: Forward times a 40 ms step gives
        /// +40 and Backward gives -40.
        /// </summary>
        public const int Backward = -1;
        public const int Forward = 1;
    }

    /// <summary>
    /// Bounds shared by the views of a session. Times are in milliseconds.
    /// </summary>
    public static class PViewGlobals
    {
        /// <summary>
        /// The longest session (one hour), the bound of a time while no session is known.
        /// </summary>
        public const int maxSessionDuration = 3600 * 1000;
    }

    public enum kDocChgReasons
    {
        /// <summary>
        /// Starts at 1 and each following member is one more, so NewCurrentIm is 2,
        /// EnterStopAnimation is 3 and dcrdataRedone is 60; 0 is not a named reason. Inserting a
        /// member shifts every later value, which matters wherever these codes are kept or compared
        /// as numbers.
        /// </summary>
        NewCurrentTime = 1,
        NewCurrentIm,
        EnterStopAnimation,
        EndSequenceReached,
        ScreenVideoStopped,
        NewCurrentSearchIm,
        AnimBackward,
        AnimForward,
        NewVideoTime,
        ChannelTabChanged,
        NewDataCollected,
        NewPhoto,
        QTOffsetChanged,
        FPChanged,
        AllDataChanged,
        PDChanged,
        PDImagChanged,
        NewTempVideoRecorded,
        NameChanged,
        TestNumberChanged,
        BlueChannelsChanged,
        NewVideoSyncOffset,
        VideoFilesTempWillMove,
        VideoFilesSaved,
        Marker2DRenamed,
        Marker2DRenamedOnSeq,
        Marker3DRenamed,
        Marker3DRenamedOnSeq,
        Sequence3DComputed,
        Image2DChangedOnAllCameras,
        Image3DChanged,
        CameraModelsChanged,
        GaitAnalysisDone,
        Human3DModelChanged,
        mainTimerChanged,
        sessionFileNameChanged,
        dcrDocClosed,
        dcrProtocolClosing,
        modified,
        kCalibDataChanged,
        kDocDeleted,
        ChgFootscan1,
        ChangeFootscan,
        MainGraphChanged,
        NewSAGASetting,
        AddData,
        AddDataAsCopy,
        TimeSelChanged,
        NewTimeSel,
        GraphBarClicked,
        TimeEventsReplaced,
        TimeEventAdditionOrPosition,
        TimeEventAddition,
        TimeEventDeleted,
        TimeEventReplacement,
        OverwriteCurve,
        /// <summary>
        /// The last four codes take the values 57 to 60.
        /// </summary>
        dcrdataRoot,
        dcrdataChanged,
        dcrdataUndone,
        dcrdataRedone
    }
}
