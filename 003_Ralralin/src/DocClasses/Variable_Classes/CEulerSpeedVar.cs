using System;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// CEulerSpeedVar: "Euler speed" variable, either speed or acceleration
    /// </summary>
    public class CEulerSpeedVar : CEulerParamVar
    {
        /// <summary>
        /// Values stored in SpeedOrAcc: kSpeed gives an angular speed, kAccelerate an angular
        /// acceleration. Both the formula exponent and the calibration factor are chosen from this
        /// value.
        /// </summary>
        public const short kSpeed = 0;
        public const short kAccelerate = 1;

        /// <summary>
        /// The angle unit type:
        /// </summary>
        protected short AngleUnit = 0;

        /// <summary>
        /// is it a speed or an angular acceleration
        /// </summary>
        public short SpeedOrAcc = kSpeed;

        /// <summary>
        /// The used axis
        /// </summary>
        public short Axis = 0;		//0->X, 1->Y, 2->Z

        /// <summary>
        /// The expression used to calculate the Euler Speed
        /// </summary>
        private CEulerParamVar[] wEulerParams = null;			//used if Definition == "formula"

        /// <summary>
        /// Both tables are indexed by AngleUnit, so AngleUnit must stay within 0..2 or
        /// GetUnitBaseName throws an IndexOutOfRangeException.
        /// </summary>
        private static string[] KSPEEDNAME  = {"Dg/sec","Rd/sec","Grad/sec"};
        private static string[] KACCNAME    = {"Dg/sec/sec","Rd/sec/sec","Grad/sec/sec"};

        private double[] angularSpeeds = null;

        /// <summary>
        /// Xml representation of a [CEulerSpeedVar]
        /// </summary>
        public const string XmlElem_CEulerSpeedVar = "CEulerSpeedVar";

        /// <summary>
        /// Make a deep copy of the current instance
        /// </summary>
        /// <returns>
        /// new [CEulerSpeedVar] instance
        /// </returns>
        public override CVariable Copy()
        {
            // The clone is built empty and then filled through Copy(CVariable), so it gets the
            // same reset of cached formula state.
            CEulerSpeedVar hisVar = new CEulerSpeedVar();
            hisVar.Copy(this);
            return hisVar;
        }

        /// <summary>
        /// Copy the [aVariable] settings to the current instance
        /// </summary>
        /// <param name="aVariable">
        /// Model [CEulerSpeedVar]
        /// </param>
        public override void Copy(CVariable aVariable)
        {
            base.Copy(aVariable);
            if ( aVariable is CEulerSpeedVar)
            {
                CEulerSpeedVar hisVar = aVariable as CEulerSpeedVar;
                AngleUnit = hisVar.AngleUnit;
                SpeedOrAcc = hisVar.SpeedOrAcc;
                Axis = hisVar.Axis;
                // The formula variables and cached speeds are not shared with the source. They are
                // rebuilt on demand by SetupEulerSpeedVar, because they hold a reference to this
                // instance's document.
                wEulerParams = null;
                angularSpeeds = null;
            }
        }

        /// <summary>
        ///  Always returns the base name of the variable unit.
        /// </summary>
        /// <returns></returns>
        public override string GetUnitBaseName()
        {
            // Any SpeedOrAcc value other than kSpeed is treated as an acceleration here.
            if (SpeedOrAcc == kSpeed)
                return KSPEEDNAME[AngleUnit];
            else
                return KACCNAME[AngleUnit];
        }

        /// <summary>
        /// Set the angle unit 
        /// </summary>
        /// <param name="aUnit"></param>
        public void SetAngleUnit(short aUnit)
        {
            // No range check is done here. A value outside 0..2 breaks GetUnitBaseName, and
            // IN_SOMD applies no conversion for it.
            AngleUnit = aUnit;
        }
		
        /// <summary>
        /// Get the current angle unit
        /// </summary>
        /// <returns></returns>
        public short GetAngleUnit()
        {
            return AngleUnit;
        }

        /// <summary>
        /// Initialize a new var with a default acquired source 
        /// The var is not available and need to be set up later !!
        /// </summary>
        public override void InitVar()
        {
            base.InitVar();
            // New variables start as formulas, so prepvar and Calvar go through
            // SetupEulerSpeedVar.
            Definition = kFormulaDef;
            SetUnitBaseName("Dg/sec");
        }

        /// <summary>
        /// Rebuild the members wEulerParams to compute the angular velocity
        /// when Action = kSpeedAction && propType = kFormulaDef
        /// </summary>
        private void SetupEulerSpeedVar(int nbParams, int lastFrame)
        {
            // An invalid axis or a non-formula definition only clears the cache. The rebuild below
            // still runs and indexes EulerFunctionNamesByAxis with Axis.
            if (Definition != kFormulaDef || Axis < kXAxis || Axis > kZAxis)
            {
                wEulerParams = null;
            }

            // The frame flag feeds the rebuild test below. X in frame coordinates, and Z
            // otherwise, always force a rebuild.
            bool inFrameCoord = IsGlocalOrLocal();

            // The exponent is 1 for speed and 2 for acceleration. It is used for both the
            // parameter power and the $deltat power in the formula.
            int speed_acc_multiplier = 1;
            switch (SpeedOrAcc)
            {
            case kSpeed:
                speed_acc_multiplier = 1;
                break;
            case kAccelerate:
                speed_acc_multiplier = 2;
                break;
            }

            // Rebuild when there is no cache, when the count changed, or when this variable's own
            // prepvar reports non-zero. Note that prepvar in formula mode calls back into this
            // method.
            if ((wEulerParams == null) ||
                (wEulerParams.Length != nbParams) ||
                (prepvar(nbParams, lastFrame, out _, out _) != 0) ||
               ((inFrameCoord == true) && (Axis == kXAxis)) ||
               ((inFrameCoord == false) && (Axis == kZAxis)))
            {
                wEulerParams = new CEulerParamVar[nbParams];
                // The temporary array only exists so that the formulas can be parsed and their
                // memory allocated. The variables are removed from it again below.
                CVarArray vv = new CVarArray(wEulerParams, CVarArray.kTotSize + 1);
                String name;
                for (int i = 0; i < nbParams; i++)
                {
                    wEulerParams[i] = new CEulerParamVar();
                    name = "t_eparam" + IntToStr(i);
                    wEulerParams[i].SetObjName(name);
                    wEulerParams[i].Param = i;
                    wEulerParams[i].Definition = this.Definition;
                    wEulerParams[i].document = this.document;
                    wEulerParams[i].inLocalCoordinateSystem = this.inLocalCoordinateSystem;
                    vv.InsertVar(i, name, wEulerParams[i], false);
                    // InputFormula is set to empty before the real text, so the setter always sees
                    // a change.
                    wEulerParams[i].InputFormula = "";
                    // Example with name t_eparam0 and acceleration:
                    // "pow(t_eparam0,2)*f(t_eparam0)/pow($deltat,2)", where f is the axis function
                    // name.
                    wEulerParams[i].InputFormula = string.Format("pow({0},{1})*{2}({0})/pow($deltat,{1})", name, speed_acc_multiplier, EulerFunctionNamesByAxis[Axis]);
                }
                // This must run before PrepareMemory, so that every keyword in the formulas is
                // resolved first.
                CBaseModel.CheckVarsForKeywords(vv);

                //must set the local memory here,
                //to be sure each var has allocated its memory
                vv.PrepareMemory();

                //remove the added variables from the object
                for (int i = 0; i < nbParams; i++)
                {
                    // Removing the variables from vv leaves wEulerParams as the only owner.
                    vv.RemoveVariable(wEulerParams[i]);
                }

                // Cached speeds are tied to the old formulas, so they are dropped on every
                // rebuild.
                angularSpeeds = null;
            }
        }

        /// <summary>
        /// Make the necessary conversions to use the variable in memory.
        /// If output in another unit than the internal unit is required (f.ex. AngleUnit), one must override this method in the descendant class.
        /// When overriding, one can call this "base"-function to do the "normal" work.
        /// </summary>
        /// <param name="usage"></param>
        public override void SetUpUse(bool usage)
        {
            // Joint variables never take the base unit conversion.
            base.SetUpUse(usage && (!IsJointAVar()));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="P"></param>
        /// <param name="D"></param>
        public override void IN_SOMD(int P, int D = -1)
        {
            // Unused variables are not computed, and OnCalculationDone is not raised for them.
            if (!m_bUsed)
                return;

            // Waits at most 4 s for the protection event, then continues whether or not it was
            // signalled.
            m_pProtectionEvent.WaitOne(4000);

            m_bCompletelyCalculated = false;

            // A negative P is passed to ComputeSample as it is. Otherwise the loop covers exactly
            // the single sample P.
            if (P < 0)
                ComputeSample(P);
            else
            {
                for (int i = Math.Max(0, P); i <= P; i++)
                    ComputeSample(i);
            }

            CancelRecalc = false;

            // Example: at 100 Hz with r_deltat = 0.01, the factor is 0.01 for speed and 0.0001 for
            // acceleration. It is then multiplied by the unit conversion for AngleUnit 1 or 2.
            m_dLocalCalibrationFactor = 1 * r_deltat;
            switch (SpeedOrAcc)
            {
                case kSpeed:
                    break;
                case kAccelerate:
                    m_dLocalCalibrationFactor = r_deltat * r_deltat;
                    break;
            } // other cases cannot happen
            switch (AngleUnit)
            {
                case 1: m_dLocalCalibrationFactor *= CCalibration.DG2RD; break;
                case 2: m_dLocalCalibrationFactor *= CCalibration.DG2GRAD; break;
            }
            // The completion flag is raised and the event is set before OnCalculationDone, so
            // handlers see a finished state.
            m_bCompletelyCalculated = true;
            m_pProtectionEvent.Set();
            OnCalculationDone();
        }

        public override void M_SOM_D(int index)
        {
            base.M_SOM_D(index);
            double valeur;
            // When Calvar fails, the stored sample is left unchanged.
            bool b = Calvar(index, out valeur);
            if (!b)
                return;

            if (!CancelRecalc)
            {
                // During a cancel, the current m_FlValue is stored instead of a scaled result.
                SetVarValue(index, valeur * m_dLocalCalibrationFactor);
            }
            else
            {
                SetVarValue(index, m_FlValue);
            }
        }

        /// <summary>
        /// prepvar
        /// </summary>
        /// <param name="P"></param>
        /// <param name="D"></param>
        /// <param name="PS"></param>
        /// <param name="DS"></param>
        /// <returns></returns>
        public override int prepvar(int P, int D, out int PS, out int DS)
        { 
            // Non-formula and non-Relement definitions pass P and D through unchanged and report
            // success.
            switch (Definition) 
            { 
                case kRelementDef:
                    
                    if (IsAngularVarAtKomodROI() ) 
                    { 
                        // is it a speed or an acceleration
                        var speed_acc_multiplier = 1;
                        switch (SpeedOrAcc) 
                        {
                            case kSpeed: speed_acc_multiplier = 1; break;
                            case kAccelerate: speed_acc_multiplier = 2; break;
                        }
                        return prepvar_CalulationAngularSpeedVar(P, D, out PS, out DS, speed_acc_multiplier);
                    }
                    else
                        return base.prepvar(P, D, out PS, out DS);
                case kFormulaDef: 
                    {
                        // rebuild the expression (just in case) 
                        SetupEulerSpeedVar(totlength, D);
                        // Only the first formula parameter decides the return value.
                        int retval = wEulerParams[0].prepvar(P, D, out _, out _);

                        PS = ComputePS(P);
                        DS = ComputeDS(D);
                        return retval;
                    }
                default: 
                    PS = P;
                    DS = D;
                    return 0; 
            }
        }

        public override bool Calvar(int index, out double valeur)
        {
            valeur = 0;

            // settotalvalue runs before the cancel check, so totalvalue is updated even when the
            // calculation is then abandoned.
            settotalvalue(index);

            //note: very important to check AutomatematicallyDeconnectedWithCrash and not IsAutomathematicallyDeconnected !!!
            if (!AutomatematicallyDeconnectedWithCrash && CancelRecalc)
                return false;

            switch (Definition)
            {
                case kRelementDef:
                    if (IsAngularVarAtKomodROI())
                    {
                        return RelementParamCalvarSetup(index, 0, out valeur);
                    }else
                        return Calvar(index, ref totalvalue, m_Body, Axis);
                case kFormulaDef:
                    try
                    {
                        // The -1 passed as lastFrame is forwarded to prepvar inside the rebuild
                        // test.
                        SetupEulerSpeedVar(totlength, -1);
                        return wEulerParams[0].Calvar(index, out valeur);
                    }
                    catch (Exception)
                    {
                        // Rethrown unchanged. The try block adds no handling.
                        throw;
                    }
            }
            // Definitions other than Relement and formula report success with a value of 0.
            return true;
        }

        /// <summary>
        /// Read the variable from disk
        /// </summary>
        /// <param name="stream"></param>
        public override void GetFrom(CSagaFile stream)
        {
            // clear al variables to be shure to reinitalize them
            // ALSO IF THESE VARIABLES ARE PARTS OF A BIGGER CLASS !!!!
            AngleUnit = 0;
            // Fields are reset first, so that a short or failed read leaves defaults rather than
            // stale values.
            SpeedOrAcc = 0;
            Axis = 0;
            wEulerParams = null;

            //redefine the lenght header
            stream.Pos = 0;
            int curPos = (int)stream.Pos;
            int lng = stream.ReadInt((int)VarType.LENGHT__TYPE);

            // The base reads the shared header. The three shorts below must follow in this exact
            // order: unit, then speed/acc, then axis.
            base.GetFrom(stream);

            //read the private variables
            curPos = (int)stream.Pos;

            AngleUnit = stream.ReadShort((int)VarType.ANGLE_UNIT_TYPE);
            SpeedOrAcc = stream.ReadShort((int)VarType.SPEED_OR_ACC_TYPE);
            Axis = stream.ReadShort((int)VarType.AXIS_TYPE);

            // A trailing error marker is expected. If it is missing, the stream steps back 4 bytes
            // so the next reader still sees those bytes.
            stream.ReadInt((int)CSagaFile.kERROR_TYPE);
            if (stream.LastError != 0)
                stream.Pos = ((int)stream.Pos) - 4;
        }

        #region XML-functions
        /// <summary>
        /// The base keys are registered first. Only this class's element and attribute names are
        /// added here.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            CEulerParamVar.CompleteDictionary(dictionary);
            
            dictionary.AddKeys(new string[]
            {
                XmlElem_CEulerSpeedVar,

                VarType.ANGLE_UNIT_TYPE,
                VarType.SPEED_OR_ACC_TYPE,
                VarType.AXIS_TYPE
            });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);

            //read the private variables
            AngleUnit = (short)reader.GetIntAttribute(VarType.ANGLE_UNIT_TYPE);
            // Values are cast to short with no range check, so a bad AngleUnit surfaces later in
            // GetUnitBaseName.
            SpeedOrAcc = (short)reader.GetIntAttribute(VarType.SPEED_OR_ACC_TYPE);
            Axis = (short)reader.GetIntAttribute(VarType.AXIS_TYPE);
        }


        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);

            // Own settings go into a child element written after the base content, and LoadFromXml
            // reads them as attributes.
            writer.WriteStartElement(XmlElem_CEulerSpeedVar);
            {
                writer.WriteAttribute(VarType.ANGLE_UNIT_TYPE, (int)(uint)AngleUnit);
                writer.WriteAttribute(VarType.SPEED_OR_ACC_TYPE, (int)(uint)SpeedOrAcc);
                writer.WriteAttribute(VarType.AXIS_TYPE, (int)(uint)Axis);
            }
            writer.WriteEndElement(); //XmlElem_CEulerSpeedVar
        }
        #endregion
    }
}
