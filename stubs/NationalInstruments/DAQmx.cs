// Stand-in for NationalInstruments.DAQmx (the NI-DAQmx .NET driver for analog/digital acquisition boards): the
// system's device list, the device, a task with analog input and digital output channels, sample-clock timing and
// start trigger, and the unscaled analog reader. No board is present: DaqSystem.Local lists no device unless one is
// given with AddDevice; such a device produces its samples from its SignalSource.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NationalInstruments.DAQmx
{
    public enum AITerminalConfiguration { Differential, Rse, Nrse, Pseudodifferential }
    public enum AIVoltageUnits { Volts }
    public enum SampleClockActiveEdge { Rising, Falling }
    public enum SampleQuantityMode { FiniteSamples, ContinuousSamples }
    public enum DigitalEdgeStartTriggerEdge { Rising, Falling }
    public enum ChannelLineGrouping { OneChannelForEachLine, OneChannelForAllLines }
    public enum TaskAction { Start, Stop, Verify, Commit, Reserve, Unreserve }

    public class DaqException : Exception
    {
        public DaqException(string message) : base(message) { }
    }

    /// <summary>The devices installed in the system.</summary>
    public class DaqSystem
    {
        private readonly List<Device> devices = new List<Device>();

        public static DaqSystem Local { get; } = new DaqSystem();

        public string[] Devices => devices.Select(d => d.DeviceID).ToArray();

        public Device LoadDevice(string deviceName)
        {
            Device device = devices.Find(d => d.DeviceID == deviceName);
            if (device == null)
                throw new DaqException("Device identifier is invalid: " + deviceName);
            return device;
        }

        /// <summary>Makes a device present (there is none otherwise).</summary>
        public void AddDevice(Device device) => devices.Add(device);

        public void RemoveDevice(Device device) => devices.Remove(device);
    }

    /// <summary>An acquisition board.</summary>
    public class Device
    {
        public Device(string deviceID, string productType, int aiChannels, int doLines, double[] aiVoltageRanges, int resolution = 16)
        {
            DeviceID = deviceID;
            ProductType = productType;
            AIPhysicalChannels = Enumerable.Range(0, aiChannels).Select(i => deviceID + "/ai" + i).ToArray();
            DOLines = Enumerable.Range(0, doLines).Select(i => deviceID + "/port0/line" + i).ToArray();
            AIVoltageRanges = aiVoltageRanges;
            Resolution = resolution;
        }

        public string DeviceID { get; }
        public string ProductType { get; }
        public string[] AIPhysicalChannels { get; }
        public string[] DOLines { get; }
        /// <summary>Pairs of minimum and maximum voltages.</summary>
        public double[] AIVoltageRanges { get; }
        public int Resolution { get; }

        /// <summary>Voltage of a physical channel (its index on the device) at a sample index.</summary>
        public Func<int, long, double> SignalSource { get; set; } = (channel, sample) => 0.0;

        /// <summary>States of the digital output lines.</summary>
        public Dictionary<string, bool> LineStates { get; } = new Dictionary<string, bool>();

        /// <summary>
        /// Only the digital line states are cleared here, whereas a real device reset also aborts
        /// every task using the device and returns it to its initialized state.
        /// </summary>
        public void Reset() => LineStates.Clear();
    }

    public class AIChannel
    {
        internal AIChannel(Device device, int index, string name, double min, double max)
        {
            Device = device; Index = index; Name = name; Minimum = min; Maximum = max;
        }
        internal Device Device { get; }
        internal int Index { get; }
        public string Name { get; }
        public double Minimum { get; }
        public double Maximum { get; }
    }

    public class AIChannelCollection
    {
        internal readonly List<AIChannel> channels = new List<AIChannel>();

        public int Count => channels.Count;

        /// <summary>
        /// Terminal configuration and units are ignored, and the minimum and maximum are kept
        /// without checking them against AIVoltageRanges, unlike the driver, which rejects a range
        /// the device lacks.
        /// </summary>
        public AIChannel CreateVoltageChannel(string physicalChannelName, string nameToAssignChannel, AITerminalConfiguration terminalConfiguration,
            double minimumValue, double maximumValue, AIVoltageUnits units)
        {
            int slash = physicalChannelName.IndexOf('/');
            Device device = DaqSystem.Local.LoadDevice(physicalChannelName.Substring(0, slash));
            int index = Array.IndexOf(device.AIPhysicalChannels, physicalChannelName);
            if (index < 0)
                throw new DaqException("Physical channel does not exist: " + physicalChannelName);
            var channel = new AIChannel(device, index, nameToAssignChannel, minimumValue, maximumValue);
            channels.Add(channel);
            return channel;
        }
    }

    public class DOChannelCollection
    {
        internal readonly List<string> lines = new List<string>();

        /// <summary>
        /// Names are split only at commas and never checked, and the name and grouping are dropped,
        /// so a driver-style range such as line0:3 is stored as one line name.
        /// </summary>
        public void CreateChannel(string lines, string nameToAssignChannel, ChannelLineGrouping grouping)
        {
            this.lines.AddRange(lines.Split(','));
        }
    }

    public class Timing
    {
        public double SampleClockRate { get; set; }
        public SampleQuantityMode SampleQuantityMode { get; set; }
        public long SamplesPerChannel { get; set; }

        /// <summary>
        /// Source and edge are ignored, and Task.Run paces samples by a Stopwatch at this rate,
        /// where the driver clocks them from the given terminal and edge.
        /// </summary>
        public void ConfigureSampleClock(string signalSource, double rate, SampleClockActiveEdge activeEdge, SampleQuantityMode sampleMode, int samplesPerChannel)
        {
            SampleClockRate = rate;
            SampleQuantityMode = sampleMode;
            SamplesPerChannel = samplesPerChannel;
        }
    }

    public class StartTrigger
    {
        public string Source { get; private set; }

        /// <summary>
        /// The edge is dropped and Task.Start acquires at once, where a real start trigger waits
        /// for an edge on the source.
        /// </summary>
        public void ConfigureDigitalEdgeTrigger(string source, DigitalEdgeStartTriggerEdge edge) => Source = source;
    }

    public class Triggers
    {
        public StartTrigger StartTrigger { get; } = new StartTrigger();
    }

    public class TaskDoneEventArgs : EventArgs
    {
        public TaskDoneEventArgs(DaqException error) { Error = error; }
        public DaqException Error { get; }
    }

    public class SampleCompleteEventArgs : EventArgs
    {
    }

    public delegate void TaskDoneEventHandler(object sender, TaskDoneEventArgs e);
    public delegate void SampleCompleteEventHandler(object sender, SampleCompleteEventArgs e);

    /// <summary>Samples acquired by a running task.</summary>
    public class DaqStream
    {
        private readonly Task task;
        internal DaqStream(Task task) { this.task = task; }
        internal Task Owner => task;

        /// <summary>Samples per channel acquired so far.</summary>
        public long TotalSamplesAcquiredPerChannel => task.Acquired;

        /// <summary>Samples per channel already read.</summary>
        public long CurrentReadPosition { get; internal set; }

        public int ReadTimeout { get; set; } = 10000;
    }

    /// <summary>An acquisition task; the samples are produced by a clock thread at the sample rate.</summary>
    public class Task : IDisposable
    {
        private Thread clock;
        private volatile bool running;
        private long acquired;

        public Task() : this("") { }

        public Task(string name)
        {
            Name = name;
            Stream = new DaqStream(this);
        }

        public string Name { get; }
        public AIChannelCollection AIChannels { get; } = new AIChannelCollection();
        public DOChannelCollection DOChannels { get; } = new DOChannelCollection();
        public Timing Timing { get; } = new Timing();
        public Triggers Triggers { get; } = new Triggers();
        public DaqStream Stream { get; }

        public event TaskDoneEventHandler Done;
        public event SampleCompleteEventHandler SampleComplete;

        internal long Acquired => Interlocked.Read(ref acquired);

        public bool IsDone => !running;

        /// <summary>
        /// Verify, Commit, Reserve and Unreserve do nothing here, whereas the driver moves the task
        /// through those states and reports configuration errors.
        /// </summary>
        public void Control(TaskAction action)
        {
            if (action == TaskAction.Start) Start();
            else if (action == TaskAction.Stop) Stop();
        }

        public void Start()
        {
            if (running)
                return;
            if (AIChannels.Count == 0 && DOChannels.lines.Count == 0)
                throw new DaqException("Task contains no channel.");
            Interlocked.Exchange(ref acquired, 0);
            Stream.CurrentReadPosition = 0;
            if (AIChannels.Count == 0)
                return;
            running = true;
            clock = new Thread(Run) { IsBackground = true, Name = "DAQmx " + Name };
            clock.Start();
        }

        private void Run()
        {
            double rate = Timing.SampleClockRate > 0 ? Timing.SampleClockRate : 1000.0;
            var watch = System.Diagnostics.Stopwatch.StartNew();
            bool finite = Timing.SampleQuantityMode == SampleQuantityMode.FiniteSamples;
            while (running)
            {
                long due = (long)(watch.Elapsed.TotalSeconds * rate);
                if (finite && due >= Timing.SamplesPerChannel)
                    due = Timing.SamplesPerChannel;
                while (Acquired < due)
                {
                    Interlocked.Increment(ref acquired);
                    SampleComplete?.Invoke(this, new SampleCompleteEventArgs());
                }
                if (finite && Acquired >= Timing.SamplesPerChannel)
                    break;
                Thread.Sleep(1);
            }
            bool ended = running;
            running = false;
            if (ended)
                Done?.Invoke(this, new TaskDoneEventArgs(null));
        }

        /// <summary>Blocks until a finite task has acquired all its samples.</summary>
        public void WaitUntilDone(int millisecondTimeout = -1)
        {
            if (clock != null && !clock.Join(millisecondTimeout))
                throw new DaqException("Wait until done did not complete before the specified timeout.");
        }

        public void Stop()
        {
            running = false;
            if (clock != null && clock != Thread.CurrentThread)
                clock.Join();
        }

        public void Dispose() => Stop();

        /// <summary>Raw converter value of an analog channel at a sample index.</summary>
        internal short RawSample(AIChannel channel, long sample)
        {
            // Volts map linearly, where a real board needs its scaling coefficients: at 16 bits
            // and -10 to 10, scale is 32767 and 5 V gives Math.Round(16383.5) = 16384.
            double volts = channel.Device.SignalSource(channel.Index, sample);
            double full = Math.Max(Math.Abs(channel.Minimum), Math.Abs(channel.Maximum));
            double scale = (1 << (channel.Device.Resolution - 1)) - 1;
            double raw = Math.Round(volts / full * scale);
            return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, raw));
        }

        internal IReadOnlyList<AIChannel> Channels => AIChannels.channels;

        internal void WriteLine(bool value)
        {
            foreach (string line in DOChannels.lines)
            {
                int slash = line.IndexOf('/');
                DaqSystem.Local.LoadDevice(line.Substring(0, slash)).LineStates[line] = value;
            }
        }

        internal bool ReadLine()
        {
            string line = DOChannels.lines.FirstOrDefault();
            if (line == null)
                return false;
            Device device = DaqSystem.Local.LoadDevice(line.Substring(0, line.IndexOf('/')));
            return device.LineStates.TryGetValue(line, out bool state) && state;
        }
    }

    /// <summary>Reads raw converter values of the analog channels of a task, [channel, sample].</summary>
    public class AnalogUnscaledReader
    {
        private readonly Task task;

        public AnalogUnscaledReader(DaqStream stream)
        {
            task = stream.Owner;
        }

        /// <summary>Reads samplesPerChannel samples (-1: all those available), waiting for them if needed.</summary>
        public short[,] ReadInt16(int samplesPerChannel)
        {
            DaqStream stream = task.Stream;
            long from = stream.CurrentReadPosition;
            long count = samplesPerChannel < 0 ? task.Acquired - from : samplesPerChannel;
            var wait = System.Diagnostics.Stopwatch.StartNew();
            while (task.Acquired < from + count)
            {
                if (task.IsDone || wait.ElapsedMilliseconds > stream.ReadTimeout)
                    throw new DaqException("Some or all of the samples requested have not yet been acquired.");
                Thread.Sleep(1);
            }
            var channels = task.Channels;
            var data = new short[channels.Count, count];
            for (int c = 0; c < channels.Count; c++)
                for (long s = 0; s < count; s++)
                    data[c, s] = task.RawSample(channels[c], from + s);
            stream.CurrentReadPosition = from + count;
            return data;
        }
    }

    public class DigitalSingleChannelWriter
    {
        private readonly Task task;
        public DigitalSingleChannelWriter(DaqStream stream) { task = stream.Owner; }
        public void WriteSingleSampleSingleLine(bool autoStart, bool signal) => task.WriteLine(signal);
    }

    public class DigitalSingleChannelReader
    {
        private readonly Task task;
        public DigitalSingleChannelReader(DaqStream stream) { task = stream.Owner; }
        public bool ReadSingleSampleSingleLine() => task.ReadLine();
    }
}
