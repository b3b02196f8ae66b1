/*
 * Manufacturer ids; Unknown is 0, so an unset value reads as Unknown.
 */
namespace Ralralin.WirelessSensor
{
    public enum WlSensorManufacturers { Unknown, Delsys, Cometa, Wit, Yost, Movella, QSense, DelsysTrigno, Biometrics, Meggit, Mecaflex, CometaMiniWholeBody }
}
