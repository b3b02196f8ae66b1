using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace Ralralin.WirelessSensor.Yost
{
    public partial class YostPort
    {
        private Thread pollThread;

        /// <summary>
        /// Opens a dongle's port and registers it. A thread polls the port and hands what arrives to the same
        /// handler as DataReceived, since not every runtime raises that event.
        /// </summary>
        public static YostPort Open(string portName)
        {
            if (YostPorts == null)
                YostPorts = new List<YostPort>();
            var port = new YostPort(portName) { Present = true };
            YostPorts.Add(port);
            port.pollThread = new Thread(port.Poll) { IsBackground = true, Name = "Yost " + portName };
            port.pollThread.Start();
            return port;
        }

        private void Poll()
        {
            while (!Closing)
            {
                try
                {
                    if (Listening && serialPort.IsOpen && serialPort.BytesToRead > 0)
                    {
                        lock (ReceiveBuffer)
                            OnDataReceived(serialPort, null);
                        continue;
                    }
                }
                catch (System.InvalidOperationException)
                {
                    // The port closed while it was read.
                }
                Thread.Sleep(2);
            }
        }

        /// <summary>Closes the port and forgets it.</summary>
        public void Close()
        {
            Dispose();
            YostPorts?.Remove(this);
        }
    }
}
