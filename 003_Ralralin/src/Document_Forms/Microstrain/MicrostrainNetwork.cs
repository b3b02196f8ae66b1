namespace Ralralin.Document_Forms.Microstrain
{
  /// <summary>
  /// Microstrain wireless sensors network: its error log
  /// </summary>
  public static class MicrostrainNetwork
  {
    public static readonly NLog.Logger Logger = NLog.LogManager.GetLogger("Microstrain");
  }

  /// <summary>
  /// Network navigation settings
  /// </summary>
  public static class Navigator
  {
    /// <summary>
    /// When set, a node answering with the faulty restart address 0x6 and model 0x31 takes the
    /// address of the station's node.
    /// </summary>
    public static bool FixNodeAddress { get; set; }
  }
}
