using System.Collections.Generic;
using Ralralin.B3D;
using Ralralin.WirelessSensor;

namespace Ralralin
{
    /// <summary>What the whole program shares: the wireless sensors in use and the current project's models.</summary>
    public static partial class CGlobalVar
    {
        static CProject currentProject;

        public static List<WlSensor> CurrentWlSensors { get; set; } = new List<WlSensor>();

        public static CProject GetCurrentCProject() => currentProject ??= new CProject(Model3Ds.HumanParts);
    }
}
