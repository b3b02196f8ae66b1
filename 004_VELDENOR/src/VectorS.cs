using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace VELDENOR
{
	/// <summary>
	/// Provides a set of interfaces for VectorS, VectorD, VectorC, and VectorQ (for quaternions).
	/// </summary>
	public class VectorS
	{
		/// <summary>
		/// Array of float values for this vector.
		/// </summary>
		protected float[] V;
		/// <summary>
		/// Create a vector with given dimension.
		/// </summary>
		public VectorS(int dim)
		{
			V = new float[dim];
		}
		/// <summary>
		/// Create a vector from a given array of values.
		/// </summary>
		public VectorS(float[] v)
		{
			// The array is kept, not copied, so changes on either side show up in the other.
			V = v;
		}
		/// <summary>
		/// Create a vector with given dimension initialized to a value.
		/// </summary>
		public VectorS(int dim, float value)
		{
			V = new float[dim];
			Fill(value);
		}
		/// <summary>
		/// Create a vector with given options.
		/// </summary>
		/// <param name="noObj"> object dummy.</param>
		/// <param name="values"> float [] array.</param>
		public VectorS(object noObj, params float[] values)
		{
			// The dummy first parameter keeps this overload apart from the float[] constructor.
			V = new float[values.Length];
			for (int i = 0; i < values.Length; i++)
				V[i] = values[i];
		}

		/// <summary>
		/// Create a class from MatrixS
		/// </summary>
		/// <param name="m">MatrixS object</param>
		public VectorS(MatrixS m)
		{
			float[][] m_mat = m;
			int m_lines = m.Rows;
			int m_columns = m.Columns;

			// The matrix is flattened row by row; a 2x3 matrix puts element [1][0] at index 3.
			V = new float[m_lines * m_columns];

			for (int i = 0; i < m_lines; i++)
				for (int j = 0; j < m_columns; j++)
					V[i * m_columns + j] = m_mat[i][j];
		}
		/// <summary>
		/// Returns dimension of VectorS
		/// </summary>
		public int Dim	// size of vector
		{
			get { return V.Length; }
		}
		/// <summary>
		/// Returns i-th element of VectorS
		/// </summary>
		/// <param name="i">Index to the element</param>
		public float this[int i] // returns i-th element of vector
		{
			get { return V[i]; }
			set { V[i] = value; }
		}
		/// <summary>
		/// Value of X element
		/// </summary>
		public virtual float X
		{
			get { return V[0]; }
			set { V[0] = value; }
		}
		/// <summary>
		/// Value of Y element
		/// </summary>
		public virtual float Y
		{
			get { return V[1]; }
			set { V[1] = value; }
		}
		/// <summary>
		/// Value of Z element
		/// </summary>
		public virtual float Z
		{
			get { return V[2]; }
			set { V[2] = value; }
		}
		/// <summary>
		/// Value of W element
		/// </summary>
		public virtual float W
		{
			get { return V[3]; }
			set { V[3] = value; }
		}
		/// <summary>
		/// Implicity converts the VectorS to a float [] array
		/// </summary>
		public static implicit operator float[] (VectorS v)
		{
			// The internal array is returned, so writes to it change this vector.
			return v.V;
		}
		/// <summary>
		/// Inverts the vector
		/// </summary>
		public VectorS Inverse
		{
			get
			{
				VectorS vInv = new VectorS(V.Length);
				for (int i = 0; i < V.Length; i++)
					vInv[i] = V[i] == 0 ? 0 : 1 / V[i];
				return vInv;
			}
		}
		/// <summary>
		/// The square of the vector
		/// </summary>
		public float Square
		{
			get { return NormSq(0); }
		}

		/// <summary>
		/// Copies values of the vector from values of the array
		/// </summary>
		/// <param name="values">A float array with the new values</param>
		public void CopyFrom(float[] values)	// Set vector values from array
		{
			for (int i = 0; i < V.Length; i++)
				V[i] = values[i];
		}
		/// <summary>
		/// Copies values from the VectorS to the array
		/// </summary>
		/// <param name="values"> A float array to hold the values</param>
		public void CopyTo(double[] values)
		{
			for (int i = 0; i < V.Length; i++)
				values[i] = (float)V[i];
		}

		/// <summary>
		/// Creates a copy of the origianl VectorS
		/// </summary>
		public VectorS Copy()
		{
			var newVectorD = new VectorS(V.Length);
			for (int i = 0; i < V.Length; i++)
				newVectorD[i] = V[i];
			return newVectorD;
		}

		/// <summary>
		/// Copy values from this VectorS to an float[] array
		/// </summary>
		/// <param name="dst">Float[] array</param>
		public void CopyTo(float[] dst)
		{
			for (int i = 0; i < V.Length; i++)
				dst[i] = V[i];
		}
		/// <summary>
		/// Copy values from a VectorS with different length.
		/// </summary>
		public void Copy(VectorS srcVector)
		{
			// Only the shorter length is copied, and the rest of this vector keeps its values.
			int dim = V.Length < srcVector.V.Length ? V.Length : srcVector.V.Length;
			for (int i = 0; i < dim; i++)
				V[i] = srcVector[i];
		}

		public void Fill(int start, int count, float fillValue)
		{
			for (int i = start + count - 1; i >= start; i--)
				V[i] = fillValue;
		}
		public void Fill(float fillValue)
		{
			for (int i = V.Length - 1; i >= 0; i--)
				V[i] = fillValue;
		}

		/// <summary>
		/// Extracts part a VectorS. E.g., V = new VectorS(100); M = Vextract(V, 10, 20) extracts V[10] to V[29]
		/// </summary>
		/// <param name="startIndex">startColumn</param>
		/// <param name="length">extract Length</param>
		/// <returns>Extracted VectorS.</returns>
		public VectorS ExtractVector(int startIndex, int length)
		{
			VectorS extracted = new VectorS(length);
			for (int i = 0; i < length; i++)
				extracted[i] = V[startIndex + i];

			return extracted;
		}

		/// <summary>
		/// Push a MatrixS to the VectorS starting at given index.
		/// </summary>
		/// <param name="m">Source MatrixS</param>
		/// <param name="startIndex">Starting index</param>
		public void Push(MatrixS m, int startIndex)
		{
			float[][] M_mat = m;
			int M_lines = m.Rows;
			int M_columns = m.Columns;

			for (int i = 0; i < M_lines; i++)
				for (int j = 0; j < M_columns; j++)
					V[startIndex++] = M_mat[i][j];
		}
		/// <summary>
		/// Push a VectorS to the VectorS starting from the given index.
		/// </summary>
		/// <param name="srcVector">Source VectorS</param>
		/// <param name="startIndex">Starting index</param>
		public void Push(VectorS srcVector, int startIndex)
		{
			for (int i = 0; i < srcVector.Dim; i++)
				V[startIndex + i] = srcVector[i];
		}

		/// <summary>
		/// Push partial source VectorS to this VectorS.
		/// </summary>
		/// <param name="srcVector">Source VectorS</param>
		/// <param name="dstIndex">Starting index of this VectorS</param>
		/// <param name="srcStartIndex">Starting index of source VectorS</param>
		public void Push(VectorS srcVector, int dstIndex, int srcStartIndex, int srcEndIndex = 0)
		{
			// srcEndIndex drops that many elements from the end of the source; the defaults copy
			// from srcStartIndex to the end.
			for (int i = 0; i < srcVector.Dim - srcStartIndex - srcEndIndex; i++)
				V[dstIndex + i] = srcVector[srcStartIndex + i];
		}

		/// <summary>
		/// Pull a part of VectorS to a new MatrixS.
		/// E.g., V=new VectorS(10), M=new MatrixS(4, 4), V.Pull(M, 4) sets
		/// [0][0] = V[4], [0][1] = V[5], [0][2] = V[6], [0][3] = V[7], [1][0] = V[8], and so on,
		/// where V[8] and V[9] are not copied since indices exceed the dimension of VectorS.
		/// </summary>
		/// <param name="m">Source MatrixS</param>
		/// <param name="startIndex">Starting index to extract</param>
		public void Pull(MatrixS m, int startIndex)
		{
			float[][] M_mat = m;
			int M_lines = m.Rows;
			int M_columns = m.Columns;
			int V_Length = V.Length;

			for (int i = 0; i < M_lines; i++)
				for (int j = 0; j < M_columns; j++)
					if (startIndex < V_Length)
						M_mat[i][j] = V[startIndex++];
		}
		/// <summary>
		/// Addtions with assignments
		/// </summary>
		/// <param name="a">First VectorS</param>
		/// <param name="b">Second VectorS</param>
		/// <returns>Returns a new VectorS from the addition between the two vectors</returns>
		public static VectorS operator +(VectorS a, VectorS b)
		{
			VectorS result = new VectorS(a.Dim);
			// The result takes a's length, so b must be at least as long; b's extra elements are
			// ignored.
			for (int i = a.Dim - 1; i >= 0; i--)
				result[i] = a[i] + b[i];
			return result;
		}

		/// <summary>
		/// Addtions with assignments with a value
		/// </summary>
		/// <param name="a">First VectorS</param>
		/// <param name="value">A float scalar</param>
		/// <returns>Returns a new VectorS from the addition between the VectorS and the value</returns>
		public static VectorS operator +(VectorS a, float value)	// v[i] += a
		{
			VectorS result = new VectorS(a.Dim);
			for (int i = a.Dim - 1; i >= 0; i--)
				result[i] = a[i] + value;
			return result;
		}
		/// <summary>
		/// Parallel addition of two vectors
		/// </summary>
		public void Add(VectorS a, VectorS b) { for (int i = 0; i < V.Length; i++) V[i] = a.V[i] + b.V[i]; }

		/// <summary>
		/// Addition to a vector partially
		/// </summary>
		public void Add(int start, int count, VectorS b, int start_b)
		{
			for (int i = 0; i < count; i++)
				V[i + start] += b.V[i + start_b];
		}

		/// <summary>
		/// Adds a vector partially to this VectorS
		/// </summary>
		/// <param name="b">Source VectorS</param>
		/// <param name="start_b">Starting index</param>
		public void Add(VectorS b, int start_b)
		{
			for (int i = 0; i < V.Length; i++)
				V[i] += b.V[i + start_b];
		}

		/// <summary>
		/// Adds a vector to this VectorS
		/// </summary>
		/// <param name="b">Source VectorS</param>
		public void Add(VectorS b)
		{
			for (int i = 0; i < V.Length; i++)
				V[i] += b.V[i];
		}

		/// <summary>
		/// Subtraction of two VectorS
		/// </summary>
		public static VectorS operator -(VectorS a, VectorS b) // v[i] -= w[i]
		{
			VectorS result = new VectorS(a.Dim);
			for (int i = a.Dim - 1; i >= 0; i--)
				result[i] = a[i] - b[i];
			return result;
		}

		/// <summary>
		/// Negation of a VectorS
		/// </summary>
		public static VectorS operator -(VectorS a)
		{
			VectorS result = new VectorS(a.Dim);
			for (int i = a.Dim - 1; i >= 0; i--)
				result[i] = -a[i];
			return result;
		}

		/// <summary>
		/// Subtraction from a vector with a float
		/// </summary>
		public static VectorS operator -(VectorS a, float value)
		{
			VectorS result = new VectorS(a.Dim);
			for (int i = a.Dim - 1; i >= 0; i--)
				result[i] = a[i] - value;
			return result;
		}

		/// <summary>
		/// Parallel subtration
		/// </summary>
		public void Sub(VectorS a, VectorS b) { for (int i = 0; i < V.Length; i++) V[i] = a.V[i] - b.V[i]; }

		/// <summary>
		/// Subtracts two vectors partially
		/// </summary>
		public void Sub(int start, int count, VectorS b, int start_b)
		{
			for (int i = 0; i < count; i++)
				V[i + start] -= b.V[i + start_b];
		}

		/// <summary>
		/// Removes a part of a vector from another
		/// </summary>
		public void Sub(VectorS b, int start_b)
		{
			for (int i = 0; i < V.Length; i++)
				V[i] -= b.V[i + start_b];
		}

		/// <summary>
		/// Subtracts a vector from another
		/// </summary>
		public void Sub(VectorS b)
		{
			for (int i = 0; i < V.Length; i++)
				V[i] -= b.V[i];
		}
		/// <summary>
		/// Multiplication by a float
		/// </summary>
		public static VectorS operator *(VectorS v, float a)
		{
			VectorS result = new VectorS(v.Dim);
			for (int i = v.Dim - 1; i >= 0; i--)
				result[i] = v[i] * a;
			return result;
		}

		/// <summary>
		/// Multiplication by a float
		/// </summary>
		public static VectorS operator *(float a, VectorS v)
		{
			VectorS result = new VectorS(v.Dim);
			for (int i = v.Dim - 1; i >= 0; i--)
				result[i] = v[i] * a;
			return result;
		}
        /// <summary>
        /// Left multiplication of a matrix
        /// </summary>
        public static VectorS operator *(MatrixS m, VectorS v)
        {
            VectorS result = new VectorS(m.Rows);

            for (int i = 0; i < m.Rows; i++)
            {
                float sum = 0;
                for (int j = 0; j < m.Columns; j++) sum += m[i, j] * v[j];
                result[i] = sum;
            }
            return result;
        }

        /// <summary>
        /// Right multiplication of a matrix.
        /// </summary>
        public static VectorS operator *(VectorS v, MatrixS m)
        {
            VectorS result = new VectorS(m.Columns);

            for (int i = 0; i < m.Columns; ++i)
            {
                float sum = 0;
                for (int j = 0; j < m.Rows; ++j) sum += v[j] * m[j, i];
                result[i] = sum;
            }
            return result;
        }

        /// <summary>
		/// Dot product of two VectorS conponents
		/// </summary>
		public static float operator *(VectorS v1, VectorS v2)
		{
			return Dot(v1, v2);
		}

		/// <summary>
		/// Divides of a vector with a float
		/// </summary>
		public static VectorS operator /(VectorS v, float div)
		{
			VectorS result = new VectorS(v.Dim);
			for (int i = v.Dim - 1; i >= 0; i--)
				result[i] = v[i] / div;
			return result;
		}

		/// <summary>
		/// Cross product between to vectors
		/// </summary>
		public static VectorS operator ^(VectorS v1, VectorS v2)
		{
			return VectorS.Cross(v1, v2);
		}

		/// <summary>
		/// Inverts the elements of this vector in place
		/// </summary>
		public void Inverse1()
		{
			for (int i = 0; i < V.Length; i++)
				V[i] = V[i] == 0 ? 0 : 1 / V[i];
		}

		/// <summary>
		/// Scalar multiplication
		/// </summary>
		public void Scale(float scale)
		{
			for (int i = 0; i < V.Length; i++)
				V[i] *= scale;
		}

		/// <summary>
		/// Average of a vector
		/// </summary>
		public float Average()
		{
			float sum = 0;
			for (int i = 0; i < V.Length; i++)
				sum += V[i];
			// An empty vector gives 0/0, which is NaN.
			return sum / V.Length;
		}

		/// <summary>
		/// Multiplication of vectors conponents
		/// </summary>
		public VectorS Multiply(VectorS v)
		{
			VectorS result = new VectorS(Dim);
			for (int i = 0; i < V.Length; i++)
				result[i] = V[i] * v[i];
			return result;
		}

		/// <summary>
		/// Left Multiplication of a matrix with a vector as column vector
		/// </summary>
		public VectorS LeftMultiply(MatrixS matrix)
		{
			// The result has matrix.Rows elements, one for each row of the matrix.
			VectorS result = new VectorS(matrix.Rows);
			LeftMultiply(matrix, result);
			return result;
		}

		/// <summary>
		/// Use as column vector not as row vector
		/// </summary>
		public void LeftMultiply(MatrixS matrix, VectorS result)
		{
			for (int i = 0; i < matrix.Rows; i++)
			{
				float sum = 0;
				for (int j = 0; j < matrix.Columns; j++)
					sum += matrix[i, j] * V[j];
				result[i] = sum;
			}
		}

		/// <summary>
		/// Right Multiplication of a matrix with a vector as row vector
		/// </summary>
		public VectorS RightMultiply(MatrixS matrix)
		{
			// The result has matrix.Columns elements, one for each column of the matrix.
			VectorS result = new VectorS(matrix.Columns);
			RightMultiply(matrix, result);
			return result;
		}

		/// <summary>
		/// Return a result.
		/// </summary>
		public void RightMultiply(MatrixS matrix, VectorS result)
		{
			for (int j = 0; j < matrix.Columns; j++)
			{
				float sum = 0;
				for (int i = 0; i < matrix.Rows; i++)
					sum += V[i] * matrix[i, j];
				result[j] = sum;
			}
		}

		/// <summary>
		/// Norm of a a vector
		/// </summary>
		public float Norm(int startIndex = 0)
		{
			float sum = 0;
			for (int i = startIndex; i < V.Length; i++)
				sum += V[i] * V[i];

			return (float)Math.Sqrt(sum);
		}

		/// <summary>
		/// Square norm of a vector
		/// </summary>
		public float NormSq(int startIndex = 0)
		{
			float sum = 0;
			for (int i = startIndex; i < V.Length; i++)
				sum += V[i] * V[i];

			return sum;
		}

		/// <summary>
		/// Weighted square norm of a vector
		/// </summary>
		public float NormSq(VectorS sigma) // Sum v[i] * v[i] * sigma[i]
		{
			float sum = 0;
			float[] w_sgm = sigma;
			for (int i = 0; i < V.Length; i++)
				sum += V[i] * V[i] * w_sgm[i];

			return sum;
		}

		/// <summary>
		/// Normalize a vector
		/// </summary>
		public float Normalize()
		{
			float sum = 0;
			int i = 0;
			for (; i < V.Length; i++)
				sum += V[i] * V[i];
			// A zero vector gives a sum of 0, and every element becomes NaN.
			sum = (float)Math.Sqrt(sum);

			i = 0;
			for (; i < V.Length; i++)
				V[i] = V[i] / sum;
			return sum;
		}

		/// <summary>
		/// Get a normalized vector from a given vector
		/// </summary>
		public VectorS GetNormalized()
		{
			float sum = 0;
			int i = 0;
			for (; i < V.Length; i++)
				sum += V[i] * V[i];
			sum = (float)Math.Sqrt(sum);

			var vector = new VectorS(V.Length);
			i = 0;
			for (; i < V.Length; i++)
				vector.V[i] = V[i] / sum;
			return vector;
		}

		/// <summary>
		/// Dot product of two VectorS
		/// </summary>
		public float Dot(VectorS v2, int startIndex = 0)
		{
			float sum = 0;
			// The loop runs over this vector's length, so v2 must be at least as long.
			for (int n = V.Length, i = startIndex; i < n; i++)
				sum += V[i] * v2[i];

			return sum;
		}

		/// <summary>
		/// Dot product of a VectorS and a float[] array
		/// </summary>
		public float Dot(float[] v2, int startIndex = 0)
		{
			float sum = 0;
			for (int n = V.Length, i = startIndex; i < n; i++)
				sum += V[i] * v2[i];

			return sum;
		}

		/// <summary>
		/// Dot product of two VectorS
		/// </summary>
		public static float Dot(VectorS v1, VectorS v2, int startIndex = 0)
		{
			float sum = 0;
			for (int n = v1.Dim, i = startIndex; i < n; i++)
				sum += v1[i] * v2[i];

			return sum;
		}

		/// <summary>
		/// Cross product between to VectorS
		/// </summary>
		public VectorS Cross(VectorS v2)
		{
			VectorS v3 = new VectorS(V.Length);

			// The index cycle (d+1, d+2) mod dim gives the usual cross product only when dim is 3.
			for (int dim = V.Length, d = 0; d < dim; d++)
			{
				int dim1 = (d + 1) % dim;
				int dim2 = (d + 2) % dim;
				v3[d] = V[dim1] * v2[dim2] - V[dim2] * v2[dim1];
			}
			return v3;
		}

		/// <summary>
		/// Cross product of two vectors.
		/// </summary>
		public static VectorS Cross(VectorS v1, VectorS v2)
		{
			VectorS v3 = new VectorS(v1.Dim);

			for (int dim = v1.Dim, d = 0; d < dim; d++)
			{
				int dim1 = (d + 1) % dim;
				int dim2 = (d + 2) % dim;
				v3[d] = v1[dim1] * v2[dim2] - v1[dim2] * v2[dim1];
			}
			return v3;
		}

		/// <summary>
		/// Computes sin(angle). a x b = |a||b|sin(angle), where x denotes cross product.
		/// </summary>
		/// <param name="a">A VectorS</param>
		/// <param name="b">A VectorS</param>
		/// <returns>sin(angle) in radian</returns>
		public static float Sinus(VectorS a, VectorS b)
		{
			// The vector norm cannot be negative, so the result is in [0, 1] and has no sign for
			// the direction.
			return a.Cross(b).Norm() / (a.Norm() * b.Norm());
		}

		/// <summary>
		/// Computes cos(angle)between two VectorSs. a * b = |a||b|cos(angle), where x denotes a dot product.
		/// </summary>
		/// <param name="a">A VectorS</param>
		/// <param name="b">A VectorS</param>
		/// <returns>cos(angle) in radian</returns>
		public static float Cosinus(VectorS a, VectorS b)
		{
			return a * b / (a.Norm() * b.Norm());
		}

		/// <summary>
		/// Computes angle between two VectorSs in radian.
		/// </summary>
		/// <param name="a">A VectorS</param>
		/// <param name="b">A VectorS</param>
		/// <returns>Angle in radian</returns>
		public static float AngleInRdBetween(VectorS a, VectorS b)
		{
			// Rounding in float can push the cosine just past ±1, and Acos then returns NaN; zero
			// vectors also give NaN.
			return (float)Math.Acos(Cosinus(a, b));
		}

		/// <summary>
		/// Computes angle between two VectorSs in degrees.
		/// </summary>
		/// <param name="a">A VectorS</param>
		/// <param name="b">A VectorS</param>
		/// <returns>Angle in degrees</returns>
		public static float AngleInDgBetween(VectorS a, VectorS b)
		{
			return (float)(Math.Acos(Cosinus(a, b)) * 180 / Math.PI);
		}

		/// <summary>
		/// Computes angle between two vectors in radian when three points are given in 3D space.
		/// </summary>
		/// <param name="startPoint">Start point of both vectors</param>
		/// <param name="endPoint1">End point of vector 1</param>
		/// <param name="endPoint2">End point of vector 2</param>
		/// <returns>Angle in radian</returns>
		public static float AngleInRdBetween3Points(VectorS startPoint, VectorS endPoint1, VectorS endPoint2)
		{
			return AngleInRdBetween(endPoint1 - startPoint, endPoint2 - startPoint);
		}

		/// <summary>
		/// Computes angle between two vectors in degrees when three points are given in 3D space.
		/// </summary>
		/// <param name="startPoint">Start point of both vectors</param>
		/// <param name="endPoint1">End point of vector 1</param>
		/// <param name="endPoint2">End point of vector 2</param>
		/// <returns>Angle in degrees</returns>
		public static float AngleInDgBetween3Points(VectorS startPoint, VectorS endPoint1, VectorS endPoint2)
		{
			return AngleInDgBetween(endPoint1 - startPoint, endPoint2 - startPoint);
		}

		/// <summary>
		/// Get the smallest element
		/// </summary>
		public float Min()
		{
			// An empty vector returns float.MaxValue.
			float minElement = float.MaxValue;
			for (int i = Dim - 1; i >= 0; i--)
				if (V[i] < minElement) minElement = V[i];
			return minElement;
		}

		public int IndexOfMin
		{
			get
			{
				float minElement = float.MaxValue;
				int index = 0;
				// Going from the end down with a strict < means ties resolve to the lowest index.
				for (int i = Dim - 1; i >= 0; i--)
					if (V[i] < minElement)
					{
						minElement = V[i];
						index = i;
					}
				return index;
			}
		}

		/// <summary>
		/// Get the smallest absolute element
		/// </summary>
		public float MinAbs()
		{
			float minElement = float.MaxValue;
			for (int i = Dim - 1; i >= 0; i--)
			{
				var el = Math.Abs(V[i]);
				if (el < minElement) minElement = el;
			}
			return minElement;
		}

		/// <summary>
		/// Get the largest element
		/// </summary>
		public float Max()
		{
			// An empty vector returns float.MinValue.
			float maxElement = float.MinValue;
			for (int i = Dim - 1; i >= 0; i--)
				if (V[i] > maxElement) maxElement = V[i];
			return maxElement;
		}

		/// <summary>
		/// Largest value above index offset
		/// </summary>
		/// <param name="offset">Offset.</param>
		public float Max(int offset)
		{
			float maxElement = float.MinValue;
			for (int i = Dim - 1; i >= offset; i--)
				if (V[i] > maxElement) maxElement = V[i];
			return maxElement;
		}

		/// <summary>
		/// Get the largest absolute element
		/// </summary>
		public float MaxAbs()
		{
			float maxElement = 0f;
			for (int i = Dim - 1; i >= 0; i--)
			{
				var el = Math.Abs(V[i]);
				if (el > maxElement) maxElement = el;
			}
			return maxElement;
		}

		/// <summary>
		/// Finds smallest element in this VectorS.
		/// </summary>
		/// <param name="smallest">Output smallest value</param>
		/// <returns>Index to smallest value</returns>
		public int SmallestValue(out float smallest)
		{
			int i, j;
			// Starting from the last element makes an empty vector throw; ties resolve to the
			// lowest index.
			smallest = V[j = i = V.Length - 1];
			while (i-- != 0) if (V[i] < smallest) smallest = V[j = i];

			return j;
		}

		/// <summary>
		/// Finds smallest |V[i]| in this VectorS.
		/// </summary>
		/// <param name="smallest">Output the smallest value</param>
		/// <returns>Index to smallest absolute value</returns>
		public int SmallestPValue(out float smallest)
		{
			int i, j;
			smallest = Math.Abs(V[j = i = V.Length - 1]);
			while (i-- != 0)
			{
				float a;
				if ((a = Math.Abs(V[i])) < smallest)
				{
					smallest = a; j = i;
				}
			}

			return j;
		}

		/// <summary>
		/// Finds closest element in this VectorS to given value.
		/// </summary>
		/// <param name="closest">Search value and closest value.</param>
		/// <returns>Index to closest value</returns>
		public int ClosestToValue(ref float closest)
		{
			int i, j;
			float a;
			float result = Math.Abs(V[j = i = V.Length - 1] - closest);
			while (i-- != 0)
			{
				if ((a = Math.Abs(V[i] - closest)) < result)
				{
					j = i;
					result = a;
				}
			}
			// On return, closest holds the element that was found, not the value searched for.
			closest = V[j];
			return j;
		}

		/// <summary>
		/// Convert to string (separated by space)
		/// </summary>
		///<returns>string</returns>
		public override string ToString()
		{
			string tmp = "";
			int i = 0;
			for (; i < V.Length - 1; i++)
				tmp = tmp + V[i].ToString() + " ";
			// An empty vector throws here, because i is 0 and V is empty.
			tmp += V[i].ToString();
			return tmp;
		}
		/// <summary>
		/// Converts a VectorS to another VectorS whose dimension +1
		/// </summary>
		public VectorS ToVectorDimPlus_1()
		{
			VectorS vectorS = new VectorS(V.Length + 1);
			for (int i = 0; i < V.Length; i++)
				vectorS[i] = this[i];
			// The added last element is the homogeneous coordinate and is always 1.
			vectorS[V.Length] = 1;

			return vectorS;
		}

		/// <summary>
		/// Converts a VectorS to another VectorS whose dimension -1
		/// </summary>
		public VectorS ToVectorDimMinus_1()
		{
			VectorS vectorS = new VectorS(V.Length - 1);

			// Each element is divided by the last one; a zero last element gives infinity or NaN.
			float lastElement = V[V.Length - 1];
			for (int i = 0; i < V.Length - 1; i++)
				vectorS[i] = this[i] / lastElement;

			return vectorS;
		}

		/// <summary>
		/// Computes average and variance for all elements in this VectorS
		/// </summary>
		/// <param name="variance">Output varianace</param>
		private float AveVar(out float variance)
		{
			return AveVar(V, out variance);
		}

		/// <summary>
		/// Computes average and variance of given data
		/// </summary>
		/// <param name="data">Source data array</param>
		/// <param name="variance">Output variance</param>
		public static float AveVar(float[] data, out float variance)
		{
			float currElm;
			int nData = data.Length;

			float average = 0;
			for (int nd = 0; nd < nData; nd++)
				average += data[nd];				// Compute average
			average /= (float)nData;

			float sum = variance = 0;
			for (int nd = 0; nd < nData; nd++)
			{
				currElm = data[nd] - average;
				// Sum is the leftover rounding error from the mean; taking it away improves
				// accuracy.
				sum += currElm;
				variance += currElm * currElm;
			}
			// Dividing by nData - 1 gives the sample variance; one value gives 0/0, which is NaN.
			variance = (variance - sum * sum / nData) / (nData - 1);

			return average;
		}

		/// <summary>
		/// Computes average and variance of given data
		/// </summary>
		/// <param name="data">Source data List'float'</param>
		/// <param name="variance">Output variance</param>
		public static float AveVar(List<float> data, out float variance)
		{
			float currElm;
			int nData = data.Count;

			float average = 0;
			for (int nd = 0; nd < nData; nd++)
				average += data[nd];				// Compute average
			average /= (float)nData;

			float sum = variance = 0;
			for (int nd = 0; nd < nData; nd++)
			{
				currElm = data[nd] - average;
				sum += currElm;
				variance += currElm * currElm;
			}
			variance = (variance - sum * sum / nData) / (nData - 1);

			return average;
		}


		/// <summary>
		/// Writes this vectorS to XMlWriter with a input name and format.
		/// </summary>
		/// <param name="writer">XmlWriter to write this vectorS.</param>
		/// <param name="elementName">Element name of this vectorS.</param>
		/// <param name="format">NumberFormatInfo for float values.</param>
		public void WriteTo(XmlWriter writer, string elementName, NumberFormatInfo format)
		{
			// A null or empty vector writes no element at all, so a reader must accept it being
			// absent.
			if (V == null || V.Length == 0)
				return;

			writer.WriteStartElement(elementName);
			if (format == null)
			{
				// Without a format, XmlWriter writes the array as space-separated values that
				// ReadFrom can read back.
				writer.WriteValue(V);
			}
			else
			{
				// The R format keeps full precision and adds no group separators.
				writer.WriteValue(V[0].ToString("R", format));
				for (int i = 1; i < V.Length; i++)
					writer.WriteValue(" " + V[i].ToString("R", format));
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads a vectorS from XmlReader
		/// </summary>
		/// <param name="reader">Source XmlReader.</param>
		/// <returns>A new vectorS, or null if reading failed.</returns>
		public static VectorS ReadFrom(XmlReader reader)
		{
			// This reads the whole element's content and moves the reader past it.
			float[] data = (float[])reader.ReadElementContentAs(typeof(float[]), null);
			if (data != null)
				return new VectorS(data);
			return null;
		}
	} // end of class VectorS
}
