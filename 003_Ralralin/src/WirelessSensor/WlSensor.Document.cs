using System.IO;
using Ralralin.DocClasses;

namespace Ralralin.WirelessSensor
{
    public partial class WlSensor
    {
        /// <summary>Reads a sensor PutTo wrote.</summary>
        public WlSensor(BinaryReader reader, CDocument doc)
        {
            GetFrom(reader, FileVersion);
        }
    }
}
