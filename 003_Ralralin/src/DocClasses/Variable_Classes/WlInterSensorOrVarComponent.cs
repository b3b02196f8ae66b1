using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// What the editor of a relative orientation sets: the sensor, the pose component read, the body plan naming
    /// and the orientation definition of the parts.
    /// </summary>
    public class WlInterSensorOrVarComponent
    {
        public WlInterSensorOrVarComponent(string sensorName, WlPoseComponents component, string bodyPlanName,
            bool useBodyPlanName, bool nameFromSelection, WlPoseComponents orientationDefinition)
        {
            this.sensorName = sensorName;
            this.component = component;
            this.bodyPlanName = bodyPlanName;
            this.useBodyPlanName = useBodyPlanName;
            this.nameFromSelection = nameFromSelection;
            this.orientationDefinition = orientationDefinition;
        }

        public string sensorName;
        public WlPoseComponents component;
        public string bodyPlanName;
        public bool useBodyPlanName;
        public bool nameFromSelection;
        public WlPoseComponents orientationDefinition;

        /// <summary>How the variable is named: from the names list, from the entry, or from the body plan.</summary>
        public NameSelector ToNameSelector()
        {
            var selector = new NameSelector { Name = bodyPlanName ?? "" };
            if (!nameFromSelection)
                selector.UsedName = NameSelector.Name_Type.From_Names_List;
            else if (!useBodyPlanName)
                selector.UsedName = NameSelector.Name_Type.Used_Entry_Area;
            else
                selector.UsedName = NameSelector.Name_Type.Named_Field_Of_Other_Var;
            return selector;
        }
    }

    /// <summary>The same settings, for a relative orientation between two 3D parts.</summary>
    public class WlInter3DPartOrVarComponent : WlInterSensorOrVarComponent
    {
        public WlInter3DPartOrVarComponent(string sensorName, WlPoseComponents component, string bodyPlanName,
            bool useBodyPlanName, bool nameFromSelection, WlPoseComponents orientationDefinition)
            : base(sensorName, component, bodyPlanName, useBodyPlanName, nameFromSelection, orientationDefinition)
        {
        }
    }
}
