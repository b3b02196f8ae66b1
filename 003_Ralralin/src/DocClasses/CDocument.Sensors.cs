/*
 * Document helpers for sensor-bound variables. They look a variable up by name with an optional
 * sensor suffix, build a low-pass filtered copy of a variable's samples, and register yaw and
 * pitch inertial variables for each wireless sensor. Sensor variables are named as the base name
 * followed by the sensor's string form in parentheses. AddSensorVariable and GetVariableByNameEx
 * both build that form, so the two must agree.
 */
using System;
using System.Collections.Generic;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Documents.Gait;
using Ralralin.MathLib1;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses
{
	public partial class CDocument
	{
		public CVariable GetVariableByNameEx(string varName, WlSensor sensor = null, bool useCaches = true)
		{
			// With a sensor, the name takes a suffix: "Accel" and a sensor whose string is "S1"
			// look up "Accel(S1)".
			CVariable variable = Variables.GetVarByName(sensor == null ? varName : varName + "(" + sensor + ")");
			// With caches off, the variable is re-initialized before it is returned.
			if (variable != null && !useCaches)
				variable.InitVar();
			return variable;
		}

		/// <summary>
		/// The samples of the variable of that name low-pass filtered at filterCutOff Hz, at the variable's rate,
		/// by the default trajectory filter; null when the document has no such variable.
		/// </summary>
		public CImportedVar GetSynchronizedVariable(string varName, int filterCutOff)
		{
			CVariable variable = GetVariableByNameEx(varName);
			if (variable == null)
				return null;
			var samples = new List<double>();
			// Reads samples from index 0 until Calvar reports no value, so the first missing
			// sample ends the read.
			for (int i = 0; variable.Calvar(i, out double value); i++)
				samples.Add(value);
			var filter = new CMkFilter(CMkFilter.GetDefaultFilter());
			filter.Specs.hzC = filterCutOff;
			filter.Specs.sampleRate = variable.GetRate();
			// The filter window spans every sample, and filtering is centered on the middle index.
			filter.Specs.windowLength = samples.Count;
			var filtered = new CImportedVar { Document = this, VarName = variable.VarName };
			foreach (FilterBtnB0 r in filter.DoFiltrAround(samples.Count / 2, (int i, ref double v, object data, int c) =>
			{
				// The callback supplies the sample at index i and returns false outside
				// 0..Count-1.
				bool inside = i >= 0 && i < samples.Count;
				if (inside)
					v = samples[i];
				return inside;
			}, null))
				filtered.PushValue((float)r.nav);
			return filtered;
		}

		public void CalculateAccelerationOrientationVariables(List<int[]> axisOrders = null)
		{
			for (int i = 0; i < WirelessSensors.Count; i++)
			{
				WlSensor sensor = WirelessSensors[i];
				// Sensor i takes axis order i; with fewer orders than sensors, the last order is
				// reused. For example, 3 sensors and 2 orders use orders 0, 1, 1.
				if (axisOrders != null && axisOrders.Count > 0)
					sensor.RotateIMUData(axisOrders[Math.Min(i, axisOrders.Count - 1)]);
				AddSensorVariable(CsGlobals.sCWlPoseComponents_EA, sensor, WlPoseComponents.Yaw);
				AddSensorVariable(CsGlobals.sCWlInertiaMeasurement, sensor, WlPoseComponents.Pitch);
			}
		}

		void AddSensorVariable(string name, WlSensor sensor, WlPoseComponents component)
		{
			string fullName = name + "(" + sensor + ")";
			// Names already registered are skipped, so repeated calls add no duplicates.
			if (Variables.GetVarByName(fullName) != null)
				return;
			var variable = new CWlInertialVar { Document = this };
			variable.Init(fullName, sensor.GetDisplayStr(), component.ToString(), true);
			variable.WlPoseComponent = component;
			Variables.Add(variable);
		}
	}
}
