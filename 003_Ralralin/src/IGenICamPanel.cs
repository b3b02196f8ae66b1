/*
 * Declares what a panel bound to a GenICamera exposes: its video index, blob finder settings and
 * threshold, marker display mode, a capture flag and an event raised when automatic thresholding
 * ends.
 */
using System;
using Ralralin.Document_Forms.AcquisitionForms;

namespace Ralralin
{
  public interface IGenICamPanel
  {
    GenICamera GenICamera { get; set; }
    int VideoIndex { get; }

    bool BlobsFinderEnabled { get; set; }
    /// <summary>
    /// Blob size bounds are unsigned, so they can't be negative.
    /// </summary>
    uint BlobFinderSizeMini { get; set; }
    uint BlobFinderSizeMaxi { get; set; }
    DocClasses.Markers_Classes.MarkersDisplayModes MarkerDisplayMode { get; set; }
    int BlobsCount { get; set; }
    bool BlobFinderThresholdAuto { get; set; }
    int BlobFinderThreshold { get; set; }
    event EventHandler<ThresholdAutoEventArgs> EndThresholdAuto;
    bool FPCaptureRuns { get; set; }
  }
}
