using Ralralin.DocClasses.DataAccess;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// The range finders of the 3-point, horizontal and vertical 2D angles: built on the camera's
	/// 2D data and the variable's markers.
	/// </summary>
	public partial class Angle2D3PtsRangeFinder
	{
		public Angle2D3PtsRangeFinder(CData2DAccess data2DAccess, int marker1Num, int marker2Num, int marker3Num = -1)
			: base(data2DAccess, marker1Num, marker2Num)
		{
			this.marker3Num = marker3Num;
		}
	}

	public partial class Angle2DHRangeFinder
	{
		public Angle2DHRangeFinder(CData2DAccess data2DAccess, int marker1Num, int marker2Num, int marker3Num = -1)
			: base(data2DAccess, marker1Num, marker2Num)
		{
			this.marker3Num = marker3Num;
		}
	}

	public partial class Angle2DVRangeFinder
	{
		public Angle2DVRangeFinder(CData2DAccess data2DAccess, int marker1Num, int marker2Num, int marker3Num = -1)
			: base(data2DAccess, marker1Num, marker2Num)
		{
			this.marker3Num = marker3Num;
		}
	}
}
