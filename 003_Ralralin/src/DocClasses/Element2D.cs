namespace Ralralin.DocClasses
{
	/// <summary>
	/// Validation state of one point of an image (2D or 3D), as the tracking helpers set it.
	/// </summary>
	public struct Element2D
	{
		public enum DestStatus { UnValidated, Validated }

		public DestStatus Status;
	}
}
