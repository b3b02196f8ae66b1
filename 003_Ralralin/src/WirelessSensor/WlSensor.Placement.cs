using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralralin.B3D;
using VELDENOR;

namespace Ralralin.WirelessSensor
{
    /// <summary>Side of the body a sensor is on.</summary>
    public enum WlSensorLeftOrRight { None, Left, Right }

    /// <summary>How the sensors of a body part are placed.</summary>
    public enum ModelSensors { OnSkin, HeelAndFootOnSkin }

    /// <summary>Where the pelvis joins its parent: half its width, depth and height, m.</summary>
    public class WlSegmentConfig
    {
        public VectorD ParentConnectionLocation { get; set; } = new VectorD(1.0, 1.0, 1.0);
    }

    public class WlBodyConfig
    {
        public WlSegmentConfig Pelvis { get; } = new WlSegmentConfig();
    }

    /// <summary>
    /// The body part a sensor is placed on, its side, how it is placed and the maker of its 3D model.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class WlSensorModel3D : Model3DProperties
    {
        public WlSensorModel3D() { Model3DPart = Model3DParts.Unknown; }

        public WlSensorLeftOrRight LrMode { get; set; }
        public ModelSensors Sensors { get; set; }
        public string Manufacturer { get; set; } = "";
        public WlBodyConfig Config { get; } = new WlBodyConfig();
    }

    public partial class WlSensor
    {
        internal static readonly WlChannelTypes[] acceleroTypes = { WlChannelTypes.ACC, WlChannelTypes.Accelero, WlChannelTypes.acceleroChannelType, WlChannelTypes.kAccelerometers, WlChannelTypes.sensorAccelero };
        internal static readonly WlChannelTypes[] gyroTypes = { WlChannelTypes.GYRO, WlChannelTypes.Gyro, WlChannelTypes.gyroChannelType, WlChannelTypes.kGyroscope, WlChannelTypes.sensorGyro };
        internal static readonly WlChannelTypes[] magnetoTypes = { WlChannelTypes.MAGN, WlChannelTypes.Magneto, WlChannelTypes.magnetoChannelType, WlChannelTypes.kMagnetometers, WlChannelTypes.sensorMagneto };
        internal static readonly WlChannelTypes[] quaternionTypes = { WlChannelTypes.quaternionChannelType, WlChannelTypes.kQuaternions, WlChannelTypes.sensorQuaternion };

        public WlSensorModel3D Model3D { get; set; } = new WlSensorModel3D();
        /// <summary>Last pose computed.</summary>
        public WlPose CurrentPose { get; set; }
        /// <summary>Poses recorded sample by sample; a lost sample keeps a pose marked PoseLost.</summary>
        public List<WlPose> Poses { get; set; } = new List<WlPose>();
        /// <summary>Which computed data the sensor's recording holds.</summary>
        public WlSensorDatas Datas { get; set; } = new WlSensorDatas();
        /// <summary>Positions computed from the data, x, y, z in metres.</summary>
        public ValueSeriesWithTimeCursor Positions { get; set; }
        public bool PositionsComputed => Positions != null && Positions.NRecs > 0;
        public bool ComputePositionFirstWithMagnetometer { get; set; }
        /// <summary>Settings file of the sensor.</summary>
        public string UserFilePath { get; set; } = "";
        public string RFEffectiveSpectrum { get; set; } = "";
        public double RFCenterFreqHz { get; set; }
        public string RFNativeBandwidthInGHz { get; set; } = "";
        public string RFNativeSourceInGHz { get; set; } = "";
        /// <summary>When the sensor was found by scans.</summary>
        public List<DateTime> DetectedTimes { get; } = new List<DateTime>();

        /// <summary>Accelero for an inertial sensor (one with accelerometers, whatever its family calls them), else
        /// the type of its first channel (NONE without channels).</summary>
        public WlChannelTypes Type => channels.Any(c => acceleroTypes.Contains(c.Type)) ? WlChannelTypes.Accelero
            : channels.Count > 0 ? channels[0].Type : WlChannelTypes.NONE;

        /// <summary>Bit k set when channel k (of the first 16) lost samples in the recording.</summary>
        public uint ChannelFlags
        {
            get
            {
                uint flags = 0u;
                for (int k = 0; k < Math.Min(16, channels.Count); ++k)
                    if (channels[k].DataWereLost)
                        flags |= 1u << k;
                return flags;
            }
        }

        /// <summary>Longest time recorded by a channel, s.</summary>
        public double DurationCaptured => channels.Count == 0 ? 0.0 : channels.Max(c => c.Frequency > 0 ? c.DataCount / (double)c.Frequency : 0.0);

        public ValueSeriesWithTimeCursor AccelerometerData => DataOf(acceleroTypes);
        public ValueSeriesWithTimeCursor GyroscopeData => DataOf(gyroTypes);
        public ValueSeriesWithTimeCursor MagnetometerData => DataOf(magnetoTypes);

        /// <summary>
        /// The x, y, z samples of the channels of one quantity, one record a sample received (a lost one reads NaN),
        /// stamped with its time (empty when the sensor has no such channel).
        /// </summary>
        private ValueSeriesWithTimeCursor DataOf(WlChannelTypes[] types)
        {
            var axes = channels.Where(c => types.Contains(c.Type)).OrderBy(c => c.Axis == WlSensorAxis.NONE ? (int)WlSensorAxis.NONE + c.ChannelIndex : (int)c.Axis).Take(3).ToList();
            if (axes.Count == 1 && axes[0] is WlSCaptureableChannel captured)
                return captured.Time;
            var data = new ValueSeriesWithTimeCursor(3);
            if (axes.Count == 0)
                return data;
            int count = axes.Min(c => c.DataCount);
            double rate = axes[0].Frequency;
            for (int i = 0; i < count; i++)
            {
                var values = new double[3];
                for (int k = 0; k < axes.Count; k++)
                    values[k] = axes[k][i];
                if (!values.Any(double.IsNaN))
                    data.Add(axes[0].StartTime + (rate > 0 ? i / rate : i), values);
            }
            return data;
        }
    }
}
