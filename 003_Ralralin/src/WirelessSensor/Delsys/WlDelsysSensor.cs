/*
 * Maps Delsys API sensor types and units to the program's sensor models and channel unit strings,
 * and wraps a Delsys sensor as a WlSensor with fixed capability flags and a stored 3D size. A
 * sensor is built from a Delsys RF or simulated sensor (model plus dimensions), from binary data,
 * or from an XML setup wrapped in a WlDelsysSensor element. While loading XML, FSR channels are
 * recognized here before the base lookup is asked. A static list shared by all instances holds
 * per-model sample modes read from an XML file in the program folder; it stays empty until
 * LoadSampleModesFiles runs, and each run clears and refills it.
 */
using DelsysAPI.Components;
using DelsysAPI.Components.Simulated;
using DelsysAPI.Components.TrignoRf;
using DelsysAPI.Configurations;
using DelsysAPI.Pipelines;
using DelsysAPI.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Versioning;
using System.Xml;

/// <summary>
/// WlDelsysSensor.cs: WlSensor specific to Delsys' sensors
/// </summary>
namespace Ralralin.WirelessSensor.Delsys
{
    /// @brief The sample modes available for a Delsys sensor model
    public class DelsysSensorsSampleModes
    {
        /// <summary>
        /// Model name kept as the raw text of the WlSensorModel element in the sample modes file;
        /// it is not parsed into WlSensorModels.
        /// </summary>
        public string SensorModel;

        /// <summary>
        /// Mode strings in the order they appear in the file.
        /// </summary>
        public List<string> SampleModes;

        /// <summary>
        /// Index into SampleModes; 0 when the file has no default index element, and it is not
        /// checked against the list's length.
        /// </summary>
        public int DefaultMode;

        /// <summary>
        /// Stores the given list reference itself, so later changes to that list show up here.
        /// </summary>
        public DelsysSensorsSampleModes(string SensorModel, List<string> SampleModes, int DefaultMode)
        {
            this.SensorModel = SensorModel;
            this.SampleModes = SampleModes;
            this.DefaultMode = DefaultMode;
        }
    }

    /// @brief Specific WlSensor for Delsys' sensors
    public class WlDelsysSensor : WlSensor
    {
        /// <summary>
        /// @var public const string XmlElem_WlDelsysSensor
        /// @brief XML element name for the WlDelsysSensor class
        /// </summary>
        public const string XmlElem_WlDelsysSensor = "WlDelsysSensor";

        /// <summary>
        /// @fn public static WlSensorModels DelsysSensorTypesToWlSensorModels(DelsysSensorTypes delsysSensorType)
        /// @brief Converts a DelsysSensorTypes to a WlSensorModels
        /// @param delsysSensorType DelsysSensorTypes
        /// @returns WlSensorModels
        /// </summary>
        public static WlSensorModels DelsysSensorTypesToWlSensorModels(DelsysSensorTypes delsysSensorType)
        {
            // Any Delsys type outside the six handled below, NONE included, yields
            // WlSensorModels.unknown.
            WlSensorModels sensorModel = WlSensorModels.unknown;

            switch (delsysSensorType)
            {
                case DelsysSensorTypes.AVANTI_ANALOG_EMG:
                    sensorModel = WlSensorModels.delsysAvantiAnalogEMGSensor;
                    break;
                case DelsysSensorTypes.AVANTI_IM_EMG:
                    sensorModel = WlSensorModels.delsysAvantiIMEMGSensor;
                    break;
                case DelsysSensorTypes.AVANTI_GYRO_BAR:
                    sensorModel = WlSensorModels.delsysAvantiGyroBarSensor;
                    break;
                case DelsysSensorTypes.AVANTI_QUAT:
                    sensorModel = WlSensorModels.delsysAvantiOrientSensor;
                    break;
                case DelsysSensorTypes.TALON:
                    sensorModel = WlSensorModels.delsysTalonIM_EMGSensor;
                    break;
                case DelsysSensorTypes.MINI_QUAT_FSR:
                    sensorModel = WlSensorModels.delsysFSRSensor;
                    break;
            }

            return sensorModel;
        }

        /// <summary>
        /// @fn public static DelsysSensorTypes WlSensorModelsToDelsysSensorTypes(WlSensorModels sensorModel)
        /// @brief Converts a WlSensorModels to a DelsysSensorTypes
        /// @param sensorModel WlSensorModels
        /// @returns DelsysSensorTypes
        /// </summary>
        public static DelsysSensorTypes WlSensorModelsToDelsysSensorTypes(WlSensorModels sensorModel)
        {
            // Inverse of DelsysSensorTypesToWlSensorModels for the same six pairs; every other
            // model, delsysUnknownSensor included, yields NONE.
            DelsysSensorTypes delsysSensorType = DelsysSensorTypes.NONE;

            switch (sensorModel)
            {
                case WlSensorModels.delsysAvantiAnalogEMGSensor:
                    delsysSensorType = DelsysSensorTypes.AVANTI_ANALOG_EMG;
                    break;
                case WlSensorModels.delsysAvantiIMEMGSensor:
                    delsysSensorType = DelsysSensorTypes.AVANTI_IM_EMG;
                    break;
                case WlSensorModels.delsysAvantiGyroBarSensor:
                    delsysSensorType = DelsysSensorTypes.AVANTI_GYRO_BAR;
                    break;
                case WlSensorModels.delsysAvantiOrientSensor:
                    delsysSensorType = DelsysSensorTypes.AVANTI_QUAT;
                    break;
                case WlSensorModels.delsysTalonIM_EMGSensor:
                    delsysSensorType = DelsysSensorTypes.TALON;
                    break;
                case WlSensorModels.delsysFSRSensor:
                    delsysSensorType = DelsysSensorTypes.MINI_QUAT_FSR;
                    break;
            }

            return delsysSensorType;
        }

        /// <summary>
        /// @fn public static string DelsysUnitToUnit(Units unit)
        /// @brief Converts a Delsys' unit to a ChannelUnits string
        /// @param unit The Delsys' unit
        /// @returns The ChannelUnits string
        /// </summary>
        public static string DelsysUnitToUnit(Units unit)
        {
            // Returns only a label and scales no values: Voltage is labeled mV, and any unit not
            // listed yields an empty string.
            string sUnit = "";

            switch (unit)
            {
                case Units.Voltage:
                    sUnit = ChannelUnits.mV;
                    break;
                case Units.MetersPerSecondSquared:
                    sUnit = ChannelUnits.ms2;
                    break;
                case Units.MicroTesla:
                    sUnit = ChannelUnits.uTesla;
                    break;
                case Units.DegreesPerSecond:
                    sUnit = ChannelUnits.DegreesPerSecond;
                    break;
                case Units.Kilogram:
                    sUnit = ChannelUnits.kg;
                    break;
                case Units.Newton:
                    sUnit = ChannelUnits.Newton;
                    break;
            }

            return sUnit;
        }
        /// <summary>
        /// @fn public WlDelsysSensor()
        /// @brief Constructor of the class
        /// </summary>
        public WlDelsysSensor() : this(WlSensorModels.delsysUnknownSensor) { }

        /// <summary>
        /// @fn public WlDelsysSensor(WlSensorModels sensorModel)
        /// @brief Constructor of the class
        /// @param sensorModel The sensor model
        /// </summary>
        public WlDelsysSensor(WlSensorModels sensorModel) : base()
        {
            // Goes through the private overload, so the sensor id defaults to 1.
            Init(sensorModel);
        }

        /// <summary>
        /// No base constructor is named, so the base's parameterless constructor runs before Init.
        /// </summary>
        public WlDelsysSensor(WlSensorModels sensorModel, int sid)
        {
            Init(sensorModel, sid);
        }

        /// <summary>
        /// Forwards to the three-argument Init with null as its middle argument.
        /// </summary>
        private void Init(WlSensorModels sensorModel, int sid = 1) { Init(sensorModel, null, sid); }

        /// <summary>
        /// The copy starts as a delsysUnknownSensor and takes its model and settings from this
        /// sensor through Copy, with all settings and reference copying of channel data.
        /// </summary>
        public override WlSensor Copy()
        {

            var sensorCopy = new WlDelsysSensor();
            Copy(sensorCopy);

            return sensorCopy;
        }

        /// <summary>
        /// The base fields are copied first; Size3D goes across only when the target is a
        /// WlDelsysSensor, so other WlSensor targets get the base fields alone.
        /// </summary>
        public override void Copy(WlSensor sensor, bool all = true, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(sensor, all, channelDataCopyMode);

            var sensorCopy = sensor as WlDelsysSensor;

            if (sensorCopy != null)
                sensorCopy.Size3D = Size3D;
        }

        /// <summary>
        /// Null input yields null. A sensor type the mapping doesn't know yields
        /// WlSensorModels.unknown, and Size3D takes Width, Length, Height in that order.
        /// </summary>
        public static WlDelsysSensor CreateFrom(SensorTrignoRf sensor)
        {
            if (sensor == null)
                return null;

            WlSensorModels sensorModel = DelsysSensorTypesToWlSensorModels((DelsysSensorTypes)sensor.SensorType);

            var s = new WlDelsysSensor(sensorModel, 1);

            s.Size3D = new Size3DF(sensor.Width, sensor.Length, sensor.Height);

            return s;
        }

        /// <summary>
        /// Same steps as the RF overload, for a simulated sensor.
        /// </summary>
        public static WlDelsysSensor CreateFrom(SensorSim sensor)
        {
            if (sensor == null)
                return null;

            WlSensorModels sensorModel = DelsysSensorTypesToWlSensorModels((DelsysSensorTypes)sensor.SensorType);

            var s = new WlDelsysSensor(sensorModel, 1);

            s.Size3D = new Size3DF(sensor.Width, sensor.Length, sensor.Height);

            return s;
        }

        /// @fn public override Size3DF Size3D { get; set; }
        /// @brief The sensor's dimensions
        public override Size3DF Size3D { get; set; }

        private readonly bool gyroScaleOption;
        /// @fn public override bool IsDelsysModel
        /// @brief Returns if sensor is a Delsys model
        public override bool IsDelsysModel => true;

        /// @fn public override bool HasEmbeddedCalib
        /// @brief Gets if this sensor has embedded gyrometers calibration
        public override bool HasEmbeddedCalib => true;

        protected override bool GyroScaledByError => true;

        protected override double GyroScaleFactorCorrection => 0;

        /// <summary>
        /// Returns true for every model this class holds, including Talon and FSR.
        /// </summary>
        public override bool IsDelsysAvantiModel => true;

        public override WlSensorManufacturers Manufacturer => WlSensorManufacturers.Delsys;

        public override string[] SampleModes { get; set; }

        public override int SampleMode { get; set; }

        protected override void SetSampleMode(int sampleMode)
        {

        }

        protected override void CorrectMagneto()
        {
        }

        public override void PutTo(BinaryWriter writer)
        {
            base.PutTo(writer);
        }

        /// <summary>
        /// The model is set through the constructor before GetFrom, so Init has run before the base
        /// reads its fields; the reader must sit at this sensor's data, and version is passed on
        /// unchanged.
        /// </summary>
        public static WlDelsysSensor CreateFrom(BinaryReader reader, int version, WlSensorModels sensorModel)
        {
            var sensor = new WlDelsysSensor(sensorModel);

            sensor.GetFrom(reader, version);

            return sensor;
        }

        public override void GetFrom(BinaryReader reader, int version)
        {
            base.GetFrom(reader, version);
        }

        /// <summary>
        /// Adds this class's element name, then the base names.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.Add(XmlElem_WlDelsysSensor);
            WlSensor.CompleteDictionary(dictionary);
        }

        /// <summary>
        /// The reader must sit on a WlDelsysSensor start element, or WlException with WL_XMLInvalid
        /// is thrown; the base then reads everything between the start and end tags.
        /// </summary>
        public override void GetSetupFrom(XmlReader reader)
        {
            if (!reader.IsStartElement(XmlElem_WlDelsysSensor))
                throw new WlException(WlException.WL_XMLInvalid);

            reader.ReadStartElement();

            base.GetSetupFrom(reader);

            reader.ReadEndElement();
        }

        public override WlChannel GetChannelToLoad(XmlReader reader)
        {
            // A channel element is treated as FSR if its channel-type attribute, parsed as an int,
            // equals DelsysFSR, or if its name is WlDelsysFSRChannel. Any element that has
            // attributes must carry that attribute as an integer, or int.Parse throws.
            var channelType = new Func<XmlReader, WlChannel>(r =>
            {
                if (r.HasAttributes)
                {
                    var attr = r.GetAttribute(WlSensor.XmlAttrib_ChanType);

                    if ((WlChannelTypes)int.Parse(attr) == WlChannelTypes.DelsysFSR)
                        return new WlDelsysFSRChannel(this);
                }

                if (r.IsStartElement(WlDelsysFSRChannel.XmlElem_WlDelsysFSRChannel))
                    return new WlDelsysFSRChannel(this);

                return null;
            });

            // Neither check consumes the channel element, so the base lookup still sees it at the
            // same position.
            var channel = channelType(reader);

            WlChannel newChannel = null;
            // Null means the element is not FSR, so the base picks the channel type.
            if (channel == null)
                newChannel = base.GetChannelToLoad(reader);
            else
                newChannel = channel;

            return newChannel;
        }

        /// <summary>
        /// Mirrors GetSetupFrom: the base setup is written inside a WlDelsysSensor element.
        /// </summary>
        public override void PutSetupTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_WlDelsysSensor);

            base.PutSetupTo(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Static and shared across all sensors; ReadSampleModesFile clears and refills this same
        /// instance and never replaces it.
        /// </summary>
        public static List<DelsysSensorsSampleModes> SensorsSampleModesList { get; private set; } = new List<DelsysSensorsSampleModes>();

        public static void LoadSampleModesFiles()
        {
            // Read from the program's folder, where the build puts it: the working folder moves to the databases folder at start.
            ReadSampleModesFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Accessories", "SampleModes", "SensorsSampleModesTransition.txt"), SensorsSampleModesList);
        }

        /// <summary>
        /// The list is cleared before the file is opened, so if opening or parsing throws, the list
        /// is left empty or partly filled. The file is read as XML despite its .txt extension.
        /// </summary>
        static private void ReadSampleModesFile(string path, List<DelsysSensorsSampleModes> sampleModesList)
        {
            sampleModesList.Clear();

            using (var r = XmlReader.Create(path))
            {
                // Layout: a root WlSensorModelSampleMode start tag, then a leading run of
                // default-index and mode elements, then repeated per-model WlSensorModelSampleMode
                // entries.
                r.ReadStartElement("WlSensorModelSampleMode");
                var model = ReadSampleModes(r, out var defaultMode);

                // Ends at the first sibling with another name; each entry holds a WlSensorModel
                // text element, then an inner WlSensorModelSampleMode holding that model's default
                // index and modes.
                while (r.IsStartElement("WlSensorModelSampleMode"))
                {
                    r.ReadStartElement();
                    r.ReadStartElement("WlSensorModel");
                    var sensorModel = r.ReadString();
                    r.ReadEndElement();
                    r.ReadStartElement("WlSensorModelSampleMode");
                    var model1 = ReadSampleModes(r, out var defaultMode1);
                    r.ReadEndElement();

                    // For example, model text M with default index 1 and modes a and b gives an
                    // entry (M, [a, b], 1).
                    var dssm = new DelsysSensorsSampleModes(sensorModel, model1, defaultMode1);

                    sampleModesList.Add(dssm);
                }
            }
        }
        /// <summary>
        /// The optional default index must come before the mode strings; if it comes after them,
        /// the mode loop stops on it and it is never read. Text that is not an integer makes
        /// int.Parse throw FormatException.
        /// </summary>
        private static List<string> ReadSampleModes(XmlReader reader, out int defaultMode)
        {
            var modes = new List<string>();
            if (reader.IsStartElement("WlDefaultSensorModelSampleModeIndex"))
            {
                reader.ReadStartElement();
                var value = reader.ReadString();
                defaultMode = int.Parse(value);
                reader.ReadEndElement();
            }
            else
            {
                defaultMode = 0;
            }
            // ReadElementString returns the text and moves past the end tag, so each pass sees the
            // next sibling; with no mode elements the list is empty.
            while (reader.IsStartElement("WlSensorModelSampleModeString"))
            {
                var mode = reader.ReadElementString();
                modes.Add(mode);
            }

            return modes;
        }
		
    }
}
