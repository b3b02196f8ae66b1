using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{   
    /// <summary>
    /// CImportedVar: a variable corresponding to a curve, imported or exported from/to 3rd software, Ex: MATLAB or Excel)
    /// </summary>
    public class CImportedVar : CVariable
    {
        #region Fields

        /// <summary>
        /// the [List<float>] containing the imported variable data
        /// </summary>
        private List<float> wData = new List<float>();

        /// <summary>
        /// True if the variable value (sample) is read from stream
        /// </summary>
        private bool DataIsEmbedded = true;

        /// <summary>
        /// The full filepath to the variable samples file
        /// </summary>
        private string SrcFileName = "";

        /// <summary>
        /// The time window of the imported samples
        /// </summary>
        private double FirstTime = 0;
        private double LastTime = 0;
        private double Period = 0;

        /// <summary>
        /// The time window (in frame indices) for the computed variable samples
        /// </summary>
        private int DependencyExtModStart = -1;

        /// <summary>
        /// The time window (in frame indices) for the computed variable samples
        /// </summary>
        private int DependencyExtModEnd = -1;

        /// <summary>
        /// True if the variable is updated/calculated by the means of extenral program
        /// </summary>
        private bool wExternDependency = false;

        /// <summary>
        /// Enumeration of how the variable value (samples) are produced
        /// </summary>
        public enum DependencyModes
        {
            OtherVariable,
            VariablesAndExtMod,
            TxtExportAndExtMod,
            VarTxtExportAndExtMod
        }

        /// <summary>
        /// Enum of the current DependencyMode by ([DependencyModes])
        /// </summary>
        private DependencyModes wDependencyMode = DependencyModes.OtherVariable;

        /// <summary>
        /// The list of other variables needed to compute the variable samples
        /// </summary>
        private List<string> wDependencyVarList = new List<string>();

        /// <summary>
        /// The name of the operatingsystem executable to start in order to compute the variable samples
        /// </summary>
        private string wExecProgramPath = "";

        /// <summary>
        /// The time-out, in seconds, in order to get the computed variable samples at [ExecProgramPath]
        /// </summary>
        private int DependencyTimeout = 120;

        /// <summary>
        /// True once samples have been stored in the variable
        /// </summary>
        private bool isAllocated = false;

        /// <summary>
        /// The variable the imported values were taken from, when they came from one.
        /// </summary>
        private CVariable originalVar;

        /// <summary>
        /// Rate of the document's video (samples a second).
        /// </summary>
        int VideoRate => (int)Math.Round(document.VideoFrameRate);

        /// <summary>
        /// Start of the document's movie, in seconds.
        /// </summary>
        double MovieStart => document.MovieStartTime / 1000.0;

        /// <summary>
        /// Xml representation of a [CImportedVar]
        /// </summary>
        public const string XmlElem_CImportedVar = "CImportedVar";

        #endregion Fields

        #region Properties
        /// <summary>
        /// Return the variable samples buffer
        /// </summary>
        public List<float> Data => wData;

        /// <summary>
        /// True if the variable value (sample) is read from the [CSagaFile] of the [CDocument] the variable is associated with
        /// </summary>
        public bool DataEmbedded
        {
            get { return DataIsEmbedded; }
            set { DataIsEmbedded = value; }
        }

        /// <summary>
        /// True if the variable is updated/calculated by the means of extenral program
        /// </summary>
        public bool ExternDependency
        {
            get { return wExternDependency;}
            set{wExternDependency = value;}
        }

        /// <summary>
        /// The used [DependencyMode] to produce the variable samples in the situation the variable is calculated with an external program
        /// </summary>
        public DependencyModes DependencyMode
        {
            get { return wDependencyMode; }
            set { wDependencyMode = value; }
        }

        /// <summary>
        /// The operatingsystem executable name that is used for computing the variable samples
        /// </summary>
        public string ExecProgramPath
        {
            get { return wExecProgramPath; }
            set { wExecProgramPath = value; }
        }

        /// <summary>
        /// The names of the other variables that are needed in order to compute the variable samples
        /// </summary>
        public string[] DependencyVarList
        {
            get { return wDependencyVarList.ToArray(); }
            set
            {
                wDependencyVarList.Clear();
                if (value != null && value.Length > 0)
                    wDependencyVarList.AddRange(value);
            }
        }

        /// <summary>
        /// The time-out, in seconds, the External program needs for producing the variable samples
        /// </summary>
        public int TimeOut
        {
            get { return DependencyTimeout; }
            set { DependencyTimeout = value; }
        }
        #endregion Properties

        #region public functions

        /// <summary>
        /// Make a deep copy of the current instance
        /// </summary>
        /// <returns>
        /// new [CImportedVar] instance
        /// </returns>
        public override CVariable Copy()
        {
            CImportedVar hisVar  = new CImportedVar();
            hisVar.Copy(this);
            return hisVar;
        }

        /// <summary>
        /// Copy the [aVariable] settings to the current instance
        /// </summary>
        /// <param name="aVariable">
        /// Model [CImportedVar]
        /// </param>
        public override void Copy(CVariable aVariable)
        {
            base.Copy(aVariable);

            CImportedVar hisVar = aVariable as CImportedVar;
            if (hisVar == null) return;
            // The sample buffer is shared with the source, not duplicated, so pushing values to
            // either copy affects both.
            wData                 = hisVar.wData;
            DataIsEmbedded        = hisVar.DataIsEmbedded;
            SrcFileName           = hisVar.SrcFileName;
            FirstTime             = hisVar.FirstTime;
            LastTime              = hisVar.LastTime;
            Period                = hisVar.Period;
            DependencyExtModStart = hisVar.DependencyExtModStart;
            DependencyExtModEnd   = hisVar.DependencyExtModEnd;
            isAllocated           = hisVar.isAllocated;
            wExternDependency     = hisVar.wExternDependency;
            wDependencyMode       = hisVar.wDependencyMode;
            wExecProgramPath      = hisVar.wExecProgramPath;
            wDependencyVarList.Clear();
            // The dependency list is copied element by element, so the two lists stay independent.
            wDependencyVarList.AddRange(hisVar.wDependencyVarList);
            DependencyTimeout     = hisVar.DependencyTimeout;
        }

        /// <summary>
        /// Period is reevaluated when merging
        /// </summary>
        /// <param name="aVariable"></param>
        public override void Merge(CVariable aVariable)
        {
            base.Merge(aVariable);

            CImportedVar hisVar = aVariable as CImportedVar;
            // Only fills the time window while FirstTime is still 0. The times are truncated to
            // whole seconds by the int cast.
            if (hisVar != null && FirstTime == 0)
            {
                int nuSample = hisVar.NbEc2Im() - 1;

                FirstTime = (int)(hisVar.NuEchIm(0) / (VideoRate));
                LastTime = (int)(hisVar.NuEchIm(nuSample) / (VideoRate));
            }
        }

        /// <summary>
        /// do nothing as all work has been already done in GetFrom
        /// </summary>
        public override void PrepareBeforeUsing()
        {
            base.PrepareBeforeUsing();
            // do nothing !
        }

        private void thread_Exited(object a)
        {
            // The external program's thread ended: the values it wrote are read again.
            OnVariableChanged(0, a);
        }

        /// <summary>
        /// Launch the computation of the variable
        /// </summary>
        private void RunDependencyExtMod()
        {
            string[] vv = DependencyVarList;
            CVarArray theDependencyVarList = document.Variables.GetVariablesFromNames(vv);
            RunDependencyExtMod(vv, theDependencyVarList);
        }

        /// <summary>
        /// Runs the external program on the variables it depends on, waiting at most the
        /// dependency's time out.
        /// </summary>
        private void RunDependencyExtMod(string[] varNames, CVarArray dependencyVars)
        {
            if (string.IsNullOrEmpty(ExecProgramPath) || !System.IO.File.Exists(ExecProgramPath))
                return;
            using (var process = System.Diagnostics.Process.Start(ExecProgramPath, string.Join(" ", varNames)))
            {
                if (process != null && process.WaitForExit(DependencyTimeout * 1000))
                    thread_Exited(dependencyVars);
            }
        }

        /// <summary>
        /// Set the base name of the variable unit
        /// </summary>
        /// <param name="aUnitName"></param>
        public void SetUnitBaseName(string aUnitName)
        {
            base.SetUnitBaseName(aUnitName);
        }

        /// <summary>
        /// Get the full filepath of the variable samples file
        /// </summary>
        /// <returns></returns>
        public string GetSrcFileName()
        {
            return SrcFileName;
        }

        /// <summary>
        /// Set the time window of the imported samples
        /// </summary>
        /// <param name="theFirstTime"></param>
        /// <param name="theLastTime"></param>
        /// <param name="thePeriod"></param>
        public void SetTimeWindow(float theFirstTime, float theLastTime, float thePeriod)
        {
            FirstTime = theFirstTime;
            LastTime = theLastTime;
            Period = thePeriod;
        }

        /// <summary>
        /// Append a sample to the variable data
        /// </summary>
        /// <param name="aValue"></param>
        public void PushValue(float aValue)
        {
            wData.Add(aValue);
            isAllocated = true;
        }

        /// <summary>
        /// Read the variable data and set the associated document ready to refresh the curve
        /// </summary>
        public override void OnNewDataCaptured()
        {
            // Only the text-export mode launches the external program when new data arrives, and a
            // refetch message is sent afterwards.
            if (ExternDependency && DependencyMode == DependencyModes.TxtExportAndExtMod)
            {
                RunDependencyExtMod();
            }

            // The views read the variables again.
            document.BroadcastDocChanged(kDocChgReasons.AllDataChanged, this);
        }

        public override bool Ready
        {
            // Data must have been pushed.
            get { return isAllocated; }
        }

        public override bool IsImportedVar()
        {
            return true;
        }

        /// <summary>
        /// Read the frame rate of the current variable
        /// </summary>
        /// <returns></returns>
        public override int GetFrequency()
        {
            // Uses the higher of the source variable's rate and the animation rate.
            if (originalVar != null)
                return Math.Max(originalVar.GetFrequency(), VideoRate);

            return VideoRate;
        }

        /// <summary>
        /// Return the number of samples
        /// </summary>
        /// <returns></returns>
        public override int NbEc2Im()
        {
            return wData.Count;
        }

        /// <summary>
        /// Return the number of samples
        /// </summary>
        /// <param name="Im"></param>
        /// <returns></returns>
        public override int NuEchIm(int Im)
        {
            if (originalVar != null)
            {
                // Both counts come from dNbEc2Im, so any index outside the range maps back to
                // itself.
                int NbEc2Im = (int)dNbEc2Im(), NbEc2 = (int)dNbEc2Im();
                if (Im >= NbEc2Im) //Im > NbEc2
                    return Im - NbEc2Im + NbEc2;
                if (Im < 0) //Result < 0
                    return Im - NbEc2Im + NbEc2;
            }
            return Im;
        }

        /// <summary>
        /// Return the timewindow attached to the sample
        /// </summary>
        /// <param name="temps"></param>
        /// <returns></returns>
        public override int cTimEch(double temps)
        {
            if (originalVar != null)
            {
                double rateRatio = VideoRate / (double)GetFrequency();

                int Ech2,
                    NbEc2Im = (int)dNbEc2Im(),
                    Nb = (int)originalVar.NbEc2Im();

                /* Modifs le 23/12/2002 */
                rateRatio = Math.Round((VideoRate) / (double)GetFrequency());
                temps -= (FirstTime - MovieStart) / rateRatio;
                Ech2 = (int)(temps * (VideoRate));

                // In-range samples return the sample count rather than a sample index.
                return (Ech2 < 0 || Ech2 >= Nb) ? Ech2 - NbEc2Im + Nb : NbEc2Im;
            }

            // Example: rate 100, temps 1.0, sec 0, FirstTime 0.5 gives sample 50.
            return (int)(VideoRate * (temps + MovieStart - FirstTime));
        }

        /// <summary>
        /// Convert the frame index into the time-index
        /// </summary>
        /// <param name="Ech"></param>
        /// <returns></returns>
        public override double cEchTim(double Ech)
        {
            if (originalVar != null)
            {
                int NbEc2Im = (int)dNbEc2Im();

                int Ech2 = (int)Ech;
                // Out-of-range samples are shifted by the difference in sample counts before the
                // conversion to time.
                if (Ech2 >= NbEc2Im) Ech2 += (int)originalVar.NbEc2Im() - NbEc2Im;
                else if (Ech2 < 0) Ech2 -= NbEc2Im - (int)originalVar.NbEc2Im();

                double rateRatio = VideoRate / (double)GetFrequency();
                return FirstTime + (Ech2 / rateRatio) - MovieStart;

            }
            // Without a source variable, Ech is treated as a time and only offset. No rate is
            // applied.
            return Ech - FirstTime + MovieStart;
        }

        /// <summary>
        /// Return the variable value at sample index 'index'
        /// </summary>
        /// <param name="valeur"></param>
        /// <returns></returns>
        public override bool Calvar(int index, out double valeur)
        {
            valeur = 0;

            var Nb = wData.Count;

            int index_1 = NuEchIm(index);
            // Out-of-window samples fail and leave valeur at 0.
            if (index_1 < 0 || index_1 >= Nb)
                return false;

            valeur = wData[index_1];
            return true;
        }

        #endregion public functions

        #region static functions

        #region XML-functions
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            CVariable.CompleteDictionary(dictionary);

            dictionary.AddKeys(new string[]
            {
                XmlElem_CImportedVar,

                VarType.DATA_EMBEDDED_TYPE.ToString(),
                VarType.DEPENDENCY_MODE_TYPE.ToString(),
                VarType.DEPENDENCY_TIMEOUT.ToString(),
                VarType.DEPENDENCY_EXT_TIMEOUT_TYPE.ToString(),

                VarType.EXEC_PROGRAM_PATH_TYPE.ToString(),
                VarType.DEPENDENCY_TIME_WINDOW_TYPE.ToString(),
                VarType.EXTERNAL_DEPENDENCY_TYPE.ToString(),
                VarType.VARIABLESFILEPATH_TYPE.ToString(),

            });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
            reader.ReadToFollowing(XmlElem_CImportedVar);
            //Data Is Embedded as a var in the saga file
            DataIsEmbedded = (int)reader.GetByteAttribute(VarType.DATA_EMBEDDED_TYPE) != 0;
            DependencyMode = (DependencyModes)reader.GetByteAttribute(VarType.DEPENDENCY_MODE_TYPE);

            // The attribute form (an element without children) loads fields by reflection.
            if (reader.IsEmptyElement)
            {
                LoadFieldsFromAttributes(reader);
                return;
            }

            // Child elements are read in any order, each one's attributes before it is passed.
            reader.Read();
            while (reader.IsStartElement())
            {
                if (reader.IsStartElement(VarType.DEPENDENCY_TIMEOUT))
                    DependencyTimeout = (int)reader.GetIntAttribute(VarType.DEPENDENCY_EXT_TIMEOUT_TYPE);

                if (reader.IsStartElement(VarType.EXEC_PROGRAM_PATH_TYPE ))
                    ExecProgramPath = reader.GetAttribute(VarType.PATH_TYPE);

                if (reader.IsStartElement(VarType.DEPENDENCY_TIME_WINDOW_TYPE))
                {
                    DependencyExtModStart = (int)reader.GetIntAttribute(VarType.START_TIME_TYPE);
                    DependencyExtModEnd   = (int)reader.GetIntAttribute(VarType.END_TIME_TYPE);
                }

                if (reader.IsStartElement(VarType.VARIABLESFILEPATH_TYPE))
                    SrcFileName = reader.GetAttribute(VarType.PATH_TYPE);

                // The embedded samples: reading them passes their element.
                if (reader.IsStartElement(VarType.DATA_EMBEDDED_TYPE))
                {
                    wData = new List<float>(XmlUtilities.ReadElementFloatTab(reader));
                    isAllocated = true;
                    continue;
                }

                reader.Skip();
            }
        }

        private void LoadFieldsFromAttributes(XmlReader reader)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                for (int i = 0; i < reader.AttributeCount; i++)
                {
                    reader.MoveToAttribute(i);
                    // base.GetType() returns the runtime type. Only public fields whose names
                    // match an attribute are set.
                    Type aType = base.GetType();
                    FieldInfo fieldInfo = aType.GetField(reader.Name);
                    if (fieldInfo != null)
                    {
                        Type innerType = fieldInfo.FieldType;
                        if (innerType == typeof(int))
                        {
                            int intValue;
                            // Values that do not parse are skipped, so the field keeps its
                            // previous value.
                            if (int.TryParse(reader.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
                                fieldInfo.SetValue(this, intValue);
                            continue;
                        }
                        if (innerType == typeof(double))
                        {
                            double doubleValue;
                            if (double.TryParse(reader.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
                                fieldInfo.SetValue(this, doubleValue);
                            continue;
                        }
                        if (innerType == typeof(string))
                        {
                            fieldInfo.SetValue(this,reader.Value);
                            continue;
                        }
                        if (innerType == typeof(bool))
                        {
                            bool boolValue;
                            if (bool.TryParse(reader.Value, out boolValue))
                                fieldInfo.SetValue(this, boolValue);
                        }
                    }
                }
            }
        }

        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);

            writer.WriteStartElement(XmlElem_CImportedVar);
            {
                writer.WriteAttribute(VarType.DATA_EMBEDDED_TYPE, (int)(uint)(DataIsEmbedded ? 1 : 0));
                writer.WriteAttribute(VarType.DEPENDENCY_MODE_TYPE, (int)(uint)DependencyMode);

                writer.WriteStartElement(VarType.DEPENDENCY_TIMEOUT);
                writer.WriteAttribute(VarType.DEPENDENCY_EXT_TIMEOUT_TYPE, (int)(uint)DependencyTimeout);
                writer.WriteEndElement();

                writer.WriteStartElement(VarType.EXEC_PROGRAM_PATH_TYPE);
                        writer.WriteAttribute(VarType.PATH_TYPE,ExecProgramPath);
                writer.WriteEndElement();

                writer.WriteStartElement(VarType.DEPENDENCY_TIME_WINDOW_TYPE);
                // A window of -1 is written as -1, because the cast to uint and back keeps the
                // bits.
                writer.WriteAttribute(VarType.START_TIME_TYPE, (int)(uint)DependencyExtModStart);
                writer.WriteAttribute(VarType.END_TIME_TYPE,   (int)(uint)DependencyExtModEnd);
                writer.WriteEndElement();

                // The external-dependency flag itself is not saved. Only an empty element is
                // written.
                writer.WriteStartElement(VarType.EXTERNAL_DEPENDENCY_TYPE);
                writer.WriteEndElement();

                writer.WriteStartElement(VarType.VARIABLESFILEPATH_TYPE);
                writer.WriteAttribute(VarType.PATH_TYPE, SrcFileName);
                writer.WriteEndElement();

                // Embedded samples are the variable's own, written with it.
                if (DataIsEmbedded)
                    XmlUtilities.WriteElement(writer, VarType.DATA_EMBEDDED_TYPE.ToString(), wData.ToArray());

            }
            writer.WriteEndElement(); //XmlElem_CImportedVar
        }
        #endregion
        #endregion static functions
    }
}
