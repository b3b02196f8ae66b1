using DraleTix;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.WirelessSensor;
using ObjLoader;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.Xml.Serialization;

#nullable enable

namespace Ralralin.Documents.Gait
{
    internal partial class GaitDocument
    {
        #region FIELDS

        private IDocument? _doc;

        private WlSensor? _pelvis;

        private int _stepOffset;

        CWlInertialVar? _footInsoles0;

        CWlInertialVar? _footInsoles1;

        GaitType _gaitType;

        List<List<FootContactWindow>>? _HSTS;

        private CWlInertialVar? _orientation;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="GaitDocument"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="pelvis">The pelvis.</param>
        public GaitDocument(IDocument doc, WlSensor pelvis)
        {

            // save input
            _doc = doc;
            _pelvis = pelvis;
            _stepOffset = 0;

            // Side has not been assigned at this point, so it holds its default value, and
            // Select_Foot_Insoles throws when that value is Side.Missing. The 0..120 range only
            // bounds time normalisation.
            Select_Foot_Insoles(_doc, _pelvis, startIdx: 0, endIdx: 120);

        }



        #region SIDE INSTANCE VARIABLE

        /// <summary>
        /// Gets or set the side (reflects the side of the current gait if the support
        /// is included, else the foot which is currently not in support)
        /// </summary>
        public Side Side { get; set; }

        #endregion

       

        #endregion

        #region METHODS



        #region HSTS CALC & HANDLING

        /// <summary>
        /// Gets the hsts phase (list of swings, with sublists of stances) for the current side.
        /// </summary>
        /// <param name="getFromSubSampled">if set to <c>true</c> [get from sub sampled].</param>
        /// <returns> a list of windows
        /// (1) deviding hsts sequence in sub-sequences for walking forward
        /// (2) indication of unsupported turns
        /// (3) to prevent errors with local prediction</returns>
        public List<List<FootContactWindow>> GetHSTS(bool getFromSubSampled = false)
        {
            List<List<FootContactWindow>>? returnValue;

            // but only use when subsampled information is allowed
            if (getFromSubSampled && this._HSTS?.Count > 0)
            {
                // This returns the stored list itself rather than a copy, so callers share it with
                // this instance.
                returnValue = this._HSTS;
            }
            else
            {
                
                // get HSTS for left foot              
                var HSTSLeft = IdentifyHSTS(_footInsoles0, ref this._gaitType, 1, 120);

                // get HSTS for right foot                
                var HSTSRight = IdentifyHSTS(_footInsoles1, ref this._gaitType, 1, 120);

                // Any side other than Left, including Missing, selects the right foot's sequence.
                if (this.Side == Side.Left)
                {
                    returnValue = HSTSLeft;
                }
                else
                {
                    returnValue = HSTSRight;
                }

                // check for uncool sequences (clonus)
                bool everythingFineLeft = CheckHSTS(returnValue);

                // A failed check is only logged and the sequence is still returned, so callers can
                // receive a sequence flagged as irregular.
                if (!everythingFineLeft)
                {
                    Global.conLogExt("Could not detect stepsHSTS for left", level: 1);
                }
            }

            return returnValue;
        }

        #endregion

        #region FUNCTION calcVEL_PELVIS_1
        /// <summary>
        /// Calculates the pelvis orientation, reusing an already calculated one.
        /// </summary>
        /// <returns>The pelvis orientation or null if it could not be calculated.</returns>
        private CWlInertialVar? CalculatePelvisOrientation()
        {
            CWlInertialVar? pelvisOrientation = null;

            // try to return from existing
            if (_orientation != null)
            {
                // The cached orientation is reused, so the sensor rotation below is applied at
                // most once per successful calculation.
                pelvisOrientation = this._orientation;
            }
            else
            {

                try
                {
                    // corrections for different heading axes between test subjects 
                    // (depending on heading correction with Recorder / ShimmerClient...)
                    float[] rot1 = _pelvis.VerticalAxis;
                    float[] rot2 = _pelvis.Heading;

                    // correct euler orientation
                    _pelvis.setHeadingAccordingToDefinition();

                    // perform 90° rotations as required to match vertical axis and heading
                    int[] q;
                    q = ModifyIMUOrientation.FindRotationMatrix(rot1, rot2);
                    // The sensor data is rotated in place. Running this twice would rotate it
                    // twice, which is why the result is cached.
                    _pelvis.RotateIMUData(q);

                    // The variable is cloned before caching, and the result is null when the
                    // variable lookup returns null.
                    pelvisOrientation =
                        (CWlInertialVar?)_pelvis.GetVariableByNameEx(CsGlobals.sCWlPoseComponents_EA, startdoc: _doc)?.Copy();

                    // keep for next time
                    this._orientation = pelvisOrientation;
                }
                catch (Exception ex)
                {
                    Global.conLogExt(ex.Message + "\n#t\nFUNCTION calcVEL_PELVIS");
                    // Failures return null without caching, so the next call tries the calculation
                    // again.
                    return null;
                }

            }

            return pelvisOrientation;
        }


        #endregion

        #region FUNCTION identify HS-TS

        /// <summary>
        /// Fast variable method to get continous heel-strikes and toe-offs for the foot of the current side.
        /// </summary>
        /// <returns>
        /// A HS-TS sequence as time events.</returns>
        public List<TimeEvent> GetFootTimeEvents()
        {
            List<FootContactWindow>? footsonlyHSTS = null;
            List<List<FootContactWindow>>? footsHSTS = null;

            // Gives the sample period in milliseconds, for example 100 Hz gives 1/100*1000 = 10
            // ms.
            float sampleTime = 1f / (_doc.WirelessSensors.FrequencyMax) * 1000f;

            footsHSTS = GetHSTS(getFromSubSampled: true);
            if (footsHSTS == null)
            {
                throw new Exception("Could not identify HSTS");
            }

            // only get events from foot of interest
            footsonlyHSTS = footsHSTS.Where(hs => hs.First().Side == this.Side).SelectMany(hs => hs).ToList();

            var returnvalue = footsonlyHSTS.Select(tseq => new TimeEvent()
            {
                Type = Side + "_" + tseq.LegSupportFeature,
                Time = tseq.TimeValue,

                Offset = (int)(1000 * tseq.TimeIndex / _doc.WirelessSensors.DurationStored),
                TimeNs = (long)sampleTime
            }).ToList();

            return returnvalue;
        }

        /// <summary>
        /// Extracts the duration index bounds of consecutive events
        /// </summary>
        /// <param name="tevnts">The time events.</param>
        /// <param name="sectionDuration_ms">The section duration.</param>
        /// <returns>The lower and upper bounds.</returns>
        private List<(int lower, int upper)> GetDurationBounds(List<TimeEvent> tevnts, int sectionDuration_ms = 1)
        {
            var returnValue = new List<(int lower, int upper)>();
            // TimeNs is divided by 1000 before the duration split, so the sample time is passed in
            // a unit 1000 times larger.
            var o = tevnts.Select(x => ((double)x.Offset, (double)(x.TimeNs / 1000))).ToArray();
            returnValue = Muscle_Variables.GetDurationsIdx(o, sectionDuration_ms);
            return returnValue;
        }

        /// <summary>
        /// Calculates (pseudo) synchronized acceleration and rotation variables from the defined IMU sensors
        /// </summary>
        /// <param name="footSupports">The foot supports.</param>
        /// <param name="leftSensor">The left sensor.</param>
        /// <param name="rightSensor">The right sensor.</param>
        /// <param name="filterCutOff">The filter cut off.</param>
        public static void CalculateFootAccelerationRotation(List<FootSupport> footSupports, WlSensor leftSensor, WlSensor rightSensor, int filterCutOff = 1)
        {
            Global.conLogExt("[1] ID's set.");
            // create a new document from loaded document scheme and add both sensors
            var IMUDoc = new CDocument();
            IMUDoc.WirelessSensors.Add(leftSensor);
            IMUDoc.WirelessSensors.Add(rightSensor);

            try
            {
                // extracts accelerations from documents
                IMUDoc.CalculateAccelerationOrientationVariables();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                // If the default calculation throws, it is retried with an explicit axis order. A
                // second failure propagates to the caller.
                IMUDoc.CalculateAccelerationOrientationVariables(new List<int[]>() { new int[] { 2, 3, 1 } });
            }

            // get accelerations synchronized
            var pAccelGCS = IMUDoc.GetSynchronizedVariable(CsGlobals.sCWlAcceleration_GCS, filterCutOff: filterCutOff);
            var pAccelLCSL = IMUDoc.GetSynchronizedVariable(CsGlobals.sCWlAcceleration_SCS + "(" + leftSensor + ")", filterCutOff: filterCutOff);
            var pAccelLCSR = IMUDoc.GetSynchronizedVariable(CsGlobals.sCWlAcceleration_SCS + "(" + rightSensor + ")", filterCutOff: filterCutOff);

            // get rotations
            var pRotSCSL = leftSensor.GetVariableByNameEx("");

            var pRotSCSR = rightSensor.GetVariableByNameEx("");

            Global.conLogExt("[2] Functions set");
            Global.conLogExt("[3] Done. got acceleration and rotation variables");
        }


        #endregion

        #region FUNCTION Scan_For_Turns_FS

        /// <summary>
        /// Prepares the synchronized variables for turn detection
        /// </summary>
        /// <param name="footSupports">The supports detected with grf.</param>
        /// <param name="pelvis">The pelvis sensor.</param>
        /// <param name="filterCutOff">(optional) for filter preparations, since turning is detected with pseudo gyroscope.</param>
        public static void ScanForTurns(List<FootSupport> footSupports, WlSensor pelvis, int filterCutOff = 1)
        {
            Global.conLogExt("[1] ID's set.");
            // create a new document from loaded document scheme and add the sensor
            var IMUDoc = new CDocument();
            IMUDoc.WirelessSensors.Add(pelvis);

            try
            {
                // extracts accelerations from documents
                IMUDoc.CalculateAccelerationOrientationVariables();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                // Same retry with an explicit axis order as for the foot sensors. A second failure
                // propagates to the caller.
                IMUDoc.CalculateAccelerationOrientationVariables(new List<int[]>() { new int[] { 2, 3, 1 } });
            }

            // get accelerations synchronized
            var pAccelGCS = IMUDoc.GetSynchronizedVariable(CsGlobals.sCWlAcceleration_GCS, filterCutOff: filterCutOff);
            // extracts rotations from documents
            var pRotGCS = pelvis.GetVariableByNameEx("");

            Global.conLogExt("[2] Recieved synchronized Variables. Starting...");

            Global.conLogExt("[3] Done");
        }

        #endregion

        #region IMU: SELECT FOOT_INSOLE

        /// <summary>
        /// Selects the foot insoles and the pelvis orientation of the document.
        /// </summary>
        /// <param name="pDoc">Current document</param>
        /// <param name="pPelvis">The Pelvis IMU sensor</param>
        /// <param name="startIdx">The start index for sensor detection (only relevant for multitral assessment: generic run / gait analysis)</param>
        /// <param name="endIdx">The end index for sensor detection (only relevant for multitral assessment: generic run / gait analysis)</param>
        /// <exception cref="PelvisIdentificationException">Could not identify pelvis sensor!</exception>
        /// <exception cref="PelvisIdentificationException">Pelvis sensor information missing...cannot move on</exception>
        private void Select_Foot_Insoles(IDocument pDoc, WlSensor pPelvis, int startIdx,
            int endIdx)
        {
            if (Side == Side.Missing)
            {
                // A side must be assigned before foot sensors can be chosen.
                throw new UnassignedSupportException(Properties.Resources.msgWarning);
            }

            // get identifier for each input
            string sFoot_Insole_1 = CsGlobals.sCWlInertiaMeasurement + "(" + _doc.WirelessSensors[0]?.Name + ")";
            string sFoot_Insole_2 = CsGlobals.sCWlInertiaMeasurement + "(" + _doc.WirelessSensors[1]?.Name + ")";
            string sOrientation = CsGlobals.sCWlPoseComponents_EA + "(" + _pelvis + ")";

            // run if identifiers do not exist (i.e. variables missing)
            if (!PrepareForHSTSDetection(this._doc, new List<string>() { sFoot_Insole_1, sFoot_Insole_2, sOrientation }))
                return;

            // get orientation variable     
            var pelvisIMUVar = this._doc?.GetVariableByNameEx(CsGlobals.sCWlPoseComponents_EA, this._pelvis, useCaches: false);
            if (pelvisIMUVar == null)
            {
                throw new PelvisIdentificationException("Could not identify pelvis sensor!");
            }

            // get foot insoles (both left & right)
            var footVar1 = _doc.GetVariableByNameEx(sFoot_Insole_1, useCaches: false);
            var footVar2 = _doc.GetVariableByNameEx(sFoot_Insole_2, useCaches: false);
            if (footVar1 == null || footVar2 == null)
            {
                throw new PelvisIdentificationException("Pelvis sensor information missing...cannot move on");
            }

            // The pelvis comes first, then the two feet, as the input order for NormalizeTime.
            var asCol = new List<CVariable>() { pelvisIMUVar, footVar1, footVar2 };

            // set data
            this._doc?.CalculateAccelerationOrientationVariables();

            // normalize time if necessary
            for (int i = 0; i < 3; i++)
            {
                // Normalisation runs only while the first time sample is above zero, and the check
                // is repeated up to three times.
                if (_doc.WirelessSensors[0].GyroscopeData.XValue(0) > 0)
                {
                    NormalizeTime(asCol, startIdx, endIdx, useCaches: false);
                }
            }

            // set sample time
            float fSamplTimeInMs = (float)(_doc.WirelessSensors[0].GyroscopeData.XValue(1) -
                                    _doc.WirelessSensors[0].GyroscopeData.XValue(0)) * 1000f;

            // get both body-segment-frames
            WlSensor leftSensor = (WlSensor)_doc!.WirelessSensors[2];
            WlSensor rightSensor = (WlSensor)_doc!.WirelessSensors[_doc.WirelessSensors.Count - 1];

            // acceleration shape
            _footInsoles0 = (CWlInertialVar)_doc.GetVariableByNameEx(sFoot_Insole_1);
            _footInsoles1 = (CWlInertialVar)_doc.GetVariableByNameEx(sFoot_Insole_2);

            // pelvis orientation
            _orientation = this.CalculatePelvisOrientation();
        }


        #endregion

        #endregion

    }


}
