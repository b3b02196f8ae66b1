using System;
using System.Windows.Forms;
using System.Xml;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// Base of every document variable: a time series computed on demand from the document data.
	/// Calvar gives the value at a sample; the conversions map samples, video images and seconds.
	/// </summary>
	public abstract partial class CVariable
	{
		public const string XmlElem_Name = "CVariable";
		const string XmlAttr_Name = "Name";
		const string XmlAttr_Unit = "Unit";
		const string XmlAttr_Definition = "Definition";
		const string XmlAttr_Deriv = "Deriv";
		const string XmlAttr_Sync = "Synchronized";
		const string XmlAttr_TimeSync = "TimeSyncIndex";
		const string XmlAttr_AntiAlias = "AntiAlias";
		const string XmlElem_MeasurementInformations = "MeasurementInformations";

		/// <summary>
		/// Names of the variable kinds, indexed by VariableTypes.
		/// </summary>
		public static string[] VarNames = Enum.GetNames(typeof(VariableTypes));
		public static string UnitKind = "Unit";
		public static string RalralinDataType = "RalralinVariable";

		protected IDocument document;
		public string VarName;
		public string Unit;
		public string Definition;
		public DerivationOrders Deriv;
		public int nbvaldyn;
		public double MinValDyn;
		public double MaxValDyn;
		public bool Synchronized = true;
		public int TimeSyncIndex;
		public bool localBlanking;
		public int localBlankingFrom;
		public int localBlankingTo;
		public bool AntiAlias;
		public bool Used;
		public bool Selected;
		public object Session;
		protected bool ready;
		/// <summary>
		/// Set when the definition changed since the variable was last initialised.
		/// </summary>
		public bool VariableChg;
		/// <summary>
		/// First and last samples the variable holds.
		/// </summary>
		protected int m_iAbsMinEch;
		protected int m_iAbsMaxEch;
		/// <summary>Feedback index at the last check for lost data.</summary>
		protected int miFBDataIdxSav;
		protected string unitBaseName = "";

		public event EventHandler<VariableChangeEventArg> VariableChanged;

		protected CVariable()
		{
			VarName = "";
			Unit = "";
			Definition = "";
		}

		public IDocument Document
		{
			get { return document; }
			set { document = value; }
		}

		public string Name
		{
			get { return VarName; }
			set { VarName = value; }
		}

		public virtual bool Ready
		{
			get { return ready; }
			set { ready = value; }
		}

		#region Copy
		public virtual CVariable Copy()
		{
			CVariable newVar = (CVariable)MemberwiseClone();
			newVar.VariableChanged = null;
			return newVar;
		}

		public virtual void Copy(CVariable aVariable)
		{
			CopyParams(aVariable);
		}

		/// <summary>
		/// The common fields only, for the overrides of Copy that call it on their base.
		/// </summary>
		protected virtual void CopyParams(CVariable aVariable)
		{
			document = aVariable.document;
			VarName = aVariable.VarName;
			Unit = aVariable.Unit;
			Definition = aVariable.Definition;
			Deriv = aVariable.Deriv;
			Synchronized = aVariable.Synchronized;
			TimeSyncIndex = aVariable.TimeSyncIndex;
			localBlanking = aVariable.localBlanking;
			localBlankingFrom = aVariable.localBlankingFrom;
			localBlankingTo = aVariable.localBlankingTo;
			AntiAlias = aVariable.AntiAlias;
			unitBaseName = aVariable.unitBaseName;
		}

		/// <summary>
		/// Takes over the definition of an edited variable, keeping this instance (and its links).
		/// </summary>
		public virtual void Merge(CVariable aVariable)
		{
			Copy(aVariable);
			OnVariableChanged(0, aVariable);
		}

		/// <summary>
		/// The variable this one takes its samples from: itself, unless it is computed from another.
		/// </summary>
		public virtual CVariable GetBaseVar()
		{
			return this;
		}

		public virtual CVariable getRoot()
		{
			return this;
		}
		#endregion

		#region Kind tests
		public virtual bool IsMarkerVar() { return false; }
		public virtual bool IsDaqVar() { return false; }
		public virtual bool IsRadioVar() { return false; }
		public virtual bool IsForcePlateVar() { return false; }
		public virtual bool IsImportedVar() { return false; }
		public virtual bool IsCombinedVar() { return false; }
		public virtual bool IsAnalog() { return false; }
		public virtual bool IsMicrostrainVar() { return false; }
		public virtual bool IsWirelessVar => false;
		public virtual bool IsWirelessInertialVar => false;
		/// <summary>
		/// What the variable measures, for the variables computed from it.
		/// </summary>
		public bool Is3DVar, Is3DAngleVar, IsForcePlate, IsVGRF, IsMomentum, IsEmgVar;
		#endregion

		#region Computing
		public virtual void InitVar()
		{
		}

		public virtual void InitVarForFB()
		{
			InitVar();
		}

		public virtual void SetUpUse(bool usage)
		{
			Used = usage;
		}

		public virtual void PrepareBeforeUsing()
		{
			InitVar();
		}

		public virtual void CleanUp()
		{
		}

		public virtual void OnNewDataCaptured()
		{
			InitVar();
		}

		/// <summary>
		/// Value of the variable at the sample index; false when it can't be computed there.
		/// </summary>
		public virtual bool Calvar(int index, out double value)
		{
			value = 0.0;
			return false;
		}

		/// <summary>
		/// Samples to compute for the images P..D: PS..DS.
		/// </summary>
		public virtual int prepvar(int P, int D, out int PS, out int DS)
		{
			PS = NuEchIm(P);
			DS = NuEchIm(D + 1) - 1;
			if (DS < PS)
				DS = PS;
			return DS - PS + 1;
		}

		public virtual void M_SOM_D(int index)
		{
		}

		public virtual void IN_SOMD(int P, int D = -1)
		{
		}

		public virtual void gam_ang()
		{
		}
		#endregion

		#region Time bases
		/// <summary>
		/// Samples a video image.
		/// </summary>
		public virtual int NbEc2Im()
		{
			return (int)Math.Round(dNbEc2Im());
		}

		public virtual double dNbEc2Im()
		{
			double videoRate = document != null ? document.VideoFrameRate : 0.0;
			if (videoRate <= 0.0)
				return 1.0;
			return GetRate() / videoRate;
		}

		/// <summary>
		/// First sample of the video image Im.
		/// </summary>
		public virtual int NuEchIm(int Im)
		{
			return (int)Math.Round(Im * dNbEc2Im());
		}

		/// <summary>
		/// Video image holding the sample Ech.
		/// </summary>
		public virtual int cEchIm(int Ech)
		{
			return (int)Math.Floor(Ech / dNbEc2Im());
		}

		public virtual int cTimEch(double temps)
		{
			return (int)Math.Round(temps * GetRate());
		}

		public virtual double cEchTim(double Ech)
		{
			double rate = GetRate();
			return rate > 0.0 ? Ech / rate : 0.0;
		}

		public virtual double GetRate()
		{
			return document != null && document.VideoFrameRate > 0.0 ? document.VideoFrameRate : 1.0;
		}

		public virtual double GetPeriod()
		{
			return 1.0 / GetRate();
		}

		public virtual int GetFrequency()
		{
			return (int)Math.Round(GetRate());
		}

		public virtual int GetMinFrequencyUsed()
		{
			return GetFrequency();
		}
		#endregion

		#region Units
		public virtual string GetUnitBaseName()
		{
			return unitBaseName;
		}

		public virtual void SetUnitBaseName(string aName)
		{
			unitBaseName = aName;
		}
		#endregion

		#region Events
		protected void OnVariableChanged(int reason, object info)
		{
			VariableChanged?.Invoke(this, new VariableChangeEventArg(reason, info));
		}
		#endregion

		#region Saving
		/// <summary>
		/// Reads the common part of a variable from a legacy saga stream: the name, the unit and
		/// the derivation, each behind its type code.
		/// </summary>
		public virtual void GetFrom(CSagaFile stream)
		{
			VarName = stream.ReadString((int)VarType.NAME_TYPE) ?? VarName;
			Unit = stream.ReadString((int)VarType.UNIT_TYPE) ?? Unit;
			Deriv = (DerivationOrders)stream.ReadShort((int)VarType.DERIV_TYPE);
		}

		public virtual void PutTo(CSagaFile stream)
		{
			stream.WriteString((int)VarType.NAME_TYPE, VarName);
			stream.WriteString((int)VarType.UNIT_TYPE, Unit);
			stream.WriteShort((int)VarType.DERIV_TYPE, (short)Deriv);
		}

		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			dictionary.AddKeys(new string[]
			{
				XmlElem_Name, XmlAttr_Name, XmlAttr_Unit, XmlAttr_Definition, XmlAttr_Deriv,
				XmlAttr_Sync, XmlAttr_TimeSync, XmlAttr_AntiAlias
			});
		}

		/// <summary>
		/// The common part is in the attributes of the variable's element, where the reader
		/// stands and stays; the derived classes read their own elements inside it.
		/// </summary>
		public virtual void LoadFromXml(XmlReader reader)
		{
			reader.MoveToContent();
			VarName = reader.GetAttribute(XmlAttr_Name) ?? "";
			Unit = reader.GetAttribute(XmlAttr_Unit) ?? "";
			Definition = reader.GetAttribute(XmlAttr_Definition) ?? "";
			Deriv = (DerivationOrders)XmlConvert.ToInt32(reader.GetAttribute(XmlAttr_Deriv) ?? "0");
			Synchronized = XmlConvert.ToBoolean(reader.GetAttribute(XmlAttr_Sync) ?? "true");
			TimeSyncIndex = XmlConvert.ToInt32(reader.GetAttribute(XmlAttr_TimeSync) ?? "0");
			AntiAlias = XmlConvert.ToBoolean(reader.GetAttribute(XmlAttr_AntiAlias) ?? "false");
		}

		/// <summary>
		/// The name, unit and definition, in an element of their own, for the variables that write
		/// their settings as elements.
		/// </summary>
		protected void WriteMeasurementInformations(XmlWriter writer)
		{
			writer.WriteStartElement(XmlElem_MeasurementInformations);
			writer.WriteAttributeString(XmlAttr_Name, VarName ?? "");
			writer.WriteAttributeString(XmlAttr_Unit, Unit ?? "");
			writer.WriteAttributeString(XmlAttr_Definition, Definition ?? "");
			writer.WriteEndElement();
		}

		protected void ReadMeasurementInformations(XmlReader reader)
		{
			reader.MoveToContent();
			VarName = reader.GetAttribute(XmlAttr_Name) ?? VarName;
			Unit = reader.GetAttribute(XmlAttr_Unit) ?? Unit;
			Definition = reader.GetAttribute(XmlAttr_Definition) ?? Definition;
			reader.Skip();
		}

		public virtual void PutTo(XmlWriter writer)
		{
			writer.WriteAttributeString(XmlAttr_Name, VarName ?? "");
			writer.WriteAttributeString(XmlAttr_Unit, Unit ?? "");
			writer.WriteAttributeString(XmlAttr_Definition, Definition ?? "");
			writer.WriteAttributeString(XmlAttr_Deriv, XmlConvert.ToString((int)Deriv));
			writer.WriteAttributeString(XmlAttr_Sync, XmlConvert.ToString(Synchronized));
			writer.WriteAttributeString(XmlAttr_TimeSync, XmlConvert.ToString(TimeSyncIndex));
			writer.WriteAttributeString(XmlAttr_AntiAlias, XmlConvert.ToString(AntiAlias));
		}
		#endregion

		public virtual void AddItemTo(ContextMenuStrip menu)
		{
			menu.Items.Add(new ToolStripMenuItem(VarName) { Tag = this });
		}

		public override string ToString()
		{
			return VarName;
		}
	}
}
