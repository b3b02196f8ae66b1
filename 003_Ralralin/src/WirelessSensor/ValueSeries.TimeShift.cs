namespace Ralralin.WirelessSensor
{
    public partial class ValueSeriesWithTimeCursor
    {
        /// <summary>Moves every record's time by dt.</summary>
        public void ShiftTimes(double dt)
        {
            for (int i = 0; i < times.Count; i++)
                times[i] += dt;
        }
    }
}
