/*
 * Event data for an inertial calibration, built from either an integer method or one of three
 * event types; whichever property the chosen constructor does not set keeps its default (0, or
 * entering).
 */
using System;

namespace Ralralin.WirelessSensor
{
    public class InertialCalibEventArgs : EventArgs
    {
        public enum EventTypes
        {
            entering =0,
            endMagnetoCalibration =1,
            exit=2
        }

        public int Method { get; private set; }
        public EventTypes EventType { get; private set; }
        /// <summary>What the calibration was run with; the sensors' flags are reset when absent.</summary>
        public object args { get; set; }
        public InertialCalibEventArgs(int method)
        {
            Method = method;
        }

        public InertialCalibEventArgs(EventTypes eventType)
        {
            EventType = eventType;
        }
    }
    
}
