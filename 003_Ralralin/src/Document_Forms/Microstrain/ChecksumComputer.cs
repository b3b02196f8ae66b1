namespace Ralralin.Document_Forms.Microstrain
{
  /// <summary>
  /// Checksum of the Microstrain wireless frames: the 16-bit sum of their bytes.
  /// </summary>
  public static class ChecksumComputer
  {
    /// <summary>
    /// Adds the bytes from startIdx up to (not including) endIdx to initialChecksum, kept to 16 bits.
    /// </summary>
    public static uint Compute(byte[] buffer, int startIdx, int endIdx, uint initialChecksum)
    {
      uint sum = initialChecksum;
      for (int i = startIdx; i < endIdx; i++)
        sum += buffer[i];
      return sum & 0xFFFF;
    }
  }
}
