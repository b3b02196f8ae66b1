/*
 * Models a QSense wireless motion sensor as a WlSensor subclass. It declares enums for
 * accelerometer and gyrometer ranges, filter modes and LED states, a table of selectable sampling
 * rates, and fields for thirteen axis and quaternion channels plus a dongle and a control memory.
 * The constructors hand a sensor model to the base class, and the parameterless one also sets
 * battery voltage thresholds. Binary persistence goes through the base class: PutTo writes, and
 * CreateFrom builds a sensor and reads it back with GetFrom. The other properties return fixed
 * values and keep nothing assigned to them, and the packet, acknowledgement, XML and data-push
 * methods return null, true or nothing without touching the fields.
 */
using VELDENOR;
using QSenseInterfaces;
using static QSenseInterfaces.CoreInterfaceParser;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Ralralin.WirelessSensor.QSense
{
   /// <summary>
   /// Instances built with the parameterless constructor report the qsMtw model to the base class.
   /// </summary>
   public class WlQSenseSensor : WlSensor
   {
      public const string XmlElem_WlQSenseSensor = "WlQSenseSensor";

      /// <summary>
      /// Implicit values are DoF9 = 0 and DoF6 = 1. DoF9 is what EmbeddedAlgorithm returns and what
      /// the static field starts with.
      /// </summary>
      public enum FilterModes
      {
         DoF9,
         DoF6,
      }

      /// <summary>
      /// Reads return 0 on every call, and an assigned value does not change what later reads
      /// return.
      /// </summary>
      public static float AccNoiseLevel
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 0; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set {
         }
      }

      /// <summary>
      /// Reads return 0 on every call, and assigning a value does not change later reads.
      /// </summary>
      public static float GyroNoiseLevel
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 0; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set {
         }
      }

      /// <summary>
      /// Reads always return DoF9, and assignments are not kept.
      /// </summary>
      public static FilterModes EmbeddedAlgorithm
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return FilterModes.DoF9; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set {
         }
      }

      /// <summary>
      /// Holds twelve rates in ascending order, so index 0 is 1 and index 11 is 800. The array is
      /// static, public and mutable, so an entry written by any caller is seen by every sensor.
      /// </summary>
      public static ushort[] SamplingRates = new ushort[] { 1, 2, 4, 5, 10, 20, 25, 50, 100, 200, 400, 800 };

      /// <summary>
      /// Returns 0 for any input. For example, SampleRateIndexFrom(100) gives 0, and
      /// SamplingRates[0] is 1.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static int SampleRateIndexFrom(ushort rate)
      {
         return 0;
      }

      /// <summary>
      /// Reads as 0 for every sensor and has no setter.
      /// </summary>
      public byte SamplingRateCode
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 0; }
      }

      /// <summary>
      /// These are the accelerometer x, y and z channels, and the gyro, magnetometer and quaternion
      /// fields below follow the same pattern. No constructor assigns any of them, so they stay
      /// null.
      /// </summary>
      protected WlQSenseChannel accxQsChannel;
      protected WlQSenseChannel accyQsChannel;
      protected WlQSenseChannel acczQsChannel;
      protected WlQSenseChannel gyroxQsChannel;
      protected WlQSenseChannel gyroyQsChannel;
      protected WlQSenseChannel gyrozQsChannel;
      protected WlQSenseChannel magnexQsChannel;
      protected WlQSenseChannel magneyQsChannel;
      protected WlQSenseChannel magnezQsChannel;
      protected WlQSenseChannel q0QsChannel;
      protected WlQSenseChannel q1QsChannel;
      protected WlQSenseChannel q2QsChannel;
      protected WlQSenseChannel q3QsChannel;

      /// <summary>
      /// The parameterless constructor sets this to null explicitly, and the Dongle property
      /// neither reads nor writes it.
      /// </summary>
      private WlQSenseDongle dongle;

      /// <summary>
      /// The parameterless constructor nulls this, and the ControlMemory property does not use it.
      /// </summary>
      private QSenseSensorControlMemory controlMemory;
      private bool offsetCompensationEnabled;
      
      ///<summary> QSense sensor model dimensions </summary>
      private Size3DF size3D;
      
      /// <summary>
      /// The Handle property returns 0 without reading this field.
      /// </summary>
      private int handle;
      
      /// <summary>
      /// No constructor assigns this readonly field, so it keeps its default of false.
      /// </summary>
      private readonly bool readOnlyFlag;

      ///<summary> Accelerometer range (g) for QSense devices acceleration measurement </summary>
      public enum AccRanges
      {
         /// <summary>
         /// Implicit values run from g2 = 0 to g16 = 3, and accRangeValues lists these four in this
         /// order.
         /// </summary>
         g2,
         g4,
         g8,
         g16,
      }

      ///<summary> Gyrometer range (dps) for QSense devices angular speed measurement </summary>
      public enum GyroRanges 
      {
         /// <summary>
         /// Implicit values run from dps125 = 0 to dps2000 = 4.
         /// </summary>
         dps125,
         dps250,
         dps500,
         dps1000,
         dps2000,
      }

      public enum LedState
      {
         /// <summary>
         /// Implicit values are Blinking = 0 and Fixed = 1. SetLedAppearance takes one of these
         /// together with a Color.
         /// </summary>
         Blinking,
         Fixed,
      }

      /// <summary>
      /// Enum.GetValues returns the four AccRanges values sorted by their underlying value. The
      /// array is filled once at type initialisation and shared by all instances.
      /// </summary>
      private static Array accRangeValues = Enum.GetValues(typeof(AccRanges));
      private WlQSenseSensor.AccRanges accRange;
      private WlQSenseSensor.GyroRanges gyroRange;
      private DateTime configureTime;
      private bool[] memoryAddressAcknowledges;
      private bool pendingFlag;
      private byte stateCode;
      private int lastCode;
      /// <summary>
      /// These static defaults are shared by all sensors: 0.02 for accelerometer noise, 0.5 for
      /// gyro noise, DoF9 filtering, and false for both disable flags.
      /// </summary>
      private static float accNoiseLevel = 0.02f;
      private static float gyroNoiseLevel = 0.5f;
      private static WlQSenseSensor.FilterModes embeddedAlgorithm = WlQSenseSensor.FilterModes.DoF9;
      private static bool magFieldMappingDisabled = false;
      private static bool offsetCompensationDisabled = false;

      /// <summary>
      /// Derives the battery thresholds from a base of 612: Good2V is 612, Chargeable3V is 662,
      /// Good3V is 712 and Max4V is 812. Unlike the other two constructors, this one does not call
      /// Initialize.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public WlQSenseSensor() : base(WlSensorModels.qsMtw)
      {
         // Writes go through a local alias of this, which has the same effect as assigning the
         // fields directly.
         WlQSenseSensor wlQSenseSensor = this;
         wlQSenseSensor.dongle = null;
         wlQSenseSensor.controlMemory = null;
         // The thresholds rise strictly (612 < 662 < 712 < 812), so Good2V is the lowest level and
         // Max4V the highest.
         base.VoltageLEvelGood2V = 612;
         base.VoltageLEvelChargeable3V = 612 + 50;
         base.VoltageLEvelGood3V = 612 + 100;
         base.VoltageLevelMax4V = 612 + 200;
      }

      /// <summary>
      /// The base receives only the model, and Initialize receives a fixed sid of 1.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public WlQSenseSensor(WlSensorModels sensorModel) : base(sensorModel)
      {
         Initialize(sensorModel, 1UL);
      }

      /// <summary>
      /// Both the base and Initialize receive the caller's sid.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public WlQSenseSensor(WlSensorModels sensorModel, ulong sid) : base(sensorModel, sid)
      {
         Initialize(sensorModel, sid);
      }

      /// <summary>
      /// The body is empty, so the model-taking constructors leave every instance field at its
      /// default.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private void Initialize(WlSensorModels sensorModel, ulong sid = 1UL)
      {
      }

      /// <summary>
      /// Returns null, so callers get no new sensor from this overload.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override WlSensor Copy() {
         return null;
      }

      /// <summary>
      /// The body is empty, so the target sensor is left unchanged whatever all and
      /// channelDataCopyMode say.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void Copy(WlSensor sensor, bool all = true, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference) {
      }

      /// <summary>
      /// Returns null for any control memory.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static WlQSenseSensor CreateFrom(QSenseSensorControlMemory sensorInfo) {
         return null;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void UpdateWith(WlQSenseSensor srcQsSensor, QSenseSensorControlMemory sensorInfo) {
      }

      /// <summary>
      /// Reads true whatever magFieldMappingDisabled holds, and assignments are ignored.
      /// </summary>
      public static bool MagFieldMappingEnabled {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return true; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      /// <summary>
      /// Reads true whatever offsetCompensationDisabled holds, and assignments are ignored.
      /// </summary>
      public static bool OffsetCompensationEnabled {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return true; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      /// <summary>
      /// Reads null, and assignments are not kept.
      /// </summary>
      public WlQSenseDongle Dongle {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return null; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      /// <summary>
      /// Reads null, and assignments are not kept.
      /// </summary>
      public QSenseSensorControlMemory ControlMemory {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return null; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      public int Handle {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 0; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      /// <summary>
      /// Reads true, and assignments are not kept.
      /// </summary>
      public bool Synchronized {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return true; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      /**<summary>Indicates if the sensor is a QSense product.</summary>*/
      public override bool IsQSenseModel
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return true; }
      }

      /// <summary>
      /// Reads null for every sensor.
      /// </summary>
      public override string GenericName
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return null; }
      }

      /**<summary> Size of the wireless sensor </summary>*/
      public override Size3DF Size3D
      {
         // Reads the default Size3DF, and the size3D field is neither read nor written.
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return default(Size3DF); }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      /// <summary>
      /// Reads the enum's default value, which is its zero member.
      /// </summary>
      public override WlSensorManufacturers Manufacturer
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return default(WlSensorManufacturers); }
      }

      public override bool FrequencyIsProgrammable
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return true; }
      }

      /// <summary>
      /// Returns null, so there is no list of modes for SampleMode to index into.
      /// </summary>
      public override string[] SampleModes
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return null; }
      }

      /// <summary>
      /// Reads 0, and the setter does not forward to SetSampleMode.
      /// </summary>
      public override int SampleMode {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { 
            return 0; 
         }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      /// <summary>
      /// The bodies of UpdateRanges, UpdateSampleMode, ResetFirstTimestamp and SetSampleMode are
      /// empty.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private void UpdateRanges() {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void UpdateSampleMode()
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void ResetFirstTimestamp(bool keepIfSet = true) {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override void SetSampleMode(int sampleMode) {
      }

      /// <summary>
      /// Reads g2, the 2 g range, and the accRange field is not used.
      /// </summary>
      public WlQSenseSensor.AccRanges AcceleroScale
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return WlQSenseSensor.AccRanges.g2; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      public byte AccRangeCode
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 0; }
      }

      /// <summary>
      /// Returns g2 for any code. For example, code 3 also yields g2, not g16.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public WlQSenseSensor.AccRanges AccRangeFromRangeCode(int rangeCode) {
         return WlQSenseSensor.AccRanges.g2;
      }

      public byte GyroRangeCode
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 0; }
      }

      /// <summary>
      /// Returns dps125 for any code.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public WlQSenseSensor.GyroRanges GyroRangeFromRangeCode(int rangeCode) {
         return WlQSenseSensor.GyroRanges.dps125;
      }

      /// <summary>
      /// Reads dps125, and the gyroRange field is not used.
      /// </summary>
      public WlQSenseSensor.GyroRanges GyroScale
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { 
            return WlQSenseSensor.GyroRanges.dps125; 
         }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      /// <summary>
      /// UpdateControlParameters, Configure and SetDeviceState have empty bodies, so they send
      /// nothing and change no state.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void UpdateControlParameters(QSenseSensorControlMemory qsSCM) {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Configure() {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetDeviceState() {
      }

      /// <summary>
      /// Reads default(DateTime), which is DateTime.MinValue.
      /// </summary>
      public DateTime FirstTimestamp
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return default(DateTime); }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set {
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void PrepareToRecord(double duration) {
      }

      /// <summary>
      /// Returns null whatever the address or length is, so callers must handle a null packet.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public byte[] GetReadPacket(MemoryAddress fromAddress, int length = 0)
      {
         return null;
      }

      /// <summary>
      /// Returns null for any address range.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public byte[] GetReadPacket(MemoryAddress fromAddress, MemoryAddress toAddress)
      {
         return null;
      }

      /// <summary>
      /// Returns null, and the data argument is not read.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public byte[] GetWriteDataPacket(MemoryAddress address, byte[] data)
      {
         return null;
      }

      /// <summary>
      /// This property and StreamPacket both read null.
      /// </summary>
      public byte[] AbortPacket
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return null; }
      }

      public byte[] StreamPacket {

         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return null; }
      }

      /// <summary>
      /// Returns null. SpecialName only sets a metadata flag for tools and does not change
      /// behaviour.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      private bool[] GetAcknowledges()
      {
         return null;
      }

      /// <summary>
      /// Reads true, and the memoryAddressAcknowledges array is not consulted.
      /// </summary>
      public bool MemoryAddressAllAcknowledged {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return true; }
      }

      /// <summary>
      /// Returns 0 for every address.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private int GetAddressIndex(MemoryAddress address) {
         return 0;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetMemoryAddressAcknowledge(MemoryAddress address, bool acknowledge)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetMemoryAddressAcknowledge(MemoryAddress fromAddress, MemoryAddress toAddress, bool acknowledge)
      {

      }

      /// <summary>
      /// Returns true for any address, so no single address is ever reported as pending.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool IsMemoryAddressAcknowledged(MemoryAddress address) {
         return true;
      }

      /// <summary>
      /// Returns true for any range, including one where fromAddress comes after toAddress.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool AreMemoryAddressesAcknowledged(MemoryAddress fromAddress, MemoryAddress toAddress) {
         return true;
      }

      /// <summary>
      /// Reads true, and assignments are not kept.
      /// </summary>
      public bool ReadPacketExpected {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return true; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { 
         }
      }

      /// <summary>
      /// The body is empty, so this returns immediately without blocking.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void WaitReadPacketReceived() {
      }

      /// <summary>
      /// Both TransmitReadPacket overloads have empty bodies, so nothing is sent and no
      /// acknowledgement flag is set.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void TransmitReadPacket(MemoryAddress address, int length = 0, bool acknoledgeRequested = false)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void TransmitReadPacket(MemoryAddress fromAddress, MemoryAddress toAddress, bool acknoledgeRequested = false)
      {
      }

      /// <summary>
      /// TransmitDataPacket and AllowWriteToMemory have empty bodies.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void TransmitDataPacket(MemoryAddress address, byte[] data)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void AllowWriteToMemory()
      {
      }

      /// <summary>
      /// The LED, data mode, name, sync and algorithm setters below have empty bodies, so their
      /// arguments are ignored.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetLedAppearance(WlQSenseSensor.LedState ledState, Color color) {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetDataMode(DataModes dataMode) {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetDeviceName(string name)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetSync(bool master)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetAlgorithm() {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void DisableSync() {
      }

      /// <summary>
      /// The body is empty, so the raw samples are neither stored nor routed to channels.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void PushData(Raw9Dof[] rawData, DateTime timeStamp)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void HandleAlgorithmResult(uint result) {
      }

      /// <summary>
      /// PushQuaternion, the combined PushData and HandleAlgorithmResult have empty bodies.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void PushQuaternion(QuaternionS[] quaternions, DateTime timeStamp) {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void PushData(QuaternionS[] quaternions, Raw9Dof[] rawData, DateTime timeStamp) {
      }

      /// <summary>
      /// Writes only what base.PutTo writes. GetFrom below reads only the base fields, which keeps
      /// the two in step.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void PutTo(BinaryWriter writer) {
         base.PutTo(writer);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static WlQSenseSensor CreateFrom(BinaryReader reader, int version, WlSensorModels sensorModel)
      {
         // Uses the model-taking constructor, which calls Initialize with sid 1.
         var sensor = new WlQSenseSensor(sensorModel);
         // Fills the new sensor from the reader through base.GetFrom, so the bytes consumed match
         // what PutTo wrote.
         sensor.GetFrom(reader, version);
         return sensor;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void GetFrom(BinaryReader reader, int version)
      {
         base.GetFrom(reader, version);
      }

      /// <summary>
      /// The body is empty, so the dictionary is left unchanged.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void CompleteDictionary(XmlDictionary dictionary)
      {
      }

      /// <summary>
      /// GetSetupFrom and PutSetupTo have empty bodies, so XML setup is neither read nor written
      /// here.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void GetSetupFrom(XmlReader reader) {
      }

      /// <summary>
      /// Returns null for any reader position.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override WlChannel GetChannelToLoad(XmlReader reader) {
         return null;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void PutSetupTo(XmlWriter writer)
      {
      }

      /// <summary>
      /// Holds a public flag and thirteen predicates, one for each channel field. Every predicate
      /// returns true for any argument, including null.
      /// </summary>
      private sealed class ChannelSelector
      {
         /// <summary>
         /// Defaults to false, and none of the predicates read it.
         /// </summary>
         public bool flag;

         [MethodImpl(MethodImplOptions.NoInlining)]
         public ChannelSelector()
         {
         }

         /// <summary>
         /// Returns true for any argument, like each of the predicates that follow.
         /// </summary>
         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsAccxChannel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsAccyChannel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsAcczChannel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsGyroxChannel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsGyroyChannel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsGyrozChannel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsMagnexChannel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsMagneyChannel(WlChannel qsCh) {
           return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsMagnezChannel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsQ0Channel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsQ1Channel(WlChannel qsCh) {
           return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsQ2Channel(WlChannel qsCh) {
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         internal bool IsQ3Channel(WlChannel qsCh) {
            return true;
         }
      }
   }
}
