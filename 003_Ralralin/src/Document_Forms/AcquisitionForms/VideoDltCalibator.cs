using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Ralralin.Document_Forms.ViewForms;
using BioGenICam;
using VELDENOR;

namespace Ralralin.Document_Forms.AcquisitionForms
{
	/// <summary>
	/// Projector that calibrates from reference points paired with image points, and exposes both
	/// 3D and 2D projection paths alongside the base VideoProjector overrides.
	/// </summary>
	public class VideoDltCalibator : VideoProjector, IVideoProjector
	{
		/// <summary>
		/// Index sets kept alongside the reference points; CombinationBuilder produces lists of the
		/// same List&lt;int[]&gt; shape.
		/// </summary>
		private List<int[]> combinations;

		/// <summary>
		/// Reference points and image points are held as separate lists, so any code that pairs
		/// them by index relies on both lists keeping the same order and count.
		/// </summary>
		private List<PointD> refPoints;

		private List<PointD> imagePoints;

		/// <summary>
		/// The four key strings are static and assigned once in the static constructor, so every
		/// instance shares the same names.
		/// </summary>
		private static string ModelValuesKey;

		private static string ModelDatasKey;

		private static string OpticalCenterKey;

		private static string OpticalCenterPositionKey;

		/// <summary>
		/// The optical center is kept apart from its position, and each has its own key string.
		/// </summary>
		private VectorD opticalCenter;

		private VectorD opticalCenterPosition;

		/// <summary>
		/// Backing value for ExpectedDistToCamera; the three-argument Calibrate overload also takes
		/// it as a parameter.
		/// </summary>
		private double expectedDistToCamera;

		public static string VP_Type
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get;
		}

		public VideoDltCalibator(int nuVideo, string cameraName) : base(nuVideo, cameraName)
		{
		}

		static VideoDltCalibator()
		{
			// Renaming any of these strings changes the keys that every instance shares, so values
			// stored under the old names would no longer match them.
			VideoDltCalibator.ModelValuesKey = "ModelValues";
			VideoDltCalibator.ModelDatasKey = "ModelDatas";
			VideoDltCalibator.OpticalCenterKey = "OpticalCenter";
			VideoDltCalibator.OpticalCenterPositionKey = "OpticalCenterPosition";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
		}

		public override string TypeString
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Point Project(float[] t3d)
		{
			return default(Point);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Point Project3D(float[] t3d)
		{
			return default(Point);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Point Project2D(float[] t3d)
		{
			return default(Point);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Point ProjectToCam(float[] t3d)
		{
			return default(Point);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Point ProjectToCam3D(float[] t3d)
		{
			return default(Point);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Point ProjectToCam2D(float[] t3d)
		{
			return default(Point);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void SaveElements(XmlWriter writer)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override bool LoadElements(XmlReader reader)
		{
			return true;
		}

		public override double RmsError
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(double);
			}
		}

		public override VectorD OpticalCenter
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get;
		}

		public int CalibrationPointsCount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get;
		}

		public double ExpectedDistToCamera
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(double);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void PushTargets(Target[] targets)
		{
		}

		public List<PointD> RefPoints
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Calibrate(IVideoPanel videoPanel, List<PointD> refPoints, double expectedDistToCamera)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Calibrate()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Calibrate3D(List<PointD> points, List<Target> targets)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Calibrate2D(List<PointD> points, List<Target> targets)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PointF ProjectPoint3D(PointD point)
		{
			return default(PointF);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeOpticalCenter()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private double ComputeRmsError(List<PointD> points)
		{
			return default(double);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PointF ProjectPoint2D(PointD point)
		{
			return default(PointF);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PointF Project(PointD t3d)
		{
			return default(PointF);
		}
	}
}
