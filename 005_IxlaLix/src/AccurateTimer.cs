using System;
using System.Diagnostics;
using System.Threading;

namespace IxlaLix
{
    /// <summary>
    /// Periodic timer of millisecond resolution. Ticks are raised on a background thread of their
    /// own, paced on a Stopwatch so that they don't drift: the n-th tick is due n * Interval ms
    /// after Enabled went true. Ticks that fall behind by more than one period are dropped rather
    /// than raised in a burst.
    /// </summary>
    public class AccurateTimer : IDisposable
    {
        private readonly object sync = new object();
        private int interval;
        private bool enabled;
        private bool disposed;
        private Thread thread;
        // Changed each time the timer is started, so a thread of an earlier run ends by itself.
        private int generation;

        /// <summary>
        /// Raised every Interval ms while Enabled, on the timer's thread.
        /// </summary>
        public event EventHandler<TimerEventArgs> Elapsed;

        public AccurateTimer(int ms)
        {
            interval = Math.Max(1, ms);
        }

        /// <summary>
        /// Period in milliseconds (at least 1). A change takes effect from the next tick.
        /// </summary>
        public int Interval
        {
            get { return interval; }
            set { lock (sync) { interval = Math.Max(1, value); Monitor.PulseAll(sync); } }
        }

        /// <summary>
        /// Starts or stops the ticks.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                lock (sync)
                {
                    if (disposed || value == enabled) return;
                    enabled = value;
                    generation++;
                    if (enabled)
                    {
                        int gen = generation;
                        thread = new Thread(() => Run(gen)) { IsBackground = true, Name = "AccurateTimer", Priority = ThreadPriority.AboveNormal };
                        thread.Start();
                    }
                    Monitor.PulseAll(sync);
                }
            }
        }

        private void Run(int gen)
        {
            Stopwatch watch = Stopwatch.StartNew();
            double due = 0;
            while (true)
            {
                int period;
                lock (sync)
                {
                    while (true)
                    {
                        if (gen != generation) return;
                        period = interval;
                        double wait = due + period - watch.Elapsed.TotalMilliseconds;
                        if (wait <= 0) break;
                        // Sleeps the last millisecond or so by spinning on the monitor, which wakes
                        // early for a stop or an interval change.
                        Monitor.Wait(sync, wait > 2 ? (int)wait - 1 : 0);
                        if (wait <= 2) Thread.Yield();
                    }
                }
                due += period;
                double now = watch.Elapsed.TotalMilliseconds;
                if (now - due > period)
                    due = now;
                Elapsed?.Invoke(this, new TimerEventArgs());
            }
        }

        public void Dispose()
        {
            lock (sync)
            {
                Enabled = false;
                disposed = true;
            }
        }
    }

    /// <summary>
    /// Arguments of AccurateTimer.Elapsed; a handler sets Processed when it did the tick's work.
    /// </summary>
    public class TimerEventArgs : EventArgs
    {
        public bool Processed { get; set; }
    }
}
