using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using System.IO.Ports;


namespace Ralralin.Document_Forms.Microstrain
{
  // ...................................................................................
  /// <summary>
  /// Microstrain channel with data of the Float type
  /// </summary>
  /// 
  // ...................................................................................
  public class MicrostrainChannelF : MicrostrainChannel
  {
    private float[] samples;
    private float[] feedbackSamples;

    [DllImport("msvcrt.dll", EntryPoint = "memset")]
    private static extern void MemSet(float[] destination, byte value, int count);

    // ................................................................................
    /// <summary>
    /// Microstrain channel instantiation
    /// </summary>
    /// 
    // ................................................................................
    public MicrostrainChannelF()
      : base()
    { }

    // ................................................................................
    /// <summary>
    /// Microstrain channel instantiation with attributes
    /// </summary>
    /// 
    // ................................................................................
    public MicrostrainChannelF(MicrostrainNode node, string name, int numberInNode,
                      ChannelTypes channelType, string unit)
      : base(node, name, numberInNode, channelType, unit)
    { }


    // ................................................................................
    // PROPERTIES
    // ................................................................................
    #region PROPERTIES

    // ................................................................................
    /// <summary>
    /// Data is the array of values
    /// </summary>
    /// 
    // ................................................................................
    public float[] Data
    {
      get; 
      set;
    }

    // ................................................................................
    /// <summary>
    /// Return true if feedback is enabled
    /// </summary>
    /// 
    // ................................................................................
    public override bool
    FeedbackEnabled
    {
      get; 
      set;
    }

    #endregion PROPERTIES

    // ................................................................................
    /// <summary>
    /// Allocate memory to store data coming during the specified duration
    /// </summary>
    /// <param name="duration"></param>
    /// 
    // ................................................................................
    public override void AllocData(double duration)
    {
      // Compute samples count
      float samplesCount = (float)(duration * (double)Node.Channels.Frequency);
      // A positive sweep step count adds 10% headroom; for example, 10 s at 100 Hz gives 1000
      // samples, raised to 1100.
      if (Node.SweepStepsCount > 0)
        // Increase samples count
        samplesCount += (float)(samplesCount * 0.1);
      // Alloc data
      AllocData((int)samplesCount);
    }
    // ................................................................................
    /// <summary>
    /// Allocate memory to store specified data's count
    /// </summary>
    /// 
    // ................................................................................
    public override void AllocData(int samplesCount)
    {
      // The array is replaced rather than reused, so earlier samples are lost and any reader
      // holding the old array still sees the old data.
      this.Data = new float[samplesCount];
      // Reset array
      MemSet(this.Data, 0, samplesCount);

      // This flags the base channel to refresh its step reporting, because the sample buffer size
      // has changed.
      this.reportStepUpdateRequired = true;
    }
    
    // ................................................................................
    /// <summary>
    /// Push data value associated to the sampling step
    /// </summary>
    ///
    /// <param name="sampleValue">
    /// value
    /// </param>
    /// 
    /// <param name="stepIdx">
    /// step number
    /// </param>
    /// 
    // ................................................................................
    public void PushData(float sampleValue, int stepIdx)
    {
      // Update data samples
      this.Data[stepIdx] = sampleValue;
    }

    // ................................................................................
    /// <summary>
    /// Get raw data
    /// </summary>
    /// 
    /// <param name="index">
    /// Index in array
    /// </param>
    /// 
    // ................................................................................
    public override double GetValue(int index)
    {
      // The float is widened to double without change. An index outside the allocated range
      // throws.
      return Data[index];
    }

    // ................................................................................
    /// <summary>
    /// Save data in the specified writer
    /// </summary>
    /// 
    // ................................................................................
    protected override void SaveData(XmlWriter writer)
    {
      // The cast requires the caller to pass an XmlDictionaryWriter. Any other writer throws
      // InvalidCastException before anything is written.
      XmlDictionaryWriter drDict = (XmlDictionaryWriter)writer;
      // Start Element
      writer.WriteStartElement(DataElementName, null);
      // The count attribute is written before the values, so a reader can size its array before it
      // reads them.
      writer.WriteAttributeString(SamplesCountAttributeName, null, this.Data.Length.ToString());
      // Write channels
      foreach (var value in this.Data)
        drDict.WriteValue(value);
      // End Element
      writer.WriteEndElement();
    }
  }
}
