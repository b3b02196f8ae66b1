// Stands in for the Delsys Trigno API (DelsysAPI): the device, pipeline, transform and output configuration
// types, the pipeline's event arguments, the RF and simulated sensor components, and the units. No base
// station is ever found.
namespace DelsysAPI
{
    public class CollectionStartedEvent : System.EventArgs { }
    public class CollectionCompleteEvent : System.EventArgs { }
}

namespace DelsysAPI.DelsysDevices
{
    /// <summary>A Delsys base station.</summary>
    public interface IDelsysDevice { }
}

namespace DelsysAPI.Contracts
{
    public class ComponentNotRespondingArgs : System.EventArgs { }
}

namespace DelsysAPI.Pipelines
{
    /// <summary>The acquisition pipeline of a base station.</summary>
    public class Pipeline { }
}

namespace DelsysAPI.Transforms
{
    public interface ITransformManager { }
}

namespace DelsysAPI.Configurations
{
    /// <summary>Channels the pipeline outputs.</summary>
    public class OutputConfig { }
}

namespace DelsysAPI.Events
{
    public class ComponentAddedEventArgs : System.EventArgs { }
    public class ComponentRemovedEventArgs : System.EventArgs { }
    public class ComponentLostEventArgs : System.EventArgs { }
    public class ComponentScanCompletedEventArgs : System.EventArgs { }
    public class ComponentDataReadyEventArgs : System.EventArgs { }
}

namespace DelsysAPI.Utils
{
    public enum Units { Voltage, MetersPerSecondSquared, MicroTesla, DegreesPerSecond, Kilogram, Newton }
}

namespace DelsysAPI.Components.TrignoRf
{
    /// <summary>A Trigno RF sensor: its type and its size in mm.</summary>
    public class SensorTrignoRf
    {
        public int SensorType { get; set; }
        public float Width { get; set; }
        public float Length { get; set; }
        public float Height { get; set; }
    }
}

namespace DelsysAPI.Components.Simulated
{
    /// <summary>A simulated sensor: its type and its size in mm.</summary>
    public class SensorSim
    {
        public int SensorType { get; set; }
        public float Width { get; set; }
        public float Length { get; set; }
        public float Height { get; set; }
    }
}
