using System;
using System.Collections.Generic;
using SlimDX;
using VELDENOR;
using SN = System.Numerics;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// A motion-capture model that gives a reference orientation a sample (from its pitch, roll and yaw, in
    /// radians), the windows (time stamps in ticks) in which it was seen, and the rotation from its frame to
    /// the wireless sensors' frame.
    /// </summary>
    public class WlMotionSource
    {
        public string ModelName { get; set; } = "";
        public List<double> Pitches { get; } = new List<double>();
        public List<double> Rolls { get; } = new List<double>();
        public List<double> Yaws { get; } = new List<double>();
        /// <summary>Time stamps (Item1, in ticks) and sample indexes (Item2) at which the model comes into view.</summary>
        public List<Tuple<long, int>> visibilityEntriesAsSimpleList { get; } = new List<Tuple<long, int>>();
        /// <summary>Time stamps (Item1, in ticks) and sample indexes (Item2) at which the model leaves the view.</summary>
        public List<Tuple<long, int>> visibilityExitsAsSimpleList { get; } = new List<Tuple<long, int>>();
        /// <summary>Rotation from the motion-capture frame to the wireless sensors' frame.</summary>
        public Quaternion WxRotation { get; set; } = new Quaternion(0f, 0f, 0f, 1f);

        public double GetYawAt(int index) => Yaws[index];

        public Quaternion get_pitch_roll_yaw_quaternion_at(int index)
        {
            var q = new QuaternionD(Rolls[index], Pitches[index], Yaws[index]);
            return new Quaternion((float)q[1], (float)q[2], (float)q[3], (float)q[0]);
        }

        public Quaternion GetRotationInWxCoordFor(Quaternion rotation) => (SN.Quaternion)WxRotation * (SN.Quaternion)rotation;
    }
}
