using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Kine_Class
{
	/// <summary>What a live capture loads: images and forces only, or inertial sensors too.</summary>
	public enum DataLoad
	{
		ImagesForcesAndInertial,
		ImagesAndForces,
	}

	public partial class Kinegram3DRT
	{
		WlSensorMgr wlSensorsManager;

		/// <summary>Images and forces only when the document has no wireless sensor.</summary>
		public DataLoad DataLoadState
		{
			get { return thisDoc?.WlSensors == null || thisDoc.WlSensors.Count == 0 ? DataLoad.ImagesAndForces : DataLoad.ImagesForcesAndInertial; }
		}

		public WlSensorMgr WlSensorsManager
		{
			get { return wlSensorsManager ?? (wlSensorsManager = new WlSensorMgr(this)); }
		}

		/// <summary>The sensors are then aligned on their Z axis, else on their X axis.</summary>
		public bool Is2DExperiment { get; set; }

		public bool MagnetometerCalibrationDone { get; set; }
		public bool AlignmentCalibDoneD3 { get; set; }
		public bool AlignmentCalibDoneOculus { get; set; }
	}
}
