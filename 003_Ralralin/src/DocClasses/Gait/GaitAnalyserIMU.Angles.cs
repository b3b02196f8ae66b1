using System;
using System.Collections.Generic;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Gait
{
    public partial class GaitAnalyserIMU
    {
        /// <summary>Samples of orientation kept before a support starts and from its start.</summary>
        public const int AnglesBefore = 1024;
        public const int AnglesDuring = 256;

        /// <summary>
        /// The contacts the foot sensors gave (GaitSpatioTemporalAnalysis), one list a walk and side; the IMU path
        /// travels along the sensor X axis.
        /// </summary>
        public GaitAnalyserIMU(List<List<FootContactWindow>> leftFootContactsList,
                               List<List<FootContactWindow>> rightFootContactsList,
                               int travelAxis = GaitSpatioTemporalAnalysis.IMU_MARKER_IDX_X)
            : base(leftFootContactsList, rightFootContactsList, travelAxis)
        {
        }

        /// <summary>
        /// Pitch, yaw and roll of the sensor around each support of each walk, from its orientation at the
        /// samples before and from the support's first sample: roll about the travel axis, yaw about the
        /// sensor's vertical axis, pitch about the third axis.
        /// </summary>
        public void ComputeAngles(WlSensor sensor, List<List<FootSupport>> supportsList, uint travelAxis)
        {
            int vertical = Array.FindIndex(sensor.VerticalAxis, v => v != 0f);
            int lateral = 3 - vertical - (int)travelAxis;
            foreach (List<FootSupport> supports in supportsList)
                foreach (FootSupport support in supports)
                {
                    int n = AnglesBefore + AnglesDuring;
                    support.Pitch = new double[n];
                    support.Yaw = new double[n];
                    support.Roll = new double[n];
                    for (int i = 0; i < n; i++)
                    {
                        int index = support.FootContact.startIdx - AnglesBefore + i;
                        VELDENOR.QuaternionD q = sensor.GetQuaternion(index);
                        double[] a = { double.NaN, double.NaN, double.NaN };
                        q?.ToEulerDg(out a[0], out a[1], out a[2]);
                        support.Roll[i] = a[travelAxis];
                        support.Yaw[i] = a[vertical];
                        support.Pitch[i] = a[lateral];
                    }
                }
        }
    }
}
