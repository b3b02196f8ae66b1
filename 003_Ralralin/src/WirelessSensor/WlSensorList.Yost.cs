using System.Collections.Generic;
using Ralralin.WirelessSensor.Yost;

namespace Ralralin.WirelessSensor
{
    public partial class WlSensorList : List<WlSensor>
    {
        /// <summary>The Yost system the program drives, once started.</summary>
        public static WlYost Yost { get; set; }
    }
}
