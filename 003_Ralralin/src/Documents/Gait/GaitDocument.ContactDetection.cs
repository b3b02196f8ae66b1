using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.WirelessSensor;
using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace Ralralin.Documents.Gait
{
    internal partial class GaitDocument
    {
        /// <summary>Cadences (steps/min) above which the gait is fast and under which it is slow.</summary>
        const double HighCadence = 120.0, LowCadence = 90.0;

        /// <summary>
        /// Heel-strikes (contact starts) and toe-offs (contact ends) of the foot sensor behind footVar: the stillness
        /// of its pitch rate (GaitSpatioTemporalAnalysis), contacts firstContact to lastContact (1-based) kept, on the
        /// side of the foot (the first insole is the left foot). The speed class of gaitType is set from the
        /// cadence. Null when the foot has no sensor in the document.
        /// </summary>
        private List<List<FootContactWindow>>? IdentifyHSTS(CWlInertialVar? footVar, ref GaitType gaitType, int firstContact, int lastContact)
        {
            WlSensor? sensor = footVar == null ? null : _doc?.WirelessSensors.FirstOrDefault(s => s.GetDisplayStr() == footVar.sensorName);
            if (sensor == null)
                return null;

            ValueSeriesWithTimeCursor gyro = sensor.GyroscopeData;
            double samplingTime_s = gyro.NRecs > 1 ? (gyro.XValue(gyro.NRecs - 1) - gyro.XValue(0)) / (gyro.NRecs - 1) : 1.0 / _doc!.WirelessSensors.FrequencyMax;
            var hsts = GaitSpatioTemporalAnalysis.getFootContactWindowList(sensor, GaitSpatioTemporalAnalysis.IMU_MARKER_IDX_Y,
                GaitContactType.GyrZeroVelocityContactTBBC, samplingTime_s, false);

            Side side = footVar == _footInsoles0 ? Side.Left : Side.Right;
            foreach (List<FootContactWindow> contacts in hsts)
            {
                if (contacts.Count > lastContact)
                    contacts.RemoveRange(lastContact, contacts.Count - lastContact);
                contacts.RemoveRange(0, System.Math.Min(firstContact - 1, contacts.Count));
                contacts.ForEach(c => c.Side = side);
                if (contacts.Count > 1)
                {
                    double stride_s = (contacts[contacts.Count - 1].start - contacts[0].start) / (contacts.Count - 1);
                    double cadence = 2 * 60.0 / stride_s;
                    gaitType &= ~(GaitType.highSpeed | GaitType.normalSpeed | GaitType.lowSpeed);
                    gaitType |= cadence > HighCadence ? GaitType.highSpeed : cadence < LowCadence ? GaitType.lowSpeed : GaitType.normalSpeed;
                }
            }
            return hsts;
        }

        /// <summary>
        /// False for no contacts, or for a sequence that is not a walk: a toe-off not after its heel-strike, or a
        /// heel-strike before the last toe-off or sooner after it than the shortest contact (clonus).
        /// </summary>
        private static bool CheckHSTS(List<List<FootContactWindow>>? hsts)
        {
            if (hsts == null || hsts.All(contacts => contacts.Count == 0))
                return false;
            foreach (List<FootContactWindow> contacts in hsts)
            {
                for (int i = 0; i < contacts.Count; i++)
                {
                    if (contacts[i].end <= contacts[i].start)
                        return false;
                    if (i > 0 && contacts[i].start - contacts[i - 1].end < GaitSpatioTemporalAnalysis.MinContactDuration_s)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Makes the document's sensor variables when one of the identifiers is missing; true when all of them are
        /// there then.
        /// </summary>
        private static bool PrepareForHSTSDetection(IDocument? doc, List<string> identifiers)
        {
            if (doc == null)
                return false;
            if (identifiers.Any(name => doc.GetVariableByNameEx(name) == null))
                doc.CalculateAccelerationOrientationVariables();
            return identifiers.All(name => doc.GetVariableByNameEx(name) != null);
        }

        /// <summary>
        /// Starts the time of the sensors behind the variables at 0: all their records move back by the earliest
        /// time of record startIdx among these sensors (endIdx bounds nothing more, the times only grow). Without
        /// caches the variables are initialised afresh.
        /// </summary>
        private void NormalizeTime(List<CVariable> variables, int startIdx, int endIdx, bool useCaches)
        {
            var sensors = variables.OfType<CWlInertialVar>()
                .Select(v => _doc?.WirelessSensors.FirstOrDefault(s => s.GetDisplayStr() == v.sensorName))
                .Where(s => s != null).Distinct().ToList();
            var series = sensors.SelectMany(s => s!.OfType<WlSCaptureableChannel>()).Select(c => c.Time).Where(t => t.NRecs > startIdx).ToList();
            if (series.Count == 0)
                return;
            double t0 = series.Min(t => t.XValue(startIdx));
            foreach (ValueSeriesWithTimeCursor t in series)
                t.ShiftTimes(-t0);
            if (!useCaches)
                variables.ForEach(v => v.InitVar());
        }
    }
}
