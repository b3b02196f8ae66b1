using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Ralralin.B3D;
using Ralralin.Erreurs;
using Ralralin.Localisation;
using Ralralin.WirelessSensor;
using SlimDX;
using VELDENOR;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// Relative 3D angle between two inertial sensors attached to two 3D model parts.
    /// </summary>
    public partial class CWlInter3DPartOrVar : CVariable,

                                       IWlChannelVar
    // NEW 2010 11 26 to handle 3D angle inter 2 Wl SENSOR of type Inertial
    {
        public const string XmlElem_CWlInter3DPartOrVar = "CWlInter3DPartOrVar";
        public const string XmlElm_UseEulerAngles = "UseEulerAngles";
        public const string XmlElm_PoseComponent = "PoseComponent";
        /// <summary>
        /// The sensors worn on the parts, which InitVar finds; members that use them need them set
        /// or they throw.
        /// </summary>
        WlSensor myMainSensor = null;
        WlSensor mySecondSensor = null;

        bool mbNameFromSensorChannel = true;
        Model3DParts? myTPart = null;       //ref 3d part tibia
        Model3DParts? myFeetPart = null; //ref 3d part feet
        WlMotionSource myMotionSource = null;
        WlPoseComponents myPoseComponent = WlPoseComponents.YawWx;

        bool mbUseEuler = false;
        VELDENOR.EulerSequences myEulerSequence = VELDENOR.EulerSequences.XYZ; // flexion is more appropriate than dorsiflexion!!
        /// <summary>
        /// Subtracted from Euler components so that the standing pose reads as zero.
        /// </summary>
        float myPfCL = 1.0f;   // value used a offset to have relative angle with 0 as ref when standing

        /// <summary>
        /// Yaw correction in degrees, set at sample 0 for LCSeudo motion sources.
        /// </summary>
        private double tibdelta = 0;
        public override CVariable Copy()
        {
            CWlInter3DPartOrVar newvar = new CWlInter3DPartOrVar();

            newvar.Copy(this);

            return newvar;
        }

        public override void Copy(CVariable variable)
        {
            if (!(variable is CWlInter3DPartOrVar newvar))
            {
                new CBioBugException("Pb 414").Throw();
                return;
            }
            base.CopyParams(newvar);
            this.myMainSensor = newvar.myMainSensor;
            this.mySecondSensor = newvar.mySecondSensor;
            this.mbNameFromSensorChannel = newvar.mbNameFromSensorChannel;
            this.mbUseEuler = newvar.mbUseEuler;
            this.myEulerSequence = newvar.myEulerSequence;
            this.myFeetPart = newvar.myFeetPart;
            this.myPfCL = newvar.myPfCL;
            this.myPoseComponent = newvar.myPoseComponent;
            this.myTPart = newvar.myTPart;
            // PartOrientationScheme is copied as well as the fields, so it should be kept in step
            // with any new field.
            this.PartOrientationScheme = newvar.PartOrientationScheme;
            this.usedDataItem = newvar.usedDataItem;
        }

        public override bool IsWirelessVar => true;

        #region PROPERTIES & METHODS
        #region [DESCRIPTION] USER INTERFACE ACCESS

        /// <summary>Name of Variable simply defined as a combinaison of channel.Sensor+channel.Name </summary>
        public bool NameFromSensorInfo
        {
            get => this.mbNameFromSensorChannel;
            set
            {
                this.mbNameFromSensorChannel = value;

                if (value)
                    this.VarName = "";
            }
        }

        #region [DESCRIPTION] First part (tibia ref)

        public Model3DParts? Model3DPart1
        {
            get => myTPart;
            set
            {
                var prec = myTPart;
                // Naming is rebuilt only when the part really changes, so assigning the same part
                // again keeps a user-chosen name.
                if (value != prec)
                {
                    myTPart = value;
                    // The returned name is discarded, so this call has no effect.
                    this.BuildPartsFriendlyName();
                    this.VarName = this.MayBeFriendlyName();
                }
            }
        }

        public Model3DProperties Model3D1

        {
            get
            {
                if (myTPart is not null)
                    return myTPart.ParentModel;
                else
                    return null;
            }
        }

        public string Part3D1Name

        {
            get
            {
                if (myTPart is not null)
                    return myTPart.ParentModel.ModelFilename;
                else
                    return "";
            }
        }

        public string FriendlyModelName1

        {
            get
            {
                if (myTPart is not null)
                    return myTPart.ParentModel.FriendlyModelName;
                else
                    return "";
            }
        }

        #endregion [DESCRIPTION] First part (tibia ref)

        #region [DESCRIPTION] Second part (noe ref)

        public Model3DParts? Model3DPart2
        {
            get
            { return myFeetPart; }
            set
            { myFeetPart = value; this.VarName = this.MayBeFriendlyName(); }
        }

        public Model3DProperties Model3D2
        {
            get
            {
                if (myFeetPart is not null)
                    return myFeetPart.ParentModel;

                else
                    return null;
            }
        }

        public string Part3D2Name

        {
            get
            {
                if (myFeetPart is not null)
                    return myFeetPart.ParentModel.ModelFilename;
                else
                    return "";
            }
        }

        public string FriendlyModelName2

        {
            get
            {
                if (myFeetPart is not null)
                    return myFeetPart.ParentModel.FriendlyModelName;
                else
                    return "";
            }
        }

        #endregion [DESCRIPTION] Second part (noe ref)

        public WlPoseComponents WlPoseComponent // Quel angle 3D
        {
            get
            {
                return myPoseComponent;
            }
            set
            {
                myPoseComponent = value; BuildPartsFriendlyName();
            }
        }

        public string Unit

        {
            get
            {
                // A null pose component falls back to degrees.
                if (myPoseComponent == null)
                    return "deg";

                if (myMainSensor is null)
                    return myPoseComponent.stdunit_fmt;
                else
                    return myMainSensor.UnitFormatFromPoseComponent(this.myPoseComponent);
            }
            set { }
        }

        private string BuildPartsFriendlyName()
        {
            // Builds names like "Model A/ Model B", with "??" for a missing part.
            string ret = "";

            if (myTPart is not null)
                ret = myTPart.ParentModel.FriendlyModelName;
            else
                ret = "??";

            if (myFeetPart is not null)
                ret += "/ " + myFeetPart.ParentModel.FriendlyModelName;
            else
                ret += "/??";


            return ret;
        }

        /// <summary>Name built from the parts while the name follows them, else the name given.</summary>
        private string MayBeFriendlyName()
        {
            if (!mbNameFromSensorChannel)
                return VarName;
            return BuildPartsFriendlyName() + " " + myPoseComponent;
        }

        private static Model3DParts? getPartFromCProjectNamed(string modelName, string instanceName)
            => CGlobalVar.GetCurrentCProject().GetPart(modelName, instanceName);

        /// <summary>How the parts' orientations are defined (the editor's orientation definition).</summary>
        public WlPoseComponents PartOrientationScheme { get; set; }

        /// <summary>Sensor on the first part.</summary>
        public WlSensor MainSensor { get => myMainSensor; set => myMainSensor = value; }

        /// <summary>Sensor on the second part.</summary>
        public WlSensor SecondSensor { get => mySecondSensor; set => mySecondSensor = value; }

        /// <summary>Motion capture giving the first part's orientation.</summary>
        public WlMotionSource MotionSource { get => myMotionSource; set => myMotionSource = value; }

        const string AngleUnitFormat = "deg";

        /// <summary>Where the variable's name comes from.</summary>
        public NameSelector usedName = new NameSelector();

        /// <summary>The settings the editor gave last.</summary>
        public WlInter3DPartOrVarComponent usedDataItem = new WlInter3DPartOrVarComponent("", WlPoseComponents.YawWx, "", false, true, WlPoseComponents.YawWx);

        public string SensorName => myMainSensor is null ? usedDataItem.sensorName : myMainSensor.GetDisplayStr();

        /// <summary>Takes the editor's settings: the name, the sensor on the first part and the component read.</summary>
        public void Init(string name, WlInter3DPartOrVarComponent item)
        {
            usedDataItem = item;
            usedName = item.ToNameSelector();
            mbNameFromSensorChannel = false;
            VarName = name;
            var sensors = (Document as CDocument)?.WlSensors ?? CGlobalVar.CurrentWlSensors;
            myMainSensor = sensors.Find(s => s.GetDisplayStr() == item.sensorName);
            // The first part is the one the sensor is worn on, the second the part next to it away from the body.
            Model3DPart1 = myMainSensor?.Model3D.Model3DPart;
            Model3DPart2 = Model3DPart1.ParentModel?.DistalModel3DParts.Cast<Model3DParts?>().FirstOrDefault();
            WlPoseComponent = item.component;
            PartOrientationScheme = item.orientationDefinition;
        }

        #region [DESCRIPTION] EULER USER ACCESS

        /// <summary>
        /// AngleEulerMode : Is using euler angle ? True, we use euler angle and QuetoeulerRad() conversion. False, we use the Wireless Sensor Pose Component
        /// by default, we will have the wireless sensor pose component
        /// </summary>
        public bool UseEulerAngles
        {
            get => this.mbUseEuler;
            set => this.mbUseEuler = value;
        }

        /// <summary>
        /// Euler : which order to use to calculate eulers angle from quaternion
        /// </summary>
        public EulerSequences EulerSequence
        {
            get => myEulerSequence; set => myEulerSequence = value;
        }

        #endregion [DESCRIPTION] EULER USER ACCESS

        #endregion [DESCRIPTION] USER INTERFACE ACCESS

        #region [DESCRIPTION] FEEDBACK Access functions

        public int FirstFreeFBDataIdx // Index du premier point libre
        {
            get
            {
                // The later of the two writers decides progress, and both sensors must be linked.
                return Math.Max(myMainSensor.FirstFreedataIdx, mySecondSensor.FirstFreedataIdx);
            }
        }

        public int GetDataCountReceivedBetween(int oldIndex, int newIndex)
        {
            int nbpts = 0;

            // With equal capacities, one modulo covers wrapping. For capacity 1000, old 990 and
            // new 10 it gives 20. The result is always below capacity, so DataLost is never true
            // on this path.
            if (myMainSensor.Data_Capacity_Samples ==
                    mySecondSensor.Data_Capacity_Samples)
                nbpts = ((newIndex - oldIndex) + myMainSensor.Data_Capacity_Samples) % myMainSensor.Data_Capacity_Samples;
            else
            {
                // The double modulo maps negative or out-of-range indexes into 0 to capacity-1
                // before taking the difference.
                int oldCapa = ((oldIndex % myMainSensor.Data_Capacity_Samples + myMainSensor.Data_Capacity_Samples) % myMainSensor.Data_Capacity_Samples);
                int newCapa = ((newIndex % myMainSensor.Data_Capacity_Samples + myMainSensor.Data_Capacity_Samples) % myMainSensor.Data_Capacity_Samples);

                nbpts = (newCapa - oldCapa + myMainSensor.Data_Capacity_Samples) % myMainSensor.Data_Capacity_Samples;

                oldCapa = ((oldIndex % mySecondSensor.Data_Capacity_Samples + mySecondSensor.Data_Capacity_Samples) % mySecondSensor.Data_Capacity_Samples);
                newCapa = ((newIndex % mySecondSensor.Data_Capacity_Samples + mySecondSensor.Data_Capacity_Samples) % mySecondSensor.Data_Capacity_Samples);

                int nbptssensor2 = (newCapa - oldCapa + mySecondSensor.Data_Capacity_Samples) % mySecondSensor.Data_Capacity_Samples;

                // With unequal capacities, the larger count of the two buffers is used.
                if (nbptssensor2 > nbpts)

                    nbpts = nbptssensor2;
            }

            return nbpts;
        }

        // as previous one  a chaque demande, je verifie si mon buffer de receptions a perdu des points, deplaces vers le debut
        public bool DataLost
        {
            get
            {
                int newIndex = FirstFreeFBDataIdx;
                int newcount = GetDataCountReceivedBetween(miFBDataIdxSav, newIndex);
                // As for the single-channel variables, reading this updates the saved index.
                miFBDataIdxSav = newIndex;

                this.BuildPartsFriendlyName();
                return newcount > myMainSensor.Data_Capacity_Samples;
            }
        }

        #endregion [DESCRIPTION] FEEDBACK Access functions

        #region [DESCRIPTION] CVariable abstract method implementation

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

        public override int cTimEch(double temps)
        {
            return -1;
        } // convertit le temps en index d'echantillon

        public override double cEchTim(double Ech)
        {
            return -1;
        }

        public override double GetRate()
        {
            return FREQUENTIEL.B_ACQUIS_ECH;
        }

        public override string GetUnitBaseName()
        {
            if (myPoseComponent == null)
                return "deg";

            if (myMainSensor is null)
                return myPoseComponent.stdunit_fmt;

            else
                return myMainSensor.UnitFormatFromPoseComponent(this.myPoseComponent);
        }

        /// <summary>The sensors are those worn on the parts, when the document has some there.</summary>
        public override void InitVar()
        {
            WlSensorList sensors = (Document as CDocument)?.WlSensors;
            myMainSensor = sensors?.Find(s => s.Model3D.Model3DPart == myTPart) ?? myMainSensor;
            mySecondSensor = sensors?.Find(s => s.Model3D.Model3DPart == myFeetPart) ?? mySecondSensor;
        }

        #region [DESCRIPTION] Quat 2 Angle

        /// <summary>
        /// Wraps any index, including a negative one, into the main buffer. With capacity 100, -3
        /// becomes 97.
        /// </summary>
        int MainSensorBufferIndex(int a) { return ((a % myMainSensor.Data_Capacity_Samples + myMainSensor.Data_Capacity_Samples) % myMainSensor.Data_Capacity_Samples); }

        int SecondSensorBufferIndex(int a) { return ((a % this.mySecondSensor.Data_Capacity_Samples + this.mySecondSensor.Data_Capacity_Samples) % this.mySecondSensor.Data_Capacity_Samples); }

        /// <summary>
        /// Relative 3D angle between the two sensors : 3D Euler angle extraction order YawZ Pitch-Y Roll_X
        /// </summary>
        /// <param name="index">sample index</param>
        /// <param name="valeur">computed angle</param>
        /// <returns>true if a value was computed</returns>
        public override bool Calvar(int index, out double valeur)
        {
            valeur = 0;

            // Without the "Movia" angle handler, or a sensor on each part, no value can be computed.
            ViconAngle anglehandler = ViconAngle.GetAngleHandler ("Movia");

            if (anglehandler is null || myMainSensor is null || mySecondSensor is null)
                return false;

            // Without a motion source, the orientations the sensors recorded at the sample.
            if (myMotionSource is null)
            {
                QuaternionD q1 = myMainSensor.GetQuaternion(index), q2 = mySecondSensor.GetQuaternion(index);
                if (q1 == null || q2 == null)
                    return false;
                valeur = anglehandler.getRelativeRotation(new Quaternion((float)q1.X, (float)q1.Y, (float)q1.Z, (float)q1.W),
                    new Quaternion((float)q2.X, (float)q2.Y, (float)q2.Z, (float)q2.W)).WlSensor_GetPoseComponent(myPoseComponent);
                return true;
            }

            int idEn = MainSensorBufferIndex(index); // ici on travaille en numerotation du buffer
            int idSel = SecondSensorBufferIndex(index);

            // Rejects samples ahead of the write index, and buffers that are not yet full, so that
            // FBData is never read where no sample has been written.
            if (idSel < mySecondSensor.FirstFreedataIdx ||
                mySecondSensor.FirstFreedataIdx == mySecondSensor.Data_Capacity_Samples - 1 || // not complete shift buffer so = 0
                 (mySecondSensor.FirstFreedataIdx == 0 && mySecondSensor.Cptr_Infos.Data_Count < mySecondSensor.Data_Capacity_Samples)) // not complete shift buffer bc nbdata >0 sinon acces violaiton FBData[idSel]
                return false;

            if (idEn < this.myMainSensor.FirstFreedataIdx ||
                this.myMainSensor.FirstFreedataIdx == this.myMainSensor.Data_Capacity_Samples - 1 ||
                 (this.myMainSensor.FirstFreedataIdx == 0 && this.myMainSensor.Cptr_Infos.Data_Count < this.myMainSensor.Data_Capacity_Samples))
                return false;
            
            // With a motion source, the orientations of the feedback buffers.
            if (myMotionSource is not null )
            {
                int entryIdx = 0; // index of the visibility entry introduced
                int exitIdx = 0; // index of the visibility exit

                // Timestamp of the newest sample; if FirstFreedataIdx is 0 it is the buffer's last slot.
                int removefromBufferSampleIndex = MainSensorBufferIndex(this.myMainSensor.FirstFreedataIdx - 1);
                long imuBuffervisibilityentryTimestamp=this.myMainSensor.FBTimeStamp[removefromBufferSampleIndex];

        
                // Moves forward to the last visibility entry before the newest sample, stopping
                // one short of the end of the list.
                while (imuBuffervisibilityentryTimestamp >
                                myMotionSource.visibilityEntriesAsSimpleList[entryIdx].Item1)
                {
                    if (myMotionSource.visibilityEntriesAsSimpleList.Count <= entryIdx + 1 + 1) // previous valid frame is less than the wireless motion capture reference
                        break;
                    else
                        entryIdx++; // try catch up with the Wx motion capture 
                }
                while (imuBuffervisibilityentryTimestamp >
                                myMotionSource.visibilityExitsAsSimpleList[exitIdx].Item1)
                {
                    if (myMotionSource.visibilityExitsAsSimpleList.Count <= exitIdx + 1 + 1) // previous valid frame is less than the wireless motion capture reference
                        break;
                    else
                        exitIdx++; // try catch up with the Wx motion capture 
                }


                // Converts tick timestamps into sample indexes. At a Data_Rate of 100, 100,000
                // ticks make one sample, so 5,000,000 ticks map to sample 50.
                bool visible = idEn <= (int)(myMotionSource.visibilityExitsAsSimpleList[exitIdx].Item1 / (10000000 / this.myMainSensor.DataFrequency)) &&
                               idEn >= (int)(myMotionSource.visibilityEntriesAsSimpleList[entryIdx].Item1 / (10000000 / this.myMainSensor.DataFrequency));

                if (visible)
                {
                    Quaternion origine;
                    Quaternion cible;
                    Quaternion relative;


                    // Buffer quaternions are stored as w, x, y, z; the Quaternion constructor here
                    // takes x, y, z, w.
                    var conj = new float[4];
                    for (int i = 0; i < 4; ++i)
                        conj[i] = this.myMainSensor.FBData[idEn * 4 + i];

                    origine = new Quaternion(conj[1], conj[2], conj[3], conj[0]);

                    // When present, the motion source replaces the sensor quaternion for the
                    // origin.
                    if (myMotionSource is not null)
                        origine = myMotionSource.get_pitch_roll_yaw_quaternion_at(idEn);

               
                    for (int i = 0; i < 4; ++i)
                        conj[i] = this.mySecondSensor.FBData[idSel * 4 + i];

                    cible = new Quaternion(conj[1], conj[2], conj[3], conj[0])
                    ;


                    if (0==idEn && this.myMotionSource.ModelName.Contains("LCSeudo"))
                        this.tibdelta =  (-180) - Math.Round( (float)this.myMotionSource.GetYawAt(0) * 180.0 / Math.PI);

                    if (this.myMotionSource.ModelName.Contains("LCSeudo"))
                        cible = this.myMotionSource.GetRotationInWxCoordFor(cible);

                    relative = anglehandler.getRelativeRotation(origine, cible);

                    // Index of the pose component; values from 5 up are Euler components.
                    var test = this.myPoseComponent.wlsensor_component_index;

                    if (this.mbUseEuler)
                    {

                            var angles = relative.ToEulerAnglesRad(this.myEulerSequence);

                        if (test >= 5)
                            angles = relative.ToEulerAnglesRad(this.myEulerSequence);
                        else  //euler angles have some jumps in some configurations so if YawWx used is quaternions to eulers
                            angles = myMotionSource.get_pitch_roll_yaw_quaternion_at(idEn).ToEulerAnglesRad(this.myEulerSequence) - myMainSensor.get_pitch_roll_yaw_quaternion_at(idEn).ToEulerAnglesRad(this.myEulerSequence);

                        // convert double array to A3Floats
                        var csAngles = angles;



                        if (test >= (int)EulerSequences.XYZ && test <= (int)EulerSequences.ZYZ) // euler
                        {
                            // Euler components start at index 5, so index 5 selects angle 0.
                            valeur = (angles[((int)test)-5] - this.myPfCL);
                            

                            base.Unit = this.GetUnitBaseName();
                        }
                        else if (test== (int)WlPoseComponents.YawWxInR) // quat angle
                        {


                            valeur = VectorD.AngleInDgBetween(csAngles, new VectorD(1f, 0, 0));
                            base.Unit = AngleUnitFormat;
                            // Assigning the same component back has no effect on the value.
                            this.myPoseComponent = WlPoseComponents.YawWxInR;
                        }
                        else if (test== (int)WlPoseComponents.YawWxInP) // quat angle
                        {
                            valeur = VectorD.AngleInDgBetween(csAngles, new VectorD(0, 0, 1));
                            base.Unit = AngleUnitFormat;
                            this.myPoseComponent = WlPoseComponents.YawWxInP;
                        }
                        else if (test== (int)WlPoseComponents.YawWxInY) // quat angle
                        {
                            valeur = VectorD.AngleInDgBetween(csAngles, new VectorD(0, 1, 0));
                            base.Unit = AngleUnitFormat;
                            this.myPoseComponent = WlPoseComponents.YawWxInY;
                        }

                        this.Name = MayBeFriendlyName();
                    }
                    else
                    {
                        // None gives 0 but still counts as a value.
                        if (myPoseComponent == WlPoseComponents.None)
                        {
                            valeur = 0;
                            return true;
                        }
                        valeur = relative.WlSensor_GetPoseComponent(myPoseComponent);
                        base.Unit = this.GetUnitBaseName();
                        this.Name = MayBeFriendlyName();

                        if (test >= 5) // test sur les composantes d'euler pour ecrire l'angle utilisé (tibia par exemple)
                        {
                            var eulerIdx = this.myPoseComponent.wlsensor_component_index - 5;

                            switch (EulerSequence)
                            {
                                case EulerSequences.XYZ:
                                    // Maps the component index onto the chosen sequence, so the
                                    // name shows which angle is used.
                                    this.WlPoseComponent = WlPoseComponentsExtensions.EulerXYZComponents[eulerIdx];
                                    break;
                                case EulerSequences.ZYZ:
                                    this.WlPoseComponent = WlPoseComponentsExtensions.EulerZYZComponents[eulerIdx];
                                    break;
                                default: break;

                            }



                            this.Name = MayBeFriendlyName();
                        }
                    }
                }
                else
                {
                    //the visibility window does not contain the sample of the other sensor so we put O value
                    valeur = 0;

                }

                return true;
            }

            return false;

        }
        #endregion [DESCRIPTION] Quat 2 Angle

        #region [DESCRIPTION] Files IO

        #region [DESCRIPTION] XML data protocol
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            // Also registers the channel variable's keys, because this element reuses its child
            // element names.
            CWlChannelVar.CompleteDictionary(dictionary);
            dictionary.Add(XmlElem_CWlInter3DPartOrVar);
            dictionary.Add(XmlElm_UseEulerAngles);
        }
        #endregion

        #region [DESCRIPTION] LoadInternal
        public override void LoadFromXml(XmlReader reader)
        {
            //.......... Test des erreurs d'environnement .........................
            #region [DESCRIPTION] 
            if (reader == null)
            {
                throw new CBioBugException(668);
            }
            if (!reader.IsStartElement(XmlElem_CWlInter3DPartOrVar))
            {
                throw new CBioUserException(6352);
            }
            bool bEmpty = reader.IsEmptyElement;
            #endregion

            //.........................................................................

            reader.ReadStartElement(XmlElem_CWlInter3DPartOrVar);

            // Defaults are reset before reading so that nothing from a previous load is kept.
            myPoseComponent = WlPoseComponents.YawWx;
            myMainSensor = null;
            Model3DParts? part2 = null;

            Model3DParts? part = null;

            if (!bEmpty)
            {
                //........ Tentative de lecture du nom de sensor..........
                String sTargetSensor = reader.ReadElementString(WlSensor.XmlElem_SID);
                // Read only to keep the stream aligned; PutTo writes it as an empty string.
                String sTargetChannel = reader.ReadElementString(CWlChannelVar.XmlElem_Name);

                //.............. Sussecssfully read variable parameters, try to find out if current sensor is loaded..........
                foreach (WlSensor sensor in CGlobalVar.CurrentWlSensors)
                {
                    // Only the main sensor is restored here; the second sensor is not loaded from
                    // the file.
                    if (sensor.sensor_id == sTargetSensor)
                    {
                        this.myMainSensor = sensor;

                        break;
                    }
                }
            }

            //...........................debut contenu specifique.............................................

            //18/09/2011

            this.NameFromSensorInfo = reader.ReadElementContentAsBoolean();

            //>>  acces to part 1
            String sTargetmodel = reader.ReadElementString(CExportModel.XmlElem_ModelName);
            // The elements after this point are always read, so PutTo must always write them in
            // this order.
            String sTargetinst = reader.ReadElementString(CExportPartInstance.XmlElem_InstanceName);

            part = getPartFromCProjectNamed(sTargetmodel, sTargetinst);


            String sTargetmodel2 = reader.ReadElementString(CExportModel.XmlElem_ModelName);
            String sTargetinst2 = reader.ReadElementString(CExportPartInstance.XmlElem_InstanceName);


            part2 = getPartFromCProjectNamed(sTargetmodel2, sTargetinst2);

            //<<  acces to part 1

            // Angle readout : is euler ?
            this.mbUseEuler = reader.ReadElementContentAsBoolean();

            // Angle readout : euler sequence
            string eulerparam = reader.ReadElementString(SaveEulerCsts.XmlElem_NomEulerSequence);
            this.EulerSequence = SaveEulerCsts.EulerSeqsFromString(eulerparam);

            // VirtualReferncePose taken into account calculating Euler
            this.myPfCL = (float)reader.ReadElementContentAsDouble();

            // Angle readout : which component
            this.myPoseComponent = (WlPoseComponents)Enum.Parse(typeof(WlPoseComponents), reader.ReadElementString(XmlElm_PoseComponent));

            // Unlike the other variables, this has no try/catch, so a failure stops the load.
            this.ReadMeasurementInformations(reader);

            //...........................fin contenu specifique.............................................

            if (!bEmpty)
                reader.ReadEndElement();

            if (myMainSensor is not null)
            {
                if ((VarName.Length <= 0) || (VarName == "Var voie") || (VarName == ("Var " + myMainSensor.sensor_id)))
                    VarName = "var";
            }




            // Assigning the part may rename the variable, which overrides the default name set
            // just above.
            this.Model3DPart1 = getPartFromCProjectNamed(sTargetmodel, sTargetinst);
            // A part not found for the saved names (a sensor worn on none) has no model.
            this.Model3D1?.defaultVariable = this;
            //.........................

            this.Model3DPart2 = getPartFromCProjectNamed(sTargetmodel2, sTargetinst2);
            this.Model3D2?.defaultVariable = this;
            InitVar();
        }

        #endregion

        #region [DESCRIPTION] WriteExport
        public override void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_CWlInter3DPartOrVar);

            //.... Donnees indispensables pour creer variable....
            // Written with or without a sensor: the loader always reads these two elements.
            writer.WriteElementString(WlSensor.XmlElem_SID, myMainSensor is not null ? myMainSensor.sensor_id : "");
            // Placeholder that keeps the layout the loader expects.
            writer.WriteElementString(XmlElem_Name, string.Empty);

            //...........................debut contenu specifique.............................................

            //18/09/2011
            writer.WriteElementString(CWlChannelVar.XmlElem_NameFromSensorChannel, XmlConvert.ToString(NameFromSensorInfo));

            CProject p = CGlobalVar.GetCurrentCProject();
            // The current project and its models are required here; an unloaded project throws.
            CModels m = p.MyModels; // to throw exception if not loaded

            CExportModel mExp;
            CExportPartInstance peExp;


            //**************


            mExp = m.getExportModelNamed(myTPart.ParentModel?.Name);
            // A null value is written when no export model matches, and it reads back as an empty
            // string.
            if (mExp is not null)
            {
                writer.WriteElementString(CExportModel.XmlElem_ModelName, mExp.ModelName);
            }
            else
            {
                writer.WriteElementString(CExportModel.XmlElem_ModelName, null);
            }

            // A part not set is written with no names, which load as no part.
            peExp = myTPart.customExportInstance;
            if (peExp is not null)
                writer.WriteElementString(CExportPartInstance.XmlElem_InstanceName, peExp.InstanceName);
            else
                writer.WriteElementString(CExportPartInstance.XmlElem_InstanceName, null);

            //***************************************
            mExp = m.getExportModelNamed(myFeetPart.ParentModel?.Name);
            if (mExp is not null)
            {
                writer.WriteElementString(CExportModel.XmlElem_ModelName, mExp.ModelName);
            }
            else
            {
                writer.WriteElementString(CExportModel.XmlElem_ModelName, null);
            }

            peExp = myFeetPart.customExportInstance;
            if (peExp is not null)
                writer.WriteElementString(CExportPartInstance.XmlElem_InstanceName, peExp.InstanceName);
            else
                writer.WriteElementString(CExportPartInstance.XmlElem_InstanceName, null);

            //**************************************

            // Angle readout: do the user uses euler angle ?
            writer.WriteElementString(XmlElm_UseEulerAngles, XmlConvert.ToString(mbUseEuler));

            // Angle readout : which euler sequence to use
            string seqname = SaveEulerCsts.StringFromEulerSeqs(this.EulerSequence);
            writer.WriteElementString(SaveEulerCsts.XmlElem_NomEulerSequence, seqname);

            // Written after the sequence, in the order the loader reads it.
            writer.WriteElementString(SaveEulerCsts.XmlElem_EulerCL, XmlConvert.ToString(myPfCL));

            writer.WriteElementString(XmlElm_PoseComponent, myPoseComponent.ToString());


            WriteMeasurementInformations(writer);

            //...........................fin contenu specifique.............................................

            writer.WriteEndElement();
        } 

        #endregion

        #endregion

        #endregion [DESCRIPTION] Files IO

        #endregion PROPERTIES & METHODS
    }

}
