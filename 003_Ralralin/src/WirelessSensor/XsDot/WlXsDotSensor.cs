using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using MovellaDotPcSdk;
using System.Linq;

namespace Ralralin.WirelessSensor.XsDot
{
  /// <summary>
  /// Encapsulates a wireless XsDot sensor
  /// </summary>
  public partial class WlXsDotSensor : WlSensor
  {
    /// <summary>
    /// Display size of the point light that represents this sensor in 3D views.
    /// </summary>
    private Size3DF size3D;
    private string portName;
    private string bluetoothAddress;
    private DateTime startTime;
    /// <summary>
    /// Static, so one accelerometer noise variance is shared by every XsDot sensor. Setting
    /// AccNoiseLevel changes it for all instances at once.
    /// </summary>
    private static float accNoiseLevel = 0.02f;
    /// <summary>
    /// Static gyroscope noise variance, shared by all XsDot sensors in the same way as
    /// accNoiseLevel.
    /// </summary>
    private static float gyroNoiseLevel = 0.5f;

    /// <summary>
    /// The numeric values are the payload mode codes, and SampleMode holds one of them as an int.
    /// Renumbering entries changes which mode a stored int selects.
    /// </summary>
    public enum XsDotPayloadModes
    {
      ///<summary>
      /// | Status | Acceleration | Angular velocity | Magnetic Field | Quaternion | Sample Time Fine |
      ///</summary>
      HighFidelitywMag = 0,

      ///<summary>
      /// | Status | Sample Time Fine | Extended Quaternion
      ///</summary>
      ExtendedQuaternion = 1,

      ///<summary>
      /// | Status | Sample Time Fine | Complete Quaternion
      ///</summary>
      CompleteQuaternion = 2,

      ///<summary>
      /// | Status | Sample Time Fine | Orientation Euler
      ///</summary>
      OrientationEuler = 3,

      ///<summary>
      /// | Status | Sample Time Fine | Orientation Quaternion 
      ///</summary>
      OrientationQuaternion = 4,

      ///<summary>
      /// | Status | Sample Time Fine | Orientation Euler | Free Acceleration
      ///</summary>
      FreeAcceleration = 5,

      ///<summary>
      /// Packet Counter | Sample Time Fine | Quaternion
      ///</summary>
      ExtendedEuler = 6,

      ///<summary>
      /// Packet Counter | Sample Time Fine | Euler
      ///</summary>
      CompleteEuler = 7,

      ///<summary>
      /// | Status | Sample Time Fine | Acceleration(XYZ), Angular velocity(XYZ), Magnetic Field(XYZ)
      ///</summary>
      HighFidelity = 8,

      ///<summary>
      /// | Status | Accelerations | Angular velocities  | Magnetic field
      ///</summary>
      DeltaQuantitieswMag = 9,

      ///<summary>
      /// | Status | Delta Quatity
      ///</summary>
      DeltaQuantities = 10,

      ///<summary>
      /// | Status | Acceleration | Angular velocity | Magnetic Field
      ///</summary>
      RateQuantitieswMag = 11,

      ///<summary>
      /// | Status | Delta Quatity
      ///</summary>
      RateQuantities = 12,

      /// <summary>
      /// CustomMode1 to CustomMode5 (13 to 17) have no field layout listed here, unlike the modes
      /// above.
      /// </summary>
      CustomMode1 = 13,

      CustomMode2 = 14,

      CustomMode3 = 15,

      CustomMode4 = 16,

      CustomMode5 = 17,
    }

    /// <summary>
    /// Sample times as unsigned 32-bit values, exposed read-only through Times.
    /// </summary>
    private List<uint> times;
    private int sampleMode;

    /// <summary>
    /// The main element of this class when storing to or loading from a XML node.
    /// </summary>
    public const string XmlElem_WlXsDotSensor = "WlXsDotSensor";

    /// <summary>
    /// Supported output rates in ascending order. OutputRateIndexFrom returns an index into this
    /// array, so reordering it changes the meaning of stored indices. The array is public and
    /// static, so any change to an element affects every sensor.
    /// </summary>
    public static ushort[] OutputRates = new ushort[] { 1, 4, 10, 12, 15, 20, 30, 60 };
    /// <summary>
    /// Static and shared by all instances; starts null.
    /// </summary>
    private static string[] sampleModes = null;

    #region Construction
    /// <summary>
    ///Initializes a new instance of the WlXsDotSensor
    /// </summary>
    public WlXsDotSensor()
    {
      InitSensor(WlSensorModels.XsDot);
    }

    /// <summary>
    ///Initializes a new instance of the WlXsDotSensor
    /// </summary>
    public WlXsDotSensor(WlSensorModels sensorModel)
    {
      InitSensor(sensorModel);
    }

    /// <summary>
    /// Initializes the Sensor list : can be added or created.
    /// </summary>
    public WlXsDotSensor(WlSensorModels sensorModel,UInt64 btAddress, UInt64 deviceId = 0)
    {
      InitSensor(sensorModel, btAddress, deviceId);
    }

    /// <summary>
    /// Shared initializer for the constructors. btAddress defaults to 1 and deviceId to 0 when
    /// callers omit them.
    /// </summary>
    void InitSensor(WlSensorModels sensorModel,
                    UInt64 btAddress = 1,
                    UInt64 deviceId = 0)
    {
      // The Bluetooth address identifies the sensor, unless it has a device id.
      Init(sensorModel, null, deviceId != 0 ? deviceId : btAddress);
      sampleMode = Application_classes.Preferences.WirelessSensors.XsDotPreferedSampleMode;
      float rate = Application_classes.Preferences.WirelessSensors.XsDotPreferedOuputRate;
      DataFrequency = rate > 0 ? OutputRates[OutputRateIndexFrom(rate)] : 60;
      int index = 0;
      foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
        AddChannel(new WlXsDotAcceleroChannel(this, index++, axis));
      foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
        AddChannel(new WlXsDotGyroChannel(this, index++, axis));
      foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
        AddChannel(new WlXsDotMagnetoChannel(this, index++, axis));
      foreach (WlSensorAngleComp angle in new[] { WlSensorAngleComp.Roll, WlSensorAngleComp.Pitch, WlSensorAngleComp.Yaw })
        AddChannel(new WlXsDotAngleChannel(this, index++, angle));
      foreach (WlSensorQuaternionComp component in new[] { WlSensorQuaternionComp.W, WlSensorQuaternionComp.X, WlSensorQuaternionComp.Y, WlSensorQuaternionComp.Z })
        AddChannel(new WlXsDotQuaternionChannel(this, index++, component));
      UpdateChannels();
    }

    /// <summary>
    /// Initializes list with settings from sensor settings initilizes the channel list from
    /// the orientation.
    /// </summary>
    public override void InitFromWlInertialSensorSettings()
    {
      base.InitFromWlInertialSensorSettings();
    }
    #endregion

    #region Methods
    /// <summary>
    /// Do an almost exact copy of this. A new instance is created and the data can be copied by reference or copied
    /// entirely as well with the option channelDataCopyMode. WARNING EntireDataAndPresetSetupAndWinRecords is not
    /// implelemented yet here.
    /// </summary>
    /// <returns>A new instance of this type.</returns>
    public override WlSensor Copy()
    {
      WlXsDotSensor sensor = new WlXsDotSensor(SensorModel);
      sensor.Copy(this);
      return sensor;
    }

    /// <summary>
    /// Sets this instance with the specified sensor parameters.
    /// </summary>
    /// <param name="sensor">Sensor  to copy from</param>
    /// <param name="all">
    /// by default, channels are always copied in this function. the boolean parameters are set to true
    /// to copy record parameters, reference parameters and so on.
    /// </param>
    /// <param name="channelDataCopyMode">CopyReference (default) will use references of values instead of copying them</param>
    public override void Copy(WlSensor sensor, bool all = true, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
    {
      base.Copy(sensor, all, channelDataCopyMode);
      if (sensor is WlXsDotSensor dot)
      {
        portName = dot.portName;
        bluetoothAddress = dot.bluetoothAddress;
        sampleMode = dot.sampleMode;
        startTime = dot.startTime;
        SensorID = dot.SensorID;
        HasUsb = dot.HasUsb;
        LocationID = dot.LocationID;
        DevicePortInfo = dot.DevicePortInfo;
      }
    }

    /// <summary>
    /// Builds a sensor from an SDK port description found during discovery.
    /// </summary>
    public static WlXsDotSensor CreateFrom(XsPortInfo portInfo)
    {
      string address = portInfo.getBluetoothAddress().toStdString();
      WlXsDotSensor sensor = CreateFrom(address, address.Length == 0 ? "USB" + portInfo.getPortNumber() : "Bluetooth");
      sensor.DevicePortInfo = portInfo;
      sensor.HasUsb = address.Length == 0;
      sensor.LocationID = portInfo.getPortNumber();
      return sensor;
    }

    /// <summary>
    /// Builds a sensor from a textual Bluetooth address and a port name. deviceId is optional and
    /// defaults to 0.
    /// </summary>
    public static WlXsDotSensor CreateFrom(string btAddressStr,
                                           string portName,
                                           ulong deviceId = 0)
    {
      // A Bluetooth address reads as hexadecimal digits, its colons aside.
      ulong.TryParse((btAddressStr ?? "").Replace(":", ""), System.Globalization.NumberStyles.HexNumber, null, out ulong btAddress);
      WlXsDotSensor sensor = new WlXsDotSensor(WlSensorModels.XsDot, btAddress, deviceId)
      {
        BluetoothAddress = btAddressStr,
        PortName = portName,
        SensorID = btAddressStr,
      };
      sensor.Name = "DOT " + (string.IsNullOrEmpty(btAddressStr) ? portName : btAddressStr);
      return sensor;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the Size3D of the point light represented by the sensor.
    /// </summary>
    public override Size3DF Size3D { get => size3D; set => size3D = value; }


    /// <summary>
    /// Indicates if the model is an Xsens sensor.
    /// </summary>
    public override bool IsXsDotModel => true;

    /// <summary>
    /// Gets sensor manufacturer. 
    /// </summary>
    public override WlSensorManufacturers Manufacturer => WlSensorManufacturers.Movella;

    /// <summary>
    /// Gets the gravitational constant in meters / s^2.
    /// </summary>
    public override double G => PoseEstimator.G;

    /// <summary>
    /// A bool indicating if current sensor admits free accelerations as output and therefore requires a specific comparison when testing 
    /// equality regarding to other Movella sensors.
    /// </summary>
    public override bool FreeAccelerationsUsed => true;

    /// <summary>
    /// Portname
    /// </summary>
    public string PortName
    {
      get => portName;
      set => portName = value;
    }

    /// <summary>
    /// BT Address
    /// </summary>
    public string BluetoothAddress
    {
      get => bluetoothAddress;
      set => bluetoothAddress = value;
    }

    /// <summary>
    /// Start time of the acquisition, stored as given.
    /// </summary>
    public DateTime StartTime { get => startTime; set => startTime = value; }

    /// <summary>
    /// The variance of accelerometer noise
    /// </summary>
    public static float AccNoiseLevel { get => accNoiseLevel; set => accNoiseLevel = value; }

    /// <summary>
    /// The variance of gyroscope noise
    /// </summary>
    public static float GyroNoiseLevel { get => gyroNoiseLevel; set => gyroNoiseLevel = value; }
    #endregion

    #region Stream binary settings/Sensor select
    /// <summary>
    /// Return index of corresponding rate.
    /// </summary>
    public static int OutputRateIndexFrom(float rate)
    {
      int best = 0;
      for (int i = 1; i < OutputRates.Length; i++)
        if (Math.Abs(OutputRates[i] - rate) < Math.Abs(OutputRates[best] - rate))
          best = i;
      return best;
    }
    #endregion

    #region Members overriden
    /// <summary>
    /// Names of the selectable sample modes, shared through the static sampleModes.
    /// </summary>
    public override string[] SampleModes { get => sampleModes ?? (sampleModes = Enum.GetNames(typeof(XsDotPayloadModes))); set { } }

    /// <summary>
    /// The index of the selected sample mode, as an int matching XsDotPayloadModes.
    /// </summary>
    public override int SampleMode { get => sampleMode; set { sampleMode = value; UpdatePayloadMode(); } }

    /// <summary>
    /// Maps the selected SampleMode to the SDK payload mode that is sent to the device.
    /// </summary>
    public XsPayloadMode SampleModeToXsPayloadMode
    {
      // The modes the SDK does not name are its first custom mode.
      get => Enum.TryParse(((XsDotPayloadModes)sampleMode).ToString(), out XsPayloadMode mode) ? mode : XsPayloadMode.CustomMode1;
    }

    /// <summary>
    /// Pushes the current sample mode to the payload setting.
    /// </summary>
    private void UpdatePayloadMode()
    {
      UpdateChannels();
    }

    /// <summary>
    /// Rebuilds the channel list so that it matches the fields the selected payload carries.
    /// </summary>
    private void UpdateChannels()
    {
      // The channels the payload of the sample mode carries are those recorded.
      string mode = ((XsDotPayloadModes)sampleMode).ToString();
      bool quaternion = mode.Contains("Quaternion") || mode.StartsWith("HighFidelity") || mode.StartsWith("Custom");
      bool euler = mode.Contains("Euler") || mode.StartsWith("Custom");
      bool inertial = !mode.StartsWith("Orientation");
      bool magnetic = mode.EndsWith("wMag") || mode.StartsWith("Complete") || mode.StartsWith("Custom");
      foreach (WlChannel channel in channels)
        channel.IsActivated = channel is WlXsDotQuaternionChannel ? quaternion
          : channel is WlXsDotAngleChannel ? euler
          : channel is WlXsDotMagnetoChannel ? magnetic && inertial
          : inertial;
    }

    public List<uint> Times { get => times; private set => times = value; }

    /// <summary>
    /// Sample times are uint, so the raw counter wraps past uint.MaxValue. This method maps a raw
    /// time onto the continuing sequence.
    /// </summary>
    uint UnwrapTime(uint time)
    {
      // Time since the first sample, the 32-bit counter wrapping between them.
      return times == null || times.Count == 0 ? 0 : unchecked(time - times[0]);
    }

    /// <summary>
    /// miniTimeFine is the reference fine sample time used to align this sensor's data with the
    /// others after recording.
    /// </summary>
    public void PostSynchronizeData(uint miniTimeFine)
    {
      // Drops what each channel took before the time every sensor was streaming at.
      foreach (WlChannel channel in channels)
        (channel as WlXsDotChannel)?.SuppressFirstDatas(miniTimeFine);
      times?.RemoveAll(t => unchecked((int)(t - miniTimeFine)) < 0);
    }

    public override void PrepareToRecord(double duration)
    {
      base.PrepareToRecord(duration);
      times = new List<uint>();
      BufferedPackets.Clear();
      startTime = DateTime.Now;
      RunningStatus = RunningStatuses.Stopped;
      StopRecording = ButtonPressed = false;
    }

    /// <summary>
    /// di is a step in samples and defaults to 1.
    /// </summary>
    public void CheckPoseToCompute(uint di = 1)
    {
      // The pose is that of the last orientation received.
      int last = channels.OfType<WlXsDotQuaternionChannel>().Select(c => c.DataCount).DefaultIfEmpty(0).Min() - 1;
      VELDENOR.QuaternionD q = last >= 0 ? GetQuaternion(last) : null;
      if (q != null && di > 0)
        CurrentPose = new WlPose(q);
    }

    /// <summary>
    /// A property indicating if linear accelerations can be computed
    /// </summary>
    public override bool CanComputeLinearAccelerations => true;

    /// <summary>
    /// With the default arguments, positions are computed but accelerations are not.
    /// </summary>
    public override void ComputeLinearAccAndPositions(bool computeAcc = false,
                                            bool computePosition = true)
    {
      // The accelerations the sensor gives are already free of gravity.
      base.ComputeLinearAccAndPositions(computeAcc, computePosition);
    }

    /// <summary>
    /// Writes the sensor to a binary stream. GetFrom must read the same fields in the same order.
    /// </summary>
    public override void PutTo(BinaryWriter writer)
    {
      base.PutTo(writer);
      writer.Write(portName ?? "");
      writer.Write(bluetoothAddress ?? "");
      writer.Write(SensorID ?? "");
      writer.Write(HasUsb);
      writer.Write(LocationID);
    }

    /// <summary>
    /// The version selects the binary layout to read, so older files must stay readable.
    /// </summary>
    public static WlXsDotSensor CreateFrom(BinaryReader reader,
                                 int version,
                                 WlSensorModels sensorModel)
    {
      WlXsDotSensor sensor = new WlXsDotSensor(sensorModel);
      sensor.GetFrom(reader, version);
      return sensor;
    }

    /// <summary>
    /// Must mirror PutTo's field order for the given version.
    /// </summary>
    public override void GetFrom(BinaryReader reader, int version)
    {
      base.GetFrom(reader, version);
      portName = reader.ReadString();
      bluetoothAddress = reader.ReadString();
      SensorID = reader.ReadString();
      HasUsb = reader.ReadBoolean();
      LocationID = reader.ReadInt64();
    }
    #endregion

    #region Xml xml methods
    /// <summary>
    /// Complete the xml dictionary with the channel variables.
    /// </summary>
    public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
    {
      WlChannel.AddStringToDictionary(dictionary, XmlElem_WlXsDotSensor);
      WlXsDotChannel.CompleteDictionary(dictionary);
      WlXsDotAcceleroChannel.CompleteDictionary(dictionary);
      WlXsDotGyroChannel.CompleteDictionary(dictionary);
      WlXsDotMagnetoChannel.CompleteDictionary(dictionary);
      WlXsDotAngleChannel.CompleteDictionary(dictionary);
      WlXsDotQuaternionChannel.CompleteDictionary(dictionary);
    }

    /// <summary>
    /// Reads the sensor setup. Channel elements are created through GetChannelToLoad.
    /// </summary>
    public override void GetSetupFrom(XmlReader reader)
    {
      reader.ReadStartElement(XmlElem_WlXsDotSensor);
      portName = reader.ReadElementContentAsString("PortName", "");
      bluetoothAddress = reader.ReadElementContentAsString("BluetoothAddress", "");
      SensorID = bluetoothAddress;
      base.GetSetupFrom(reader);
      reader.ReadEndElement();
    }

    /// <summary>
    /// Returns the channel instance matching the XML element at the reader position.
    /// </summary>
    public override WlChannel GetChannelToLoad(XmlReader reader)
    {
      switch (reader.Name)
      {
        case WlXsDotAcceleroChannel.XmlElem_WlXsDotAcceleroChannel: return new WlXsDotAcceleroChannel(this);
        case WlXsDotGyroChannel.XmlElem_WlXsDotGyroChannel: return new WlXsDotGyroChannel(this);
        case WlXsDotMagnetoChannel.XmlElem_WlXsDotMagnetoChannel: return new WlXsDotMagnetoChannel(this);
        case WlXsDotAngleChannel.XmlElem_WlXsDotAngleChannel: return new WlXsDotAngleChannel(this);
        case WlXsDotQuaternionChannel.XmlElem_WlXsDotQuaternionChannel: return new WlXsDotQuaternionChannel(this);
        default: return null;
      }
    }

    /// <summary>
    /// Writes the setup. The element names must match those GetSetupFrom expects.
    /// </summary>
    public override void PutSetupTo(XmlWriter writer)
    {
      writer.WriteStartElement(XmlElem_WlXsDotSensor);
      writer.WriteElementString("PortName", portName ?? "");
      writer.WriteElementString("BluetoothAddress", bluetoothAddress ?? "");
      base.PutSetupTo(writer);
      writer.WriteEndElement();
    }
    #endregion
  }
}
