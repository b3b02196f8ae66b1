/*
 * Extends Tracker3D, as a partial class, with members for real-time 3D acquisition: a mode enum
 * that sets how far identification goes, counters of buffered 2D images, a mutex for the image
 * buffer, and read access to the 3D data, the current 3D image and an array of 2D data accessors.
 * The public methods reset the tracker with new counts, record 2D frames from capture replies,
 * lock and unlock the image buffer, and run real-time tracking in a chosen mode.
 */
namespace Ralralin.DocClasses {
  namespace Computer3D
  {
    using System.Threading;
    using Markers_Classes;
    using Utility_classes;
    using DataAccess;
    using Document_Forms.AcquisitionForms;
    using NationalInstruments.DAQmx;


    public partial class Tracker3DRT : Tracker3D
    {
    
      #region acquisition 3D in Real Time
      /// <summary>
      /// The three modes TryRealTimeTracking takes.
      /// </summary>
      public enum RT3DTrackerMode { NoIdentify, IdentiyWithBMOnly, IdentifyAndTrack }
      int[] Data2DNbIm;
      int NbImToTreat, LastIm2Process;
      int nbNew2DIm;
      bool LockNewIm;
      bool UnlockNewIm;
      Mutex Mut_BufferdIm;
      protected override void OnMarker2DRenamed(Marker2DRenameInfo mrk2RenInfo)
      {
      }

      protected override void OnNewDataCollected()
      {
      }

      protected override void Recompute3DOnSequence(Marker2DRenameSequenceInfo mrk2RenSeqInfo)
      {
      }

      #endregion

      #region CDocAccess
      public CData3DAccess Data3D { get; }
      public Image3D CurrentIm3d { get; }
      /// <summary>
      /// These properties are get-only, so only a constructor or initializer of this partial class
      /// can assign them.
      /// </summary>
      public CData2DAccess[] Data2DPaths { get; }
      #endregion

      #region Realtime Tracking

      private void updateData2DNbIm(int StartIm, int NbNewIm)
      {
      }

      public void ResetRTTracker(int newNbIm, int newNbf)
      {
      }

      public void Record2DDataFrames(MarkersCaptureReply mcr)
      {
      }

      public void OnNewStartCapture()
      {
      }
      #region IlockYou

      public int LastIdentifiedImNum { get; }

      public void LockBuffIm()
      {
      }

      public void UnlockBuffIm()
      {
      }
      #endregion

      #region The tracking
      public int TryRealTimeTracking(RT3DTrackerMode rt3DTrackerMode, bool findBestBodyModel)
      {
        return 0;
      }

      private int firstNonAgnosticBM(int firstIm)
      {
        return 0;
      }

      private int DoFwdTracking(int firstIm, RT3DTrackerMode mRT3DTrackerMode, bool findBestBodyModel)
      {
        return 0;
      }

      #endregion

      #endregion
    }
  }
}
