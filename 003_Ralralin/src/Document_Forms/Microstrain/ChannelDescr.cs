namespace Ralralin.Document_Forms.Microstrain
{
  /// <summary>
  /// Description of a channel a node provides: name, unit text and type.
  /// </summary>
  public class ChannelDescr
  {
    public string ChannelName { get; set; }
    public string ChannelUnit { get; set; }
    public ChannelTypes ChannelType { get; set; }
  }

  /// <summary>
  /// Unit texts appended to channel names, in the form of the temperature one (" [°C]").
  /// </summary>
  public static class UnitNames
  {
    public const string Degree = " [°]";
    public const string DegreePerSecond = " [°/s]";
    public const string Acceleration = " [G]";
  }
}
