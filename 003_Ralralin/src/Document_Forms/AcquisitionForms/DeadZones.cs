using System.Collections.Generic;
using System.Drawing;

namespace Ralralin.Document_Forms.AcquisitionForms
{
    /// <summary>
    /// The zones of a camera image where no marker is looked for, and what the user does with them.
    /// </summary>
    public class DeadZones : List<Rectangle>
    {
        public DeadZonesMode Mode { get; set; } = DeadZonesMode.none;

        public void DeleteAllZones()
        {
            Clear();
        }

        /// <summary>
        /// True when the point lies in one of the zones.
        /// </summary>
        public bool Contains(Point point)
        {
            return Exists(zone => zone.Contains(point));
        }
    }
}
