using System;
using System.Xml;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// Angle entre les axes X,Y et Z de 2 capteurs sans fil.
	/// </summary>
	public class CWlInterSensorOrVar : CVariable, IWlChannelVar
	{
		#region Champs membre privés

		/// <summary>Premier capteur sans fil</summary>
		private Ralralin.WirelessSensor.WlSensor cWlSensor1;
		/// <summary>Deuxième capteur sans fil</summary>
		private Ralralin.WirelessSensor.WlSensor cWlSensor2;
		/// <summary>
		/// When true, the variable name is built from the sensor names rather than its own name; it
		/// also records how the file was read.
		/// </summary>
		private bool m_NameFromSensorInfo;
		/// <summary>Nom du premier capteur sans fil</summary>
		private string wlSensor1Name;
		/// <summary>Nom du deuxième capteur sans fil</summary>
		private string wlSensor2Name;
		/// <summary>
		/// Le type de composantes que l'on souhaite utiliser pour le calcul de l'angle ou l'orientation du deuxième capteur sans fil.
		/// Ne peut prendre que les valeurs ChannelComponents.YZ pour l'angle, ou ChannelComponents.XYZW pour l'orientation.</summary>
		private Ralralin.WirelessSensor.WlPoseComponents cWlPoseComponents;
		/// <summary>
		/// True selects Euler angles in the sequence held by m_EulerSequence; false selects
		/// axis-angle.
		/// </summary>
		private bool m_UseEulerAngles;
		private VELDENOR.EulerSequences m_EulerSequence;
        /// <summary>
        /// The value Calvar computed last, at the index it was asked for.
        /// </summary>
        private double Kv;
		/// <summary>ID de sauvegarde pour la classe CWlInterSensorOrVar</summary>
		public const string XmlElem_CWlInterSensorOrVar = "CWlInterSensorOrVar";
        #endregion

        /// <summary>
        /// Copy Current instance
        /// </summary>
        public override CVariable Copy()
		{
            return base.Copy();
		}

		/// <summary>
		/// Overide Copy for instances which doesn't need to create a new instance.
		/// </summary>
		/// <param name="variable"></param>
		public override void Copy(CVariable variable)
		{
        }

		/// <summary>
		/// Indique si cette variable est une variable sans fil.
		/// </summary>
        public override bool IsWirelessVar
		{
			// Always true, so generic code can treat this variable as wireless without a type
			// test.
			get { return true; }
		}

		#region  Capteurs sans fil - Wireless Sensors.

		/// <summary>
		/// Permet d'indiquer si le nom de la variable est à partir des noms de capteur ou du nom de variable.
		/// Permet également d'indiquer comment on a réalisé la lecture du fichier
		/// </summary>
		public bool NameFromSensorInfo
		{
			get { return m_NameFromSensorInfo; }
			set { m_NameFromSensorInfo = value; }
		}

		/// <summary>Where the variable's name comes from.</summary>
		public NameSelector usedName = new NameSelector();

		/// <summary>The settings the editor gave last.</summary>
		public WlInterSensorOrVarComponent usedDataItem = new WlInterSensorOrVarComponent("", Ralralin.WirelessSensor.WlPoseComponents.YawWx, "", false, true, Ralralin.WirelessSensor.WlPoseComponents.YawWx);

		public string SensorName => wlSensor1Name ?? "";

		/// <summary>Takes the editor's settings: the name, the first sensor and the component read.</summary>
		public void Init(string name, WlInterSensorOrVarComponent item)
		{
			usedDataItem = item;
			usedName = item.ToNameSelector();
			m_NameFromSensorInfo = false;
			VarName = name;
			wlSensor1Name = item.sensorName;
			var sensors = (Document as CDocument)?.WlSensors ?? CGlobalVar.CurrentWlSensors;
			cWlSensor1 = sensors.Find(s => s.GetDisplayStr() == item.sensorName);
			cWlPoseComponents = item.component;
		}

		/// <summary>
		/// Le nom du premier capteur sans fil qui est utilisé pour calculer la valeur de la variable.
		/// </summary>
		public string Sensor1Name
		{
			get
			{
				return this.wlSensor1Name;
			}
			set
			{
				this.wlSensor1Name = value;
			}
		}

		/// <summary>
		/// Le nom du second capteur sans fil qui est utilisé pour calculer la valeur de la variable.
		/// </summary>
		public string Sensor2Name
		{
			get
			{
				return this.wlSensor2Name;
			}
			set
			{
				this.wlSensor2Name = value;
			}
		}

		/// <summary>
		/// Type de composantes que l'on souhaite utiliser pour le calcul de l'angle ou l'orientation du deuxième capteur sans fil.
		/// Ne peut prendre que les valeurs ChannelComponents.YZ pour l'angle, ou ChannelComponents.XYZW pour l'orientation.
		/// </summary>
		public Ralralin.WirelessSensor.WlPoseComponents WlPoseComponent
		{
			get
			{
				return this.cWlPoseComponents;
			}
			set
			{
				this.cWlPoseComponents = value;
			}
		}

		/// <summary>
		/// Unité de l'angle.
		/// </summary>
		public string Unit
		{
			get
			{
				// The unit is fixed to degrees; the setter ignores any value given.
				return "°";
			}
			set
			{
			}
		}

        /// <summary>
        /// Maps each Euler sequence to its axis letters, for example ZYX gives "ZYX"; any value
        /// outside the six cases gives an empty string.
        /// </summary>
        private string GetEulerSequenceName()
		{
			switch ( this.EulerSequence )
			{
				case VELDENOR.EulerSequences.XYZ:
					return "XYZ";
				case VELDENOR.EulerSequences.XZY:
					return "XZY";
				case VELDENOR.EulerSequences.YXZ:
					return "YXZ";
				case VELDENOR.EulerSequences.YZX:
					return "YZX";
				case VELDENOR.EulerSequences.ZXY:
					return "ZXY";
				case VELDENOR.EulerSequences.ZYX:
					return "ZYX";
			}
			return "";
		}

		/// <summary>
		/// Angle d'Euler ou les angles d'axis-angle.
		/// True pour Angle d'Euler
		/// False pour axis-angle.
		/// </summary>
		public bool UseEulerAngles
		{
			get { return m_UseEulerAngles; }
			set { m_UseEulerAngles = value; }
		}

		/// <summary>
		/// Représente la séquence utilisée pour les angles d'Euler.
		/// </summary>
		public VELDENOR.EulerSequences EulerSequence
		{
			get { return m_EulerSequence; }
			set { m_EulerSequence = value; }
		}

		/// <summary>
		/// Donne l'index du premier data à recalculer.
		/// Le plus souvent 0
		/// </summary>
		public int FirstFreeFBDataIdx
		{
			// Always 0: the variable is recomputed from the first sample.
			get { return 0; }
		}

		/// <summary>
		/// Retourne 0 - Les capteurs sans fil n'enregistrent pas les données perdues.
		/// </summary>
		/// <param name="oldIndex"></param>
		/// <param name="newIndex"></param>
		/// <returns></returns>
		public int GetDataCountReceivedBetween(int oldIndex, int newIndex)
		{
        	// Always 0, since no lost samples are counted for wireless sensors.
        	return 0;
		}

		/// <summary>
		/// Retourne False, spécifique aux variables de type "Data lost".
		/// </summary>
        public bool DataLost
		{
			get { return false; }
		}

		/// <summary>
		/// Narrows Kv to float, so precision beyond single precision is dropped before Calvar
		/// widens it back to double.
		/// </summary>
		private float GetCurrentValue()
		{
            return (float) Kv;
		}

		#endregion //  Capteurs sans fil - Wireless Sensors.


		#region Membres venant de la classe de base CVariables

		/// <summary>
		/// Surcharge de Nb2Im assurant la fonctionnalité des 
		/// variables sans fil. (Non enregistrées comme les données autres. 
		/// Ne retourne jamais -1.
		/// </summary>
		public override int NbEc2Im()
		{
            // Returns the stored upper bound plus one as the count, so it follows whatever InitVar
            // or the base class last set.
            return m_iAbsMaxEch + 1;
		}

		/// <summary>
		/// Surcharge de dNb2Im.
		/// Ne retourne jamais -1.
		/// </summary>
		public override double dNbEc2Im()
		{
            // Same count as NbEc2Im, widened to double.
            return NbEc2Im();
		}

		/// <summary>
		/// Surcharge de NuEch2Im.
		/// </summary>
		/// <param name="Im"></param>
		public override int NuEchIm(int Im)
		{
            // Sample and image indexes are the same for this variable.
            return Im;
		}

		/// <summary>
		/// Surcharge de Time2Ech.
		/// </summary>
		/// <param name="temps"></param>
		public override int cTimEch(double temps)
		{
			// The root of the variable is its first sensor, at whose rate it samples; with none,
			// every time maps to sample 0.
			return cWlSensor1 != null
				? (int)(temps * cWlSensor1.DataFrequency)
				: 0;
		}

		/// <summary>
		/// Surcharge de Ech2Time.
		/// </summary>
		/// <param name="Ech"></param>
		public override double cEchTim(double Ech)
		{
			// With no sensor, -1 is returned as a time, which callers must not take for a real time.
			return cWlSensor1 != null
				? Ech / cWlSensor1.DataFrequency
				: -1;
		}

		/// <summary>
		/// Surcharge de GetRate.
		/// </summary>
		public override double GetRate()
		{
			// With no sensor, the rate is -1, so a caller dividing by it gets a negative time.
			return cWlSensor1 != null
				? cWlSensor1.DataFrequency
				: -1;
		}

		/// <summary>
		/// Surcharge de GetUnitBaseName
		/// </summary>
		public override string GetUnitBaseName()
		{
			// Degrees, matching Unit.
			return "°";
		}

		/// <summary>
		/// La variable est complètement recalculée.
		/// On met à jour les valeurs max et mini.
		/// </summary>
		public override void InitVar()
		{
			// Order matters: the maximum is derived from NbEc2Im, which reads m_iAbsMaxEch itself.
			// If it held 100, the count is 101 and the maximum stays 100 on every call.
			m_iAbsMinEch = 0;
			m_iAbsMaxEch = NbEc2Im() - 1;
			base.InitVar();
		}

		/// <summary>
		/// Calcule la variable à un index donné : la composante de l'orientation que le premier
		/// capteur a enregistrée à cet index ; false sans capteur ou sans orientation là.
		/// </summary>
		public override bool Calvar( int index, out double valeur )
		{
            valeur = EVARIABLES.DNAN;
            VELDENOR.QuaternionD q = cWlSensor1?.GetQuaternion(index);
            if (q == null)
                return false;
            Kv = new SlimDX.Quaternion((float)q.X, (float)q.Y, (float)q.Z, (float)q.W).WlSensor_GetPoseComponent(cWlPoseComponents);
            valeur = GetCurrentValue();
            return true;
        }
		#endregion //Membres venant de la classe de base CVariables

		#region Gestion fichier Xml

		/// <summary>
		/// Completes xml dictionary for speed fetching
		/// </summary>
		public new static void CompleteDictionary(XmlDictionary dictionary)
		{
            // Registers the element name so the XML reader can look it up quickly.
            dictionary.Add(XmlElem_CWlInterSensorOrVar);
		}

		/// <summary>
		/// Populate variable and fetcht from from xml file.
		/// </summary>
		/// <param name="reader"></param>
		public override void LoadFromXml(XmlReader reader)
		{
            // The base fields are the element's attributes; the first sensor's name and the
            // component follow in elements, as PutTo writes them.
            base.LoadFromXml(reader);
            reader.ReadStartElement(XmlElem_CWlInterSensorOrVar);
            Init(VarName, new WlInterSensorOrVarComponent(reader.ReadElementString(XmlElem_Name),
                (WlPoseComponents)Enum.Parse(typeof(WlPoseComponents), reader.ReadElementString()), "", false, true, usedDataItem.orientationDefinition));
		}

		/// <summary>
		/// Save variable to xml file
		/// </summary>
		/// <param name="writer"></param>
		public override void PutTo(XmlWriter writer)
		{
            base.PutTo(writer);
            writer.WriteElementString(XmlElem_Name, wlSensor1Name ?? "");
            writer.WriteElementString("Component", cWlPoseComponents.ToString());
		}
		#endregion // Gestion fichier Xml
	}


}
