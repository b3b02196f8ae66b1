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
        /// acceleration: the speed differentiated once more.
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
        /// The Euler parameters e0..e3 of the segment, the speed is computed from
        /// </summary>
        private CEulerParamVar[] wEulerParams = null;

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
                UseOffset = hisVar.UseOffset;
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
            // the values are given in degrees for it.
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
            SetUnitBaseName("Dg/sec");
            // The unit chosen in the editor, when it names one.
            short unit = VarUnits.AngleTypeOf(((CVariable)this).Unit);
            if (unit >= 0)
                AngleUnit = unit;
            wEulerParams = null;
            SetupEulerSpeedVar(4, -1);
        }

        /// <summary>
        /// In offset mode the speed is counted from its value at the first sample it has.
        /// </summary>
        public bool UseOffset;

        /// <summary>
        /// The parts e1, e2, e3 of the Euler parameters are along x, y, z: they choose the Axis.
        /// </summary>
        public override CParameterSet ParameterSet
        {
            get { return CParameterSet.EulerParams[Axis + 1]; }
            set { if (value != null) Axis = (short)Math.Max(0, value.Index - 1); }
        }

        /// <summary>
        /// Rebuild the members wEulerParams: one variable for each Euler parameter e0..e3 of the
        /// segment of this variable's markers.
        /// </summary>
        private void SetupEulerSpeedVar(int nbParams, int lastFrame)
        {
            if ((wEulerParams == null) || (wEulerParams.Length != nbParams))
            {
                wEulerParams = new CEulerParamVar[nbParams];
                for (int i = 0; i < nbParams; i++)
                {
                    wEulerParams[i] = new CEulerParamVar();
                    wEulerParams[i].Copy(this);
                    wEulerParams[i].EulerParam = (short)i;
                    wEulerParams[i].InitVar();
                }

                // Cached speeds are tied to the old parameters, so they are dropped on every
                // rebuild.
                angularSpeeds = null;
            }
        }

        /// <summary>
        /// The Euler parameters at the sample index, on the side of q (q and -q are the same
        /// rotation).
        /// </summary>
        private bool GetEulerParams(int index, double[] q, double[] side)
        {
            double dot = 0.0;
            for (int i = 0; i < 4; i++)
            {
                if (!wEulerParams[i].Calvar(index, out q[i]))
                    return false;
                dot += side == null ? 0.0 : q[i] * side[i];
            }
            if (dot < 0.0)
                for (int i = 0; i < 4; i++)
                    q[i] = -q[i];
            return true;
        }

        /// <summary>
        /// The angular speed (radians a second) about Axis of the laboratory at the sample index:
        /// w = 2 (e0 de - de0 e + e x de), with the time derivatives de by central differences.
        /// </summary>
        private bool GetOmega(int index, out double omega)
        {
            omega = double.NaN;
            double[] q = new double[4], qm = new double[4], qp = new double[4], dq = new double[4];
            if (!GetEulerParams(index, q, null) || !GetEulerParams(index - 1, qm, q) || !GetEulerParams(index + 1, qp, q))
                return false;
            for (int i = 0; i < 4; i++)
                dq[i] = (qp[i] - qm[i]) * GetRate() / 2.0;
            int a = Axis + 1, b = (Axis + 1) % 3 + 1, c = (Axis + 2) % 3 + 1;
            omega = 2.0 * (q[0] * dq[a] - dq[0] * q[a] + q[b] * dq[c] - q[c] * dq[b]);
            return true;
        }

        /// <summary>
        /// The speed, or the acceleration, in radians, at the sample index.
        /// </summary>
        private bool ComputeSample(int index, out double valeur)
        {
            if (SpeedOrAcc != kAccelerate)
                return GetOmega(index, out valeur);
            valeur = double.NaN;
            if (!GetOmega(index - 1, out double before) || !GetOmega(index + 1, out double after))
                return false;
            valeur = (after - before) * GetRate() / 2.0;
            return true;
        }

        public override void SetUpUse(bool usage)
        {
            base.SetUpUse(usage);
        }

        /// <summary>
        /// Computes the samples P to D (only P when D is not given) into the cache Calvar reads.
        /// </summary>
        public override void IN_SOMD(int P, int D = -1)
        {
            // Unused variables are not computed.
            if (!Used)
                return;
            SetupEulerSpeedVar(4, D);
            for (int i = Math.Max(0, P); i <= Math.Max(P, D); i++)
                M_SOM_D(i);
        }

        public override void M_SOM_D(int index)
        {
            base.M_SOM_D(index);
            // When the value can't be computed, the stored sample is left unchanged.
            if (index < 0 || !ComputeValue(index, out double valeur))
                return;
            if (angularSpeeds == null || angularSpeeds.Length <= index)
            {
                int from = angularSpeeds == null ? 0 : angularSpeeds.Length;
                Array.Resize(ref angularSpeeds, Math.Max(index + 1, nbvaldyn));
                for (int i = from; i < angularSpeeds.Length; i++)
                    angularSpeeds[i] = double.NaN;
            }
            angularSpeeds[index] = valeur;
        }

        public override int prepvar(int P, int D, out int PS, out int DS)
        { 
            SetupEulerSpeedVar(4, D);
            return base.prepvar(P, D, out PS, out DS);
        }

        public override bool Calvar(int index, out double valeur)
        {
            if (angularSpeeds != null && index >= 0 && index < angularSpeeds.Length && !double.IsNaN(angularSpeeds[index]))
            {
                valeur = angularSpeeds[index];
                return true;
            }
            SetupEulerSpeedVar(4, -1);
            return ComputeValue(index, out valeur);
        }

        /// <summary>
        /// The value in the variable's unit, counted from the first sample's in offset mode.
        /// </summary>
        private bool ComputeValue(int index, out double valeur)
        {
            if (!ComputeSample(index, out valeur))
                return false;
            if (UseOffset)
            {
                for (int i = 0; i < index; i++)
                    if (ComputeSample(i, out double first))
                    {
                        valeur -= first;
                        break;
                    }
            }
            // From radians to the unit: degrees, radians or grads.
            switch (AngleUnit)
            {
                case 1: break;
                case 2: valeur *= 200.0 / Math.PI; break;
                default: valeur *= 180.0 / Math.PI; break;
            }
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

                VarType.ANGLE_UNIT_TYPE.ToString(),
                VarType.SPEED_OR_ACC_TYPE.ToString(),
                VarType.AXIS_TYPE.ToString(),
                "UseOffset"
            });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
            reader.ReadToFollowing(XmlElem_CEulerSpeedVar);

            //read the private variables
            AngleUnit = (short)reader.GetIntAttribute(VarType.ANGLE_UNIT_TYPE);
            // Values are cast to short with no range check, so a bad AngleUnit surfaces later in
            // GetUnitBaseName.
            SpeedOrAcc = (short)reader.GetIntAttribute(VarType.SPEED_OR_ACC_TYPE);
            Axis = (short)reader.GetIntAttribute(VarType.AXIS_TYPE);
            UseOffset = XmlConvert.ToBoolean(reader.GetAttribute("UseOffset") ?? "false");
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
                writer.WriteAttributeString("UseOffset", XmlConvert.ToString(UseOffset));
            }
            writer.WriteEndElement(); //XmlElem_CEulerSpeedVar
        }
        #endregion
    }
}
