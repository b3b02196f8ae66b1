using System.Collections.Generic;
using System.Linq;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// The sensors met since the program started, so that a sensor found again is the same object, with its settings.
    /// </summary>
    public class WlPool
    {
        private readonly List<WlSensor> items = new List<WlSensor>();

        public static WlPool Instance { get; } = new WlPool();

        public void Add(WlSensor sensor)
        {
            lock (items)
                if (!items.Contains(sensor))
                    items.Add(sensor);
        }

        /// <summary>The sensors of one manufacturer.</summary>
        public IEnumerable<WlSensor> GetItemsById(WlSensorManufacturers manufacturer)
        {
            lock (items)
                return items.Where(s => s.Manufacturer == manufacturer).ToList();
        }
    }
}
