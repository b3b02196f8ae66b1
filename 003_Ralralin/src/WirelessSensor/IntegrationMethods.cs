/*
 * Integration rules: Rectangles is 0 and the default, Trapezes 1, Simpson 2.
 */
namespace Ralralin.WirelessSensor
{
    public enum IntegrationMethods
    {
        Rectangles, Trapezes, Simpson
    }
}
