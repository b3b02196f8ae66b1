namespace Ralralin.Document_Forms.Calibration
{
	/// <summary>The steps of a camera calibration.</summary>
	public static class CalibrationTasks
	{
		/// <summary>How a calibration step ended.</summary>
		public enum CalibTaskResult
		{
			NotDone,
			Done,
			Failed
		}
	}

	/// <summary>The points a camera calibration rests on.</summary>
	public static class CalibrationPoints
	{
		/// <summary>One calibration point: where it is in the world and where the camera sees it.</summary>
		public class CalibPoint
		{
			public double X, Y, Z;
			public float U, V;
		}
	}
}
