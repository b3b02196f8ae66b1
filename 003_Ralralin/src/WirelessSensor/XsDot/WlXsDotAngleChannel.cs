using MovellaDotPcSdk;
using System.Linq;
using System.Xml;
using static Ralralin.WirelessSensor.XsDot.WlXsDotSensor;

namespace Ralralin.WirelessSensor.XsDot
{
  /// <summary>
  /// Encapsulates a wireless XsDot sensor angle channel.
  /// </summary>
  public class WlXsDotAngleChannel : WlXsDotChannel
  {
    /// <summary>
    /// The angle component this channel carries, as passed to the three-argument constructor and
    /// exposed through AngleComponent.
    /// </summary>
    private WlSensorAngleComp angleComponent;
    /// <summary>
    /// Per-component lower scale bounds, one entry per value the channel plots.
    /// </summary>
    private float[] scaleMinValues;
    /// <summary>
    /// Per-component upper scale bounds, paired index by index with scaleMinValues.
    /// </summary>
    private float[] scaleMaxValues;

    #region Xml
    /// <summary>
    /// The main element of this class when storing to or loading from a XML node.
    /// </summary>
    public const string XmlElem_WlXsDotAngleChannel = "WlXsDotAngleChannel";
    #endregion

    #region Construction
    /// <summary>
    /// Initializes a new instance of the WlXsDotAngleChannel class.
    /// </summary>
    public WlXsDotAngleChannel()
    {
    }

    /// <summary>
    /// Initializes a new instance of the WlXsDotAngleChannel with the specified WlXsDotSensor.
    /// </summary>
    public WlXsDotAngleChannel(WlXsDotSensor ownerSensor) : this(ownerSensor, 0, WlSensorAngleComp.Roll)
    {
    }

    /// <summary>
    /// Initializes a new instance of the WlXsDotAngleChannel with the specified WlXsDotSensor, the index of the channel and its
    /// angle component.
    /// </summary>
    public WlXsDotAngleChannel(WlXsDotSensor ownerSensor, int channelIndex, WlSensorAngleComp angleComponent)
      : base(ownerSensor, WlChannelTypes.kEulerAngles, channelIndex, WlSensorAxis.NONE)
    {
      this.angleComponent = angleComponent;
    }

    /// <summary>
    /// Inits this instance.
    /// </summary>
    protected override void Init()
    {
      base.Init();
    }

    /// <summary>
    /// Make a copy of this instance
    /// </summary>
    /// <returns></returns>
    public override WlChannel Copy()
    {
      WlXsDotAngleChannel channel = new WlXsDotAngleChannel();
      channel.Copy(this);
      return channel;
    }

    /// <summary>
    /// Copy the specified channel to this instance.
    /// </summary>
    /// <param name="channel">The channel to copy</param>
    /// <param name="channelDataCopyMode">CopyReference (default) will use references of values instead of copying them</param>
    public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
    {
      base.Copy(channel, channelDataCopyMode);
      if (channel is WlXsDotAngleChannel c)
        angleComponent = c.angleComponent;
    }

    #endregion

    #region Properties
    /// <summary>
    /// A parameter telling the ConvertToBinaryFromRawOfChannels of the sensor if it needs to convert raw values of this type of
    /// channels (for instance, because its of a new type introduced in recent software release and conversion is done
    /// in the channel itself instead of the ConvertToDecimal function of the sensor).
    /// </summary>
    /// <value>
    /// True if this type of channels is the only type in the sensor.
    /// </value>
    public override bool UniqueChannelInType { get => true; }

    /// <summary>
    /// Gets or sets the angle component.
    /// </summary>
    public WlSensorAngleComp AngleComponent { get => angleComponent; set => angleComponent = value; }

    /// <summary>
    /// Gets the suffix of the sensor angle type.
    /// </summary>
    public override string Suffix => angleComponent.ToString();

    /// <summary>
    /// Gets or sets the replacement for min scale bar.
    /// </summary>
    public override float[] ScaleMinValues { get => scaleMinValues ?? base.ScaleMinValues; set => scaleMinValues = value; }

    /// <summary>
    /// Gets or sets the replacement for max scale bar.
    /// </summary>
    public override float[] ScaleMaxValues { get => scaleMaxValues ?? base.ScaleMaxValues; set => scaleMaxValues = value; }
    #endregion

    #region Xml xml methods
    /// <summary>
    /// Complete the xml dictionary with the channel variables.
    /// </summary>
    public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
    {
      AddStringToDictionary(dictionary, XmlElem_WlXsDotAngleChannel);
    }
    
    /// <summary>
    /// Loads the channel properties
    /// </summary>
    /// <param name="reader">The reader to load from</param>
    protected override void ReadSetupElement(XmlReader reader)
    {
      if (reader.Name == XmlElem_AngleComponent)
        angleComponent = (WlSensorAngleComp)System.Enum.Parse(typeof(WlSensorAngleComp), reader.ReadElementContentAsString(), true);
      else
        base.ReadSetupElement(reader);
    }

    public override void PutTo(System.IO.BinaryWriter writer)
    {
      base.PutTo(writer);
      writer.Write((int)angleComponent);
    }

    public override void GetFrom(System.IO.BinaryReader reader, int version)
    {
      base.GetFrom(reader, version);
      angleComponent = (WlSensorAngleComp)reader.ReadInt32();
    }

    public override void GetSetupFrom(XmlReader reader)
    {
      base.GetSetupFrom(reader);
    }

    /// <summary>
    /// Saves the channel properties
    /// </summary>
    /// <param name="writer">The writer to save to</param>
    public override void PutSetupTo(XmlWriter writer)
    {
      base.PutSetupTo(writer);
      writer.WriteElementString(XmlElem_AngleComponent, angleComponent.ToString());
    }
    #endregion
  }
}
