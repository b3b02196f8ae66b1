namespace Ralralin.Document_Forms.AcquisitionForms
{
    /// <summary>
    /// Raised when a video has been calibrated.
    /// </summary>
    public delegate void VideoCalibrated(object sender, VideoCalibratedEventArgs e);
}
