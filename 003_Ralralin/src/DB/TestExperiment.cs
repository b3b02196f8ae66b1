using Ralralin.WirelessSensor;
using VELDENOR;

namespace Ralralin.DB
{
    /// <summary>The setup a test was recorded with.</summary>
    public class TestExperiment
    {
        public TestPlatform Platform { get; set; } = new TestPlatform();
    }

    /// <summary>The platform (walkway, treadmill) of a test: where it stands, m (null when unknown).</summary>
    public class TestPlatform
    {
        public VectorD Coordinates { get; set; }
    }

    /// <summary>The frame of the walkway: the acceleration measured at rest on it at the start.</summary>
    public class GaitCoordinates
    {
        public VectorD AccelerationInit { get; set; }

        /// <summary>The orientation that brings the given acceleration on the vertical axis.</summary>
        public QuaternionD ComputeOrientationFromVector(VectorD acceleration)
        {
            return PoseEstimator.AccToQ(new[] { acceleration[0], acceleration[1], acceleration[2] });
        }
    }

    /// <summary>The wireless sensors recorded in a test.</summary>
    public class WlSensorRecords
    {
        public WlSensorList Sensors { get; set; }
    }
}
