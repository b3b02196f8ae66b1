/*
 * Converts LDC sampling rates between three forms: a position in two parallel static tables, a
 * ushort code written to a node, and a rate in hertz. frequencyValues[i] and frequencyCodes[i]
 * describe the same rate, so the two tables must keep the same length and order. GetCode and
 * GetFrequency(int) take a table position, while GetFrequency(ushort) takes a code and turns it
 * back into a position by subtracting 102. Frequencies builds display labels in that same order,
 * so a label's position is also the index the other methods expect.
 */
using System;
using System.Linq;


namespace Ralralin.Document_Forms.Microstrain
{
  // ...................................................................................
  /// <summary>
  /// Microstrain LDC frequency description support
  /// </summary>
  /// 
  // ...................................................................................
  public struct FrequencyLDC
  {
    /// <summary>
    /// Rates in hertz, fastest first, from 2048 down to 1/3600; 22 entries, matched one for one
    /// with frequencyCodes.
    /// </summary>
    private static float[] frequencyValues =
    {
      2048, 1024, 512, 256, 128, 64, 32,
      16, 8, 4, 2, 1, 0.5f,
      0.2f, 0.1f, 1/30.0f, 1/60.0f, 1/120.0f, 1/300.0f,
      1/600.0f, 1/1800.0f, 1/3600.0f
    };
    /// <summary>
    /// Consecutive codes from 102 to 123, so code - 102 is the table index.
    /// </summary>
    private static ushort[] frequencyCodes =
    { 
      102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 
      114, 115, 116, 117, 118, 119, 120, 121, 122, 123
    };

    // ................................................................................
    // PUBLIC METHODS
    // ................................................................................
    #region PUBLIC METHODS

    // ...............................................................................
    /// <summary>
    /// Retrieve LDC frequency code from its index in table
    /// </summary>
    /// 
    // ...............................................................................
    public static ushort GetCode(int frequencyIdx)
    {
      // Only the upper bound is checked: an index of 22 or more returns 0, while a negative index
      // throws IndexOutOfRangeException.
      if (frequencyIdx < frequencyCodes.Length)
        return frequencyCodes[frequencyIdx];
      else
        return 0;
    }

    // ...............................................................................
    /// <summary>
    /// Retrieve LDC frequency as a float value in Hertz from its index in table
    /// </summary>
    /// 
    // ...............................................................................
    public static float GetFrequency(int frequencyIdx)
    {
      if (frequencyIdx < frequencyValues.Length)
        return frequencyValues[frequencyIdx];
      else
        return 0;
    }

    // ...............................................................................
    /// <summary>
    /// Retrieve LDC frequency as a float value in Hertz from its form code
    /// </summary>
    /// 
    // ...............................................................................
    public static float GetFrequency(ushort frequencyCode)
    {
      // Code 102 gives index 0, which is 2048 Hz; code 123 gives index 21, which is 1/3600 Hz. A
      // code outside 102 to 123 throws IndexOutOfRangeException.
      return frequencyValues[frequencyCode - 102];
    }

    #endregion PUBLIC METHODS
    
    // ................................................................................
    // PROPERTIES
    // ................................................................................
    #region PROPERTIES

    // ................................................................................
    /// <summary>
    /// LDC frequencies description (for displaying purpose)
    /// </summary>
    ///
    // ................................................................................
    public static string[] Frequencies
    {
      get
      {
        // A new array is built on each read, so callers can change it without touching the tables.
        string[] frequencies = new string[frequencyValues.Length];
        byte iItem = 0;

        foreach (var frequency in frequencyValues)
        {
          // Whole numbers such as 2048 get no unit, while fractional rates such as 0.5 become "0.5
          // Hz".
          if (frequency == Math.Round(frequency))
            frequencies[iItem] = frequency.ToString();
          else
            frequencies[iItem] = frequency.ToString() + " Hz";
          iItem++;
        }

        return frequencies;
      }
    }

    #endregion PROPERTIES
  }
}
