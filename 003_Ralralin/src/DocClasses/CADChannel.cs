/*
 * Holds one acquisition channel: its settings (name, physical name, unit, voltage limits,
 * sensitivity, frequency, clock, flags) and its raw samples as a short array, and turns converter
 * codes into volts and then into engineering values. A channel is built from defaults, from a
 * channel number, or from the fields of a channels-file record, and is copied through CopyTo,
 * which deep-copies the samples. Sample storage comes from ReserveRequiredSize (nbIm × NbOfFreq
 * samples) or from the one-second cyclic buffer that PrepareToFB and RecordFBData fill. ToBinary
 * writes the settings as a Channel record, while LoadADData and WriteData move the raw samples.
 * CADChannelF derives from it with a float sample array that hides the base one.
 */
namespace Ralralin.DocClasses {
  namespace AD_Classes {
    using System.IO;

    using System.Xml;
    using Utility_classes;


    //-------------------------------------------------------------------
    public class CADChannel
    {
      /// <summary>
      /// Owning document; CopyTo passes it on, so a copy belongs to the same document.
      /// </summary>
      protected CDocument thisDoc;
      private string FName;     // name Internal object name
      private string FPhysicalName;  // name on acquiring device
      private string FDescription; // defini dans mbt type description qui ne semble pas accssibl par Api??
      /// <summary>
      /// Only taken from a channels-file record and written back by ToBinary; the VoltageRange
      /// property works on the min and max voltages instead.
      /// </summary>
      private short FVoltageRange;  // 1 ou 2 selon vue plier le signal ou non
      /// <summary>
      /// Bit set changed by the SetADFlags overloads and read by GetADFlags and TestADFlags.
      /// </summary>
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
      /// <summary>
      /// Index into mnagic.FreqTab: SetClocksFromFreq writes it and SetFreqFromClocks reads it back
      /// into frequency.
      /// </summary>
      private short FClock;

      /// <summary>
      /// Microseconds when set through SetOffsetDelay; the record constructor stores its delay
      /// argument as given.
      /// </summary>
      private int FDelay;

      /// <summary>
      /// donnees  accessible dans ch.<br></br>
      /// si device 12 bits units, number = integer (short)<br></br>
      /// si  device 16 bits volume unit, number = float (real)<br></br>
      /// lengh =info dans ch.<br></br>
      /// </summary>
      private short[] FData; // donnees  accessible dans ch
      /// <summary>
      /// Holds one second of samples (lenPCP = frequency), so older samples are overwritten once it
      /// wraps.
      /// </summary>
      private short[] FPcBuffer; // if fAcquisition, buffer cyclique
      /// <summary>
      /// Write position in FPcBuffer; it returns to 0 after lenPCP samples.
      /// </summary>
      private short fWPCP; // index dans canal de l'echantillon
      /// <summary>
      /// Count of samples recorded since PrepareToFB; unlike fWPCP it keeps growing past each wrap.
      /// </summary>
      private int D_Ech; // indice dernier echantillon disponible
      private int lenPCP; // longeur cy
      private int D_A_Ecrire; // dernier echantillon a sauver
      private int D_Ech_Dern; // premier echantillon non acces
      private bool Cree_IndTps;
      /// <summary>
      /// Short unless a record gave a nonzero rawFormat; read by DataAreFloats and written back as
      /// rawFormat by ToBinary.
      /// </summary>
      protected ADDataFormat dataFormat;

      public const string XmlElem_CADChannel = "CADChannel";

      //----------------------
      public CADChannel(CDocument theDoc)
      {
        thisDoc = theDoc;
        FName = "";
        FPhysicalName = "";
        FDescription = "";
        FUnite = "V";
        FSensitivity = 1.0;
        FMinVoltage = -10.0;
        FMaxVoltage = 10.0;
        frequency = 1000;
        NbOfFreq = 1;
        ConverterResolution = 16;
        RightChannel = true;
        dataFormat = ADDataFormat.Short;
      }

      /// <summary>
      /// Channel numbers count from 0 but default names count from 1: nuvoie 0 gives "Voie 1" and
      /// physical name "ai0".
      /// </summary>
      public CADChannel(CDocument theDoc, short nuvoie, string baseName = null) : this(theDoc)
      {
        channel = nuvoie;
        FName = baseName ?? ("Voie " + (nuvoie + 1));
        FPhysicalName = "ai" + nuvoie;
      }

      /// <summary>
      /// this(theDoc) sets the defaults first, then CopyTo overwrites what it copies; the file
      /// name, the cyclic buffer and the current index keep their fresh values.
      /// </summary>
      public CADChannel(CADChannel aChannel) : this(aChannel.thisDoc)
      {
        aChannel.CopyTo(this);
      }

      /// <summary>
      /// Virtual, so a derived channel can return a copy of its own type.
      /// </summary>
      public virtual CADChannel Copy()
      {
        return new CADChannel(this);
      }

      /// <summary>
      /// The samples are cloned, so the two channels never share an array; a null array stays null.
      /// Only the base short samples are copied here.
      /// </summary>
      protected void CopyTo(CADChannel aChannel)
      {
        aChannel.thisDoc = thisDoc;
        aChannel.channel = channel;
        aChannel.FName = FName;
        aChannel.FPhysicalName = FPhysicalName;
        aChannel.FDescription = FDescription;
        aChannel.FVoltageRange = FVoltageRange;
        aChannel.FFlags = FFlags;
        aChannel.FSensitivity = FSensitivity;
        aChannel.FMinVoltage = FMinVoltage;
        aChannel.FMaxVoltage = FMaxVoltage;
        aChannel.FUnite = FUnite;
        aChannel.frequency = frequency;
        aChannel.frequencyCalculated = frequencyCalculated;
        aChannel.FClock = FClock;
        aChannel.usedClock = usedClock;
        aChannel.FDelay = FDelay;
        aChannel.nbIm = nbIm;
        aChannel.NbOfFreq = NbOfFreq;
        aChannel.Acquire = Acquire;
        aChannel.RightChannel = RightChannel;
        aChannel.MustBeCalibrated = MustBeCalibrated;
        aChannel.SensorType = SensorType;
        aChannel.Calad = Calad;
        aChannel.ConverterResolution = ConverterResolution;
        aChannel.OrdinateFormula = OrdinateFormula;
        aChannel.RawData8bit = RawData8bit;
        aChannel.Inverted = Inverted;
        aChannel.InvertedStim = InvertedStim;
        aChannel.dataFormat = dataFormat;
        aChannel.FData = FData == null ? null : (short[])FData.Clone();
      }

      /// <summary>
      /// With forFile the samples stay in the file and nothing is allocated; otherwise any previous
      /// samples are dropped and nbIm × NbOfFreq new ones are zeroed (nbIm 1000, NbOfFreq 2 → 2000
      /// shorts).
      /// </summary>
      public virtual bool ReserveRequiredSize(bool forFile)
      {
        if (forFile)
          return true;
        FData = new short[nbIm * NbOfFreq];
        return true;
      }

      //----------------------
      public void PrepareToFB()
      {
        // Max keeps the length at least 1, so the modulo in RecordFBData never divides by zero
        // when frequency is 0 or negative.
        lenPCP = System.Math.Max(1, frequency);
        FPcBuffer = new short[lenPCP];
        fWPCP = 0;
        D_Ech = 0;
      }

      public void RecordFBData(short aData)
      {
        // The first call prepares the buffer itself, so callers may skip PrepareToFB.
        if (FPcBuffer == null)
          PrepareToFB();
        FPcBuffer[fWPCP] = aData;
        // With lenPCP 1000, the sample after index 999 goes to index 0 while D_Ech reaches 1000.
        fWPCP = (short)((fWPCP + 1) % lenPCP);
        D_Ech++;
      }

      //----------------------
      public void FreeMemory()
      {
        // After this, indexed sample access needs ReserveRequiredSize or LoadADData again; only
        // RecordFBData rebuilds its buffer on its own.
        FData = null;
        FPcBuffer = null;
      }

      public void ClearDataHandle()
      {
        // With no file name left, the channel's data count as held in memory.
        dataFile = null;
      }

      //-----------------------------------
      public int ChannelNum { get => channel; set => channel = value; }

      public string Name { get => FName; set => FName = value; }

      /// <summary>
      /// Keeps the first 8 characters: "Voie 12345" gives "Voie 123".
      /// </summary>
      public string ShortName => FName.Length > 8 ? FName.Substring(0, 8) : FName;
      public string PhysicalName => FPhysicalName;
      public string Description { get => FDescription; set => FDescription = value; }
      /// <summary>
      /// The string is built from, and parsed into, FMinVoltage and FMaxVoltage by CAD_Device;
      /// FVoltageRange plays no part.
      /// </summary>
      public string VoltageRange { get => Ralralin.Application_classes.CAD_Device.MakeVoltageRange(FMinVoltage, FMaxVoltage); set => Ralralin.Application_classes.CAD_Device.MakeVoltageLimits(value, ref FMinVoltage, ref FMaxVoltage); }
      public double Sensitivity { get => FSensitivity; set => FSensitivity = value; }
      public string Unite { get => FUnite; set => FUnite = value; }
      public int Frequency { get => frequency; set => frequency = value; }
      public int SensorType { get; set; }
      public short Calad { get; set; }
      public bool MustBeCalibrated { get; set; }

      public bool DataAreFloats => dataFormat == ADDataFormat.Float;

      public ADDataFormat DataFormat => dataFormat;

      public short[] Data => FData;

      /// <summary>
      /// Number of the channel on the acquisition device.
      /// </summary>
      public int channel;
      /// <summary>
      /// The channel is acquired.
      /// </summary>
      public bool Acquire;
      /// <summary>
      /// The channel is an input that can be acquired (not a system channel).
      /// </summary>
      public bool RightChannel;
      /// <summary>
      /// Clock the channel is sampled with (0xff: chosen from its frequency).
      /// </summary>
      public short usedClock;
      /// <summary>
      /// Number of images (samples at the channel's frequency) recorded.
      /// </summary>
      public int nbIm;
      /// <summary>
      /// File the data stay in (null when they are in memory).
      /// </summary>
      public string dataFile;
      /// <summary>
      /// Frequency resulting from the clocks.
      /// </summary>
      public int frequencyCalculated;
      /// <summary>
      /// Number of frequencies (sequences) of the acquisition.
      /// </summary>
      public short NbOfFreq;
      public string OrdinateFormula = "";
      public bool RawData8bit;
      public bool Inverted;
      public bool InvertedStim;

      /// <summary>
      /// Aliases of Unite and MustBeCalibrated: both names change the same field.
      /// </summary>
      public string Unit { get => FUnite; set => FUnite = value; }
      public bool Calibrate { get => MustBeCalibrated; set => MustBeCalibrated = value; }
      public double VoltageMin { get => FMinVoltage; set => FMinVoltage = value; }
      public double VoltageMax { get => FMaxVoltage; set => FMaxVoltage = value; }
      public int Delay { get => FDelay; set => FDelay = value; }

      /// <summary>
      /// The samples of the channel.
      /// </summary>
      public short[] Buffer { get => FData; set => FData = value; }

      /// <summary>
      /// A channel as stored in a channels file record (see Channel).
      /// </summary>
      public CADChannel(CDocument theDoc, int nuvoie, string name, string unit, string unityMat, string ordinateFormula, short rawFormat, short rawData8bit,
        int computedFrequency, int checkStatus, int voltageRange, double sensitivity, int inverted, int invertedStim, int nbIm, int delay,
        double voltageMin, double voltageMax, int calad, int usedClock) : this(theDoc)
      {
        channel = nuvoie;
        FName = name;
        FUnite = unit;
        FDescription = unityMat;
        OrdinateFormula = ordinateFormula;
        // Any nonzero rawFormat means float samples; ToBinary writes 1 back for them.
        dataFormat = rawFormat == 0 ? ADDataFormat.Short : ADDataFormat.Float;
        RawData8bit = rawData8bit != 0;
        // Both the working and the calculated frequency start from the record's computed
        // frequency.
        frequency = computedFrequency;
        frequencyCalculated = computedFrequency;
        // Bit 0 of checkStatus is Acquire and bit 1 is MustBeCalibrated: 3 sets both, 2 only
        // calibration; ToBinary rebuilds the same bits.
        Acquire = (checkStatus & 1) != 0;
        MustBeCalibrated = (checkStatus & 2) != 0;
        FVoltageRange = (short)voltageRange;
        FSensitivity = sensitivity;
        Inverted = inverted != 0;
        InvertedStim = invertedStim != 0;
        this.nbIm = nbIm;
        FDelay = delay;
        FMinVoltage = voltageMin;
        FMaxVoltage = voltageMax;
        Calad = (short)calad;
        this.usedClock = (short)usedClock;
      }

      /// <summary>
      /// Index of the channel's frequency in the clock table (0 when the table lacks it).
      /// </summary>
      public int GetClockFromFrequency()
      {
        // IndexOf gives -1 for a frequency not in the table. It becomes clock 0, so
        // SetClocksFromFreq followed by SetFreqFromClocks turns such a channel into FreqTab[0] Hz.
        int clock = System.Array.IndexOf(mnagic.FreqTab, frequency);
        return clock < 0 ? 0 : clock;
      }

      /// <summary>
      /// The frequency of the channel's clock.
      /// </summary>
      public void SetFreqFromClocks()
      {
        // An out-of-range clock leaves frequency unchanged.
        if (FClock >= 0 && FClock < mnagic.FreqTab.Length)
          frequency = mnagic.FreqTab[FClock];
      }

      /// <summary>
      /// The clock of the channel's frequency.
      /// </summary>
      public void SetClocksFromFreq()
      {
        FClock = (short)GetClockFromFrequency();
      }

      /// <summary>
      /// Writes the channel as one Channel record (192 bytes).
      /// </summary>
      public void ToBinary(BinaryWriter writer)
      {
        // The inverse of the record constructor: booleans become 0 or 1 and the flags are packed
        // into check_status. Sensitivity is narrowed to float, and f_fin is the duration in
        // seconds (5000 images at 1000 Hz → 5).
        Channel record = new Channel
        {
          name = FName ?? "",
          unit = FUnite ?? "",
          unity_mat = FDescription ?? "",
          ordinate_formule = OrdinateFormula ?? "",
          rawFormat = (short)(dataFormat == ADDataFormat.Short ? 0 : 1),
          RawData_8_bit = (short)(RawData8bit ? 1 : 0),
          computed_freq = frequency,
          check_status = (short)((Acquire ? 1 : 0) | (MustBeCalibrated ? 2 : 0)),
          voltageRange = FVoltageRange,
          sensitivity_mat = (float)FSensitivity,
          inverted = (short)(Inverted ? 1 : 0),
          inverted_stim = (short)(InvertedStim ? 1 : 0),
          nbIm = (uint)nbIm,
          voltage_min = FMinVoltage,
          voltage_max = FMaxVoltage,
          used_clock = usedClock,
          f_dep = 0,
          f_fin = GetDuration(),
        };
        writer.Write(record.ToBytes());
      }

      public short GetChannelNum()
      {
        // Narrowed to short, so only channel numbers up to 32767 keep their value.
        return (short)channel;
      }

      public void SetChannelNum(short avoie)
      {
        channel = avoie;
      }

      public void SetADFlags(uint theflags)
      {
        FFlags = theflags;
      }

      public void SetADFlags(uint theflags, uint valeur)
      {
        // A nonzero valeur sets the given bits and zero clears them: FFlags 0b0101, theflags
        // 0b0100, valeur 0 gives 0b0001.
        FFlags = valeur != 0 ? FFlags | theflags : FFlags & ~theflags;
      }


      public uint GetADFlags()
      {
        return FFlags;
      }

      public uint TestADFlags(uint theflags)
      {
        // Returns only the masked bits; a nonzero result means at least one of them is set.
        return FFlags & theflags;
      }

      public static string GetNameProperty()
      {
        // nameof gives the string "Name", the name of the property.
        return nameof(Name);
      }

      public string GetName()
      {
        return FName;
      }

      public void SetName(string newName)
      {
        FName = newName;
      }

      public string GetUnit()
      {
        return FUnite;
      }

      public void SetUnit(string newUnit)
      {
        FUnite = newUnit;
      }

      public void GetVoltageLimits(ref double minVoltage, ref double maxVoltage)
      {
        minVoltage = FMinVoltage;
        maxVoltage = FMaxVoltage;
      }

      public void SetVoltageLimits(double minVoltage, double maxVoltage)
      {
        FMinVoltage = minVoltage;
        FMaxVoltage = maxVoltage;
      }

      public int GetFrequency()
      {
        return frequency;
      }

      public void SetFrequency(int newFrequency)
      {
        frequency = newFrequency;
      }

      public short GetClock()
      {
        return FClock;
      }

      public void SetClock(short newClock)
      {
        FClock = newClock;
      }


      public double GetSensitivity()
      {
        return FSensitivity;
      }

      public void SetSensitivity(double newSensitivity)
      {
        FSensitivity = newSensitivity;
      }

      public int ConverterResolution { get; set; }

      public short[] GetChannelDataPtr()
      {
        return FData;
      }


      //-------------
      public short GetDataAtIndex(int index)
      {
        return FData[index];
      }

      public void SetDataAtIndex(int index, short data)
      {
        FData[index] = data;
      }


      public void SetCurrIndexAtIm(int Im)
      {
        // Puts the cursor on the first sample of image Im: Im 5 with NbOfFreq 2 gives index 10.
        numIndexOffset = NuEchIm(Im);
      }

      public short GetDataAtCurrIndex()
      {
        // Reads at the cursor without moving it.
        return FData[numIndexOffset];
      }


      public void SetDataAtCurrIndex(short data)
      {
        // The post-increment moves the cursor on, so successive calls fill successive samples.
        FData[numIndexOffset++] = data;
      }


      public short GetDataPtrAtIm(int Im)
      {
        // Returns the value of the first sample of image Im, not an array.
        return FData[NuEchIm(Im)];
      }


      //-------------
      public virtual double GetTension(int index)
      {
        return CalculTension(FData[index]);
      }

      public virtual double CalculTension(short convOutputData)
      {
        // the converter's range spread over its codes: a 16-bit converter on -10..10 V gives 20/65536 V a code
        return convOutputData * (FMaxVoltage - FMinVoltage) / (1 << ConverterResolution);
      }

      public virtual double GetValue(int index)
      {
        return CalculValue(FData[index]);
      }

      public virtual double CalculValue(short convOutputData)
      {
        // Engineering value is volts times sensitivity: 5 V at sensitivity 2 gives 10.
        return CalculTension(convOutputData) * FSensitivity;
      }


      public double dNbEc2Im()
      {
        // Each image holds NbOfFreq samples, one per frequency.
        return NbOfFreq;
      }

      public int NbEc2Im()
      {
        return NbOfFreq;
      }

      public int NuEchIm(int Im)
      {
        // Images are stored one after another, each NbOfFreq samples long.
        return Im * NbOfFreq;
      }

      public int cTimEch(double temps)
      {
        // The cast truncates: 0.0125 s at 1000 Hz gives sample 12.
        return (int)(temps * frequency);
      }

      public double cEchTim(double Ech)
      {
        // Floating division, so a frequency of 0 yields infinity or NaN rather than an exception.
        return Ech / frequency;
      }

      public void SetOffsetDelay(double delay)
      {
        // stored in microseconds
        FDelay = (int)System.Math.Round(delay * 1e6);
      }

      public double GetDuration()
      {
        // A zero frequency gives a duration of 0 instead of dividing by zero.
        return frequency == 0 ? 0.0 : (double)nbIm / frequency;
      }

      public bool RdEntAD(BinaryReader reader, int version)
      {
        return true;
      }

      /// <summary>
      /// The samples are what is left of the reader's stream, as WriteData puts them.
      /// </summary>
      public virtual bool LoadADData(BinaryReader reader, int version)
      {
        // Reads to the end of the stream, so the samples must come last: 10 remaining bytes give 5
        // samples, and an odd trailing byte is left unread.
        FData = new short[(reader.BaseStream.Length - reader.BaseStream.Position) / sizeof(short)];
        for (int i = 0; i < FData.Length; i++)
          FData[i] = reader.ReadInt16();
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
      /// The samples from firstIdx to lastIdx, both included, are written. CADChannelF overrides
      /// this to write its float samples instead of the short ones.
      /// </summary>
      public virtual void WriteData(BinaryWriter writer, int firstIdx, int lastIdx)
      {
        // Both ends are included; a firstIdx above lastIdx writes nothing.
        for (int i = firstIdx; i <= lastIdx; i++)
          writer.Write(FData[i]);
      }

      public void WrEntAD(CSagaFile file, bool binary)
      {
      }

      public void SaveADData(CSagaFile file)
      {
      }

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
      /// Hides the base sample field; base methods keep using the short array.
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
      /// Hides the base Data property, so code holding the channel as a CADChannel still gets the
      /// short array.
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
