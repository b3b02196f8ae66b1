using VELDENOR;
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Ralralin.DocClasses.Variable_Classes
{
  /// <summary>
  /// Describes an inherited variable, i.e. a calculation done for an original variable.
  /// For example, MAV 10 of RightGastrocnemiusMedialis
  /// </summary>
  public class CInheritedVar : CVariable
	{
    public string BaseVarName;

    /// <summary>
    /// Resolved lazily by name through BaseVar; stays null until first used.
    /// </summary>
    CVariable baseVar;
    EventHandler<VariableChangeEventArg> baseVarChangedHandler;
    public const string XmlElem_CInheritedVar = "CInheritedVar";
    /// <summary>
    /// Put before the source's name to name its EMG envelope.
    /// </summary>
    public const string EmgEnveloppePrefix = "s_EMGENV_";

    //////////////////////////////////////////////////////////////////////////////
    public override CVariable Copy()
    {
      CInheritedVar newVar = new CInheritedVar();
      newVar.Copy(this);
      return newVar;
    }
    /////////////////////////////////////////////////////////////////////////////////
    public override void Copy(CVariable aVariable)
    {
      base.Copy(aVariable);
      CInheritedVar var = (CInheritedVar) aVariable;
      this.BaseVarName = var.BaseVarName;
      // Reading BaseVar may look up the source's base by name; the copy shares the same base
      // object but does not subscribe to its events.
      this.baseVar = var.BaseVar;
    }
    //////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The variable this one inherits from.
    /// </summary>
    public CVariable BaseVar
    {
      get{ 
        if (this.baseVar == null)
          this.baseVar = this.document.Variables.GetVarByName(BaseVarName);
        return this.baseVar;
      } 
      set{
        // Unsubscribe from the old base before subscribing to the new one, so events from a
        // previous base never reach this variable.
        if (this.baseVar != value) {
          if (this.baseVar != null) {
            this.baseVar.VariableChanged -= this.baseVarChangedHandler;
          }
          this.baseVar = value;
          if (this.baseVar != null) {
            // les Is3DVar Is3DAngleVar peuvent influer sur le calcul du pied de VGRF
            // idem pour unité (cf CSagaDoc.ProcessDataListOfVar, qui calcule les moments corrigés du pertubation)
            this.baseVarChangedHandler = this.OnBaseVariableChanged;
            this.baseVar.VariableChanged += this.baseVarChangedHandler;
          }
          // Changing the base marks the variable changed and passes the current usage on to the
          // new base.
          VariableChg = true;
          SetUpUse(this.Used);
        }
      }
    }
    public override CVariable GetBaseVar()
    {
      return this.BaseVar;
    }
    /////////////////////////////////////////////////////////////////////////////////
    private void OnBaseVariableChanged(object sender, VariableChangeEventArg e) {
      // Only the current base is subscribed, so any other sender means the subscription
      // bookkeeping is wrong.
      Debug.Assert(sender == this.BaseVar); // we can't be observing another variable
      this.OnVariableChanged(e.Reason, e.Info);
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the base name to apply to unit
    /// </summary>
    public override string GetUnitBaseName()
    {
      // Uses the field, not the property, so no lookup happens here; "-" means no base yet.
      return (baseVar == null)?"-":baseVar.GetUnitBaseName();
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// init the "calculation" port
    /// </summary>
    public override void InitVar()
    {
      // The lazy property looks the base up by name when it is not loaded yet.
      if (this.BaseVar == null)
      {
        Erreurs.CBioUserException warning = new Erreurs.CBioUserException(Resource.strBaseVariableNotLoaded);
        throw warning;
      }
      this.BaseVar.InitVar();

      this.Is3DVar = this.BaseVar.Is3DVar;
      this.IsForcePlate = this.BaseVar.IsForcePlate;
      this.IsVGRF = this.BaseVar.IsVGRF;
      this.IsMomentum = this.BaseVar.IsMomentum;
      this.IsEmgVar = this.BaseVar.IsEmgVar;
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Prepare la variable à être utilisée ... si elle doit l'être
    /// </summary>
    public override void PrepareBeforeUsing()
    {
      base.PrepareBeforeUsing();
    }
    /////////////////////////////////////////////////////////////////////////////////
    public override void SetUpUse(bool usage)
    {
      if (this.BaseVar != null) {
        this.BaseVar.SetUpUse(usage);
      }
      // The variable counts as an angle when the unit base is "rad".
      this.Is3DAngleVar = (GetUnitBaseName() == "rad");
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Clean avant fermeture de fichier
    /// </summary>
    public override void CleanUp()
    {
      // Throws if the base cannot be resolved, since BaseVar is dereferenced.
      this.BaseVar.CleanUp();
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// A marker variable when its base is one.
    /// </summary>
    public override bool IsMarkerVar()
    {
      return this.BaseVar != null && this.BaseVar.IsMarkerVar();
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Get value for index of var.
    /// </summary>
    /// <param name="index"></param>
    public override bool Calvar(int index, out double valeur)
			{ 
				// The value is the base's value at the same sample.
				return this.BaseVar.Calvar(index, out valeur);
			}
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Get data port frequency in Hz
    /// </summary>
    public override int GetFrequency() {
      return this.BaseVar.GetFrequency();
    }
    /////////////////////////////////////////////////////////////////////////////////
    public override double GetPeriod() {
      return this.BaseVar.GetPeriod();
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Nombre d'échantillons capturés en image
    /// </summary>
    public override int NbEc2Im()
    {
      return this.BaseVar.NbEc2Im();
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Nombre d'échantillons capturés en image
    /// </summary>
    public override double dNbEc2Im()
    {
      return this.BaseVar.dNbEc2Im();
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Indique le numéro d'échantillon en cours de traitement (N° d'échantillon first = 1)
    /// </summary>
    public override int NuEchIm(int Im) {
      return GetBaseVar().NuEchIm(Im);
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Converts Time in index
    /// </summary>
    public override int cTimEch(double temps) {
      return this.GetBaseVar().cTimEch(temps);
    }
    /////////////////////////////////////////////////////////////////////////////////
    public override double cEchTim(double Ech)
    {
      return this.BaseVar.cEchTim(Ech);
    }
    /////////////////////////////////////////////////////////////////////////////////
    public override int cEchIm(int Ech)
    {
      return GetBaseVar().cEchIm(Ech);
    }
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// calcul la variable enveloppe d' emg de aVar et l'enregistre en placant s_EMGENV_ devant le nom
    /// </summary>
    public static CInheritedVar BuildEmgEnvelope(CVariable srcVariable)
    {
      CInheritedVar newVar = new CInheritedVar();
      newVar.BaseVarName = srcVariable.Name;
      // Setting the property subscribes the new variable to the source's changes.
      newVar.BaseVar = srcVariable;
      newVar.Name = EmgEnveloppePrefix + newVar.BaseVarName;

      return newVar;
    }
    /////////////////////////////////////////////////////////////////////////////////
    public static void CompleteDictionary(XmlDictionary dictionary)
    {
      CVariable.CompleteDictionary(dictionary);
      dictionary.Add(XmlElem_CInheritedVar);
    }
    /////////////////////////////////////////////////////////////////////////////////

    public override void LoadFromXml(XmlReader reader) {
      // The base fields are the element's attributes, read before stepping into it.
      base.LoadFromXml(reader);
      reader.ReadStartElement(XmlElem_CInheritedVar);
      // The base name is element text written right after the base fields, matching PutTo.
      BaseVarName = reader.ReadString();

      // The base is found by name when first used (BaseVar), as it may load after this variable.

      // With no trailing node the element closes here; otherwise one node is skipped before the
      // end tag.
      if (reader.NodeType == XmlNodeType.EndElement) {
        reader.ReadEndElement();
        return;
      }

      reader.Read();
      reader.ReadEndElement();
    }

    public override void PutTo(XmlWriter writer)
    {
      writer.WriteStartElement(XmlElem_CInheritedVar);

      base.PutTo(writer);
      writer.WriteString(BaseVarName);

      writer.WriteEndElement();
    }

  }
}
