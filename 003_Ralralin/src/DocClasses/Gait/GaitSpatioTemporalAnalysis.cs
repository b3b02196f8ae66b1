using System;
using System.Collections.Generic;
using System.Linq;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// Foot contacts of a walk found in the signals of an inertial sensor worn on the foot.
    /// </summary>
    public static class GaitSpatioTemporalAnalysis
    {
        /// <summary>Gyroscope axes the contacts can be searched on.</summary>
        public const int IMU_MARKER_IDX_X = 0;
        public const int IMU_MARKER_IDX_Y = 1;

        /// <summary>Shortest stillness of the foot taken as a contact, s.</summary>
        public const double MinContactDuration_s = 0.1;

        /// <summary>Part of the largest angular velocity under which the foot is taken as still.</summary>
        public const double StillnessRatio = 0.15;

        /// <summary>
        /// The contacts of the foot, one list for the walk: the runs of samples where the angular velocity on the
        /// sensor axis (with correctWithXAxis, together with the X axis) stays under StillnessRatio of its largest
        /// value for at least MinContactDuration_s. Stillness at the start or the end of the recording is standing,
        /// not a contact between two swings. With MaxAccTBBC a contact starts at the impact: the largest
        /// acceleration in the second half of the swing before the stillness.
        /// </summary>
        public static List<List<FootContactWindow>> getFootContactWindowList(WlSensor sensor, int sensorIdx, GaitContactType contactType, double samplingTime_s, bool correctWithXAxis)
        {
            var contacts = new List<FootContactWindow>();
            var result = new List<List<FootContactWindow>> { contacts };
            ValueSeriesWithTimeCursor gyro = sensor.GyroscopeData;
            int n = gyro.NRecs;
            if (n == 0)
                return result;

            var rate = new double[n];
            for (int i = 0; i < n; i++)
            {
                double[] record = gyro.Record(i);
                double v = record[sensorIdx];
                if (correctWithXAxis && sensorIdx != IMU_MARKER_IDX_X)
                    v = Math.Sqrt(v * v + record[IMU_MARKER_IDX_X] * record[IMU_MARKER_IDX_X]);
                rate[i] = Math.Abs(v);
            }
            double threshold = StillnessRatio * rate.Max();
            int minWidth = Math.Max(1, (int)Math.Round(MinContactDuration_s / samplingTime_s));
            ValueSeriesWithTimeCursor acc = contactType == GaitContactType.MaxAccTBBC ? sensor.AccelerometerData : null;
            double t0 = gyro.XValue(0);

            int swingStart = 0;
            for (int i = 0; i < n;)
            {
                if (rate[i] >= threshold)
                {
                    i++;
                    continue;
                }
                int start = i;
                while (i < n && rate[i] < threshold)
                    i++;
                int end = i - 1;
                if (start > 0 && i < n && end - start + 1 >= minWidth)
                {
                    if (acc != null && acc.NRecs > start)
                        start = ImpactIndex(acc, (swingStart + start) / 2, start);
                    var window = new FootContactWindow(start, end, t0 + start * samplingTime_s, t0 + end * samplingTime_s, contacts.Count)
                    {
                        heelStrikeType = Event.GaitType.FirstContact,
                        toeOffType = Event.GaitType.ToeOff,
                    };
                    if (contacts.Count > 0)
                        contacts[contacts.Count - 1].Next = window;
                    contacts.Add(window);
                }
                swingStart = i;
            }
            return result;
        }

        /// <summary>Index of the largest acceleration norm from first to last.</summary>
        static int ImpactIndex(ValueSeriesWithTimeCursor acc, int first, int last)
        {
            int best = last;
            double bestNorm = double.MinValue;
            for (int i = first; i <= last; i++)
            {
                double norm = acc.Record(i).Sum(a => a * a);
                if (norm > bestNorm)
                {
                    bestNorm = norm;
                    best = i;
                }
            }
            return best;
        }
    }
}
