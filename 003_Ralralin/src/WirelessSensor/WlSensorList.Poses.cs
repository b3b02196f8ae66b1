using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Ralralin.B3D;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using VELDENOR;

namespace Ralralin.WirelessSensor
{
    /// <summary>Which pose computation WlSensorList.ComputePoses runs.</summary>
    public static class AWearable3DModel
    {
        /// <summary>True: each sensor's own pose estimator, sample by sample; false: the Kalman filter.</summary>
        public static bool UseOldComputePoseMethod { get; set; }
    }

    /// <summary>The last progress message of a long computation, for the windows that show it.</summary>
    public static class StatusMessage
    {
        public static string Text { get; private set; } = "";
        /// <summary>Part done, 0 to 1.</summary>
        public static double Progress { get; private set; }
        public static event EventHandler Changed;

        public static void ShowMessage(string text, double progress)
        {
            Text = text;
            Progress = progress;
            Changed?.Invoke(null, EventArgs.Empty);
        }
    }

    public static class QuaternionExtensions
    {
        public static QuaternionD AsQuaterniond(this System.Numerics.Quaternion q) => new QuaternionD(q.W, q.X, q.Y, q.Z);
    }

    public partial class WlSensorList
    {
        /// <summary>A rotation of the frame the poses are computed in.</summary>
        public class Orientation
        {
            /// <summary>From the north-east-down frame of the estimators to the east-north-up frame of the documents.</summary>
            public static readonly Orientation OrFromNED = new Orientation(PoseEstimator.qned2enuD);

            public Orientation(QuaternionD q) { Q = q; }

            public QuaternionD Q { get; }

            /// <summary>
            /// Turns the positions and the current pose of the document's wireless sensors into the document's
            /// frame: its origin (o), north (N) and vertical (V) axes.
            /// </summary>
            public void Set_o__N_and__V_(CDocument doc)
            {
                foreach (WlSensor sensor in doc.WirelessSensors)
                {
                    if (sensor.Positions != null)
                    {
                        var rotated = new ValueSeriesWithTimeCursor(3);
                        for (int i = 0; i < sensor.Positions.NRecs; i++)
                        {
                            var p = new VectorD(sensor.Positions.Record(i));
                            p.Rotate(Q);
                            rotated.Add(sensor.Positions.XValue(i), p[0], p[1], p[2]);
                        }
                        sensor.Positions = rotated;
                    }
                    if (sensor.CurrentPose != null && sensor.CurrentPose.Q != null)
                        sensor.CurrentPose.SetOrientation(Q * sensor.CurrentPose.Q);
                }
            }
        }

        /// <summary>
        /// Makes (or replaces) the variable of the pose of one body part relative to another, with the color and
        /// width its graph is drawn with.
        /// </summary>
        public static CWlInter3DPartOrVar CreateInterPartVariable(CDocument doc, string name, Model3DParts part1, Model3DParts part2, WlPoseComponents component,
            bool useEulerAngles, EulerSequences sequence, Color color, int width = 1)
        {
            var variable = new CWlInter3DPartOrVar
            {
                Model3DPart1 = part1,
                Model3DPart2 = part2,
                WlPoseComponent = component,
                UseEulerAngles = useEulerAngles,
                EulerSequence = sequence,
                SeriesColor = color,
                SeriesWidth = width,
            };
            variable.VarName = name;
            doc.RegisterOrReplaceVariable(variable);
            return variable;
        }

        /// <summary>
        /// Sets each sensor's current pose to its position at the time given, relative to the position of the
        /// reference sensor then (absolute without a reference).
        /// </summary>
        public static void PrepareSensorPose(IEnumerable<WlSensor> sensors, double time, WlSensor reference)
        {
            double[] origin = reference != null && reference.PositionsComputed ? reference.Positions.ValuesAt(time).Values : new double[3];
            foreach (WlSensor sensor in sensors.Where(s => s.PositionsComputed))
            {
                double[] p = sensor.Positions.ValuesAt(time).Values;
                WlPose pose = sensor.CurrentPose ?? new WlPose(QuaternionD.Identity);
                for (int k = 0; k < 3; k++)
                    pose.Position[k] = p[k] - origin[k];
                pose.X = (float)pose.Position[0]; pose.Y = (float)pose.Position[1]; pose.Z = (float)pose.Position[2];
                sensor.CurrentPose = pose;
            }
        }

        /// <summary>Adds to the test's document a graph of the positions of each sensor placed on a body part.</summary>
        public static void RegisterModelGraphs(Test test, WlSensorList sensors)
        {
            foreach (WlSensor sensor in sensors.Where(s => s.PositionsComputed && s.Model3D.Model3DPart != Model3DParts.Unknown))
            {
                var graph = new GraphPath(sensor) { Name = sensor.Model3D.Model3DPart.ToString() };
                test.Document.AddGraph(graph);
            }
        }

        /// <summary>
        /// Poses of each sensor from its own estimator (Mahony or Madgwick, as the settings say), sample by
        /// sample, with the positions the estimator integrates.
        /// </summary>
        public static void ComputePoses_old(Test test, PosesComputationsSettings wlInertialSettings = null)
        {
            wlInertialSettings = wlInertialSettings ?? PosesComputationsSettings.Settings;
            foreach (WlSensor sensor in test.WlSRecords.Sensors)
            {
                ValueSeriesWithTimeCursor acc = sensor.AccelerometerData, gyro = sensor.GyroscopeData, magneto = sensor.MagnetometerData;
                PoseEstimator estimator = wlInertialSettings.PoseEstimatorAlgorithm == PoseEstimatorAlgorithms.Mahony
                    ? new MahonyPoseEstimator(sensor.DataFrequency, PoseEstimator.AxisSystem)
                    : (PoseEstimator)new MadgwickPoseEstimator(sensor.DataFrequency, PoseEstimator.AxisSystem);
                estimator.Sensor = sensor;
                sensor.Positions = new ValueSeriesWithTimeCursor(3);
                for (int n = 0; n < Math.Min(acc.NRecs, gyro.NRecs); ++n)
                {
                    if (Program.ImportCancelled)
                        break;
                    WlPose pose = magneto.NRecs > n && !wlInertialSettings.DoNotUseMagnetoForInitialOrient
                        ? estimator.ComputePose(acc.Record(n), gyro.Record(n), magneto.Record(n), true, wlInertialSettings.ComputePositions)
                        : estimator.ComputePose(acc.Record(n), gyro.Record(n), true, wlInertialSettings.ComputePositions);
                    sensor.CurrentPose = pose;
                    sensor.Positions.Add(acc.XValue(n), pose.X, pose.Y, pose.Z);
                }
                sensor.IsFound = true;
            }
            test.Document.UpdateVariablesChange();
        }
    }
}
