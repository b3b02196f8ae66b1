using System;
using System.Linq;
using System.Xml;
using VELDENOR;
using Ralralin.B3D;
using Ralralin.WirelessSensor;
using Ralralin.DocClasses;
using System.Windows.Forms;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
  /// <summary>
  /// Describes a variable coming from a 3dPart (used to capture 3D Orientation)
  /// We can't modify 3DPart variables.
  /// </summary>
  public class CWl3DPartDataVar : CVariable, IWlChannelVar
  {
    /// <summary>
    /// Sensor field; stays null until InitVar finds a sensor matching the variable name.
    /// </summary>
    WlSensor WlSensor;
    bool nameFromSensorInfo = true;
    Model3DParts model3DPart;
    WlPoseComponents wlPoseComponent;

    bool useEulerAngles;
    // Pour traitements
    EulerSequences eulerSequence;

    public const string XmlElem_CWl3DPartDataVar = "CWl3DPartDataVar";

    /////////////////////////////////////////////////////////////////////////////////
    public override CVariable Copy()
    {
      CWl3DPartDataVar newVar = new CWl3DPartDataVar();
      newVar.Copy(this);
      return newVar;
    }
    /////////////////////////////////////////////////////////////////////////////////
    public override void Copy(CVariable variable)
    {
      base.Copy(variable);

      CWl3DPartDataVar var = (CWl3DPartDataVar)variable;
      this.WlSensor = var.WlSensor;
      this.nameFromSensorInfo = var.nameFromSensorInfo;
      this.model3DPart = var.model3DPart;
      this.wlPoseComponent = var.wlPoseComponent;

      this.useEulerAngles = var.useEulerAngles;
      this.eulerSequence = var.eulerSequence;
    }
    /////////////////////////////////////////////////////////////////////////////////
    public override bool IsWirelessVar { get { return true; } }

    /// <summary>The variable gives 3D data, as a quaternion (or angles of it).</summary>
    public bool Is3DVar;
    public bool quaternionVar;
    /// <summary>Label of the sensor when the variable's name is not the sensor's.</summary>
    public string BaseVarName { get; set; } = "";
    /// <summary>Where the editor takes the variable's name from.</summary>
    public NameSelector usedName = new NameSelector();
    /// <summary>Body plan the editor files the variable under, and whether it does.</summary>
    public string bodyPlanName = "";
    public bool useOrganizationalBodyPlan;

    public string SensorName => this.WlSensor != null ? this.WlSensor.GetDisplayStr() : this.BaseVarName;

    /// <summary>The sensor's name, which InitVar finds the sensor again by.</summary>
    string GetName() => this.WlSensor.Name;

    void UpdateName()
    {
      if (this.nameFromSensorInfo)
        this.Name = GetName();
    }

    /// <summary>
    /// Takes the editor's choice: the name, the pose component named by componentText (others leave it),
    /// the sensor label, the body plan, and whether the name is the one typed (else from the names list).
    /// </summary>
    public void Init(string name, string componentText, string sensorLabel, string bodyPlan, bool organizationalBodyPlan, bool selectedName)
    {
      this.Name = name;
      if (Enum.TryParse(componentText, true, out WlPoseComponents component))
        this.wlPoseComponent = component;
      this.BaseVarName = sensorLabel;
      this.nameFromSensorInfo = false;
      this.bodyPlanName = bodyPlan;
      this.useOrganizationalBodyPlan = organizationalBodyPlan;
      usedName.UsedName = !selectedName ? NameSelector.Name_Type.From_Names_List
        : organizationalBodyPlan ? NameSelector.Name_Type.Used_Only_For_This_Var : NameSelector.Name_Type.Used_Entry_Area;
      usedName.Name = name;
      InitVar();
    }

    public bool NameFromSensorInfo { 
      get{ return this.nameFromSensorInfo; }
      set{
        this.nameFromSensorInfo = value;
        if (this.nameFromSensorInfo && this.WlSensor != null)
          this.Name = this.GetName();
      } 
    }

    public Model3DParts Model3DPart {
      get { return this.model3DPart; } 
      set { this.model3DPart = value; }
    }

    public Model3DProperties Model3D{
      get{ 
        // A part without a model among the human parts (Unknown) counts as having no model.
        if (this.model3DPart == null || Model3Ds.HumanParts[this.model3DPart] == null)
          return null;
        else
          return Model3Ds.HumanParts[this.model3DPart]; 
      }
    }

    public string Part3DName {
      get{ 
        return (this.model3DPart == null) ? "NoPart" : this.model3DPart.ToString();
      }
    }

    public WlPoseComponents WlPoseComponent {
      get { return this.wlPoseComponent; } 
      set { this.wlPoseComponent = value; }
    }

    public string Unit{
      get { return "rad"; }
      set { }
    }

    /////////////////////////////////////////////////////////////////////////////////
    public int FirstFreeFBDataIdx {
      get {
        // The sensor's ring index; throws without a sensor.
        return this.WlSensor.FirstFreedataIdx;
      }
    }
    /////////////////////////////////////////////////////////////////////////////////
    public int GetDataCountReceivedBetween(int oldIndex, int newIndex) {
      if(newIndex <= oldIndex)
        return 0;
      int nbsamples = (int) this.GetBaseVar().dNbEc2Im();
      // Counts samples across frame boundaries; with 10 per frame, from 15 to 32 gives
      // (3-1)*10+2-5 = 17; zero samples per frame divides by zero.
      return ((newIndex / nbsamples) - (oldIndex / nbsamples)) * nbsamples + (newIndex % nbsamples) - (oldIndex % nbsamples);
    }

    public bool DataLost {
      get { return false;}
    }
    /////////////////////////////////////////////////////////////////////////////////
    private float MinFrequencyUsed {
      get { return this.NbEc2Im(); }
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Nombre d'échantillons capturés en image
    /// </summary>
    public override int NbEc2Im() {
      return base.NbEc2Im();
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Nombre d'échantillons capturés en image
    /// ce dNbEc2Im ne sera utilisé que dans la figure 2D, pour le tracé continu.
    /// </summary>
    public override double dNbEc2Im() {
      return base.dNbEc2Im();
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Indique le numéro d'échantillon en cours de traitement (N° d'échantillon first = 1)
    /// </summary>
    public override int NuEchIm(int Im){
      return base.NuEchIm(Im);
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Converts Time in index
    /// </summary>
    public override int cTimEch(double temps)
    {
      return base.cTimEch(temps);
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Indique le temps réel en fonction de la fréquence de visu
    /// </summary>
    public override double cEchTim(double Ech)
    {
      return base.cEchTim(Ech);
    }
    /////////////////////////////////////////////////////////////////////////////////
    public override double GetRate() {
      return WlSensor != null ? WlSensor.DataFrequency : base.GetRate();
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the base name to apply to unit
    /// </summary>
    public override string GetUnitBaseName() {
      return "rad";
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Prépare variable pour être utilisée :
    ///   - pour un fichier traité, attribution au fichier des données du tableau des data Doubles et csdataLocPort.
    /// </summary>
    public override void InitVar()
    {
			if (Document != null && !Document.IsAnalog)
			{
				// The sensor is looked up by its label: the variable's name, or the one saved when
				// the name is not the sensor's; only for non-analog documents.
				string label = this.nameFromSensorInfo ? Name : this.BaseVarName;
				WlSensor = Document.WirelessSensors.Find(s => s.Name == label);
			}
      if (WlSensor != null)
        UpdateName();
      this.Is3DVar = true;
      this.quaternionVar = true;
    }
    /////////////////////////////////////////////////////////////////////////////////
    public bool UseEulerAngles {
			get{return this.useEulerAngles;}
			set{
        if (this.useEulerAngles != value) {
          this.useEulerAngles = value; 
          // Changing the angle mode re-runs InitVar and reapplies usage so dependents see the new
          // output.
          this.InitVar();
          SetUpUse(this.Used);
        }
      } 
    }
    /////////////////////////////////////////////////////////////////////////////////
    public EulerSequences EulerSequence {
      get {return this.eulerSequence;}
      set {this.eulerSequence = value; this.OnVariableChanged(0, this);}
    }
    /////////////////////////////////////////////////////////////////////////////////
      /// <summary>
    /// Get value for index of var.
    /// </summary>
    /// <param name="index"></param>
    public override bool Calvar(int index, out double valeur)
		{ 
			valeur = EVARIABLES.DNAN;
      // No sensor means no value at all, unlike the pan, tilt and twist cases below.
      if(WlSensor == null)
				return false;
      bool result = false;
      switch (wlPoseComponent) {
        case WlPoseComponents.Quaternion:
          if (useEulerAngles)
          {
            QuaternionD q;
            // A missing quaternion leaves the NaN value and returns false.
            if ((q = WlSensor.GetQuaternion(index)) != null)
            {
              valeur = q.EulerAngleForSequence(this.eulerSequence);
              valeur = Mathematics.NormalizeAngle(valeur);
              result = true;
            }
          }
          else
          {
            QuaternionD q;
            if ((q = WlSensor.GetQuaternion(index)) != null)
            {
              valeur = q.Angle;
              valeur = Mathematics.NormalizeAngle(valeur);
              result = true;
            }
          }
          break;
         case WlPoseComponents.Pan:
          QuaternionD qPan;
          // Pan, tilt and twist return true even when the quaternion is missing, with a NaN value.
          valeur = (qPan = WlSensor.GetQuaternion(index)) == null ? EVARIABLES.DNAN : qPan.QPan;
          result = true;
          break;
         case WlPoseComponents.Tilt:
          QuaternionD qTilt;
          valeur = (qTilt = WlSensor.GetQuaternion(index)) == null ? EVARIABLES.DNAN : qTilt.QTilt;
          result = true;
          break;
      case WlPoseComponents.Twist:
          QuaternionD qTwist;
          valeur = ((qTwist = WlSensor.GetQuaternion(index)) == null)?EVARIABLES.DNAN:qTwist.QTwist;
          result = true;
          break;
      }
      return result;
    }
    /////////////////////////////////////////////////////////////////////////////////
    public static void CompleteDictionary(XmlDictionary dictionary)
    {
      CVariable.CompleteDictionary(dictionary);
      dictionary.Add("XWl3DPartVar");
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Load variable descriptor from Xml.
    /// </summary>
    /// <param name="reader"></param>
    public override void LoadFromXml(XmlReader reader)
    {
      reader.MoveToContent();
      // The attribute is compared case-insensitively because PutTo writes it with bool.ToString,
      // which gives "True".
      this.nameFromSensorInfo = string.Equals(reader.GetAttribute("nameformsensor"), "true", StringComparison.OrdinalIgnoreCase);
      base.LoadFromXml(reader);
      reader.ReadStartElement(XmlElem_CWl3DPartDataVar);

      // With the name from the sensor, the stored name is read and discarded; the sensor is found
      // again in InitVar.
      if (this.nameFromSensorInfo)
        reader.ReadElementString();
      else
      {
        string filtername;
        if ((filtername = reader.ReadElementString()) != this.BaseVarName)
          this.BaseVarName = filtername;
      }

      // Any unknown component text falls back to Quaternion, then reads an angle-mode string.
      switch (reader.ReadElementString().ToLower())
      {
        case "pan":
          this.wlPoseComponent = WlPoseComponents.Pan;
          break;
        case "tilt":
          this.wlPoseComponent = WlPoseComponents.Tilt;
          break;
        case "twist":
          this.wlPoseComponent = WlPoseComponents.Twist;
          break;
        default:
          this.wlPoseComponent = WlPoseComponents.Quaternion;
          if (reader.ReadElementString().ToLower() == "euler")
          {
            this.useEulerAngles = true;
            // Enum.Parse throws on a sequence name that is not a member of EulerSequences.
            this.eulerSequence = (EulerSequences)Enum.Parse(typeof(EulerSequences), reader.ReadElementString());
            break;
          }
          else
          {
            this.useEulerAngles = false;
            break;
          }
      }
      // The sensor is found again by its label, among the document's sensors loaded before it.
      InitVar();

      if (reader.NodeType == XmlNodeType.EndElement)
      {
        reader.ReadEndElement();
        return;
      }

      reader.Read();
      reader.ReadEndElement();
    }

    public override void PutTo(XmlWriter writer)
    {
      writer.WriteStartElement(XmlElem_CWl3DPartDataVar);
      writer.WriteAttributeString("nameformsensor", this.nameFromSensorInfo.ToString());
      base.PutTo(writer);

      // Each value is an element of its own: texts in a row would read back as one.
      // When the name comes from the sensor, this throws if no sensor has been attached.
      if (this.nameFromSensorInfo)
        writer.WriteElementString("Sensor", this.WlSensor.Name);
      else
        writer.WriteElementString("Sensor", this.BaseVarName);

      switch (this.wlPoseComponent)
      {
        case WlPoseComponents.Pan:
          writer.WriteElementString("Component", "Pan");
          break;
        case WlPoseComponents.Tilt:
          writer.WriteElementString("Component", "Tilt");
          break;
        case WlPoseComponents.Twist:
          writer.WriteElementString("Component", "Twist");
          break;
        default:
          // The Quaternion text is followed by "Euler" and the sequence, or by "NoEuler", matching
          // the order LoadFromXml reads.
          writer.WriteElementString("Component", "Quaternion");
          if (this.useEulerAngles)
          {
            writer.WriteElementString("Angles", "Euler");
            writer.WriteElementString("Sequence", this.eulerSequence.ToString());
            break;
          }
          else
          {
            writer.WriteElementString("Angles", "NoEuler");
            break;
          }
      }
      writer.WriteEndElement();
    }

    /////////////////////////////////////////////////////////////////////////////////
    bool WlSensorDoNotHave3Dq(WlSensor WlSensor)
    {
      return WlSensor.GetQuaternion(0) == null;
    }
  }
}
