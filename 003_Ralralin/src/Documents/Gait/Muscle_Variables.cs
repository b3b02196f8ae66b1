using System;
using System.Collections.Generic;

namespace Ralralin.Documents.Gait
{
    public static class Muscle_Variables
    {
        /// <summary>
        /// Index bounds of the spans between consecutive events: each event's offset (ms) counted in sections of
        /// sectionDuration_ms, from one event to the section before the next event.
        /// </summary>
        public static List<(int lower, int upper)> GetDurationsIdx((double offset, double sampleTime)[] events, int sectionDuration_ms)
        {
            var bounds = new List<(int lower, int upper)>();
            for (int i = 0; i + 1 < events.Length; i++)
            {
                int lower = (int)Math.Round(events[i].offset / sectionDuration_ms);
                int upper = (int)Math.Round(events[i + 1].offset / sectionDuration_ms) - 1;
                if (upper >= lower)
                    bounds.Add((lower, upper));
            }
            return bounds;
        }
    }
}
