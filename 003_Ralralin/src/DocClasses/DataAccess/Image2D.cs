/*
 * Holds one camera image's 2D points and the plane geometry done on them. SPoint2D is a pixel
 * position with a marker number (num, -1 when unlabelled) and a size; its arithmetic operators
 * rebuild results through Set, so they come out unlabelled. Image2D keeps a fixed array of these
 * slots, labels three aligned points, and moves points or just their numbers to and from Target
 * arrays, other images, a tag file and a binary stream; the file and stream forms both hold
 * exactly 25 points.
 */
using System;
using System.Drawing;
using System.IO;
using BioGenICam;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.DataAccess
{
	public partial struct SPoint2D
	{
		/// <summary>
		/// Pixel coordinates; a point at (0,0) is what Empty holds and what IdentifyTriMarkersWand
		/// skips as an empty slot.
		/// </summary>
		public int x;

		public int y;

		public short num;

		public short size;

		public static SPoint2D Empty
		{
			get
			{
				// default alone would give num 0, which GetMarker and NumberedSPoint2DCount read
				// as marker 0; Set2 makes (0,0) with num -1 and size 1.
				SPoint2D result = default(SPoint2D);
				result.Set2(new int[2]);
				return result;
			}
		}

		public SPoint2D(int X, int Y)
		{
			x = X;
			y = Y;
			num = -1;
			size = 1;
		}

		public SPoint2D(int X, int Y, short aNum, short aSize)
		{
			x = X;
			y = Y;
			num = aNum;
			size = aSize;
		}

		public int X => x;

		public int Y => y;

		public int Size => size;

		public int Number => num;

		public void Set(int[] aPoint2D)
		{
			x = aPoint2D[0];
			y = aPoint2D[1];
			// Fewer than four values leave the point unlabelled (num -1, size 1), so the operators
			// below, which pass two values, always return unlabelled points.
			if (aPoint2D.Length >= 4)
			{
				num = (short)aPoint2D[2];
				size = (short)aPoint2D[3];
			}
			else
			{
				num = -1;
				size = 1;
			}
		}

		public void Set2(int[] aPoint2D)
		{
			x = aPoint2D[0];
			y = aPoint2D[1];
			num = -1;
			size = 1;
		}

		public static bool ArePointsAligned(SPoint2D P1, SPoint2D P2, SPoint2D P3)
		{
			// Twice the signed area of the triangle P1 P2 P3, in long so the products can't
			// overflow int. Within 12, an area of 6 square pixels, counts as aligned: (0,0),
			// (10,0), (20,1) gives 10 and is aligned; (0,0), (10,1), (20,0) gives -20 and is not.
			long num = (long)P1.x * (long)(P2.y - P3.y) - (long)P1.y * (long)(P2.x - P3.x) + (long)P2.x * (long)P3.y - (long)P2.y * (long)P3.x;
			return (num <= 12 && num >= -12) ? true : false;
		}

		public bool Inside(Rectangle r)
		{
			int left = r.Left;
			int right = r.Right;
			// Both edges are inclusive: x equal to r.Right or y equal to r.Bottom still counts as
			// inside.
			if (x >= left && x <= right)
			{
				left = r.Top;
				right = r.Bottom;
				if (y >= left)
				{
					return (y <= right) ? true : false;
				}
				return false;
			}
			return false;
		}

		public double DistanceToSegment(SPoint2D P1, SPoint2D P2)
		{
			// Works on squared distances and returns a squared distance; when P1 and P2 coincide,
			// it is the one to P1.
			double num = Distance_p2To(P1);
			double num2 = Distance_p2To(P2);
			double num3 = P1.Distance_p2To(P2);
			if (num3 <= 0.0)
			{
				return num;
			}
			// By the law of cosines this is the dot product of (this - P1) and (P2 - P1); outside
			// 0..num3 the perpendicular's foot is beyond an end, so the nearer end is used.
			// Example: this (0,3), P1 (-4,0), P2 (4,0) give 25, 25, 64, num4 32, result 25 -
			// 32*32/64 = 9, the square of 3.
			double num4 = (num - num2 + num3) / 2.0;
			if (num4 < 0.0 || num4 > num3)
			{
				return Math.Min(num, num2);
			}
			return Math.Abs(num - num4 * num4 / num3);
		}

		public double Norme()
		{
			return Math.Sqrt((double)x * (double)x + (double)y * (double)y);
		}

		/// <summary>
		/// Squared distance to the line y = a x + b: the vertical gap squared over 1 + a squared; a
		/// 0, b 2, P (5,5) gives 9.
		/// </summary>
		public static double DistanceToLine(SPoint2D P, double a, double b)
		{
			double num = a * (double)P.x + b - (double)P.y;
			double num2 = a * a + 1.0;
			return num * num / num2;
		}

		public double DistanceToLine(double a, double b)
		{
			double num = a * (double)x + b - (double)y;
			double num2 = a * a + 1.0;
			return num * num / num2;
		}

		public static double slope(SPoint2D P1, SPoint2D P2)
		{
			// The truncated distance cancels in the ratio, so this is dy / dx; coinciding points
			// give 0, and a zero dx gives an infinite double.
			double num = P1.DistanceTo(P2);
			if (num == 0.0)
			{
				return 0.0;
			}
			double num2 = (double)(P2.y - P1.y) / num;
			double num3 = (double)(P2.x - P1.x) / num;
			return num2 / num3;
		}

		public int DistanceTo(SPoint2D P)
		{
			int num = P.x - x;
			int num2 = P.y - y;
			// Truncated toward zero: (0,0) to (1,1) gives 1.
			return (int)Math.Sqrt((double)num * (double)num + (double)num2 * (double)num2);
		}

		public int Distance_p2To(SPoint2D P)
		{
			int num = P.x - x;
			int num2 = P.y - y;
			return num * num + num2 * num2;
		}

		public static SPoint2D operator +(SPoint2D a, SPoint2D b)
		{
			SPoint2D result = default(SPoint2D);
			result.Set(new int[2]
			{
				a.x + b.x,
				a.y + b.y
			});
			return result;
		}

		public static SPoint2D operator -(SPoint2D a, SPoint2D b)
		{
			SPoint2D result = default(SPoint2D);
			result.Set(new int[2]
			{
				a.x - b.x,
				a.y - b.y
			});
			return result;
		}

		public static int operator *(SPoint2D a, SPoint2D b)
		{
			return a.x * b.x + a.y * b.y;
		}

		public static SPoint2D operator *(SPoint2D a, float b)
		{
			SPoint2D result = default(SPoint2D);
			result.Set(new int[2]
			{
				(int)((float)a.x * b),
				(int)((float)a.y * b)
			});
			return result;
		}

		public static SPoint2D operator *(float b, SPoint2D a)
		{
			SPoint2D result = default(SPoint2D);
			result.Set(new int[2]
			{
				(int)((float)a.x * b),
				(int)((float)a.y * b)
			});
			return result;
		}

		public static SPoint2D operator /(SPoint2D a, float b)
		{
			SPoint2D result = default(SPoint2D);
			result.Set(new int[2]
			{
				(int)((float)a.x / b),
				(int)((float)a.y / b)
			});
			return result;
		}

		public static SPoint2D operator /(float b, SPoint2D a)
		{
			SPoint2D result = default(SPoint2D);
			result.Set(new int[2]
			{
				(int)((float)a.x / b),
				(int)((float)a.y / b)
			});
			return result;
		}
	}
	public partial class Image2D
	{
		/// <summary>
		/// The parameterless constructor makes 25 slots, the count the tag and binary formats read
		/// and write.
		/// </summary>
		public SPoint2D[] Points;

		public int Length => Points.Length;

		/// <summary>
		/// The points of the image, under the name the capture code uses.
		/// </summary>
		public SPoint2D[] arraySPoint2Ds
		{
			get { return Points; }
			set { Points = value; }
		}

		/// <summary>
		/// How many entries of the array hold points found in the image.
		/// </summary>
		public int SPoint2DCount { get; set; }

		/// <summary>
		/// Points below this index carry their marker number; set by whoever numbers them.
		/// </summary>
		public int HighestNumber { get; set; }

		/// <summary>
		/// How many of the points found carry a marker number (num 0 or more).
		/// </summary>
		public int NumberedSPoint2DCount
		{
			get
			{
				int count = 0;
				// Only the first SPoint2DCount slots are looked at.
				for (int i = 0; i < SPoint2DCount; i++)
				{
					if (Points[i].num >= 0)
					{
						count++;
					}
				}
				return count;
			}
		}

		public SPoint2D GetSPoint2D(int idx)
		{
			return Points[idx];
		}

		public Image2D()
		{
			Points = new SPoint2D[25];
		}

		public Image2D(int nbf)
		{
			Points = new SPoint2D[nbf];
		}

		/// <summary>
		/// An image of count points, held in points when given, else in a new array.
		/// </summary>
		public Image2D(int count, SPoint2D[] points)
		{
			Points = points ?? new SPoint2D[count];
			SPoint2DCount = count;
		}

		public Image2D(Target[] targets)
		{
			Points = new SPoint2D[targets.Length];
			NumberFromTargets(targets);
		}

		public Target[] ToTargets()
		{
			int num = Points.Length;
			Target[] array = new Target[num];
			for (int i = 0; i < num; i++)
			{
				array[i].x = Points[i].x;
				array[i].y = Points[i].y;
				array[i].num = Points[i].num;
				array[i].size = Points[i].size;
			}
			return array;
		}

		public void NumberTargets(Target[] targets)
		{
			for (int i = 0; i < targets.Length; i++)
			{
				// Copies only numbers, slot i to target i, so Points needs at least as many slots
				// as targets.
				targets[i].num = Points[i].num;
			}
		}

		public void NumberFromTargets(Target[] targets)
		{
			for (int i = 0; i < targets.Length; i++)
			{
				Points[i].x = targets[i].x;
				Points[i].y = targets[i].y;
				Points[i].num = targets[i].num;
				Points[i].size = targets[i].size;
			}
		}

		public void NumberFrom(Image2D im2d)
		{
			// Only slots both images have are numbered; the rest keep their numbers.
			int num = ((im2d.Length < Length) ? im2d.Length : Length);
			for (int i = 0; i < num; i++)
			{
				Points[i].num = im2d.Points[i].num;
			}
		}

		public Image2D Copy()
		{
			// Same slot count, but SPoint2DCount and HighestNumber start at 0 in the copy.
			Image2D image2D = new Image2D(Length);
			for (int i = 0; i < Points.Length; i++)
			{
				image2D.Points[i].x = Points[i].x;
				image2D.Points[i].y = Points[i].y;
				image2D.Points[i].num = Points[i].num;
				image2D.Points[i].size = Points[i].size;
			}
			return image2D;
		}

		public void CopyTo(Image2D im2d)
		{
			int num = ((im2d.Length < Length) ? im2d.Length : Length);
			for (int i = 0; i < num; i++)
			{
				im2d.Points[i].x = Points[i].x;
				im2d.Points[i].y = Points[i].y;
				im2d.Points[i].num = Points[i].num;
				im2d.Points[i].size = Points[i].size;
			}
		}

		public void AddPoint(SPoint2D p2d)
		{
			if (Length == 0)
			{
				return;
			}
			// Every slot moves one place toward the end and the last is dropped; the new point
			// goes first with num -1 and size 1, whatever p2d carried, and SPoint2DCount is left
			// unchanged.
			for (int i = Length - 1; i > 0; i--)
			{
				Points[i] = Points[i - 1];
			}
			Points[0] = new SPoint2D(p2d.x, p2d.y);
		}

		public bool GetMarker(int num, ref SPoint2D pt)
		{
			// Returns the first slot with this number, so asking for -1 finds the first unlabelled
			// slot; on a miss pt becomes Empty.
			for (int i = 0; i < Points.Length; i++)
			{
				if (Points[i].num == num)
				{
					pt = Points[i];
					return true;
				}
			}
			pt = SPoint2D.Empty;
			return false;
		}

		public bool IsMarkerPresent(int num)
		{
			for (int i = 0; i < Points.Length; i++)
			{
				if (Points[i].num == num)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsMarkerInside(int idx, Rectangle suppressZone)
		{
			return Points[idx].Inside(suppressZone);
		}

		public bool IdentifyTriMarkersWand()
		{
			// Tries triples i < j < k of non-empty slots in index order and labels the first
			// aligned one 0, 1, 2 by index, not by place along the line; other slots keep their
			// numbers.
			int count = Points.Length;
			for (int i = 0; i < count - 2; i++)
			{
				if (Points[i].x == 0 && Points[i].y == 0)
				{
					continue;
				}
				for (int j = i + 1; j < count - 1; j++)
				{
					if (Points[j].x == 0 && Points[j].y == 0)
					{
						continue;
					}
					for (int k = j + 1; k < count; k++)
					{
						if (Points[k].x == 0 && Points[k].y == 0)
						{
							continue;
						}
						if (SPoint2D.ArePointsAligned(Points[i], Points[j], Points[k]))
						{
							Points[i].num = 0;
							Points[j].num = 1;
							Points[k].num = 2;
							return true;
						}
					}
				}
			}
			return false;
		}

		public void GetFrom(CSagaFile file)
		{
			// Tags are named like Pt3x, Pt3y, Pt3num and Pt3Size; the third arguments 0, -1 and 1
			// match an empty point's values.
			for (int i = 0; i < 25; i++)
			{
				string name = string.Concat("Pt", i, "x");
				file.get_Tag(name, ref Points[i].x, 0);
				name = string.Concat("Pt", i, "y");
				file.get_Tag(name, ref Points[i].y, 0);
				name = string.Concat("Pt", i, "num");
				file.get_Tag(name, ref Points[i].num, -1);
				name = string.Concat("Pt", i, "Size");
				file.get_Tag(name, ref Points[i].size, 1);
			}
		}

		public void PutTo(CSagaFile file)
		{
			for (int i = 0; i < 25; i++)
			{
				string name = string.Concat("Pt", i, "x");
				file.set_Tag(name, Points[i].x);
				name = string.Concat("Pt", i, "y");
				file.set_Tag(name, Points[i].y);
				// An unnumbered point is stored as x and y alone.
				if (Points[i].num >= 0)
				{
					name = string.Concat("Pt", i, "num");
					file.set_Tag(name, Points[i].num);
					name = string.Concat("Pt", i, "Size");
					file.set_Tag(name, Points[i].size);
				}
			}
		}

		public void GetFrom(BinaryReader reader)
		{
			// Each point takes 12 bytes, int32 x and y then int16 num and size, 300 bytes in all;
			// PutTo writes the same order.
			for (int i = 0; i < 25; i++)
			{
				Points[i].x = reader.ReadInt32();
				Points[i].y = reader.ReadInt32();
				Points[i].num = reader.ReadInt16();
				Points[i].size = reader.ReadInt16();
			}
		}

		public void PutTo(BinaryWriter writer)
		{
			for (int i = 0; i < 25; i++)
			{
				writer.Write(Points[i].x);
				writer.Write(Points[i].y);
				writer.Write(Points[i].num);
				writer.Write(Points[i].size);
			}
		}
	}
}
