using System;
using System.Linq;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Documents.Gait;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Wit;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class GaitDocumentTests
    {
        [Fact]
        public void FootSensorsGiveTheHeelStrikesAndToeOffsOfTheSide()
        {
            var doc = new CDocument("walk");
            WlSensor left = ImuContactsTests.WalkingFoot(), right = ImuContactsTests.WalkingFoot(0.5), pelvis = ImuContactsTests.WalkingFoot();
            left.Name = "LF";
            right.Name = "RF";
            pelvis.Name = "Pelvis";
            doc.WirelessSensors.AddRange(new[] { left, right, pelvis });

            var gait = new GaitDocument(doc, pelvis) { Side = Side.Right };
            var contacts = gait.GetHSTS().Single();

            Assert.Equal(new[] { 1.2, 2.2, 3.2 }, contacts.Select(c => System.Math.Round(c.start, 1)).ToArray());
            Assert.Equal(new[] { 1.8, 2.8, 3.8 }, contacts.Select(c => System.Math.Round(c.end, 1)).ToArray());
            Assert.All(contacts, c => Assert.Equal(Side.Right, c.Side));
        }

        [Fact]
        public void AccelerationsAreTakenLowPassFilteredAtTheCutOff()
        {
            // the foot's accelerometer records 9.81 + sin(2 pi t) and a vibration of 0.5 at 30 Hz, 3 s at 100 Hz
            var sensor = WlWitSensor.CreateFrom("ttyUSB8");
            sensor.PrepareToRecord(3.0);
            var acc = sensor.OfType<WlWitAcceleroChannel>().First();
            double Slow(int i) => 9.81 + Math.Sin(2 * Math.PI * i / acc.Frequency);
            for (int i = 0; i < 300; i++)
                acc.PushData(Slow(i) + 0.5 * Math.Sin(2 * Math.PI * 30 * i / acc.Frequency));
            var doc = new CDocument("walk");
            doc.WirelessSensors.Add(sensor);
            var variable = new CWlChannelVar { Document = doc };
            variable.Init(CsGlobals.sCWlAcceleration_SCS + "(" + sensor + ")", acc, null, 0);
            doc.RegisterOrReplaceVariable(variable);

            CVariable filtered = doc.GetSynchronizedVariable(variable.VarName, filterCutOff: 6), kept = doc.GetSynchronizedVariable(variable.VarName, filterCutOff: 45);

            // around the middle of the recording the vibration is gone under a 6 Hz cut-off, and stays under 45 Hz
            Assert.Equal(300, filtered.NbEc2Im());
            Assert.All(Enumerable.Range(145, 10), i => Assert.InRange(filtered.Calvar(i, out double f) ? f - Slow(i) : double.NaN, -0.01, 0.01));
            Assert.Contains(Enumerable.Range(145, 10), i => kept.Calvar(i, out double k) && Math.Abs(k - Slow(i)) > 0.3);
        }

        [Fact]
        public void PelvisDataIsTurnedOnceToHeadingXAndVerticalZ()
        {
            var doc = new CDocument("walk");
            WlSensor left = ImuContactsTests.WalkingFoot(), right = ImuContactsTests.WalkingFoot(0.5), pelvis = ImuContactsTests.WalkingFoot();
            left.Name = "LF";
            right.Name = "RF";
            pelvis.Name = "Pelvis";
            pelvis.VerticalAxis = new[] { 0f, 1f, 0f };
            doc.WirelessSensors.AddRange(new[] { left, right, pelvis });

            var gait = new GaitDocument(doc, pelvis);
            gait.GetHSTS();

            // (x, y, z) of the sensor becomes (x, -z, y): right-handed with y up turned to z up
            Assert.Equal(new[] { 0.02, 0.0, 0.01 }, pelvis.GyroscopeData.Record(0));
        }
    }
}
