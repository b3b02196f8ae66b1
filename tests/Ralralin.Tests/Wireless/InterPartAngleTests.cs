/*
 * Checks that CWlInter3DPartOrVar gives the roll of a second sensor relative to a first. The
 * sensors' feedback buffers each hold a single rotation about X, and the motion source has a
 * constant roll over one visibility interval.
 */
using System;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.WirelessSensor;
using Xunit;

namespace Ralralin.Tests.Wireless
{
	public class InterPartAngleTests
	{
		/// <summary>A sensor whose whole feedback buffer holds one rotation about X.</summary>
		static WlSensor SensorTurnedAboutX(double degrees)
		{
			var sensor = new WlSensor();
			// Half the angle in radians, as a unit quaternion stores it. For example, 40 degrees
			// gives 0.349, so W is about 0.940 and X about 0.342; each sample takes four floats.
			double half = degrees * Math.PI / 360.0;
			for (int i = 0; i < sensor.Data_Capacity_Samples; i++)
			{
				sensor.FBData[i * 4] = (float)Math.Cos(half);
				sensor.FBData[i * 4 + 1] = (float)Math.Sin(half);
				sensor.FBTimeStamp[i] = i * 100000L;
			}
			// The buffer is full, with its write index at 5.
			sensor.FirstFreedataIdx = 5;
			sensor.Cptr_Infos.Data_Count = sensor.Data_Capacity_Samples;
			return sensor;
		}

		[Fact]
		public void AngleOfTheSecondPartRelativeToTheFirst()
		{
			// The motion source turns the first part by 10 degrees about X, the second sensor is at 40.
			var source = new WlMotionSource { ModelName = "Wx" };
			for (int i = 0; i < WlChannel.FBLength; i++)
			{
				source.Rolls.Add(10.0 * Math.PI / 180.0);
				source.Pitches.Add(0.0);
				source.Yaws.Add(0.0);
			}
			source.visibilityEntriesAsSimpleList.Add(Tuple.Create(0L, 0));
			source.visibilityExitsAsSimpleList.Add(Tuple.Create(1000000000L, 10000));
			var v = new CWlInter3DPartOrVar
			{
				MainSensor = SensorTurnedAboutX(0.0), SecondSensor = SensorTurnedAboutX(40.0), MotionSource = source,
				WlPoseComponent = WlPoseComponents.Roll
			};

			Assert.True(v.Calvar(7, out double value));
			// Expected 30: the second sensor's 40 degrees less the 10 degrees by which the source
			// rolls the first part.
			Assert.Equal(30.0, value, 3);
		}

		[Fact]
		public void AngleOnceTheFullBuffersWriteIndexHasWrappedBackToTheStart()
		{
			var source = new WlMotionSource { ModelName = "Wx" };
			for (int i = 0; i < WlChannel.FBLength; i++)
			{
				source.Rolls.Add(0.0);
				source.Pitches.Add(0.0);
				source.Yaws.Add(0.0);
			}
			source.visibilityEntriesAsSimpleList.Add(Tuple.Create(0L, 0));
			source.visibilityExitsAsSimpleList.Add(Tuple.Create(1000000000L, 10000));
			WlSensor main = SensorTurnedAboutX(0.0), second = SensorTurnedAboutX(20.0);
			// Setting both write indexes to 0 on full buffers is the wrapped case. With the
			// source's roll at 0, the expected angle is the second sensor's 20 degrees.
			main.FirstFreedataIdx = second.FirstFreedataIdx = 0;
			var v = new CWlInter3DPartOrVar { MainSensor = main, SecondSensor = second, MotionSource = source, WlPoseComponent = WlPoseComponents.Roll };

			Assert.True(v.Calvar(7, out double value));
			Assert.Equal(20.0, value, 3);
		}
	}
}
