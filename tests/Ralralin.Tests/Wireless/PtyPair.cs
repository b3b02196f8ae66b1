using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Ralralin.Tests.Wireless
{
    /// <summary>
    /// Two linked pseudo-terminals (socat): the program opens one as its serial port, the test plays the sensor
    /// on the other.
    /// </summary>
    sealed class PtyPair : IDisposable
    {
        readonly Process socat;
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public string ProgramSide => Path.Combine(dir, "program");
        public SerialPort Sensor { get; }

        public PtyPair(int baudRate)
        {
            Directory.CreateDirectory(dir);
            socat = Process.Start(new ProcessStartInfo("socat",
                $"pty,raw,echo=0,link={ProgramSide} pty,raw,echo=0,link={Path.Combine(dir, "sensor")}") { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(ProgramSide) && File.Exists(Path.Combine(dir, "sensor"))); i++)
                Thread.Sleep(50);
            // a program that stops reading fails the test rather than holding it
            Sensor = new SerialPort(Path.Combine(dir, "sensor"), baudRate) { WriteTimeout = 5000 };
            Sensor.Open();
        }

        public void Send(byte[] bytes) => Sensor.Write(bytes, 0, bytes.Length);

        /// <summary>Waits up to 5 s for a condition.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(10);
            return condition();
        }

        public void Dispose()
        {
            Sensor.Close();
            if (!socat.HasExited)
                socat.Kill();
            socat.WaitForExit(2000);
            Directory.Delete(dir, true);
        }
    }
}
