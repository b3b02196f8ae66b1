using System;

namespace Ralralin.Document_Forms.ImportExport
{
	/// <summary>
	/// Parameter block for the TRIAL group. The arrays are null until assigned.
	/// </summary>
	public class TRIAL_PARAMS
	{
		/// <summary>
		/// Start and end camera fields for valid data acquisition from the 3D Vicon System.
		/// </summary>
		public int actualStartField;
		/// <summary>
		/// Set together with actualStartField as the bounds of the valid camera fields.
		/// </summary>
		public int actualEndField;
		/// <summary>
		/// Camera rate in Hz.
		/// </summary>
		public float cameraRate;
		/// <summary>
		/// Index to external analog acquisition times and limits.
		/// </summary>
		public short videoRateDivider;
		/// <summary>
		/// Acquisition date.
		/// </summary>
		public short[] date;
		/// <summary>
		/// Acquisition time.
		/// </summary>
		public short[] time;
		/// <summary>
		/// State start time;
		/// </summary>
		/// <value>The start time.</value>
		public float StartTime { get; }
		/// <summary>
		/// Sample end time.
		/// </summary>
		/// <value>The end time.</value>
		public float EndTime { get; }

	}
}
