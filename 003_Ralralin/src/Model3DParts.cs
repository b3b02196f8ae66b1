namespace Ralralin
{
    namespace B3D
    {
		/// <summary>
		/// Unknown is last, so casting a number beyond the body parts, 16 or more, does not give
		/// Unknown.
		/// </summary>
		public enum Model3DParts
		{
			LeftFoot,
			RightFoot,
			LeftLeg,
			LeftThigh,
			RightLeg,
			RightThigh,
			Pelvis,
			Trunk,
			Head,
			LeftArm,
			LeftForearm,
			LeftHand,
			RightArm,
			RightForearm,
			RightHand,
			LeftFootprint,
			RightFootprint,
			Unknown,
		}
	}
}
