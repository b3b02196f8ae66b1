/*
 * EMG processing modes from Raw, 0 and the default, to SquareWithEnv, 9.
 */
namespace Ralralin.WirelessSensor
{
    public enum EmgModes { Raw, Rms, SkinCheck, Envelope, EnvelopeFullRange, BandpassFilter, AvgRectified, AbsWithEnv, RawWithEnv, SquareWithEnv }
}
