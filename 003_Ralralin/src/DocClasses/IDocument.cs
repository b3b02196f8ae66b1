/*
 * IDocument is the contract of a session document that forms and views use. It exposes the
 * document's data collections (channels, force plates, graphs, variables, markers, time events),
 * its timing and sequence bounds, video and animation control, and the fields of its test record.
 * Change notices go out through BroadcastDocChanged with a kDocChgReasons code, and dialogs come
 * and go through AddDocChangeDlg and RemoveDocChangeDlg. Time and image conversions come in pairs
 * (cImTime and cTimeIm, ConvImageToTime and ConvTimeToImage), so a caller can move between a frame
 * index and a time. The interface holds no state of its own; each implementation keeps it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

using Ralralin.Application_Forms;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Measure;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.DocClasses.Pressures;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.AcquisitionForms;
using Ralralin.Document_Forms.BluetoothAcq;
using Ralralin.Document_Forms.Microstrain;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses
{
    public interface IDocument
    {
        /// <summary>
        /// Returns a new IDocument built from this one, with elementsToCopy choosing what goes into
        /// the copy.
        /// </summary>
        IDocument GetCopy(uint elementsToCopy);

        docChangeDlg DocChangeDlg { get; set; }
        bool Changed { get; set; }

        void FindAndUpdateVarDependencies(CVariable oldVar, CVariable modifiedVar);
        /// <summary>
        /// info is typed object, so any value, null included, can travel with a reason; a receiver
        /// must cast it before use.
        /// </summary>
        void BroadcastDocChanged(kDocChgReasons reason, object info);
        /// <summary>
        /// Adding and removing come as a pair and take the same docChangeDlg reference.
        /// </summary>
        void AddDocChangeDlg(docChangeDlg dlg);
        void RemoveDocChangeDlg(docChangeDlg dlg);
        Application_classes.CDocumentList Base { get; }
        string Unique { get; }
        void PutTo(System.Xml.XmlWriter writer);

        bool CapturedVideoFilesPresent { get; set; }
        Rectangle DrawingArea { get; set; }
        DB.Test TestDoc { get; set; }
        string DisplayName { get; }
        string Name { get; set; }
        int TestNumber { get; set; }
        IDocumentContainer DocumentContainer { get; }
        ISagaDocumentForm SagaDocumentContainer { get; }

        void ThisDocIsTheFrontDoc();

        SessionPaths Infoman { get; }
        VoieVideo3DList Voies { get; }
        CData3DAccess Data3DPath { get; }
        CData2DAccess Data2DPath { get; }
        CALH2_WorldToCam0Ref WorldToCam0RefFrame { get; }
        CALH2_ModelList CameraModels { get; }

        /// <summary>
        /// calh2Only defaults to true, so a call with no argument is the same as
        /// AreCameraModelsHere(true).
        /// </summary>
        bool AreCameraModelsHere(bool calh2Only = true);

        SagaBoundingBox BBox { get; set; }
        CChannelArray ChanelTab { get; set; }
        BlueChannelsList BlueChannels { get; set; }
        MicrostrainChannels MicrostrainChannels { get; set; }
        WlSensorList WirelessSensors { get; set; }
        /// <summary>The document holds analog channels and no video.</summary>
        bool IsAnalog { get; }
        CForcePlateArray ForcePlates { get; }
        List<AddedDocument> AddedDocuments { get; }
        CGraphArray Graphs { get; }
        /// <summary>The first curve among the graphs, null when none.</summary>
        CCurve MainCurve { get; }
        DocumentApp InApp { get; }
        CVarArray Variables { get; }
        DataNode dataRoot { get; }
        CPlanArray Plans { get; }
        CTimeEventArray TimeEvents { get; }
        DocEventsTimes DocEvents { get; }
        CMarkers MarkersDef { get; }
        CSegments Segments { get; }
        DynMeasures DynMeasures { get; }
        CMeasureArray StaticMeasures { get; }
        Footscan Footscan { get; set; }

        /// <summary>
        /// The two lookups use the two keys that IVideoProjector itself exposes as NuVideo and
        /// CameraName.
        /// </summary>
        IVideoProjector FindProjector(int nuVideo);
        IVideoProjector FindProjector(string cameraName);
        void SetVideoProjector(int nuVideo, IVideoProjector videoProjector);

        string FileName { get; }

        string GetDefaultExportFolder();
        bool LfM_markers(string fileName);
        bool LfM_segmt(string fileName);
        bool SfM_s_segmt(string fileName);
        void AutoLoadImportedVariable();
        void SetVideoCaptureFileNames(StringCollection videoFileNames);

        bool Data2DPresent { get; set; }
        bool Data3DPresent { get; set; }
        bool DataADPresent { get; set; }
        /// <summary>
        /// Nbf_t is read-only here, while Nbf_o, Nbf_v and Nbf_i can also be set.
        /// </summary>
        int Nbf_t { get; }
        int Nbf_o { get; set; }
        int Nbf_v { get; set; }
        int Nbf_i { get; set; }
        CameraModelTye CameraModelType { get; set; }
        int CameraModelVersion { get; set; }
        double Duration { get; set; }
        TimeSpan TriggerOffset { get; set; }

        /// <summary>
        /// cImTime takes an int image index and returns a double time, and cTimeIm goes back.
        /// Because the index is an int, a time between two images must come out as one of them.
        /// </summary>
        double cImTime(int Im);
        int cTimeIm(double time);
        int GetNbImage();
        void SetNbImage(int aNumberOfImages);
        int GetDecalage(int nuvoie);
        int GetCurrentImage();
        double GetCurrentTime();
        void SetCurrentTime(double aTime, object timeSrcObj);
        void SetCurrentImage(int Im);
        void SetVideoTime(double aTime, object timeSrcObj);
        void OffsetMovieStartTime(int offset);
        /// <summary>
        /// FixSequence has an image overload (ImP, ImD) that returns int and a time overload
        /// (startTime, endTime) that returns nothing. Both take an optional info argument that
        /// defaults to null, as does ResetSequence.
        /// </summary>
        int ResetSequence(object info = null);
        int FixSequenceStart(int ImP);
        int FixSequenceEnd(int ImD);
        int FixSequence(int ImP, int ImD, object info = null);
        void FixSequence(double startTime, double endTime, object info = null);
        int GetDBTime();

        int DBImag { get; set; }
        int FNImag { get; set; }

        int GetFNTime();
        /// <summary>
        /// The two bounds come back through out parameters named like the arguments of FixSequence,
        /// plus an int result.
        /// </summary>
        int GetPD(out int ImP, out int ImD);

        float ImageRateBase { get; set; }
        double ImageTimeBase { get; set; }

        /// <summary>
        /// ConvTimeToImage has int and double overloads, and an int argument picks the int one, so
        /// pass a double such as 40.0 to reach the double form.
        /// </summary>
        int ConvImageToTime(int Im);
        int ConvTimeToImage(int time);
        int ConvTimeToImage(double time);

        /// <summary>
        /// VideoFramePeriod has no setter, so the rate is changed through VideoFrameRate only.
        /// </summary>
        double VideoFrameRate { get; set; }
        double VideoFramePeriod { get; }

        int GetNbCamera();

        int NbVideo { get; }

        int CountVideoFiles();
        string GetCurrentVideoFileName(int nuVideo);
        string GetVideoFileName(int nuVideo);
        double ComputeDuration(double[] durations);
        int GetMoviesOffset();

        int MoviesOffset { get; set; }
        double[] SyncOffsets { get; set; }
        int MovieStartTime { get; set; }

        bool CheckAndWaitNewVideo();

        bool VideoFilesInPreparation { get; set; }

        void AddAnimatedView(object animatedObject);
        void RemoveAnimatedView(object animatedObject);
        void AnimRunOrStop();

        bool AnimSuspended { get; set; }

        void AnimIncreaseSpeed();
        void AnimDecreaseSpeed();
        /// <summary>
        /// Used as a pair with UnlockAnimation around work done while the animation is held, so
        /// every path that takes the lock, errors included, must reach UnlockAnimation.
        /// </summary>
        void WaitAnimSleepAndLock();
        void UnlockAnimation();
        bool IsAnimationRunning();
        void AnimChangeStep(double newTimeStep);
        void SignalAnimBackward();
        void Backward(float time);
        void AnimBackward();
        void SignalAnimForward();
        void Forward(float time);
        void AnimForward();
        /// <summary>
        /// play chooses between running and stopping, and src is the requesting object;
        /// IsExternSrcAnimObj tests an object of that kind.
        /// </summary>
        void SignalExternRunOrStop(bool play, object src);
        void SignalExternAnimViewClosing(object src);
        bool IsExternSrcAnimObj(object testSrc);

        bool ScreenVideoInProgress { get; }

        void ReorderVideoProjectors(string[] cameraNames);
        void SetPhoto(Image photo);
        void SetPhoto(string fileName);
        /// <summary>
        /// reason defaults to NewDataCollected, so ConfirmNewData() with no argument passes that
        /// code.
        /// </summary>
        void ConfirmNewData(kDocChgReasons reason = kDocChgReasons.NewDataCollected);
        /// <summary>
        /// rebuild defaults to false, so a plain call with only a time passes false.
        /// </summary>
        OverlayInfo GetScreenVideoOverlayInfo(double time, bool rebuild = false);

        /// <summary>
        /// Several members here return the same types as members above under other names: Markers
        /// and MarkersDef are both CMarkers, Batons and Segments are both CSegments, and
        /// LineVarList and Variables are both CVarArray. The same holds for TimeEventArray and
        /// TimeEvents, WlSensors and WirelessSensors, and FormDocument and SagaDocumentContainer.
        /// Whether each pair returns the same object is up to the implementation.
        /// </summary>
        CMarkers Markers { get; }
        CSegments Batons { get; }
        CVarArray LineVarList { get; }
        CTimeEventArray TimeEventArray { get; }
        WlSensorList WlSensors { get; }
        ISagaDocumentForm FormDocument { get; }
        Utility_classes.UndoManager UndoMan { get; }

        // What the document keeps of its test's record.
        DateTime DateTimeCreation { get; set; }
        int BTChannelCount { get; set; }
        int Camera3DCount { get; set; }
        string Comment { get; set; }
        float Frequency { get; set; }
        int ForcesPlatesCount { get; set; }
        int Marker2DCount { get; set; }
        int Marker3DCount { get; set; }
        string PatientDisplayName { get; set; }
        int Referent1Id { get; set; }
        /// <summary>
        /// Referent2Id is nullable, so a test can lack a second referent, while Referent1Id is a
        /// plain int and always has a value.
        /// </summary>
        int? Referent2Id { get; set; }
        Bitmap Thumbnail { get; set; }
        /// <summary>
        /// VideoFramerate (float) is a separate member from VideoFrameRate (double) above; the two
        /// names differ only in case, and the types differ.
        /// </summary>
        float VideoFramerate { get; set; }
        int GetVideosCount();
        uint WirelessFlag { get; set; }

        /// <summary>
        /// With both overloads present, a call that passes only a string picks this one, because C#
        /// prefers the candidate that needs no default values filled in.
        /// </summary>
        CVariable GetVariableByNameEx(string varName);
        /// <summary>The variable named varName, or varName(sensor) for a sensor's own variable; without caches it is initialised afresh.</summary>
        CVariable GetVariableByNameEx(string varName, WlSensor sensor = null, bool useCaches = true);
        /// <summary>Makes the orientation and inertial measurement variables of the wireless sensors, after putting their axes in the given orders.</summary>
        void CalculateAccelerationOrientationVariables(List<int[]> axisOrders = null);
        void Repaint();

        // The stick-figure view of the document and the parts it animates.
        Kine_Class.Kinegram Kinegram { get; }
        object RootElement { get; }
        List<DB.FootSupport> FootSupports { get; }
        /// <summary>
        /// GetDrawingProfilesN comes in a no-argument form and a per-element form.
        /// GetDrawingProfileName takes both an element and a profile index, while GetDrawingProfile
        /// takes only a profile index.
        /// </summary>
        int GetDrawingProfilesN();
        int GetDrawingProfilesN(int elementIndex);
        string GetDrawingProfileName(int elementIndex, int profileIndex);
        Kine_Class.DrawingProfile GetDrawingProfile(int profileIndex);
        int MarkerVelocityDrawingProfilesIndex { get; }
        void ResetProfilesNum();
        void UpdateProductAndGraphsAccordingPrefs();
    }
}
