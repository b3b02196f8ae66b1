using System;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Xml;
using System.Xml.XPath;
using Ralralin.Erreurs;
using Ralralin.Localisation;
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// Variable for one pose component of a single inertial (IMU) sensor.
    /// </summary>
    public class CWlInertialVar : CVariable,

                                  IWlChannelVar
    // NEW 2010 11 26 to handle WlSensor of type Inertial
    {
        WlSensor   mySensor;
        string     myVarName         = "";
        WlPoseComponents   myPoseComponent  ;

        bool mbNameFromSensorChannel = true;
        public const string XmlElem_CWlInertialVar = "CWlInertialVar";
        public const string XmlAttr_DataItem = "DataItem";

        /// <summary>Copie l'objet 'this' dans un objet de type CWlInertialVar.</summary>
        public override CVariable Copy()
        {
            CWlInertialVar newvar = new CWlInertialVar();

            newvar.Copy(this);

            return newvar;
        }

        public override void Copy(CVariable aVariable)
        {
            if (!(aVariable is CWlInertialVar otherVar))
            {
                new CBioBugException("Pb 419").Throw();
                return;
            }

            base.CopyParams(otherVar);
            // The sensor is shared by reference with the source, not duplicated.
            this.mySensor = otherVar.mySensor;
            this.myVarName = otherVar.myVarName;
            this.myPoseComponent = otherVar.myPoseComponent;
            this.mbNameFromSensorChannel = otherVar.mbNameFromSensorChannel;
            this.dataItem = otherVar.dataItem;
        }

        public override bool IsWirelessVar => true;

        public override bool IsWirelessInertialVar => true;

        #region PROPERTIES & METHODS
        #region [DESCRIPTION] USER INTERFACE ACCESS

        public string SensorName
        {
            get
            {
                if (mySensor is not null)
                    return mySensor.sensor_id;
                else
                    return "";
            }
            set
            {
                new CBioBugException("Pb 368.3").Throw();
            }
        }
        // Nom du capteur
        public WlPoseComponents WlPoseComponent
        {
            get
            {
                return myPoseComponent;
            }
            set
            {
                myPoseComponent = value;
                // Called on every assignment; its body is currently empty.
                UpdatePoseComponentInfo();
            }
        }
        /// <summary>Name of Variable simply defined as a combinaison of channel.Sensor+channel.Name </summary>
        public bool NameFromSensorChannel
        {
            get => this.mbNameFromSensorChannel;
            set
            {
                this.mbNameFromSensorChannel = value;

                if (value)
                    this.VarName = "";
            }
        }
        /// <summary>Where the editor takes the variable's name from.</summary>
        public NameSelector usedName = new NameSelector();

        /// <summary>Data item chosen in the editor (its first three letters: ang, acc, fre, mag).</summary>
        public string dataItem = "";

        /// <summary>The sensor as the editor lists it.</summary>
        public string sensorName => mySensor is not null ? mySensor.GetDisplayStr() : "";

        /// <summary>
        /// Takes the editor's choice: the name, the sensor listed as sensorText, the data item, and whether the
        /// name is the one typed (else from the names list).
        /// </summary>
        public void Init(string name, string sensorText, string item, bool selectedName)
        {
            this.VarName = name;
            this.mySensor = Document?.WirelessSensors.FirstOrDefault(s => s.GetDisplayStr() == sensorText);
            this.dataItem = item;
            usedName.UsedName = selectedName ? NameSelector.Name_Type.Used_Only_For_This_Var : NameSelector.Name_Type.From_Names_List;
            usedName.Name = name;
        }

        /// <summary>Sensor name and pose component.</summary>
        private string channelFriendlyName => $"{mySensor.GetDisplayStr()} {myPoseComponent}";

        private void UpdatePoseComponentInfo()
        {

        }

        public string Unit
        {
            get => GetUnitFormat();
            // The unit always comes from the sensor and pose component, so assigned values are
            // ignored.
            set
            { }
        }
        private string GetUnitFormat()
        {
            // Falls back to the base unit while no sensor is linked.
            if (mySensor is null)
                return this.GetUnitBaseName();

            else
                return mySensor.UnitFormatFromPoseComponent(this.WlPoseComponent);

        }

        #endregion

        #region [DESCRIPTION] FEEDBACK Access functions

        public int FirstFreeFBDataIdx // Index du premier point libre
        {
            get
            {
                // Throws if no sensor is linked.
                return mySensor.FirstFreedataIdx;
            }
        }

        public int GetDataCountReceivedBetween(int oldIndex, int newIndex)
        {
            int nbpts = newIndex-oldIndex;

            // Unwraps one pass of the ring buffer. With capacity 500, old 480 and new 20, the
            // result is 40.
            if (newIndex < oldIndex)
                nbpts += this.mySensor.Data_Capacity_Samples;

            return nbpts;
        }

        // as previous one  a chaque demande, je verifie si mon buffer de receptions a perdu des points, decales vers le debut
        /// <summary>
        /// DataLost is true if there is a desynchro event or if samples were lost
        /// </summary>
        public bool DataLost
        {
            get
            {
                // Synchro_Initial set to -1 marks a lost synchronisation, which is reported as
                // data loss without updating the saved index.
                if (this.mySensor.Synchro_Initial == -1)
                    return true;
                else
                {
                    int newIndex = FirstFreeFBDataIdx;
                    int newcount =  this.GetDataCountReceivedBetween(miFBDataIdxSav, newIndex);
                    // The saved index moves on only on the non-desync path, so after a resync the
                    // next count covers everything since the last good read.
                    miFBDataIdxSav = newIndex;

                    var r= newcount > mySensor.Data_Capacity_Samples;

                    return r;


                }
            }
        }

        private float ComputeResyncSampleOffset()
        {

            float nbSampleOffset = 0;

            //if the last uc time is < to now and that we don't have desynchronisation, correct last uc time

                if (mySensor.TimeStamp - mySensor.Synchro_Initial > DateTime.Now.Ticks)
                {
                    // Ticks are 100 ns, so dividing by 10,000,000 gives seconds. Two seconds at a
                    // channelsRate of 100 means 200 expected samples.
                    var timediff = (mySensor.TimeStamp - mySensor.Synchro_Initial)/10000000.0;

                    var nbSample = timediff * this.mySensor.DataFrequency;
                    int nbPts = this.GetDataCountReceivedBetween(miFBDataIdxSav, FirstFreeFBDataIdx);

                    // Advances the saved index past the samples that were expected but not
                    // received, so the next loss check does not count them.
                    var nbSampleAjoute = (int)Math.Floor(nbSample - nbPts);
                    miFBDataIdxSav += nbSampleAjoute;

                    //<====10/12/2012====
                    nbSampleOffset=(float)(nbSample - nbPts);
                    //==========10/12/2012====>

                    mySensor.Synchro_Initial = DateTime.Now.Ticks;

                    // Reports the offset through a user exception after the state has already been
                    // updated.
                    new CBioUserException(465, "5 nb sample offset" + nbSampleOffset).Throw();
                }
            
            

            return nbSampleOffset;
        }

        #endregion

        #region [DESCRIPTION] Poses access

        object one_Properties;
        /// <summary>
        /// What the variable shows; WirelessLineProperties link it to the sensor of that number in the document
        /// and to the pose component.
        /// </summary>
        public object One_Properties
        {
            get => one_Properties;
            set
            {
                one_Properties = value;
                if (value is WirelessLineProperties props)
                {
                    mySensor = Document?.WirelessSensors.FirstOrDefault(s => s.Number == props.WlSensorIOrigin) ?? mySensor;
                    WlPoseComponent = props.WlMeasureType;
                }
            }
        }

        /// <summary>Samples the variable holds when only the poses received count.</summary>
        public int BlockWidth { get; set; }

        /// <summary>Values computed over lost poses, by pose index.</summary>
        readonly System.Collections.Generic.Dictionary<int, double> computedValues = new System.Collections.Generic.Dictionary<int, double>();

        /// <summary>
        /// Value at the pose index: the one computed there for a lost pose, else the component of the pose the
        /// sensor received (NaN when the pose is lost or missing).
        /// </summary>
        public double getI(int index)
        {
            if (computedValues.TryGetValue(index, out double value))
                return value;
            return ReceivedValue(index, out value) ? value : double.NaN;
        }

        bool ReceivedValue(int index, out double value)
        {
            value = double.NaN;
            var poses = mySensor?.Poses;
            if (poses == null || index < 0 || index >= poses.Count || poses[index].PoseLost)
                return false;
            WlPose pose = poses[index];
            switch (myPoseComponent)
            {
                case WlPoseComponents.X: value = pose.X; break;
                case WlPoseComponents.Y: value = pose.Y; break;
                case WlPoseComponents.Z: value = pose.Z; break;
                case WlPoseComponents.VX: value = pose.VX; break;
                case WlPoseComponents.VY: value = pose.VY; break;
                case WlPoseComponents.VZ: value = pose.VZ; break;
                case WlPoseComponents.AX: case WlPoseComponents.AccX: value = pose.AccX; break;
                case WlPoseComponents.AY: case WlPoseComponents.AccY: value = pose.AccY; break;
                case WlPoseComponents.AZ: case WlPoseComponents.AccZ: value = pose.AccZ; break;
                case WlPoseComponents.QW: case WlPoseComponents.q0: value = pose.QW; break;
                case WlPoseComponents.QX: case WlPoseComponents.q1: value = pose.QX; break;
                case WlPoseComponents.QY: case WlPoseComponents.q2: value = pose.QY; break;
                case WlPoseComponents.QZ: case WlPoseComponents.q3: value = pose.QZ; break;
                default: value = pose.GetValue(myPoseComponent); break;
            }
            return true;
        }

        /// <summary>
        /// Least-squares polynomial (coefficients from degree 0) through the received values at the indices given,
        /// x counted from origin; null, with Var.Err.Errno -9, when there are too few of them.
        /// </summary>
        double[] FitReceived(System.Collections.Generic.IEnumerable<int> indices, int degree, double origin, bool weighted, int holeStart, int holeEnd)
        {
            int n = degree + 1;
            var ata = new VELDENOR.MatrixD(n, n);
            var atb = new VELDENOR.VectorD(n);
            int count = 0;
            foreach (int i in indices)
            {
                if (!ReceivedValue(i, out double y))
                    continue;
                double x = i - origin;
                // Weighted: a sample counts less the farther it lies from the hole.
                double w = weighted ? 1.0 / (1.0 + Math.Max(0, Math.Max(holeStart - i, i - holeEnd))) : 1.0;
                for (int r = 0; r < n; r++)
                {
                    atb[r] += w * Math.Pow(x, r) * y;
                    for (int c = 0; c < n; c++)
                        ata[r, c] += w * Math.Pow(x, r + c);
                }
                count++;
            }
            VELDENOR.VectorD coefs = count >= n ? VELDENOR.Cholesky.Solve(ata, atb) : null;
            if (coefs == null)
            {
                Var.Err.Errno = -9;
                Var.Err.Errelem = VarName;
                return null;
            }
            Var.Err.Errno = 0;
            var result = new double[n];
            for (int r = 0; r < n; r++)
                result[r] = coefs[r];
            return result;
        }

        static double Polynomial(double[] coefs, double x)
        {
            double y = 0.0;
            for (int r = coefs.Length - 1; r >= 0; r--)
                y = y * x + coefs[r];
            return y;
        }

        /// <summary>
        /// Fits a line through the received values of the window [origin - 1 + fromX, origin - 1 + toX] (x counted
        /// from the sample before the hole that starts at start) and writes it over the lost poses start to
        /// start + lastOffset whose x lies in [fromT, toT]. slope is per sample, atOrigin the line's value at origin.
        /// On too few received values Var.Err.Errno is -9 and nothing is written.
        /// </summary>
        public void ComputeCoefsD(bool weighted, int start, out double slope, out double atOrigin, int lastOffset, double fromX, double toX, double fromT, double toT, double origin)
        {
            slope = atOrigin = 0.0;
            int before = start - 1;
            var window = System.Linq.Enumerable.Range(before + (int)Math.Ceiling(fromX), Math.Max(0, (int)Math.Floor(toX) - (int)Math.Ceiling(fromX) + 1));
            double[] line = FitReceived(window, 1, origin, weighted, start, start + lastOffset);
            if (line == null)
                return;
            atOrigin = line[0];
            slope = line[1];
            for (int i = start; i <= start + lastOffset; i++)
            {
                double x = i - before;
                if (x >= fromT && x <= toT)
                    computedValues[i] = Polynomial(line, i - origin);
            }
        }

        /// <summary>
        /// Smooths the lost pose at index from the values of source: a least-squares polynomial of the degree
        /// through the received values of degree + 1 poses on either side of the hole [origin, index - offsetToEnd),
        /// evaluated at index.
        /// </summary>
        public void qIlnT26qpi(CWlInertialVar source, int index, int degree, int offsetToEnd, double origin)
        {
            int holeStart = (int)origin, holeEnd = index - offsetToEnd;
            var around = System.Linq.Enumerable.Range(holeStart - degree - 1, degree + 1)
                .Concat(System.Linq.Enumerable.Range(holeEnd, degree + 1));
            double[] coefs = source.FitReceived(around, degree, origin, false, holeStart, holeEnd - 1);
            if (coefs != null)
                computedValues[index] = Polynomial(coefs, index - origin);
        }

        #endregion

        #region CVariable abstract method implementation

        public override int NbEc2Im()
        {
            return -1;
        }

        public override double dNbEc2Im()
        {
            return -1;
        }

        public override int NuEchIm(int Im)
        {
            return -1;
        }

        /// <summary>
        /// convertit le temps en index d'echantillon
        /// </summary>
        /// <param name="temps"></param>
        /// <returns></returns>
        public override int cTimEch(double temps)
        {
            return -1;
        }

        public override double cEchTim(double Ech)
        {
            return -1;
        }

        public override double GetRate()
        {
            return mySensor is not null ? mySensor.DataFrequency : base.GetRate();
        }

        public override string GetUnitBaseName()
        {
            // Without a sensor the unit defaults to Volts, the same as the raw channel variable.
            if (mySensor is null)
                return "Volts";

            else
                return mySensor.UnitFormatFromPoseComponent(this.WlPoseComponent);
        }

        public override void InitVar()
        {

        }

        /// <summary>
        /// The channel of the data item: the first axis (01), X, of the sensor's angular velocities (ang),
        /// accelerations (acc), free accelerations (fre) or magnetic field (mag); null without one.
        /// </summary>
        WlChannel DataItemChannel
        {
            get
            {
                WlChannelTypes[] types = dataItem == "ang" ? WlSensor.gyroTypes : dataItem == "acc" ? WlSensor.acceleroTypes
                    : dataItem == "mag" ? WlSensor.magnetoTypes : mySensor?.FreeAccelerationsUsed == true ? WlSensor.acceleroTypes
                    : new[] { WlChannelTypes.kFreeAcceleration, WlChannelTypes.kLinearAcceleration };
                return mySensor?.Channels.Where(c => types.Contains(c.Type)).OrderBy(c => c.Axis).ThenBy(c => c.ChannelIndex).FirstOrDefault();
            }
        }

        /// <summary>
        /// The data item the sensor recorded at the index, in its channel's unit, or, without a data item, the pose
        /// component of the orientation recorded there, in the unit GetUnitFormat gives; false without a sensor or
        /// such a record there.
        /// </summary>
        public override bool Calvar(int index, out double valeur)
        {
            valeur = EVARIABLES.DNAN;
            if (!string.IsNullOrEmpty(dataItem))
                return DataItemChannel?.GetData(index, out valeur) ?? false;
            VELDENOR.QuaternionD q = mySensor?.GetQuaternion(index);
            if (q == null)
                return false;
            valeur = new SlimDX.Quaternion((float)q.X, (float)q.Y, (float)q.Z, (float)q.W).WlSensor_GetPoseComponent(myPoseComponent);
            return true;
        }
        #endregion

        #region Files IO 
        //==========================================================================
        #region [DESCRIPTION] SavingEachVariable into Files

        #region [DESCRIPTION] Files IO 
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            // Dictionary key for the element name; it must stay stable for saved files to read
            // back.
            dictionary.AddKeys(new[] { XmlElem_CWlInertialVar });
        }
        #endregion

        #region [DESCRIPTION] InternalLoading

        #region [DESCRIPTION] XmlReading
        public override void LoadFromXml(XmlReader reader)
        {

            //.......... Test des erreurs d'environnement .........................
            #region [DESCRIPTION] 
            if (reader == null)
            {
                throw new CBioBugException(660);
            }
            if (!reader.IsStartElement(XmlElem_CWlInertialVar))
            {
                throw new CBioUserException(6351);
            }

            bool bEmpty = reader.IsEmptyElement;
            #endregion
            //.........................................................................

            // Files written before the data item was kept have none.
            dataItem = reader.GetAttribute(XmlAttr_DataItem) ?? "";
            reader.ReadStartElement(XmlElem_CWlInertialVar);

            myVarName = "";
            // Reset first so that a sensor id not found leaves the variable unlinked.
            mySensor = null;
            if (!bEmpty)
            {
                //........ Tentative de lecture du nom de sensor..........
                String sTarget = reader.ReadElementString(WlSensor.XmlElem_SID);

                foreach (WlSensor sensor in Document.WirelessSensors)
                {
                    // Only inertial sensors are considered. Without a break, the last matching sensor
                    // wins if ids repeat.
                    if (sensor.Type != WlChannelTypes.Accelero)
                        continue;

                    if (sensor.sensor_id == sTarget)
                        this.mySensor = sensor;
                }


            }

            //...........................debut contenu specifique.............................................
            //18/09/2011
            // I read all before to take care of configuration, but i do not affect the new value regarding the WlPoseComponent and the associated Channel MeasurementNature, name and unitFormat 
            //We just take the Variable Name and all 
            bool bNameFromSensor = reader.ReadElementContentAsBoolean();

            if (mySensor is not null)
            {
                NameFromSensorChannel = bNameFromSensor;
                try
                {
                    // Read only when a sensor exists, matching PutTo, which writes this data only
                    // in that case.
                    this.ReadMeasurementInformations(reader);
                    UpdatePoseComponentInfo();
                }
                catch (Exception e)
                {
                    // Failures are logged rather than rethrown so that the rest of the project
                    // loads.
                    new CBioBugException("Pb 45.2").LogAbortJustMsg(e.Message,CLogMode.User);  // reading was failing because an exception was raised within the Event handler we send back the exception to be catched by the UI exception manager
                }
            }
            else if (!bEmpty)
            {
                while (reader.IsStartElement())
                    reader.Skip();
            }

            //...........................fin contenu specifique.............................................

            if (!bEmpty)
                reader.ReadEndElement();

            if (mySensor is not null)
            {
                bool qb = (VarName.Length <= 0) || (VarName == "Var voie") || (VarName == ("Var " + SensorName));
                if (qb)
                    VarName = this.channelFriendlyName;
            }
        }

        #endregion

        #region [DESCRIPTION] XmlExporting
        public override void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_CWlInertialVar);
            writer.WriteAttributeString(XmlAttr_DataItem, dataItem);

            //.... Donnees indispensables pour creer variable....
            if (mySensor is not null)
            {
                // Without a sensor, neither the flag nor the measurement data is written, yet
                // LoadFromXml always reads the flag, so such an element must be empty.
                writer.WriteElementString(WlSensor.XmlElem_SID, mySensor.sensor_id);

                //...........................debut contenu specifique.............................................

                //18/09/2011
                writer.WriteElementString(CWlChannelVar.XmlElem_NameFromSensorChannel, XmlConvert.ToString(NameFromSensorChannel));

                try
                {
                    this.WriteMeasurementInformations(writer);
                }
                catch (Exception e)
                {
                    new CBioUserException("Pb 45.3").LogAbortJustMsg(e.Message,CLogMode.User);
                }
                //...........................fin contenu specifique.............................................

            }

            writer.WriteEndElement();
        }
        #endregion
        
        #endregion
        #endregion
    //eof Files IO
    #endregion

        #endregion PROPERTIES & METHODS



    }

}
