/*
 * Drives 3D marker tracking for a document. It reacts to document changes, loads body models that
 * add length constraints and skeleton centers, builds a starting computation around a clicked
 * image, and finds images whose 2D data is complete. OnForwardStep and OnRecycledStep return a
 * TrackEvent after each tracking step. Each one records or propagates coordinates, asks the user
 * through SaIO.Interaction, and then converts a pending BackgroundWorker cancellation into
 * kUserSuspend. Several entry points, such as Track, GetNextIdentifiableIm and TryAutoLabelling,
 * return fixed results.
 */
using System.ComponentModel;
using System.IO;

using DraleTix;

using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;


namespace Ralralin.DocClasses.Computer3D
{
    using PostTrackingList;

    /// <summary>
    /// Event Handling for Registered Events:
    /// </summary>
    /// 
    public partial class Tracker3D : C3DIdentifier
    {
        /// <summary>
        /// Results of a step handler. kStartSeq means the step passed and tracking may go on.
        /// </summary>
        public enum TrackEvent
        {
            kStartSeq = 0,
            kUserSuspend = 1,
            kCoord3DSuspect = 2,
            kEndBackward = 3,
            kEndForward = 4,
            kEndSeq = 5,
        }

        protected BodyModel bodyModel = null;

        private int mFirstImCompleteId = -1;
        private ImageSequence CurrentSeq = null;
        private int mStartIm;
        private int mImageSeqImIndexOffset;
        /// <summary>
        /// Set to the last frame handled by OnForwardStep while AnimateDuringTracking is on.
        /// </summary>
        private int lastImageComplete = 0;
        private bool mTrackerUsed = false;
        private bool trackingAnimated = true;
        private bool _firstRun = true;
        private int _lastImieentified = -1;
        private bool _trackAfterFindingBodyModel = true;
        private bool _trackWithBodyModel = true;
        private bool _animateDuringTracking = true;
        private bool _stopOnGivingUnusedNumToUnknownMarker = true;
        private Tracker3D.TrackEvent currentTrackEvent;


        #region public properties
        public override void Dispose()
        {
        }

        public bool TrackerUsed
        {
            get { return mTrackerUsed; }
            set { mTrackerUsed = value; }
        }

        /// <summary>
        /// Met a jour les composantes en fonction DocChgReasons
        /// </summary>
        /// <param name="reason">DocChgReasons</param>
        /// <param name="info">DocChgInfo description Objet du changement</param>
        protected virtual void DocChangeHandler(kDocChgReasons reason, object info)
        {
            // Only a calibration change is handled. It turns the length constraints off.
            switch (reason)
            {
                case kDocChgReasons.kCalibDataChanged:
                    LengthConstraintUsed = false;
                    break;
            }
        }

        /// <summary>
        /// RE-DEFINITION. 
        ///   de C3DIdentifier.OnMarker2DRenamed, appelée lors du renommage.
        ///   contenue dans le thread local des clients (trackers en autre).
        /// </summary>
        /// <param name="mrk2RenInfo"></param>
        protected virtual void OnMarker2DRenamed(Marker2DRenameInfo mrk2RenInfo)
        {
            // Renaming any 2D marker also turns the length constraints off.
            LengthConstraintUsed = false;
        }

        protected override void OnNewDataCollected()
        {
        }

        protected virtual void Recompute3DOnSequence(Marker2DRenameSequenceInfo mrk2RenSeqInfo)
        {
            // Error descriptions stay off until EnableRuntimeErrorsDescription runs after the
            // block.
            DisableRuntimeErrorsDescription();
            {
                if (Data3D.BackPath.IsOpen)
                {   // On va changer les numéros des marqueurs anonymes conduisant des erreurs de reconstruction 3d
                    // Runs only when the back path of the 3D data is open. The modified file is
                    // saved before re-tracking is requested.
                    Data3D.SaveModifiedFile(false);
                    Track3DIfPossible();
                    int lastImComplete = mrk2RenSeqInfo.ToIm;
                    // Logs each image directly after the renamed range, up to the sequence end,
                    // that already has 3D data.
                    while (lastImComplete < DocumentImageSequence.ToIm && Im3DExists(lastImComplete + 1))
                    {
                        SaIO.Info("Recorded but not re-tracked, image {0}", lastImComplete + 1);
                        ++lastImComplete;
                    }
                }
            }
            EnableRuntimeErrorsDescription();

        }


        public CALH2_Computer3D Computer3D { get { return computer3D; } }

        /// <summary>
        /// The getter creates a model for the document on first use. The setter stores the value
        /// and calls Track3DIfPossible.
        /// </summary>
        public BodyModel BodyModel
        {
            get
            {
                if (bodyModel == null)
                    bodyModel = new BodyModel(Document);

                return bodyModel;
            }

            set { bodyModel = value; Track3DIfPossible(); }
        }

        public bool FirstRun
        {
            get { return _firstRun; }
            set { _firstRun = value; }
        }

        public int LastImIdentified
        {
            get { return _lastImieentified; }
            set { _lastImieentified = value; }
        }

        public bool TrackAfterFindingBodyModel
        {
            get { return _trackAfterFindingBodyModel; }
            set { _trackAfterFindingBodyModel = value; }
        }

        public bool TrackWithBodyModel
        {
            get { return _trackWithBodyModel; }
            set { _trackWithBodyModel = value; }
        }

        public bool AnimateDuringTracking
        {
            get { return _animateDuringTracking; }
            set { _animateDuringTracking = value; }
        }

        public bool StopOnGivingUnusedNumToUnknownMarker
        {
            get { return _stopOnGivingUnusedNumToUnknownMarker; }
            set { _stopOnGivingUnusedNumToUnknownMarker = value; }
        }
        #endregion
        #region Internal algorithm
        /// <summary>
        /// Starts computation around frame Im using the primary 3D data's per-image Found status.
        /// </summary>
        public void BuildStartImage(int Im)
        {
            int fromIm = Im, toIm = Im, endgap = 0, startgap = 0;
            var primaryData = Data3D.PrimaryPoint3dData;
            int FrameCout = Document.GetNbImage();
            ImageSequence currentImageSeq = DocumentImageSequence;
            CALH2_Computer3D computer = Computer3D;
            {
                // if im is unknown by taking into account custom image numbering
                if (!primaryData.ImageStatus[Im].Found)
                {
                    // go back to first null frame before clicked frame   
                    while (fromIm > 0 && primaryData.ImageStatus[fromIm].Found)
                        fromIm--;
                    // This branch runs only when Im is not Found. Both walks test Found at their
                    // current frame, so they stay on Im and both gap flags become 1.
                    if (!primaryData.ImageStatus[fromIm].Found)
                        startgap = 1;

                    // go on to first  null frame after clicked frame   
                    while (toIm < FrameCout - 1 && primaryData.ImageStatus[toIm].Found)
                        toIm++;
                    if (!primaryData.ImageStatus[toIm].Found)
                        endgap = 1;
                }

                // Build computing sequence between good frames
                if (startgap == 0)
                {
                    // Runs only when Im is Found. fromIm and toIm then still equal Im and endgap
                    // is 0, so the range computed is the single frame Im.
                    var startFrame = fromIm ;
                    var lastFrame = toIm - endgap;
                    if (lastFrame >= startFrame)
                        computer.CComputeImageSeq(startFrame, lastFrame);
                }
                // Fill gap at sequence start
                if (fromIm != Im)
                {
                    // Copies frame Im's 2D points and computed coordinates into each earlier frame
                    // from fromIm to Im-1, then gives each frame the document's image sequence
                    // status.
                    for (int i = fromIm; i < Im; i++)
                    {
                        primaryData.ImagesPoints2Ds[i].CopyFromTo(primaryData.ImagesPoints2Ds[Im]);
                        computer.CCopyCoordsFromTo(Im, i);
                        primaryData.ImageStatus[i] = currentImageSeq;
                    }
                }
                // Fill gap at sequence end
                if (Im < FrameCout - 1 && !primaryData.ImageStatus[Im + 1].Found)
                {
                    {
                        // Copies the same data forward into frames Im+1 through toIm when the next
                        // frame is not Found.
                        for (int i = Im + 1; i <= toIm  ; i++)
                        {
                            primaryData.ImagesPoints2Ds[i].CopyFromTo(primaryData.ImagesPoints2Ds[Im]);
                            computer.CCopyCoordsFromTo(Im, i);
                            primaryData.ImageStatus[i] = currentImageSeq;
                        }
                    }
                }
            }
        }

        public bool ResetTracker(ImageSequence ImSeqToIdentify)
        {
            // Resets the identification state over the sequence range only when the tracker is in
            // use. The result equals TrackerUsed.
            bool trackerResetted = TrackerUsed;
            if (trackerResetted)
            {
                Computer3D.ResetIden3State(ImSeqToIdentify.FromIm, ImSeqToIdentify.ToIm);
                trackerResetted = true;
            }

            return trackerResetted;
        }

        // If off line, only processes with suffisiant 2d in image
        public int FindFirstImComplete(int startIm, bool by3DComputation, ImageSequence ImSeqToIdentify)
        {
            CALH2_Computer3D Computer = Computer3D;
            // Searches the sequence range for the first image complete enough to identify. A hit
            // calls StopOnLengthResidualError on that image.
            int firstImId = Computer.CFindFirstImComplete(startIm, by3DComputation, true, Document.GetNbImage(), ImSeqToIdentify.FromIm, ImSeqToIdentify.ToIm);
            if (firstImId >= 0)
            {
                StopOnLengthResidualError(firstImId);
            }
            else // try to return back
            {
                if (!loggingAndTracking)
                {
                    CDocument document = Document;
                    // Unless logging and tracking, the document view scrolls to the start of the
                    // sequence before the same search runs again.
                    document.SetScrollPos(_mainHandle, ImSeqToIdentify.FromIm, true);
                }
                int oldNbMarkers = BodyModelNbMarkers;
                int tmpFirstImId = Computer.CFindFirstImComplete(startIm, by3DComputation, true, Document.GetNbImage(), ImSeqToIdentify.FromIm, ImSeqToIdentify.ToIm);
                if (tmpFirstImId >= 0)
                {
                    StopOnLengthResidualError(tmpFirstImId);
                }
                if (bodyModel != null)
                {
                    int newNbMarkers = BodyModelNbMarkers;
                }
                // After the retry, the image error description is cleared. The method still
                // returns the first search's result, so a hit found only on retry has no effect
                // beyond StopOnLengthResidualError.
                Computer.ClearImageErrorDescription();
            }

            return firstImId;
        }

        public int GetNextImComplete(int Im, int endIm)
        {
            bool found = false;
            // Starts at the image after Im and checks each image up to and including endIm. It
            // returns -1 when none is complete.
            Im++;
            while (!found && Im <= endIm)
            {
                found = (Document.DocDataSource as RawData).Point3dMan.ImageStatus[Im].ImageComplete;
                if (!found)
                    Im++;
            }
            return (found) ? Im : -1;
        }

        public bool HandFreeTrack(System.ComponentModel.BackgroundWorker trackerBgW, ImageSequence ImSeqToIdentify)
        {
            // Short-circuits, so TrackHandFree runs only when the tracker is in use.
            return TrackerUsed && TrackHandFree(trackerBgW, ImSeqToIdentify);
        }


        private TrackEvent OnForwardStep(BackgroundWorker trackerBgW, int j, int nbSuspectMarkers, int Im) 
        { // par exemple tester les résultats: image trop longue...
            TrackEvent r = TrackEvent.kStartSeq;
            // Suspect markers stop the step before anything is recorded.
            if (nbSuspectMarkers > 0)
            { 
                r = TrackEvent.kCoord3DSuspect;
            }

            if (r == TrackEvent.kStartSeq)
            {
                // Records the new coordinates into the primary data before the body model is
                // updated.
                RecordNewCoordToPrimaryData();                  // après record les 3D for Im and com = 0

                // Trouver bodyModel si possible
                if (bodyModel == null)  
                {
                    DataAccess.AnimationFrame markersPosition; 
                    // A model is loaded from BodyModelPath only when none exists yet. If loading
                    // works, its skeleton centers are set from frame j.
                    TestThenLoadBodyModel();
                    if (bodyModel != null)
                    {
                        markersPosition = this.Computer3D.P3D.Frame(j);
                        bodyModel.SetSkeletonCenters(markersPosition);
                    }
                }

                // Mettre les selection markers sur le body model
                if (bodyModel != null)
                {
                    // Any loaded model, new or existing, gets its skeleton centers from frame j's
                    // marker positions.
                    DataAccess.AnimationFrame markersPositions = this.Computer3D.P3D.Frame(j);
                    bodyModel.SetSkeletonCenters(markersPositions);
                }

                if (AnimateDuringTracking)
                {
                    lastImageComplete = j;
                }
                // Shows the computer's debug message and asks the user to choose between ending
                // the forward pass and going on.
                r = (TrackEvent)SaIO.Interaction("Tracking", Computer3D.CDebugMessage, TrackEvent.kEndForward, TrackEvent.kStartSeq);
            }

            if (r == TrackEvent.kStartSeq)
            {
                // A pending cancellation turns a passing step into a user suspension. That case is
                // the only one that is logged.
                r = trackerBgW.CancellationPending ? TrackEvent.kUserSuspend : TrackEvent.kStartSeq;
            }

            if (r == TrackEvent.kUserSuspend)
            {
                SaIO.Info("Tracker suspended by user");
            }

            return r;
        }

        private TrackEvent OnRecycledStep(BackgroundWorker trackerBgW, int j, int nbSuspectMarkers, ref int Im, int endIm) 
        {
            TrackEvent r = TrackEvent.kStartSeq;
            var pProvider = Document.DocDataSource as RawData;
            CDocument document = Document;
            if (nbSuspectMarkers > 0)
            {
                r = TrackEvent.kCoord3DSuspect;
            }

            if (r == TrackEvent.kStartSeq)
            {    // on vient de recycler un 3D
                // The primary data becomes the 3D point source before any copying.
                pProvider.SetPoint3dSourceToPrimaryData();
                IImComputerWithTracker cim = computer3D as IImComputerWithTracker;
                {
                    int Im2 = Im + 1;
                    // Walks forward from Im+1. Each incomplete image is cleared and all its
                    // markers are marked missing. At the first complete image, the view scrolls
                    // there and Im's coordinates are copied into it, and the walk stops.
                    while (Im2 <= endIm)
                    {
                        if (pProvider.ImageStatus[Im2].ImageComplete)
                        {
                            document.SetScrollPos(_mainHandle, Im2, true);
                            cim.CCopyCoordsFromTo(Im, Im2);
                            break;
                        }
                        cim.ClearImagePoints(Im2);
                        cim.AddAllMarkersToMissing(Im2);
                        Im2++;
                    }
                }
                // Asks the user whether to end the backward pass or go on.
                r = (TrackEvent)SaIO.Interaction("Tracking", "Sequence end", TrackEvent.kEndBackward, TrackEvent.kStartSeq);
            }

            if (r == TrackEvent.kStartSeq)
            {
                r = trackerBgW.CancellationPending ? TrackEvent.kUserSuspend : TrackEvent.kStartSeq;
            }

            if (r == TrackEvent.kUserSuspend)
            {
                SaIO.Info("Tracker suspended by user");
            }
            return r;
        }

        public int GetNextIdentifiableIm(BackgroundWorker bgw, int Im, ImageSequence ImSeqToIdentify)
        {
            // Returns -1 for any input.
            return -1;
        }


        private int FindNextIdentifiableIm(BackgroundWorker bgw, int Im, int endIm) { return -1; }

        protected bool TryAutoLabelling(int Im, bool stopOnBestSolution)
        {
            return false;
        }

        /// <summary>
        /// Lit un squelette, l'applique si possible
        /// </summary>
        public bool TestThenLoadBodyModel()
        {
            bool done = false;

            // Nothing changes when the file is missing. If opening fails, the model is set to
            // null.
            if (File.Exists(BodyModelPath))
            {
                bodyModel = new BodyModel();
                done = bodyModel.OpenFromFile(BodyModelPath);
                if (!done)
                    bodyModel = null;
            }

            return done;
        }

        public bool SelectAndLoadBodyModel()
        {
            bool bodyModelLoaded = false;

            if (TrackerUsed)
            {
                // Raises the selecting event first, then replaces the model with a new one even if
                // the user's selection fails. In that case Load is skipped.
                FireSelectingAndLoadingBodyModel();
                bodyModel = new BodyModel();
                bool success = bodyModel.SelectModelFromWindow(Document);
                if (success)
                    bodyModel.Load();

                // On a changé de skeleton selection --> clear first 2 markers contraints
                if (CALH2_Computer3D.CurrentComputer != null)
                {
                    // The new selection clears the constraints on the first two markers in the
                    // current computer, when one exists.
                    CALH2_Computer3D.CurrentComputer.CResetFP() ;
                }
                // The result is true whenever the tracker is in use, whether or not a model was
                // selected.
                bodyModelLoaded = true;
            }

            return bodyModelLoaded;
        }

        public bool SelectAndAddBodyModel()
        {
            bool bodyModelLoaded = false;

            if (TrackerUsed && bodyModel != null)
            {
                // The status text is shown only when an event dispatch thread unit exists, and it
                // is cleared after the selection.
                TechUnit eventDispatchThreadCalh = cRalralinApp.EventDispatchThreadCalh;
                raisingBodyModelStatusChange = eventDispatchThreadCalh != null;
                if (raisingBodyModelStatusChange)
                    eventDispatchThreadCalh.SetDebugString("SkeletonStatusText", "Select and add skeleton");
                BodyModel bodyModelToAdd = new BodyModel();
                bool success = bodyModelToAdd.SelectModelFromWindow(Document);
                if (success)
                    bodyModelToAdd.Load();
                // The new model's length constraints are added to the existing model, and its file
                // path becomes BodyModelPath, whether or not Load ran.
                bodyModel.AddLengthConstraArray(bodyModelToAdd.LengthConstraints);
                BodyModelPath = bodyModelToAdd.Filepath;
                if (raisingBodyModelStatusChange)
                    eventDispatchThreadCalh.ClearDebugString("SkeletonStatusText");
                raisingBodyModelStatusChange = false;
                bodyModelLoaded = true;
            }

            return bodyModelLoaded;
        }

        /// <summary>
        /// A complete table gives true; otherwise the models are asked for only when loadIfAbsent is set.
        /// </summary>
        public static bool AreCameraModelsHere(CDocument doc , bool loadIfAbsent )
        {

            Ralralin.DocClasses.DataAccess.ProjectionTable projectionTable = null;
            // The projection table is read only when calibration files are open. Otherwise it
            // counts as missing.
            if (doc != null && doc.AreCalibrationDataFilesOpen)
               projectionTable = doc.CameraDataBase;
            bool r = projectionTable != null;
            if (r)
            {
                bool CamerasGood = projectionTable.IsTableComplete();
                r = CamerasGood;
            }
           
            if (!r)
            {
                string emptyText = r ? null : "Camera models are not set";
                // When the table is missing or incomplete, the document is asked to select and
                // open camera models, starting from the initial guess for the camera models
                // section. loadIfAbsent is passed through, and the result of that call is
                // returned.
                r = doc != null && doc.SelectAndOpenCameraModels(doc.InitialGuessOrFileFromSection(kFileSectionNames.sECTIONCamerasModels), loadIfAbsent);
            }
           
            return r;
        }

        public bool AreCameraModelsHere( bool loadIfAbsent)
        {
            return AreCameraModelsHere(Document, loadIfAbsent);
        }

        private void Track3DIfPossible()
        {
        }

        private void StopOnLengthResidualError(int Im)
        {
        }


        //
        //  --------------------------------  Logger Garbatge ---------------------------
        //
        public bool Track(BackgroundWorker trackerBgW, ImageSequence ImSeqToIdentify)
        {
            // Reports only whether the tracker is in use. No tracking runs here.
            return TrackerUsed;
        }

        private TrackEvent TestForwardEvent(BackgroundWorker trackerBgW) // par exemple tester les résultats: image trop longue...
        {
            // Returns kStartSeq for any worker state, so the step always passes.
            return TrackEvent.kStartSeq;
        }

        private TrackEvent TestBackwardEvent(BackgroundWorker trackerBgW) 
        {
            return TrackEvent.kStartSeq;
        }
        #endregion
    }
}
