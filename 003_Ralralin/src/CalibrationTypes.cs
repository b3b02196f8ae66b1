namespace Ralralin
{
    namespace DB
    {
		/// <summary>
		/// The values are implicit, from 0 to 2.
		/// </summary>
		public enum CalibrationTypes
		{
			Cameras,	// cameras calibration
			ForcePlate, // force plate calibration
			BodyModel,	// body model calibration
		}
	}
}
