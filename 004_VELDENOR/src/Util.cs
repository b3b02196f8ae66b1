using System;

namespace VELDENOR
{
	/// <summary>
	/// Provide utility methods.
	/// </summary>
	public class Util
	{
		#region Constructor

		#endregion Constructor
		
		#region Methods

		/// <summary>
		/// Scaling by the larger magnitude avoids overflow in a*a + b*b; Pythag(3, 4) gives 4 *
		/// sqrt(1 + 9/16), which is 5.
		/// </summary>
		public static double Pythag(double a,double b)
		{
			double absa,absb;
			absa=Math.Abs(a);
			absb=Math.Abs(b);
			if (absa > absb) 
				return absa*Math.Sqrt(1.0+absb*absb/(absa*absa));
			else 
				return (absb == 0.0 ? 0.0 : absb*Math.Sqrt(1.0+absa*absa/(absb*absb)));
		}

		public static double SQR(double a)
		{
			return (a == 0.0 ? 0.0 : a*a);
		}

		/// <summary>
		/// A zero b counts as positive, which gives +|a|.
		/// </summary>
		public static double SIGN(double a,double b)
		{
			return (b >= 0.0 ? Math.Abs(a) : -Math.Abs(a));
		}

        /// <summary>
        /// Projects a 3D point using a transformation matrix.
        /// </summary>
        /// <param name="point3D"> A VectorD</param>
        /// <param name="transformationMatrix"> A MatrixD</param>
        /// <param name="viewSize"> Size of the new object</param>
        public static PointD Project(VectorD point3D, MatrixD transformationMatrix, int viewSize)
        {
            // A 3D point gets w = 1 added before the matrix is applied, and the result is divided
            // by its last element. Any other length is passed as is and must already fit the
            // matrix.
            VectorD V = point3D.Dim == 3 ? (transformationMatrix * point3D.ToVectorDimPlus_1()).ToVectorDimMinus_1()
                : (transformationMatrix * point3D).ToVectorDimMinus_1();

            // The second division by Z gives the perspective divide. Results are cut toward zero,
            // and a Z of zero gives infinity or NaN.
            return new PointD((int)(V.X / V.Z * viewSize), (int)(V.Y / V.Z * viewSize));
        }
		#endregion Methods
	}
}
