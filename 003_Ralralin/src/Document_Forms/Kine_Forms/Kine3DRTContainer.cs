/*
 * Shows a live 3D kinegram view: it adds a ground group that gathers the force plates, and it ties
 * the wireless sensors to physical positioning markers during inertial calibration. Init creates
 * the ground group, BuildForcesPlates refills it each time the base rebuilds its plate groups, and
 * Dispose frees it and sets it to null. Because BuildForcesPlates does nothing while the group is
 * null, plates are regrouped only between Init and Dispose. Calibration pairs each sensor that has
 * a known model part and is activated with the next marker in list order, then aligns the sensor
 * to that marker. Most other overrides pass straight to Kine3DContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

using Ralralin;
using Ralralin.Utility_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.DocClasses.DataAccess;
using Ralralin.WirelessSensor;
using B = Ralralin.B3D;

namespace Ralralin.Document_Forms.Kine_Forms
{
    public partial class Kine3DRTContainer : Kine3DContainer
    {
        CData3DAccess data;
        int FnImDefRefAbsI;
        int DBImDefRefAbsI;
        int iLastIm;
        Kinegram3DRT kineXlated;
        /// <summary>
        /// Holds the force plate groups. It is created in Init, refilled by BuildForcesPlates, and
        /// disposed and set to null in Dispose.
        /// </summary>
        B.B3Group GrndGroup;

        bool timeSrcsversion1published;
        bool wlSensorPositionsFixed;
        List<int> dataLoadNumbers;
        List<int> lostConnDataLoadNumbers;
        bool magntoSensorCalibrated;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {
            // the force plates stand on the ground group of the live scene
            GrndGroup = new B.B3Group { Name = "Ground" };
            // The group is assigned before base.Init runs, so it already exists for any plate
            // build that happens during or after that call.
            base.Init();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the ground group. A finalizer call goes straight to
            // the base.
            if (disposing)
            {
                if (GrndGroup != null)
                {
                    // The children are disposed before ClearAll empties the group, so they are
                    // released while the group still refers to them.
                    GrndGroup.DisposeAll();
                    GrndGroup.ClearAll();
                    // Setting the field to null makes any later BuildForcesPlates return early
                    // instead of using a freed group.
                    GrndGroup = null;
                }
            }
            base.Dispose(disposing);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeContextMenu()
        {
        }

        /// <summary>
        /// Pairs sensors and markers with two counters: j walks every sensor, and i moves forward
        /// only when a sensor takes a marker. For example, with sensors A, B (deactivated) and C
        /// and markers M0 and M1, A gets M0, B is skipped and C gets M1. The handler does nothing
        /// if the kinegram is not a Kinegram3DRT or if the manager, the marker list or the sensor
        /// list is null.
        /// </summary>
        private void OnInertialCalibration(object sender, InertialCalibEventArgs e)
        {
            Kinegram3DRT kg3DRT = Kine as Kinegram3DRT;
            if (kg3DRT == null) return;
            // No calibration is done while the loaded data is images and forces.
            if (kg3DRT.DataLoadState == DataLoad.ImagesAndForces) return;
            WlSensorMgr wlMgr = kg3DRT.WlSensorsManager;
            if (wlMgr == null) return;
            List<PositioningMarker> physPosMarkers = wlMgr.GetPhysPositioningMarkers();
            if (physPosMarkers == null) return;
            List<WlSensor> sensors = wlMgr.WlSensorList;
            if (sensors == null) return;
            int i = 0;
            for (int j = 0; j < sensors.Count; j++)
            {
                WlSensor wlSensor = sensors[j];
                if (wlSensor.Model3D.Model3DPart == B.Model3DParts.Unknown) continue;
                if (!wlSensor.IsActivated) continue;
                MxD.R zgv = Kine.ImaginaryRect();
                // When there are more eligible sensors than markers, the handler returns here. The
                // sensors already aligned keep their new alignment, and the flag reset below is
                // skipped.
                if (i >= physPosMarkers.Count) return;
                PositioningMarker cPosinMarker = physPosMarkers[i];
                // The sensor's magnetometer calibration is cleared before its realignment.
                wlSensor.MagnetometerCalibrationDone = false;
                //point from the corner of the bounding box! 
                if (kg3DRT.Is2DExperiment) wlSensor.AlignmentToNormString = "Z";
                else wlSensor.AlignmentToNormString = "X";
                AlignToPosMarker(kg3DRT, wlSensor, cPosinMarker, zgv); //also sets the AlignmentCalibDone determines if it happened 
                i++;
            }
            // The kinegram-wide calibration flags are cleared only when the event, or its args, is
            // null. Otherwise they are left as they are.
            if (e == null || e.args == null)
            {
                kg3DRT.MagnetometerCalibrationDone = false;
                kg3DRT.AlignmentCalibDoneD3 = false;
                kg3DRT.AlignmentCalibDoneOculus = false;
            }
            return;
        }
        public bool MagnetoCalibVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshInertialCalibGroup()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void BuilInertialCalibGroup()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshSensors(bool force = true, bool checkIfIsFocused = false)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private B.B3Group GetSensorsGroup(bool selFocused = false)
        { return null; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private B.B3Group GetSensorGroup(WlSensor wlSensor, bool selFocused = false)
        { return null; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetData3D(CData3DAccess data3D)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCurrentImage(int Im)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetImBufferCount(int ImBufferCount)
        {
        }

        protected override int MaxSpotLigthCount { get { return 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override int GetImIdx(int Im)
        {
            return base.GetImIdx(Im);
        }

        public override double CurrentTime
        {
            get
            {
                return base.CurrentTime;
            }
        }

        protected override int CurrentImage
        {
            get
            {
                return base.CurrentImage;
            }
        }
        protected override CData3DAccess Data3D { get { return base.Data3D; } }

        protected override int DBImag { get { return base.DBImag; } }
        protected override int FNImag { get { return base.FNImag; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateContent(int Im)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void BuildInertial(bool alwaysBuild, double time, bool computeTransform = false)
        {
            base.BuildInertial(alwaysBuild, time, computeTransform);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PlaceSensors(double time = 0.0)
        {
            base.PlaceSensors(time);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PlaceSensor(B.B3Group sensorGroup, double time, WlSensor sensor = null)
        {
            base.PlaceSensor(sensorGroup, time, sensor);
        }

        public bool CaptureRun
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void DoOnMouseWeel(MouseEventArgs e)
        {
            base.DoOnMouseWeel(e);
        }
        /// <summary>
        /// Each mutex hook below passes straight to the base, so the locking rules are those of
        /// Kine3DContainer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void gMutex_WaitWhen()
        {
            base.gMutex_WaitWhen();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool gMutex_WaitExceptIf(int timeoutMsec = 10)
        { return base.gMutex_WaitExceptIf(timeoutMsec); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void gMutex_Release()
        {
            base.gMutex_Release();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void gMutex_ReleaseIf()
        {
            base.gMutex_ReleaseIf();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void BuildKinegram()
        {
            base.BuildKinegram();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void BuildForcesPlates()
        {
            base.BuildForcesPlates();
            // This runs after the base has built the plates. It stops here until Init has created
            // the group, or once Dispose has cleared it.
            if (GrndGroup == null)
                return;
            // The group is emptied first, so that a rebuild replaces the plates instead of adding
            // a second copy of each.
            GrndGroup.Clear();
            foreach (B.B3Group fpGroup in forcePlateGroups)
                GrndGroup.Add(fpGroup);
            // The transform is computed once, after every plate group has been added.
            GrndGroup.ComputeTransform();
        }
    }
}
