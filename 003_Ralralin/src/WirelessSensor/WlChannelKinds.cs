using System;
using System.Collections.Generic;
using VELDENOR;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// A channel whose samples are kept with their capture times: the sensor's list writes their start, stop and
    /// trimming.
    /// </summary>
    public class WlSCaptureableChannel : WlChannel
    {
        protected WlSCaptureableChannel() { }

        public WlSCaptureableChannel(WlSensor ownerSensor, WlChannelTypes channelType, int dimension)
            : base(ownerSensor, channelType)
        {
            Time = new ValueSeriesWithTimeCursor(dimension);
        }

        /// <summary>The captured records, stamped with their times.</summary>
        public new ValueSeriesWithTimeCursor Time { get; protected set; } = new ValueSeriesWithTimeCursor();

        /// <summary>Whether the first and the last record are kept when the capture is trimmed (non-zero: kept).</summary>
        public double[] TrimInclusion { get; } = new double[2];

        public override int DataCount => Time.NRecs;
    }

    /// <summary>Positions (x, y, z in metres) of the sensor over time.</summary>
    public class PositionChannel : WlSCaptureableChannel
    {
        protected PositionChannel() { }

        public PositionChannel(WlSensor ownerSensor) : base(ownerSensor, WlChannelTypes.NONE, 3) { }

        /// <summary>One coordinate of the positions.</summary>
        public new ValueSeries this[int axis] => Time[axis];
    }

    /// <summary>Positions a sensor may give, as a foot sensor does when it is placed to give them.</summary>
    public class OptionalPositionChannel : PositionChannel
    {
        protected OptionalPositionChannel() { }

        public OptionalPositionChannel(WlSensor ownerSensor) : base(ownerSensor) { }
    }

    /// <summary>What a pressure channel gives: the sensor voltage or the pressure in mmHg.</summary>
    public enum PressureResultModes { Voltage, Mmhg }

    public class PressureChannel : WlChannel
    {
        protected PressureChannel() { }

        public PressureChannel(WlSensor ownerSensor, int channelIndex = 0) : base(ownerSensor, WlChannelTypes.Pressure, channelIndex) { }

        public PressureResultModes Mode { get; set; }
    }

    /// <summary>What a rigid-body channel gives: its orientation as Euler angles or as a quaternion.</summary>
    public enum RigidModes { EulerAngles, Quaternion }

    public class RigidBodyChannel : WlChannel
    {
        protected RigidBodyChannel() { }

        public RigidBodyChannel(WlSensor ownerSensor, int channelIndex = 0) : base(ownerSensor, WlChannelTypes.RigidBody, channelIndex) { }

        public RigidModes Mode { get; set; }
        /// <summary>Euler sequence of the angles, as its number.</summary>
        public int RotSequenceId { get; set; } = (int)EulerSequences.XYZ;
    }

    /// <summary>A channel whose placement on the body is described by a geometry setting.</summary>
    public interface WlChannelWithGeometrySetting
    {
        WlGeometrySetting GeometrySetting { get; }
    }

    /// <summary>A channel that reports the rate of its samples that came through.</summary>
    public interface WlChannelWithThroughPutQuality
    {
        WlThroughRate ThroughRate { get; }
    }

    /// <summary>Samples received and expected by a channel.</summary>
    public class WlThroughRate
    {
        public long Received { get; set; }
        public long Expected { get; set; }

        public string ToXmlString() => Expected == 0 ? "" : string.Format(System.Globalization.CultureInfo.InvariantCulture, "<ThroughRate Received=\"{0}\" Expected=\"{1}\"/>", Received, Expected);
    }

    /// <summary>Keys of the spectrum properties a channel may hold.</summary>
    public static class IqHelper
    {
        public enum IntPropKeysEm { SpectrumMinimum0, SpectrumResolutionInverse }
    }

    public static class ChannelAttributes
    {
        /// <summary>Marks the channel classes whose spectrum data goes with the setup.</summary>
        [AttributeUsage(AttributeTargets.Class, Inherited = true)]
        public sealed class DumpSpectrum : Attribute { }
    }

    /// <summary>A channel whose data is a series of vectors (a spectrum at each time).</summary>
    public class WlCChannel : WlChannel
    {
        private readonly Dictionary<IqHelper.IntPropKeysEm, double> spectrumProperties = new Dictionary<IqHelper.IntPropKeysEm, double>();

        protected WlCChannel() { }

        public WlCChannel(WlSensor ownerSensor, WlChannelTypes channelType, ValueSeriesWithTimeCursor data) : base(ownerSensor, channelType)
        {
            DataS = data;
        }

        public ValueSeriesWithTimeCursor DataS { get; protected set; }

        public void SetSpectrumProperty(IqHelper.IntPropKeysEm key, double value) => spectrumProperties[key] = value;

        /// <summary>The property the channel holds, or the value given when it holds none or a value that is not finite.</summary>
        public double GetSafeSpectrumProperty(IqHelper.IntPropKeysEm key, double value)
        {
            return spectrumProperties.TryGetValue(key, out double v) && !double.IsNaN(v) && !double.IsInfinity(v) ? v : value;
        }
    }
}
