namespace Ralralin.CaptureUserControls.Capture
{
    /// <summary>
    /// The number of scans asked for the coming acquisition (0: the sequences are recorded one by one).
    /// </summary>
    public static class ScanController
    {
        public static int NScan { get; set; }
    }

    public static class CaptureForm
    {
        public static bool AcquisitionStarted { get; set; }
    }
}

namespace Ralralin.CaptureUserControls.Recorder
{
    /// <summary>
    /// Recording and drawing of the gauges take this lock in turn.
    /// </summary>
    public static class RecordingThread
    {
        public static readonly object SyncObject = new object();
    }
}
