namespace Ralralin
{
    public enum AntiFlickerModes
    {
        Disable,        // Disables anti-flicker, SensorAntiFlicker
        SensorAuto,     // Sensor auto-detects mains frequency
        Sensor50Fixed,  // Sensor sets anti-flicker for 50 Hz mains
        /// <summary>
        /// Sensor60Fixed is set to 4, so the value 3 is never used; the members before it take 0, 1
        /// and 2.
        /// </summary>
        Sensor60Fixed = 4   // Sensor sets anti-flicker for 60 Hz mains
    }
}
