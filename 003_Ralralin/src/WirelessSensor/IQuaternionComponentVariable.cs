/*
 * Lets a variable get and set the WlSensorQuaternionComp it is tied to.
 */
namespace Ralralin.WirelessSensor
{
    internal interface IQuaternionComponentVariable
    {
        WlSensorQuaternionComp QuaternionComponent { get; set; }
    }
}
