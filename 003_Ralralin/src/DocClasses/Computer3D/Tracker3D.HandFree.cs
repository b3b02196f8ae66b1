using System;
using System.ComponentModel;
using System.Linq;
using Ralralin.DocClasses.DataAccess;

namespace Ralralin.DocClasses.Computer3D
{
    public partial class Tracker3D
    {
        /// <summary>
        /// Image being tracked: the one whose coordinates RecordNewCoordToPrimaryData records.
        /// </summary>
        private int computedIm;
        protected bool loggingAndTracking;
        protected object _mainHandle;
        private bool raisingBodyModelStatusChange;

        /// <summary>
        /// The tracker reconstructs the document's cameras' images into its 3D data.
        /// </summary>
        public Tracker3D(CDocument doc) : base(doc)
        {
            computer3D = new CALH2_Computer3D();
            computer3D.IC3DComputer(doc.Voies, doc.Data3DPath);
            CALH2_Computer3D.CurrentComputer = computer3D;
            _mainHandle = this;
        }

        public event EventHandler SelectingAndLoadingBodyModel;

        public CDocument Document
        {
            get { return thisDoc; }
        }

        public CData3DAccess Data3D
        {
            get { return thisDoc.Data3DPath; }
        }

        /// <summary>
        /// The document's image sequence, else all its images.
        /// </summary>
        public ImageSequence DocumentImageSequence
        {
            get { return Document.ImageSeq ?? new ImageSequence(0, Document.GetNbImage() - 1); }
        }

        /// <summary>
        /// Whether the body model's length constraints take part in the 3D computing.
        /// </summary>
        protected bool LengthConstraintUsed { get; set; }

        public string BodyModelPath { get; set; }

        /// <summary>
        /// How many markers the body model's links join.
        /// </summary>
        public int BodyModelNbMarkers
        {
            get { return bodyModel == null ? 0 : bodyModel.SelectMany(l => new[] { l.Number1, l.Number2 }).Distinct().Count(); }
        }

        protected void DisableRuntimeErrorsDescription()
        {
            Computer3D.RuntimeErrorsDescribed = false;
        }

        protected void EnableRuntimeErrorsDescription()
        {
            Computer3D.RuntimeErrorsDescribed = true;
        }

        protected void FireSelectingAndLoadingBodyModel()
        {
            SelectingAndLoadingBodyModel?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// With a body model, a group takes a number only where its distance to each numbered
        /// marker the model links to that number keeps the link's length, within the group
        /// distance threshold.
        /// </summary>
        protected override bool IsCompatible(int first, int second)
        {
            if (bodyModel == null || !TrackWithBodyModel)
                return true;
            Group3D group = Computer3D.Groupe3DList[first];
            foreach (BodyLink link in bodyModel.Where(l => l.Number1 == second || l.Number2 == second))
            {
                Group3D other = Computer3D.Groupe3DList.Find(g => g.Number == (link.Number1 == second ? link.Number2 : link.Number1));
                if (other == null)
                    continue;
                if (Math.Abs(Mathematics.Distance(group.P3D, other.P3D) - link.Length) > Group3D.SeuilDistGroupe)
                    return false;
            }
            return true;
        }

        private bool Im3DExists(int Im)
        {
            return Im < Data3D.NbImages && Data3D.Data3D[Im].GoodMarkersCount > 0;
        }

        /// <summary>
        /// Records the markers reconstructed at the tracked image (the others are missing there)
        /// and its status.
        /// </summary>
        private void RecordNewCoordToPrimaryData()
        {
            Computer3D.AddAllMarkersToMissing(computedIm);
            Computer3D.Select3DComputedAtIm(computedIm, true);
            Image3DStatus status = Data3D.PrimaryPoint3dData.ImageStatus[computedIm];
            status.Found = Im3DExists(computedIm);
            status.ImageComplete = Data3D.IsImageComplete(computedIm);
        }

        /// <summary>
        /// How many markers reconstructed at the tracked image lie farther than the group distance
        /// threshold from where they were at previousIm.
        /// </summary>
        private int CountSuspectMarkers(int previousIm)
        {
            int count = 0;
            foreach (Group3D group3d in Computer3D.Groupe3DList)
            {
                SPoint3D previous;
                if (group3d.Number < 0 || !Data3D.Get3DCoordinatesAtIm(previousIm, group3d.Number, out previous))
                    continue;
                if (Mathematics.Distance(group3d.P3D, previous) > Group3D.SeuilDistGroupe)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Tracks the sequence forward from its first complete image, image after image: each is
        /// reconstructed by the 3D computer, its markers identified from the previous image, and
        /// recorded. Tracking stops at a suspect image (left
        /// unrecorded), when the user stops it, or at the sequence's end; true only in the last case.
        /// </summary>
        private bool TrackHandFree(BackgroundWorker trackerBgW, ImageSequence ImSeqToIdentify)
        {
            int Im = FindFirstImComplete(ImSeqToIdentify.FromIm, true, ImSeqToIdentify);
            if (Im < 0)
                return false;
            LastImIdentified = Im;
            InitTracker3D(Im);
            currentTrackEvent = TrackEvent.kStartSeq;
            for (int j = Im + 1; j <= ImSeqToIdentify.ToIm && currentTrackEvent == TrackEvent.kStartSeq; j++)
            {
                if (j == ImSeqToIdentify.ExcludedIm)
                    continue;
                computedIm = j;
                Computer3D.ReCompute3DPoints(j);
                IdentifyImage(j, LastImIdentified, Computer3D.Groupe3DList, Computer3D.Point3DList);
                currentTrackEvent = OnForwardStep(trackerBgW, j, CountSuspectMarkers(LastImIdentified), j);
                if (currentTrackEvent == TrackEvent.kStartSeq)
                    LastImIdentified = j;
            }
            if (currentTrackEvent == TrackEvent.kStartSeq)
                currentTrackEvent = TrackEvent.kEndSeq;
            return currentTrackEvent == TrackEvent.kEndSeq;
        }
    }
}
