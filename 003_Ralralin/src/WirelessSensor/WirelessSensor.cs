/*
 * Defines a three-dimensional float size that reports its longest and shortest extent, and event
 * data that pairs a sensor with a pose and a quaternion.
 */
using VELDENOR;
using System;
using System.Runtime.CompilerServices;

namespace Ralralin.WirelessSensor
{
	public struct Size3DF
	{
		public float Width;

		public float Height;

		public float Depth;

		/// <summary>
		/// Largest extent, e.g. sizes 2, 5 and 3 give 5; a NaN in any field gives NaN.
		/// </summary>
		public float MaxLength
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Math.Max(Width, Math.Max(Height, Depth));
			}
		}

		public float MinLength
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Math.Min(Width, Math.Min(Height, Depth));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Size3DF(float width, float height, float depth)
		{
			Width = width;
			Height = height;
			Depth = depth;
		}

		/// <summary>Width, height and depth given as doubles.</summary>
		public static Size3DF CastDoubles(double[] size)
		{
			// Indexes 0, 1 and 2 become width, height and depth; extra elements are ignored, fewer
			// than three throw, and narrowing to float drops precision.
			return new Size3DF((float)size[0], (float)size[1], (float)size[2]);
		}
	}
	public class InertialEventArgs : EventArgs
	{
		public WlSensor Sensor;

		public WlPose Pose;

		public QuaternionD Q;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InertialEventArgs(WlSensor sensor, WlPose newPose, QuaternionD q)
		{
			Sensor = sensor;
			Pose = newPose;
			Q = q;
		}
	}
}
