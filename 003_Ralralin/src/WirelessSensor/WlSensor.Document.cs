using System.IO;
using Ralralin.DocClasses;

namespace Ralralin.WirelessSensor
{
    public partial class WlSensor
    {
        /// <summary>
        /// Reads a sensor PutTo wrote, as the family of its model (each family has a block of 100 models) rebuilds
        /// it; a model of no family gives a plain sensor.
        /// </summary>
        public static WlSensor CreateFrom(BinaryReader reader, CDocument doc)
        {
            long start = reader.BaseStream.Position;
            int version = reader.ReadInt32();
            var sensorModel = (WlSensorModels)reader.ReadInt32();
            reader.BaseStream.Position = start;
            switch (sensorModel < 0 ? -1 : (int)sensorModel / 100)
            {
                case 0: return Delsys.WlDelsysSensor.CreateFrom(reader, version, sensorModel);
                case 2: return Wit.WlWitSensor.CreateFrom(reader, version, sensorModel);
                case 3: return Yost.WlYostSensor.CreateFrom(reader, version, sensorModel);
                case 4: return XsDot.WlXsDotSensor.CreateFrom(reader, version, sensorModel);
                case 5: return QSense.WlQSenseSensor.CreateFrom(reader, version, sensorModel);
            }
            var sensor = new WlSensor();
            sensor.GetFrom(reader, version);
            return sensor;
        }
    }
}
