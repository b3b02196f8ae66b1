/*
 * Holds a 3D point or vector as three floats and a validity flag. A point built from coordinates
 * is valid, and a bad marker has NaN coordinates with the flag cleared. The point converts to and
 * from float arrays, double vectors, SlimDX vectors and a binary stream, and offers distances, a
 * one-axis difference, normalization and component-wise arithmetic. As a struct, each Set, GetFrom
 * or Normalize call changes only the copy it is called on. The double twin below converts from a
 * float point and repeats the arithmetic.
 */
using System;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.DataAccess
{
	public struct SPoint3D
	{
		public float x, y, z;
		/// <summary>
		/// Cleared by the four-argument constructor, GetFrom, Set2, SetBadMarker or GoodMarker;
		/// default(SPoint3D) also leaves it false, with zero coordinates.
		/// </summary>
		bool isGood;
		public static SPoint3D badMarker = new SPoint3D(float.NaN, float.NaN, float.NaN, false);

		/// <summary>
		/// Reads the first three entries; a shorter array throws, and extra entries are ignored.
		/// </summary>
		public SPoint3D(float[] coord)     {
			x = coord[0];
			y = coord[1];
			z = coord[2];
			isGood = true; // GoodMarker
		}

		public SPoint3D(dSPoint3D p3d)     {
			x = (float)p3d.x;
			y = (float)p3d.y;
			z = (float)p3d.z;
			isGood = true; // GoodMarker
		}

		public SPoint3D(VELDENOR.VectorD coord)
		{
			x = (float)coord[0];
			y = (float)coord[1];
			z = (float)coord[2];
			isGood = true; // GoodMarker
		}
				
		public SPoint3D(float X, float Y, float Z)
		{
			x = X;
			y = Y;
			z = Z;
			isGood = true; // GoodMarker
		}

		public SPoint3D(double X, double Y, double Z)
		{
			x = (float)X;
			y = (float)Y;
			z = (float)Z;
			isGood = true; // GoodMarker
		}

		public SPoint3D(float X, float Y, float Z, bool goodMarker)
		{
			x = X;
			y = Y;
			z = Z;
			isGood = goodMarker;
		}

		public void Set(float[] aPoint3D)
		{
			x = aPoint3D[0];
			y = aPoint3D[1];
			z = aPoint3D[2];
			isGood = true; // GoodMarker
		}

		public float X { get { return x; } set { x = value; } }
		public float Y { get { return y; } set { y = value; } }
		public float Z { get { return z; } set { z = value; } }

		/// <summary>
		/// Binary form: x, y, z and the good flag.
		/// </summary>
		public void GetFrom(System.IO.BinaryReader reader)
		{
			// Reads 13 bytes: three 4-byte singles, then one boolean byte, in the order PutTo
			// writes them; both sides must keep that order.
			x = reader.ReadSingle();
			y = reader.ReadSingle();
			z = reader.ReadSingle();
			isGood = reader.ReadBoolean();
		}

		public void GetFrom(CSagaFile file)
		{
			GetFrom(file.Reader);
		}

		public void PutTo(System.IO.BinaryWriter writer)
		{
			writer.Write(x);
			writer.Write(y);
			writer.Write(z);
			writer.Write(isGood);
		}

		public void PutTo(CSagaFile file)
		{
			PutTo(file.Writer);
		}

		public float[] ToFloatArray()
		{
			float[] fArray = {x, y, z};
			return fArray;
		}

		public void Set2(float[] aPoint3D)
		{
			// Layout is offset by one: x, y, z at indices 1 to 3 and the flag at 4, as PushTo lays
			// them out with startIndex 1; the flag is good only when its entry is above zero.
			const int startIndex = 1;
			x = aPoint3D[startIndex];
			y = aPoint3D[startIndex+1];
			z = aPoint3D[startIndex+2];
			isGood = aPoint3D[startIndex+3] > 0 ? true : false; // GoodMarker
		}

		public void PushTo(double[] vector, int startIndex)
		{
			// Fills four slots from startIndex, the fourth being 1.0 for good and 0.0 otherwise.
			vector[startIndex] = x;
			vector[startIndex+1] = y;
			vector[startIndex+2] = z;
			vector[startIndex+3] = isGood ? 1.0 : 0.0; // GoodMarker
		}

		public SlimDX.Vector3 CreateVector3()
		{
			return new SlimDX.Vector3(x, y, z);
		}

		public SlimDX.Vector3 ToVector3
		{
			get { return new SlimDX.Vector3(x, y, z); }
		}

		public VELDENOR.VectorD ToVectorD()
		{
			return new VELDENOR.VectorD(x, y, z);
		}

		public VELDENOR.VectorD ToVectorD4()
		{
			return new VELDENOR.VectorD(x, y, z);
		}

		public void Set(VELDENOR.VectorD aPoint3D)
		{
			x = (float)aPoint3D[0];
			y = (float)aPoint3D[1];
			z = (float)aPoint3D[2];
			isGood = true; // GoodMarker
		}

		public void Get(VELDENOR.VectorD aPoint3D)
		{
			 // Only the coordinates go out; the flag has no slot.
			 aPoint3D[0] = x;
			 aPoint3D[1] = y;
			 aPoint3D[2] = z;
		}

		public static SPoint3D Origin
		{
			get{return new SPoint3D(0,0,0);}
		}

		public static SPoint3D BadMarker
		{
            // Builds a new value on each call, unlike the shared static badMarker field.
            get { return new SPoint3D(float.NaN, float.NaN, float.NaN, false);}
		}

		public void SetBadMarker()
		{
			x = y = z = float.NaN;
			isGood = false;
		}

		public bool GoodMarker
		{
			get { return isGood; }
			set { isGood = value; }
		}

		public override string ToString()
		{
            // Each coordinate uses the current culture's N format, right-aligned in at least three
            // characters.
            return string.Format("x:{0,3:N} y:{1,3:N} z:{2,3:N}", x, y, z);
		}

		public double DistanceTo(SPoint3D a)
		{
			// Each difference is scaled by 0.1 before squaring, so the result is one tenth of the
			// Euclidean distance: (0,0,0) to (30,40,0) gives 5, where CalcDistance3D gives 50.
			double dx = (x-a.x)*0.1, dy = (y-a.y)*0.1, dz = (z-a.z)*0.1;
			return Math.Sqrt(dx*dx + dy*dy + dz*dz);
		}

		// same but for one axis
		//axis 1 for x, 2 for y, 3 for z
		public double TravelTo(SPoint3D a, int axis = 1)
		{
			double d = 0;

			switch (axis)
			{
				// Any axis other than 2 or 3 lands here and measures x; the result is signed, this
				// point minus a.
				default:
					d = (x-a.x);
					break;

				case 2:
					d = (y-a.y);
					break;

				case 3:
					d = (z-a.z);
					break;
			}

			return d;
		}

		public double SqDistanceTo(SPoint3D a)
		{
			// No square root, for comparing distances; the points above give 2500.
			double dx = (x-a.x), dy = (y-a.y), dz = (z-a.z);
			return (dx*dx + dy*dy + dz*dz);
		}

		public static double CalcDistance3D(SPoint3D a, SPoint3D b)
		{
			double dx = b.x - a.x, dy = b.y - a.y, dz = b.z - a.z;
			return Math.Sqrt(dx*dx + dy*dy + dz*dz);
		}

		public static double CalcSqDistance3D(SPoint3D a, SPoint3D b)
		{
			double dx = b.x - a.x, dy = b.y - a.y, dz = b.z - a.z;
			return (dx*dx + dy*dy + dz*dz);
		}

		public void Normalize()
		{
			// A zero vector gives 0/0, so all three coordinates become NaN; the flag is kept.
			double Quotient = Norme();

			x = (float)((double)x/Quotient);
			y = (float)((double)y/Quotient);
			z = (float)((double)z/Quotient);
		}

		public float Norme()
		{
			return (float)Math.Sqrt(x*x + y*y + z*z);
		}


		// Employés pour les signaux du motion
		public static SPoint3D operator +(SPoint3D a, SPoint3D b)
		{
			// Built with the three-float constructor, so the result is flagged good even when an
			// operand was a bad marker, though NaN coordinates carry through.
			return new SPoint3D(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static SPoint3D operator -(SPoint3D a, SPoint3D b)
		{			
			return new SPoint3D(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static SPoint3D operator *(SPoint3D a, float b)
		{
			return new SPoint3D(a.x * b, a.y * b, a.z * b);
		}

		public static SPoint3D operator *(float b, SPoint3D a)
		{
			return new SPoint3D(b * a.x, b * a.y, b * a.z);
		}

		public static SPoint3D operator /(SPoint3D a, float b)
		{
			return new SPoint3D(a.x / b, a.y / b, a.z / b);
		}

		public static SPoint3D operator /(float b, SPoint3D a)
		{
			// Divides b by each coordinate: a zero coordinate gives an infinity, or NaN when b is
			// also zero.
			return new SPoint3D(b / a.x, b / a.y, b / a.z);
		}

	}

	// ============================================

	public struct dSPoint3D // double version of SPoint3D
	{
		public double x, y, z;
		bool isGood;
		public static SPoint3D badMarker = new SPoint3D(float.NaN, float.NaN, float.NaN, false);


		public dSPoint3D(double X, double Y, double Z)
		{
			x = X;
			y = Y;
			z = Z;
			isGood = true; // GoodMarker
		}

		public dSPoint3D(SPoint3D p3d)
		{
			// Widens each float exactly, but the flag is set to good whatever the source's flag
			// was.
			x = (double)p3d.x;
			y = (double)p3d.y;
			z = (double)p3d.z;
			isGood = true; // GoodMarker
		}

		public static dSPoint3D operator +(dSPoint3D a, dSPoint3D b)
		{
			// As with the float point, every result is flagged good.
			return new dSPoint3D(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static dSPoint3D operator -(dSPoint3D a, dSPoint3D b)
		{			
			return new dSPoint3D(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static dSPoint3D operator *(dSPoint3D a, double b)
		{
			return new dSPoint3D(a.x * b, a.y * b, a.z * b);
		}

		public static dSPoint3D operator *(double b, dSPoint3D a)
		{
			return new dSPoint3D(b * a.x, b * a.y, b * a.z);
		}

		public static dSPoint3D operator /(dSPoint3D a, double b)
		{
			return new dSPoint3D(a.x / b, a.y / b, a.z / b);
		}

		public static dSPoint3D operator /(double b, dSPoint3D a)
		{
			return new dSPoint3D(b / a.x, b / a.y, b / a.z);
		}
	}

	// ============================================
}
