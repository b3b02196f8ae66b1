namespace VELDENOR
{
	public enum EulerSequences : int
	{
		/// <summary>
		/// The numeric values are what EulerSequence.I, J and K receive; reordering them changes
		/// the axis order a value decodes to.
		/// </summary>
		ZYZ = 0, ZXZ = 1, XYX = 2, XZX = 3, YXY = 4, YZY = 5, ZYX = 6, ZXY = 7, XYZ = 8,
		XZY = 9, YXZ = 10, YZX = 11, natif = 12,
		/// <summary>Other names of the sequences above (same values, so the same axis order).</summary>
		Zyx = ZYX, Xzy = XZY,
		/// <summary>XYZ order, for angles taken in a north-east-down frame.</summary>
		NedXyz = XYZ,
		/// <summary>Lower-limb joint angles in the X forward, Y left, Z up frame: flexion about Y,
		/// then ab/adduction about X, then axial rotation about Z.</summary>
		LowerBody = YXZ
	};
}
