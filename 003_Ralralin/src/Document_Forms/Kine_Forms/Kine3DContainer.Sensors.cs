using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ralralin.B3D;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.DataAccess;
using Ralralin.WirelessSensor;
using SlimDX;
using VELDENOR;

namespace Ralralin.Document_Forms.Kine_Forms
{
	public partial class Kine3DContainer
	{
		/// <summary>Guards the scene groups between the thread that feeds them and the drawing.</summary>
		readonly object gMutex = new object();
		/// <summary>The group of each sensor of the document, placed at the sensor's pose.</summary>
		protected readonly Dictionary<WlSensor, B3Group> sensorGroups = new Dictionary<WlSensor, B3Group>();
		/// <summary>One group a force plate of the document.</summary>
		protected readonly List<B3Group> forcePlateGroups = new List<B3Group>();

		/// <summary>The groups of the scene: the force plates', then the sensors'.</summary>
		public IEnumerable<B3Group> SceneGroups => forcePlateGroups.Concat(sensorGroups.Values);

		/// <summary>No limit on the spotlights of the scene.</summary>
		protected virtual int MaxSpotLigthCount { get { return int.MaxValue; } }

		/// <summary>Index in the data of image Im, the range starting at DBImag.</summary>
		protected virtual int GetImIdx(int Im)
		{
			return Im - DBImag;
		}

		protected virtual CData3DAccess Data3D { get { return thisDoc?.Data3DPath; } }

		/// <summary>
		/// Builds the group of every sensor of the document (all again when alwaysBuild, else only those the scene
		/// lacks) and places them at their pose at time.
		/// </summary>
		protected virtual void BuildInertial(bool alwaysBuild, double time, bool computeTransform = false)
		{
			WlSensorList sensors = thisDoc?.WlSensors;
			if (alwaysBuild)
				sensorGroups.Clear();
			if (sensors != null)
				foreach (WlSensor sensor in sensors)
					if (!sensorGroups.ContainsKey(sensor))
						sensorGroups[sensor] = new B3Group { Name = sensor.Name, RefObject = sensor };
			PlaceSensors(time);
			if (computeTransform)
				foreach (B3Group group in sensorGroups.Values)
					group.ComputeTransform();
		}

		/// <summary>Builds the scene once the view is in its host.</summary>
		public override void Init()
		{
			base.Init();
			BuildKinegram();
		}

		/// <summary>Places the sensors at time, then redraws.</summary>
		public override void UpdateCurrentTime(double CurrentTime, object timeSrcObj, bool alllwaysRefresh = false)
		{
			if (gMutex_WaitExceptIf())
				try
				{
					BuildInertial(false, CurrentTime, true);
				}
				finally
				{
					gMutex_Release();
				}
			base.UpdateCurrentTime(CurrentTime, timeSrcObj, alllwaysRefresh);
		}

		protected virtual void PlaceSensors(double time = 0.0)
		{
			foreach (KeyValuePair<WlSensor, B3Group> sensorGroup in sensorGroups)
				PlaceSensor(sensorGroup.Value, time, sensorGroup.Key);
		}

		/// <summary>
		/// Places the group at the sensor's pose recorded at time (its last pose when none is recorded); the sensor is
		/// the group's when not given.
		/// </summary>
		protected virtual void PlaceSensor(B3Group sensorGroup, double time, WlSensor sensor = null)
		{
			sensor = sensor ?? sensorGroup.RefObject as WlSensor;
			if (sensor == null)
				return;
			WlPose pose = sensor.CurrentPose;
			if (sensor.Poses.Count > 0)
				pose = sensor.Poses[Math.Max(0, Math.Min(sensor.Poses.Count - 1, (int)Math.Round(time * sensor.DataFrequency)))];
			if (pose == null || pose.PoseLost)
				return;
			sensorGroup.Position = new Vector3(pose.X, pose.Y, pose.Z);
			sensorGroup.Orientation = pose.MatrixDX;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			DoOnMouseWeel(e);
		}

		protected virtual void DoOnMouseWeel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
		}

		protected virtual void gMutex_WaitWhen()
		{
			Monitor.Enter(gMutex);
		}

		/// <summary>Waits timeoutMsec at most; true when the scene is now held.</summary>
		protected virtual bool gMutex_WaitExceptIf(int timeoutMsec = 10)
		{
			return Monitor.TryEnter(gMutex, timeoutMsec);
		}

		protected virtual void gMutex_Release()
		{
			Monitor.Exit(gMutex);
		}

		protected virtual void gMutex_ReleaseIf()
		{
			if (Monitor.IsEntered(gMutex))
				Monitor.Exit(gMutex);
		}

		/// <summary>Builds the scene of the kinegram: its force plates and sensors, then redraws it.</summary>
		public virtual void BuildKinegram()
		{
			gMutex_WaitWhen();
			try
			{
				BuildForcesPlates();
				BuildInertial(true, CurrentTime, true);
			}
			finally
			{
				gMutex_Release();
			}
			Invalidate();
		}

		protected virtual void BuildForcesPlates()
		{
			forcePlateGroups.Clear();
			CForcePlateArray plates = thisDoc?.ForcePlates;
			if (plates != null)
				foreach (CForcePlate fp in plates)
				{
					PointD origin = fp.GetOrigine();
					var group = new B3Group { Name = fp.Name, RefObject = fp, Position = new Vector3((float)origin.X, (float)origin.Y, (float)origin.Z) };
					group.ComputeTransform();
					forcePlateGroups.Add(group);
				}
		}

		public override void RebuildKinegram(bool refreshNow)
		{
			BuildKinegram();
			if (refreshNow)
				Refresh();
		}
	}
}
