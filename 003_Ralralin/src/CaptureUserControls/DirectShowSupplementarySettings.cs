namespace Ralralin.CaptureUserControls
{
    /// <summary>
    /// Camera settings DirectShow does not carry: the video number, and the exposure set by the
    /// 3M-like exposure control or by an exposure mode and value.
    /// </summary>
    public class DirectShowSupplementarySettings
    {
        public int NuVideo;
        public int M3exposure;
        public int NuExposure;
        public double PgExposure;
    }
}
