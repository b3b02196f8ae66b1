using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.WirelessSensor;
using VELDENOR;

namespace Ralralin.Document_Forms.Kine_Forms
{
	public partial class Kine3DRTContainer
	{
		/// <summary>The live 3D view of kine in its host; it aligns the sensors each time they are calibrated.</summary>
		public Kine3DRTContainer(UserControl hostContainer, Kinegram3DRT kine, Rectangle kineArea) :
			base(hostContainer, kine, kineArea)
		{
			InertialSensorsSettingsForm.InertialCalibrated += OnInertialCalibration;
			Disposed += (sender, e) => InertialSensorsSettingsForm.InertialCalibrated -= OnInertialCalibration;
		}

		/// <summary>
		/// Turns the sensor so that its alignment axis (AlignmentToNormString) points from the corner of the box to the
		/// positioning marker: the rotation is kept as the sensor's reference orientation and the alignment is marked
		/// done on the sensor and the kinegram. A marker on the corner gives no direction and no alignment.
		/// </summary>
		void AlignToPosMarker(Kinegram3DRT kine, WlSensor sensor, PositioningMarker marker, MxD.R box)
		{
			double[] d = { marker.Position.X - box.Min.X, marker.Position.Y - box.Min.Y, marker.Position.Z - box.Min.Z };
			double norm = Math.Sqrt(d[0] * d[0] + d[1] * d[1] + d[2] * d[2]);
			if (norm == 0)
				return;
			double[] a = sensor.AlignmentToNormString == "Z" ? new double[] { 0, 0, 1 } : new double[] { 1, 0, 0 };
			var axis = new VectorD(a[1] * d[2] - a[2] * d[1], a[2] * d[0] - a[0] * d[2], a[0] * d[1] - a[1] * d[0]);
			double angle = Math.Acos(Math.Max(-1, Math.Min(1, (a[0] * d[0] + a[1] * d[1] + a[2] * d[2]) / norm)));
			if (axis.Norm() == 0)
				axis = new VectorD(a[2], a[0], a[1]);
			sensor.wlCalibration.Qref = QuaternionD.AngleAxisRad(angle, axis);
			sensor.wlCalibration.IStoBS_Calibrated = true;
			kine.AlignmentCalibDoneD3 = true;
		}
	}
}
