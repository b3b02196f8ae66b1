/*
 * Converts between times and sample indices at one sampling rate, stored as frequency, period in
 * seconds and period in milliseconds. Setting either Frequency or Period recomputes all three.
 * Zero or negative values are ignored, so the last valid rate stays. The class also holds a frame
 * number with its timestamp, plus start, stop and current times, which it only stores.
 */
namespace IxlaLix
{
    public class TimeAndSample
    {
        private double frequency;
        private double periodInSec;
        private double periodInMillisec;

        /// <summary>
        /// Defaults to 50, which gives a 20 ms period.
        /// </summary>
        public TimeAndSample()
        {
            Frequency = 50;
        }

        public TimeAndSample(float freq)
        {
            Frequency = freq;
        }

        /// <summary>
        /// Number of a frame, kept with the time it was taken (MsTime).
        /// </summary>
        public long FrameNo { get; set; }

        /// <summary>
        /// Time of the frame FrameNo.
        /// </summary>
        public System.DateTime MsTime { get; set; }

        /// <summary>
        /// The interval shown (s): its start, its end, and the current time within it.
        /// </summary>
        public double TimeStart { get; set; }
        public double TimeStop { get; set; }
        public double TimeCurrent { get; set; }

        public double Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                if (value > 0.0)
                {
                    frequency = value;
                    periodInSec = 1.0 / frequency;
                    periodInMillisec = 1000.0 / frequency;
                }
            }
        }

        public double Period
        {
            get
            {
                return periodInMillisec;
            }
            set
            {
                if (value > 0.0)
                {
                    periodInMillisec = value;
                    periodInSec = value / 1000.0;
                    frequency = 1.0 / periodInSec;
                }
            }
        }

        /// <summary>
        /// Truncates toward zero: 0.039 s at 50 gives 1.95, so sample 1.
        /// </summary>
        public long TimeInSecToSample(double time)
        {
            return ((long)(time * frequency));
        }

        public long TimeInMillisecToSample(
                double time)
        {
            if (time >= 0)
            {
                // Rounds half away from zero: 30 ms at 50 gives (1500+500)/1000 = 2, and -30 ms
                // gives -2.
                return ((long)((time * frequency + 500.0) / 1000.0));
            }
            else
            {
                return ((long)((time * frequency - 500.0) / 1000.0));
            }
        }

        public double SampleToTimeInSec(long sample)
        {
            return (periodInSec * sample);
        }

        public double SampleToTimeInMillisec(
            long sample)
        {
            return periodInMillisec * sample;
        }
    }
}
