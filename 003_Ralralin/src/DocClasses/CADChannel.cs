namespace Ralralin.DocClasses {
  namespace AD_Classes {
    using System.IO;

    using System.Xml;
    using Utility_classes;


    //-------------------------------------------------------------------
    public class CADChannel
    {
      protected CDocument thisDoc;
      private string FName;     // name Internal object name
      private string FPhysicalName;  // name on acquiring device
      private string FDescription; // defini dans mbt type description qui ne semble pas accssibl par Api??
      private short FVoltageRange;  // 1 ou 2 selon vue plier le signal ou non
      private uint FFlags;
      private double FSensitivity; // sensibility in Volt AD to Volt Engineering Unit
      private double FMinVoltage; // Valeurs min
      private double FMaxVoltage; // Valeurs max
      private int FfAcquisition;
      protected int nbr_acq;
      private int FAcquisitionPerns; // nombre dacquisition desire par secondes
      protected int numIndexOffset;
      protected double sensitivity;
      private string FUnite;
      protected int frequency; // stocker car et besoin ailleur et permet de recree le dataframe
      private short FClock;

      private int FDelay;

      /// <summary>
      /// donnees  accessible dans ch.<br></br>
      /// si device 12 bits units, number = integer (short)<br></br>
      /// si  device 16 bits volume unit, number = float (real)<br></br>
      /// lengh =info dans ch.<br></br>
      /// </summary>
      private short[] FData; // donnees  accessible dans ch
      private short[] FPcBuffer; // if fAcquisition, buffer cyclique
      private short fWPCP; // index dans canal de l'echantillon
      private int D_Ech; // indice dernier echantillon disponible
      private int lenPCP; // longeur cy
      private int D_A_Ecrire; // dernier echantillon a sauver
      private int D_Ech_Dern; // premier echantillon non acces
      private bool Cree_IndTps;
      protected ADDataFormat dataFormat;

      /// <summary>
      /// As a const, this element name is copied into every caller at compile time. Changing it
      /// means rebuilding everything that reads or writes this element.
      /// </summary>
      public const string XmlElem_CADChannel = "CADChannel";

      //----------------------
      public CADChannel(CDocument theDoc)
      {
      }

      public CADChannel(CDocument theDoc, short nuvoie, string baseName = null)
      {
      }

      public CADChannel(CADChannel aChannel)
      {
      }

      /// <summary>
      /// This is virtual so that copying through a base reference keeps the derived type.
      /// CADChannelF overrides it for that reason.
      /// </summary>
      public virtual CADChannel Copy()
      {
        return null;
      }

      /// <summary>
      /// This is protected so that derived copies can reuse the base field copy before adding their
      /// own data.
      /// </summary>
      protected void CopyTo(CADChannel aChannel)
      {
      }

      /// <summary>
      /// The base version reports success without doing anything. CADChannelF overrides it to size
      /// its float storage.
      /// </summary>
      public virtual bool ReserveRequiredSize(bool forFile) { return true; }

      //----------------------
      public void PrepareToFB()
      {
      }

      public void RecordFBData(short aData)
      {
      }

      //----------------------
      public void FreeMemory()
      {
      }

      public void ClearDataHandle()
      {
      }

      //-----------------------------------
      public int ChannelNum { get; set; }

      public string Name { get; set; }

      public string ShortName { get; }
      public string PhysicalName { get; }
      public string Description { get; set; }
      public string VoltageRange { get; set; }
      public double Sensitivity { get; set; }
      public string Unite { get; set; }
      public string Frequency { get; set; }
      public int SensorType { get; set; }
      public short Calad { get; set; }
      public bool MustBeCalibrated { get; set; }

      public bool DataAreFloats { get; }

      public ADDataFormat DataFormat { get; }

      public short[] Data { get; }

      public short GetChannelNum()
      {
        return 0;
      }

      public void SetChannelNum(short avoie)
      {
      }

      public void SetADFlags(uint theflags)
      {
      }

      /// <summary>
      /// This overload takes a separate value alongside the flag mask, while the single-argument
      /// form takes only the mask.
      /// </summary>
      public void SetADFlags(uint theflags, uint valeur)
      {
      }


      public uint GetADFlags()
      {
        return 0u;
      }

      public uint TestADFlags(uint theflags)
      {
        return 0u;
      }

      public static string GetNameProperty()
      {
        return null;
      }

      public string GetName()
      {
        return null;
      }

      public void SetName(string newName)
      {
      }

      public string GetUnit()
      {
        return null;
      }

      public void SetUnit(string newUnit)
      {
      }

      public void GetVoltageLimits(ref double minVoltage, ref double maxVoltage)
      {
      }

      public void SetVoltageLimits(double minVoltage, double maxVoltage)
      {
      }

      public int GetFrequency()
      {
        return 0;
      }

      public void SetFrequency(int newFrequency)
      {
      }

      public short GetClock()
      {
        return 0;
      }

      public void SetClock(short newClock)
      {
      }


      public double GetSensitivity()
      {
        return 0;
      }

      public void SetSensitivity(double newSensitivity)
      {
      }

      public int ConverterResolution { get; set; }

      public short[] GetChannelDataPtr()
      {
        return null;
      }


      //-------------
      public short GetDataAtIndex(int index)
      {
        return 0;
      }

      public void SetDataAtIndex(int index, short data)
      {
      }


      public void SetCurrIndexAtIm(int Im)
      {
      }

      public short GetDataAtCurrIndex()
      {
        return 0;
      }


      public void SetDataAtCurrIndex(short data)
      {
      }


      public short GetDataPtrAtIm(int Im)
      {
        return 0;
      }


      //-------------
      public virtual double GetTension(int index)
      {
        return 0;
      }

      /// <summary>
      /// The input stays short even in the float override, because the base signature fixes the
      /// converter output type for every channel kind.
      /// </summary>
      public virtual double CalculTension(short convOutputData)
      {
        return 0;
      }

      public virtual double GetValue(int index)
      {
        return 0;
      }

      public virtual double CalculValue(short convOutputData)
      {
        return 0;
      }


      public double dNbEc2Im()
      {
        return 0;
      }

      public int NbEc2Im()
      {
        return 0;
      }

      public int NuEchIm(int Im)
      {
        return 0;
      }

      public int cTimEch(double temps)
      {
        return 0;
      }

      public double cEchTim(double Ech)
      {
        return 0;
      }

      public void SetOffsetDelay(double delay)
      {
      }

      public double GetDuration()
      {
        return 0;
      }

      /// <summary>
      /// The BinaryReader and CSagaFile overloads read the same header from different sources. Only
      /// the reader form takes a version.
      /// </summary>
      public bool RdEntAD(BinaryReader reader, int version)
      {
        return true;
      }

      public virtual bool LoadADData(BinaryReader reader, int version)
      {
        return true;
      }

      public bool RdEntAD(CSagaFile file)
      {
        return true;
      }

      private bool xLoadADData(CSagaFile file)
      {
        return true;
      }

      public bool LoadADData(CSagaFile file)
      {
        return true;
      }

      protected virtual void LoadData(CSagaFile file)
      {
      }

      public void WrEntAD(BinaryWriter writer)
      {
      }

      public void SaveADData(BinaryWriter writer)
      {
      }

      /// <summary>
      /// The data is written between firstIdx and lastIdx. CADChannelF overrides this to write its
      /// float samples instead of the short ones.
      /// </summary>
      public virtual void WriteData(BinaryWriter writer, int firstIdx, int lastIdx)
      {
      }

      public void WrEntAD(CSagaFile file, bool binary)
      {
      }

      public void SaveADData(CSagaFile file)
      {
      }

      /// <summary>
      /// This is a protected virtual overload that takes a sample range. The public
      /// SaveADData(CSagaFile) has no range, and derived classes override only this one.
      /// </summary>
      protected virtual void SaveADData(CSagaFile file, int P_Ech, int D_Ech)
      {
      }

      public static void CompleteDictionary(XmlDictionary dictionary)
      {
      }

      public void GetSetupFrom(XmlReader reader)
      {
      }

      public void PutSetupTo(XmlWriter writer)
      {
      }
    }
    //--END CLASS CADChannel DEFINITION


    //-------------------------------------------------------------------
    public class CADChannelF : CADChannel
    {
      /// <summary>
      /// This is a separate private float array. The base class's short FData is private too, so
      /// each class only sees its own.
      /// </summary>
      private float[] FData; // donnees  accessible dans ch

      public CADChannelF(CDocument theDoc) : base(theDoc)
      {
      }

      public override CADChannel Copy()
      {
        return null;
      }

      public override bool ReserveRequiredSize(bool forFile)
      {
        return true;
      }

      /// <summary>
      /// This is declared with new, so it hides the base member rather than overriding it. Code
      /// holding a CADChannel reference still gets the base short[] Data, and only a
      /// CADChannelF-typed reference reaches this float array.
      /// </summary>
      public new float[] Data { get; }


      public override double GetTension(int index)
      {
        return 0;
      }

      public override double CalculTension(short convOutputData)
      {
        return 0;
      }

      public override double GetValue(int index)
      {
        return 0;
      }

      public override double CalculValue(short convOutputData)
      {
        return 0;
      }

      public override bool LoadADData(BinaryReader reader, int version)
      {
        return true;
      }

      public override void WriteData(BinaryWriter writer, int firstIdx, int lastIdx)
      {
      }


      /// <summary>
      /// This override replaces the base loading of sample data from the file with loading of float
      /// samples.
      /// </summary>
      protected override void LoadData(CSagaFile file)
      {
      }

      protected override void SaveADData(CSagaFile file, int P_Ech, int D_Ech)
      {
      }
    }
    //--END CLASS CADChannelF DEFINITION
  }
}
