/*
 * Fills gaps in a sensor's pose sequence, where a gap is a run of poses flagged PoseLost. Process
 * scans the poses for each gap. For every gap with valid poses on both sides that is within the
 * width limit, InterpolateHole fits the chosen component (coordinates, speeds, accelerations or
 * quaternion parts) through document line variables and writes the fitted values back into the
 * lost poses. GetCv looks up or creates those line variables per sensor and component in the
 * document's LineVarList, after the ones from this instance's previous run have been removed from
 * that list. Results and errors pass through the shared static Var.varComputingStruct and Var.Err,
 * and _Degre serves as the degree loop counter during a run.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using VELDENOR;
using System;
using System.Collections.Generic;

namespace Ralralin.WirelessSensor
{
    public class WlPosesInterpolator
    {
        public enum ComponentTypes { Coordinates, Speeds, Accelerations, Quaternions }
        WlSensor _Sensor;
        IDocument _Doc;
        List<WlPose> _Poses;
        CWlInertialVar _cvX;
        CWlInertialVar _cvY;
        CWlInertialVar _cvZ;
        CWlInertialVar _cvW;

        /// <summary>
        /// Selects which pose fields are fitted and written; CreateComponentVars reads it once at
        /// the start of each Process run.
        /// </summary>
        ComponentTypes _ComponentType;

        /// <summary>
        /// SmoothRequired takes precedence when both are set; with neither set, InterpolateHole
        /// fits only degree 1 and leaves the lost poses unchanged.
        /// </summary>
        bool _Interpolate;
        bool _SmoothRequired;
        bool _MarkPosesAsNotLost;
        bool _SlerpQuaternion;



        public WlPosesInterpolator(IDocument doc, WlSensor sensor)
        {
            _Doc = doc;
            _Sensor = sensor;
        }


        public ComponentTypes ComponentType { get => _ComponentType; set => _ComponentType = value; }
        public bool Interpolate { get => _Interpolate; set => _Interpolate = value; }
        public bool SmoothRequired { get => _SmoothRequired; set => _SmoothRequired = value; }
        public float MaxHoleDuration { get => _MaxHoleDuration; set => _MaxHoleDuration = value; }
        public int MaxHoleWidth { get => _MaxHoleWidth; set => _MaxHoleWidth = value; }
        public int Degre { get => _Degre; set => _Degre = value; }
        /// <summary>
        /// Counts every gap found in the last run, including gaps skipped at the edges or for
        /// width, but not a gap whose fit failed and stopped the run.
        /// </summary>
        public int HoleCount { get => _HoleCount; }
        public bool MarkPosesAsNotLost { get => _MarkPosesAsNotLost; set => _MarkPosesAsNotLost = value; }
        public bool SlerpQuaterion { get => _SlerpQuaternion; set => _SlerpQuaternion = value; }

        float _MaxHoleDuration;
        int _MaxHoleWidth;
        int _Degre;

        int _HoleCount;
        /// <summary>
        /// Index of the first lost pose of the current gap; _EndingCompletePoseIndex is the first
        /// valid pose after it (or Count), so the gap is the half-open range between them.
        /// </summary>
        int _StartingUnCompletePoseIndex;
        int _EndingCompletePoseIndex;
        /// <summary>
        /// Becomes the block width of the component variables when the sensor's data format lacks
        /// that component.
        /// </summary>
        int _PosesCountWithData;

        public void Process()
        {
            // Works on the sensor's own pose list, so filled values and cleared flags are visible
            // to everything that holds that list.
            _Poses = _Sensor.Poses;
            _HoleCount = 0;

            _PosesCountWithData = 0;
            foreach (WlPose pose in _Poses)
                if (!pose.PoseLost) _PosesCountWithData++;

            // Removal must come first: it relies on the variables kept from the previous run, and
            // CreateComponentVars then overwrites those references.
            RemoveComponentVars();
            CreateComponentVars();

            // InterpolateHole uses _Degre as its loop counter, so the requested maximum is saved
            // here and restored at the end.
            int degreMax = _Degre;
            _StartingUnCompletePoseIndex = 0;
            do
            {
                // Search the beginning of the next hole
                while (_StartingUnCompletePoseIndex < _Poses.Count && !_Poses[_StartingUnCompletePoseIndex].PoseLost)
                    _StartingUnCompletePoseIndex++;
                // No lost pose remains past this point, so the scan ends.
                if (_StartingUnCompletePoseIndex >= _Poses.Count) break;

                // Search the end of the hole
                _EndingCompletePoseIndex = _StartingUnCompletePoseIndex;
                while (_EndingCompletePoseIndex < _Poses.Count && _Poses[_EndingCompletePoseIndex].PoseLost)
                    _EndingCompletePoseIndex++;

                // Example: with 10 poses and poses 3, 4 and 5 lost, start is 3, end is 6 and the
                // width is 3; the gap is filled when MaxHoleWidth is 0 or less, or at least 3.
                int holeWidth = _EndingCompletePoseIndex - _StartingUnCompletePoseIndex;
                // Holes at the beginning or at the end of the recording cannot be interpolated
                if (_StartingUnCompletePoseIndex > 0 && _EndingCompletePoseIndex < _Poses.Count && (MaxHoleWidth <= 0 || holeWidth <= MaxHoleWidth))
                {
                    // A failed fit stops the whole run, leaving later gaps and their flags
                    // untouched.
                    if (!InterpolateHole(degreMax)) break;
                }
                else if (MarkPosesAsNotLost)
                {
                    // Edge gaps and gaps that are too wide keep their old values; only their lost
                    // flags are cleared.
                    for (int i = _StartingUnCompletePoseIndex; i < _EndingCompletePoseIndex; i++)
                        _Poses[i].PoseLost = false;
                }

                _HoleCount++;
                // Resumes the scan at the first valid pose after the gap.
                _StartingUnCompletePoseIndex = _EndingCompletePoseIndex;
            }
            while (true);

            _Degre = degreMax;
        }

        /// <summary>
        /// Returns the first variable in LineVarList whose properties name this sensor's number and
        /// the given component. Only when none exists is a new line variable made through
        /// OnePropertiesRepository.AddVar, named after the component, and appended. Every entry is
        /// cast to CWlInertialVar and WirelessLineProperties, so the list must hold only such
        /// entries.
        /// </summary>
        CWlInertialVar GetCv(WlPoseComponents compo)
        {
            foreach (CWlInertialVar cvar in _Doc.LineVarList)
            {
                if (((WirelessLineProperties)cvar.One_Properties).WlSensorIOrigin == _Sensor.Number && ((WirelessLineProperties)cvar.One_Properties).WlMeasureType == compo)
                    return cvar;
            }
            CWlInertialVar cv = (CWlInertialVar)OnePropertiesRepository.AddVar(_Doc, EType.Line, compo.ToString(),
                        new WirelessLineProperties(_Sensor.Number, compo));

            _Doc.LineVarList.Add(cv);
            return cv;
        }

        /// <summary>
        /// Compares references, so it counts only the exact variable objects this instance kept
        /// from its previous run.
        /// </summary>
        int CountComponentVars()
        {   // return the number of variables of the processed component of the sensor
            int n = 0;
            foreach (var cvar in _Doc.LineVarList)
            {
                if (cvar == _cvX || cvar == _cvY || cvar == _cvZ || cvar == _cvW)
                    n++;
            }
            return n;
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift entries that are still to be checked.
        /// </summary>
        void RemoveComponentVars()
        {
            if (CountComponentVars() == 0) return;

            for (int i = _Doc.LineVarList.Count - 1; i >= 0; i--)
                if (_Doc.LineVarList[i] == _cvX || _Doc.LineVarList[i] == _cvY || _Doc.LineVarList[i] == _cvZ || _Doc.LineVarList[i] == _cvW)
                    _Doc.LineVarList.RemoveAt(i);

        }

        /// <summary>
        /// Coordinates only fetch the variables. The other three types also set this sensor's bit
        /// in the document's WirelessFlag when the sensor's used format includes that component;
        /// otherwise they clear the bit and set each variable's block width to the count of poses
        /// with data.
        /// </summary>
        private void CreateComponentVars()
        {
            switch (this._ComponentType)
            {
                case ComponentTypes.Coordinates:
                    _cvX = GetCv(WlPoseComponents.X);
                    _cvY = GetCv(WlPoseComponents.Y);
                    _cvZ = GetCv(WlPoseComponents.Z);
                    break;
                case ComponentTypes.Speeds:
                    _cvX = GetCv(WlPoseComponents.VX);
                    _cvY = GetCv(WlPoseComponents.VY);
                    _cvZ = GetCv(WlPoseComponents.VZ);
                    if ((((WlSensorDatas)_Sensor.Datas).WlDataUsedFormat & WlSensorDataUsedFormats.WlSensorDataUsedFormat_Vectors) == 0)
                    {
                        _cvX.BlockWidth = this._PosesCountWithData;
                        _cvY.BlockWidth = this._PosesCountWithData;
                        _cvZ.BlockWidth = this._PosesCountWithData;
                        // The bit is the base value shifted left by the sensor number; for
                        // example, sensor Number 2 with the Speeds base 0x2000 gives 0x8000.
                        _Doc.WirelessFlag &= ~(0x2000U << this._Sensor.Number);
                    }
                    else _Doc.WirelessFlag |= 0x2000U << this._Sensor.Number;
                    break;
                case ComponentTypes.Accelerations:
                    _cvX = GetCv(WlPoseComponents.AX);
                    _cvY = GetCv(WlPoseComponents.AY);
                    _cvZ = GetCv(WlPoseComponents.AZ);
                    if ((((WlSensorDatas)_Sensor.Datas).WlDataUsedFormat & WlSensorDataUsedFormats.WlSensorDataUsedFormat_Acceleration) == 0)
                    {
                        _cvX.BlockWidth = this._PosesCountWithData;
                        _cvY.BlockWidth = this._PosesCountWithData;
                        _cvZ.BlockWidth = this._PosesCountWithData;
                        _Doc.WirelessFlag &= ~(0x1000U << this._Sensor.Number);
                    }
                    else _Doc.WirelessFlag |= 0x1000U << this._Sensor.Number;
                    break;
                case ComponentTypes.Quaternions:
                    _cvX = GetCv(WlPoseComponents.QX);
                    _cvY = GetCv(WlPoseComponents.QY);
                    _cvZ = GetCv(WlPoseComponents.QZ);
                    _cvW = GetCv(WlPoseComponents.QW);
                    if ((((WlSensorDatas)_Sensor.Datas).WlDataUsedFormat & WlSensorDataUsedFormats.WlSensorDataUsedFormat_Quaternions) == 0)
                    {
                        _cvX.BlockWidth = this._PosesCountWithData;
                        _cvY.BlockWidth = this._PosesCountWithData;
                        _cvZ.BlockWidth = this._PosesCountWithData;
                        _cvW.BlockWidth = this._PosesCountWithData;
                        _Doc.WirelessFlag &= ~(0x100U << this._Sensor.Number);
                    }
                    else _Doc.WirelessFlag |= 0x100U << this._Sensor.Number;
                    break;
            }
        }

        /// <summary>
        /// Compute Degre from 1 to i_degreMax and fill the current hole
        /// </summary>
        private bool InterpolateHole(int i_degreMax)
        {
            double origine, b;
            int start = _StartingUnCompletePoseIndex;
            int end = _EndingCompletePoseIndex;

            // The fit origin is the index of the first lost pose.
            origine = (double)start;
            // Each degree from 1 to the maximum refits and rewrites the same poses, so the values
            // left in the poses come from the last degree reached.
            for (_Degre = 1; _Degre <= i_degreMax; _Degre++)
            {
                switch (ComponentType)
                {
                    case ComponentTypes.Coordinates:
                        // For a gap at indices 3 to 5 (start 3, end 6), these calls pass 2 for end
                        // - start - 1, 4.0 for both range values and 3.0 as origin; each component
                        // writes its result into its own field of the shared
                        // Var.varComputingStruct.
                        _cvX.ComputeCoefsD(false, start, out Var.varComputingStruct.Vx, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        _cvY.ComputeCoefsD(false, start, out Var.varComputingStruct.Vy, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        _cvZ.ComputeCoefsD(false, start, out Var.varComputingStruct.Vz, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        break;
                    case ComponentTypes.Speeds:
                        _cvX.ComputeCoefsD(false, start, out Var.varComputingStruct.Vx, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        _cvY.ComputeCoefsD(false, start, out Var.varComputingStruct.Vy, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        _cvZ.ComputeCoefsD(false, start, out Var.varComputingStruct.Vz, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        break;
                    case ComponentTypes.Accelerations:
                        _cvX.ComputeCoefsD(false, start, out Var.varComputingStruct.Vx, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        _cvY.ComputeCoefsD(false, start, out Var.varComputingStruct.Vy, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        _cvZ.ComputeCoefsD(false, start, out Var.varComputingStruct.Vz, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        break;
                    case ComponentTypes.Quaternions:
                        _cvX.ComputeCoefsD(false, start, out Var.varComputingStruct.Vx, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        _cvY.ComputeCoefsD(false, start, out Var.varComputingStruct.Vy, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        _cvZ.ComputeCoefsD(false, start, out Var.varComputingStruct.Vz, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        _cvW.ComputeCoefsD(false, start, out Var.varComputingStruct.Vw, out b, end - start - 1, 0.0, (double)(end - start) + 1.0, 0.0, (double)(end - start + 1), origine);
                        break;
                }

                for (int i2 = start; i2 < end; i2++)
                {
                    WlPose pose = _Poses[i2];
                    // Smoothing runs qIlnT26qpi for each component at this pose, with the current
                    // degree and the negative offset i2 - end, before reading the value back with
                    // getI.
                    if (SmoothRequired)
                    {
                        switch (ComponentType)
                        {
                            case ComponentTypes.Coordinates:
                                _cvX.qIlnT26qpi(_cvX, i2, _Degre, i2 - end, origine);
                                _cvY.qIlnT26qpi(_cvY, i2, _Degre, i2 - end, origine);
                                _cvZ.qIlnT26qpi(_cvZ, i2, _Degre, i2 - end, origine);
                                pose.Coordinates = new VectorD(_cvX.getI(i2), _cvY.getI(i2), _cvZ.getI(i2));
                                break;
                            case ComponentTypes.Speeds:
                                _cvX.qIlnT26qpi(_cvX, i2, _Degre, i2 - end, origine);
                                _cvY.qIlnT26qpi(_cvY, i2, _Degre, i2 - end, origine);
                                _cvZ.qIlnT26qpi(_cvZ, i2, _Degre, i2 - end, origine);
                                pose.VX = (float)_cvX.getI(i2);
                                pose.VY = (float)_cvY.getI(i2);
                                pose.VZ = (float)_cvZ.getI(i2);
                                break;
                            case ComponentTypes.Accelerations:
                                _cvX.qIlnT26qpi(_cvX, i2, _Degre, i2 - end, origine);
                                _cvY.qIlnT26qpi(_cvY, i2, _Degre, i2 - end, origine);
                                _cvZ.qIlnT26qpi(_cvZ, i2, _Degre, i2 - end, origine);
                                pose.AccX = _cvX.getI(i2);
                                pose.AccY = _cvY.getI(i2);
                                pose.AccZ = _cvZ.getI(i2);
                                break;
                            case ComponentTypes.Quaternions:
                                _cvX.qIlnT26qpi(_cvX, i2, _Degre, i2 - end, origine);
                                _cvY.qIlnT26qpi(_cvY, i2, _Degre, i2 - end, origine);
                                _cvZ.qIlnT26qpi(_cvZ, i2, _Degre, i2 - end, origine);
                                _cvW.qIlnT26qpi(_cvW, i2, _Degre, i2 - end, origine);
                                // The four values are passed in W, X, Y, Z order and stored as a
                                // new quaternion object, so no other pose shares it.
                                pose.SetOrientation(new QuaternionD(_cvW.getI(i2), _cvX.getI(i2), _cvY.getI(i2), _cvZ.getI(i2)));
                                break;
                        }
                        pose.PoseLost = false;
                    }
                    else if (Interpolate)
                    {
                        // Plain interpolation reads each value with getI directly, without the
                        // qIlnT26qpi step.
                        switch (ComponentType)
                        {
                            case ComponentTypes.Coordinates:
                                pose.Coordinates = new VectorD(_cvX.getI(i2), _cvY.getI(i2), _cvZ.getI(i2));
                                break;
                            case ComponentTypes.Speeds:
                                pose.VX = (float)_cvX.getI(i2);
                                pose.VY = (float)_cvY.getI(i2);
                                pose.VZ = (float)_cvZ.getI(i2);
                                break;
                            case ComponentTypes.Accelerations:
                                pose.AccX = _cvX.getI(i2);
                                pose.AccY = _cvY.getI(i2);
                                pose.AccZ = _cvZ.getI(i2);
                                break;
                            case ComponentTypes.Quaternions:
                                pose.SetOrientation(new QuaternionD(_cvW.getI(i2), _cvX.getI(i2), _cvY.getI(i2), _cvZ.getI(i2)));
                                break;
                        }
                        pose.PoseLost = false;
                    }

                    // A negative error code stops filling this gap at the current pose; the poses
                    // after it keep their values and flags for this degree.
                    if (Var.Err.Errno < 0)
                        break;
                }
                // Error -9 ends the degree loop; other negative codes only cut the pose loop
                // short, and the next degree is still tried.
                if ((!Interpolate && !SmoothRequired) || Var.Err.Errno == -9)
                    break;
            }
            // Error -9 shows a message tagged LSQ and -9999 fails silently; both make Process
            // stop. Any other code, negative ones included, reports success.
            switch (Var.Err.Errno)
            {
                case -9:
                    Var.Err.Message_DisplayT("LSQ", Var.Err.Errelem, 0U);
                    return false;
                case -9999:
                    return false;
            }
            return true;
        }
    }
}
