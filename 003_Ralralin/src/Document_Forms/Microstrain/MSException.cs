/*
 * An exception whose Message is one of the constant codes below, optionally tied to the node or
 * station involved. Node operations throw it after their retries or timeouts run out; for example,
 * ReadEEPROM gives up with MSS_ErrReadNodeEEPROM and passes itself as the node.
 */
namespace Ralralin.Document_Forms.Microstrain
{
  // ...................................................................................
  /// <summary>
  /// Microstrain wireless sensors network error
  /// </summary>
  /// 
  // ...................................................................................
  public class MSException : System.Exception
  {
    #region CONSTS

    /// <summary>
    /// Codes travel as the Message text, so a handler can compare Message with these constants.
    /// </summary>
    public const string MSS_TimeOut = "MSS_TimeOut";
    public const string MSS_Fail = "MSS_Fail";
    public const string MSS_ErrReadNodeEEPROM = "MSS_ErrReadNodeEEPROM";
    public const string MSS_ErrWriteNodeEEPROM = "MSS_ErrWriteNodeEEPROM";
    public const string MSS_ErrStopNode = "MSS_ErrStopNode";
    public const string MSS_ErrInitLDC = "MSS_ErrInitLDC";
    public const string MSS_ErrInitSyncSampling = "MSS_ErrInitSyncSampling";
    public const string MSS_ErrReadStationEEPROM = "MSS_ErrReadStationEEPROM";
    public const string MSS_ErrWriteStationEEPROM = "MSS_ErrWriteStationEEPROM";
    public const string MSS_ErrDisableBeacon = "MSS_ErrDisableBeacon";
    public const string MSS_ErrNoNodeResponse = "MSS_ErrNoNodeResponse";
    #endregion CONSTS
    
    private MicrostrainStation station;
    private MicrostrainNode node;

    public MSException(string messageCode)
      : base(messageCode)
    { }

    public MSException(string messageCode, MicrostrainNode node)
      : base(messageCode)
    {
      this.node = node;
    }
    
    public MSException(string messageCode, MicrostrainStation station)
      : base(messageCode)
    {
      this.station = station;
    }
    
    /// <summary>
    /// Null unless the instance was built with the node constructor.
    /// </summary>
    public MicrostrainNode Node
    {
      get { return node; }
    }
  }
}
