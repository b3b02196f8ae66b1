/*
 * Keeps a default sensor name and an empty name list in static fields; both public properties
 * return null and discard any value set.
 */
namespace Ralralin.WirelessSensor.XsDot
{
    internal class XsDotSensorNames
    {
        private static string[] knownNames = new string[0];
        private static string defaultName = "Movella DOT";

        public static string[] KnownNames
        {
            get { return null; }
            set { }
        }

        public static string DefaultName
        {
            get { return null; }
            set { }
        }
    }
}
