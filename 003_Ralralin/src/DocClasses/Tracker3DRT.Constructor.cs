/*
 * Builds a Tracker3DRT by passing its document to the base constructor.
 */
namespace Ralralin.DocClasses.Computer3D
{
	public partial class Tracker3DRT
	{
		public Tracker3DRT(CDocument doc) : base(doc)
		{
		}
	}
}
