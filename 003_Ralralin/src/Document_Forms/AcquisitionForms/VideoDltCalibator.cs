using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using Ralralin.DocClasses;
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

		/// <summary>
		/// The DLT's coefficients: 11 for points in space, 8 for points on a plane (Z = 0); null
		/// until a calibration succeeds.
		/// </summary>
		private double[] modelValues;

		/// <summary>
		/// The targets pushed since the last reset; the k-th target of each sample pairs with the
		/// k-th reference point.
		/// </summary>
		private readonly List<Target> targets = new List<Target>();

		private CameraInternalParam internalParameters;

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
			VP_Type = "VideoDltCalibator";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
		}

		public override string TypeString
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return VP_Type; }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Point Project(float[] t3d)
		{
			return Point.Round(Project(new PointD(t3d[0], t3d[1], t3d[2])));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Point Project3D(float[] t3d)
		{
			return Point.Round(ProjectPoint3D(new PointD(t3d[0], t3d[1], t3d[2])));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Point Project2D(float[] t3d)
		{
			return Point.Round(ProjectPoint2D(new PointD(t3d[0], t3d[1])));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Point ProjectToCam(float[] t3d)
		{
			return ToCam(Project(t3d));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Point ProjectToCam3D(float[] t3d)
		{
			return ToCam(Project3D(t3d));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Point ProjectToCam2D(float[] t3d)
		{
			return ToCam(Project2D(t3d));
		}

		/// <summary>
		/// The image point relative to the optical center.
		/// </summary>
		private Point ToCam(Point point)
		{
			return new Point(point.X - (int)Math.Round(opticalCenter.X), point.Y - (int)Math.Round(opticalCenter.Y));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void SaveElements(XmlWriter writer)
		{
			if (modelValues == null)
				return;
			writer.WriteElementString(ModelValuesKey, string.Join(" ", modelValues.Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
			writer.WriteElementString(ModelDatasKey, expectedDistToCamera.ToString("R", CultureInfo.InvariantCulture));
			writer.WriteElementString(OpticalCenterKey, string.Join(" ", ((double[])opticalCenter).Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
			writer.WriteElementString(OpticalCenterPositionKey, string.Join(" ", ((double[])opticalCenterPosition).Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override bool LoadElements(XmlReader reader)
		{
			Func<double[]> values = () => reader.MoveToContent() == XmlNodeType.Element ? reader.ReadElementContentAsString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray() : new double[0];
			reader.MoveToElement();
			if (!reader.ReadToDescendant(ModelValuesKey))
				return false;
			modelValues = values();
			expectedDistToCamera = values()[0];
			opticalCenter = new VectorD(values());
			opticalCenterPosition = new VectorD(values());
			succeeded = modelValues.Length == 11 || modelValues.Length == 8;
			if (modelValues.Length == 11)
				ComputeOpticalCenter();
			return succeeded;
		}

		public override double RmsError
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return rmsError;
			}
		}

		public override VectorD OpticalCenter
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return opticalCenter; }
		}

		/// <summary>
		/// The camera's internal parameters that a calibration in space gives (null on a plane).
		/// </summary>
		public CameraInternalParam InternalParameters => internalParameters;

		public int CalibrationPointsCount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return targets.Count; }
		}

		public double ExpectedDistToCamera
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return expectedDistToCamera;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				expectedDistToCamera = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void PushTargets(Target[] targets)
		{
			this.targets.AddRange(targets.OrderBy(t => t.num));
		}

		public List<PointD> RefPoints
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				refPoints = value;
			}
		}

		/// <summary>
		/// Calibrates on the image points the panel collected.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Calibrate(IVideoPanel videoPanel, List<PointD> refPoints, double expectedDistToCamera)
		{
			this.refPoints = refPoints;
			this.expectedDistToCamera = expectedDistToCamera;
			targets.Clear();
			foreach (PointD point in videoPanel.CalibImagePoints)
				targets.Add(new Target((int)Math.Round(point.X * blobsMagnification), (int)Math.Round(point.Y * blobsMagnification), -1, 0));
			Calibrate();
		}

		/// <summary>
		/// Calibrates on the targets pushed: in space, or on a plane when every reference point has
		/// no Z or a null one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Calibrate()
		{
			succeeded = false;
			if (refPoints == null || refPoints.Count == 0)
				return;
			if (refPoints.All(p => p.Dim < 3 || p.Z == 0))
				Calibrate2D(refPoints, targets);
			else
				Calibrate3D(refPoints, targets);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Calibrate3D(List<PointD> points, List<Target> targets)
		{
			Solve(points, targets, 11);
			if (succeeded)
				ComputeOpticalCenter();
		}

		/// <summary>
		/// The least squares DLT: (u, v) = ((L0 X + L1 Y + L2 Z + L3) / w, (L4 X + L5 Y + L6 Z + L7) / w),
		/// w = L8 X + L9 Y + L10 Z + 1 in space; on a plane, (u, v) = ((H0 X + H1 Y + H2) / w,
		/// (H3 X + H4 Y + H5) / w), w = H6 X + H7 Y + 1. The k-th target pairs with the reference
		/// point k modulo their count.
		/// </summary>
		private void Solve(List<PointD> points, List<Target> targets, int count)
		{
			int coords = count == 11 ? 3 : 2;
			imagePoints = targets.Select(t => new PointD((double)t.x / blobsMagnification, (double)t.y / blobsMagnification)).ToList();
			if (2 * imagePoints.Count < count)
				return;
			var a = new MatrixD(2 * imagePoints.Count, count);
			var b = new VectorD(2 * imagePoints.Count);
			for (int i = 0; i < imagePoints.Count; i++)
			{
				PointD p = points[i % points.Count];
				double[] uv = { imagePoints[i].X, imagePoints[i].Y };
				for (int r = 0; r < 2; r++)
				{
					for (int k = 0; k < coords; k++)
					{
						a[2 * i + r, r * (coords + 1) + k] = p[k];
						a[2 * i + r, 2 * (coords + 1) + k] = -uv[r] * p[k];
					}
					a[2 * i + r, r * (coords + 1) + coords] = 1;
					b[2 * i + r] = uv[r];
				}
			}
			VectorD l = a.ATxV(b);
			if (!LU.Solve(a.ATxA(), l))
				return;
			modelValues = ((double[])l).ToArray();
			succeeded = true;
			rmsError = ComputeRmsError(points);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Calibrate2D(List<PointD> points, List<Target> targets)
		{
			Solve(points, targets, 8);
			if (!succeeded)
				return;
			internalParameters = null;
			// A plane gives no optical center: it is taken above the points' middle, at the
			// expected distance.
			opticalCenter = new VectorD(imagePoints.Average(p => p.X), imagePoints.Average(p => p.Y), expectedDistToCamera);
			opticalCenterPosition = new VectorD(points.Average(p => p.X), points.Average(p => p.Y), expectedDistToCamera);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PointF ProjectPoint3D(PointD point)
		{
			double[] l = modelValues;
			double w = l[8] * point.X + l[9] * point.Y + l[10] * point.Z + 1;
			return new PointF((float)((l[0] * point.X + l[1] * point.Y + l[2] * point.Z + l[3]) / w), (float)((l[4] * point.X + l[5] * point.Y + l[6] * point.Z + l[7]) / w));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		/// <summary>
		/// With m1, m2 and m3 the rows of the DLT's left 3x3 block: u0 = m1.m3 / |m3|^2,
		/// v0 = m2.m3 / |m3|^2, the focal lengths sqrt(|m1|^2 / |m3|^2 - u0^2) and
		/// sqrt(|m2|^2 / |m3|^2 - v0^2); the camera stands where the block maps to -(L3, L7, 1).
		/// The optical center is (u0, v0, focal length), in pixels.
		/// </summary>
		private void ComputeOpticalCenter()
		{
			double[] l = modelValues;
			Func<int, int, double> dot = (r1, r2) => l[4 * r1] * l[4 * r2] + l[4 * r1 + 1] * l[4 * r2 + 1] + l[4 * r1 + 2] * l[4 * r2 + 2];
			double m33 = dot(2, 2);
			double u0 = dot(0, 2) / m33, v0 = dot(1, 2) / m33;
			double fu = Math.Sqrt(dot(0, 0) / m33 - u0 * u0), fv = Math.Sqrt(dot(1, 1) / m33 - v0 * v0);
			internalParameters = new CameraInternalParam { u0 = u0, v0 = v0, focale = fv, scaleRatio = fu / fv };
			opticalCenter = new VectorD(u0, v0, fv);
			var m = new MatrixD(3, 3);
			for (int r = 0; r < 3; r++)
				for (int k = 0; k < 3; k++)
					m[r, k] = l[4 * r + k];
			var c = new VectorD(-l[3], -l[7], -1);
			if (LU.Solve(m, c))
				opticalCenterPosition = c;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private double ComputeRmsError(List<PointD> points)
		{
			double sum = 0;
			for (int i = 0; i < imagePoints.Count; i++)
			{
				PointF projected = Project(points[i % points.Count]);
				double du = projected.X - imagePoints[i].X, dv = projected.Y - imagePoints[i].Y;
				sum += du * du + dv * dv;
			}
			return Math.Sqrt(sum / imagePoints.Count);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PointF ProjectPoint2D(PointD point)
		{
			double[] h = modelValues;
			double w = h[6] * point.X + h[7] * point.Y + 1;
			return new PointF((float)((h[0] * point.X + h[1] * point.Y + h[2]) / w), (float)((h[3] * point.X + h[4] * point.Y + h[5]) / w));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PointF Project(PointD t3d)
		{
			return modelValues.Length == 11 ? ProjectPoint3D(t3d) : ProjectPoint2D(t3d);
		}
	}
}
