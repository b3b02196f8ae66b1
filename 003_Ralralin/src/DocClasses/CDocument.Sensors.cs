using System;
using System.Collections.Generic;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Documents.Gait;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses
{
	public partial class CDocument
	{
		public CVariable GetVariableByNameEx(string varName, WlSensor sensor = null, bool useCaches = true)
		{
			CVariable variable = Variables.GetVarByName(sensor == null ? varName : varName + "(" + sensor + ")");
			if (variable != null && !useCaches)
				variable.InitVar();
			return variable;
		}

		public void CalculateAccelerationOrientationVariables(List<int[]> axisOrders = null)
		{
			for (int i = 0; i < WirelessSensors.Count; i++)
			{
				WlSensor sensor = WirelessSensors[i];
				if (axisOrders != null && axisOrders.Count > 0)
					sensor.RotateIMUData(axisOrders[Math.Min(i, axisOrders.Count - 1)]);
				AddSensorVariable(CsGlobals.sCWlPoseComponents_EA, sensor, WlPoseComponents.Yaw);
				AddSensorVariable(CsGlobals.sCWlInertiaMeasurement, sensor, WlPoseComponents.Pitch);
			}
		}

		void AddSensorVariable(string name, WlSensor sensor, WlPoseComponents component)
		{
			string fullName = name + "(" + sensor + ")";
			if (Variables.GetVarByName(fullName) != null)
				return;
			var variable = new CWlInertialVar { Document = this };
			variable.Init(fullName, sensor.GetDisplayStr(), component.ToString(), true);
			variable.WlPoseComponent = component;
			Variables.Add(variable);
		}
	}
}
