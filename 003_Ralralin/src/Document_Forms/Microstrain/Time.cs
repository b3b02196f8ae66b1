using System;

namespace Ralralin.Document_Forms.Microstrain
{
    /// <summary>
    /// Time units of sampling durations.
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Length in seconds of one unit of the given name ("h", "min", "s", "ms", "µs").
        /// </summary>
        public static double GetTimeScale(string unit)
        {
            switch (unit)
            {
                case "h": return 3600;
                case "min": return 60;
                case "s": return 1;
                case "ms": return 1e-3;
                case "µs": return 1e-6;
                default: throw new ArgumentException("Unknown time unit: " + unit, nameof(unit));
            }
        }
    }
}
