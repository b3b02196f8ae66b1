namespace Ralralin
{
    namespace B3D
    {
		/// <summary>
		/// Unknown closes the 3D model parts (17); the segment and joint names follow it, so casting a
		/// number beyond the body parts, 16 or more, does not give Unknown.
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
			// body segments and the joint-segment pairs the sensors are placed on
			HipPelvis,
			Thorax,
			LeftUpperArm,
			RightUpperArm,
			LeftForeArm,
			RightForeArm,
			LeftShank,
			RightShank,
			PelvisThorax,
			ThoraxHead,
			LeftShoulderUpperArm,
			RightShoulderUpperArm,
			LeftElbowForeArm,
			RightElbowForeArm,
			LeftWristHand,
			RightWristHand,
			LeftHipThigh,
			RightHipThigh,
			LeftKneeShank,
			RightKneeShank,
			RightAnkleFoot,
			LeftAnkleFoot,
			// what the IMU gait view shows: the feet or the spine
			Foot,
			Spinn,
		}
	}
}
