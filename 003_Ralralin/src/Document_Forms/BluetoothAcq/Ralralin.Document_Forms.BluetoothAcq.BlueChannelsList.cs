using MBTAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;

#pragma warning disable 67

namespace Ralralin.Document_Forms.BluetoothAcq
{
    /// <summary>public Cette classe définit la séquence des canaux,de leur paramétrage et de leurs résultats d'une fonction d'acquisition EMG.#Point#Kind#</summary>
    public partial class BlueChannelsList : List<BlueChannel>
    {
        private Ralralin.DocClasses.CDocument document;
        private MBTComPort communicationPort;
        private int frequency;
        private bool uniqueGain;
        private UInt16 gainCode;
        private string voltageRange;
        private TimeSpan startRecordTime;
        private bool dataPresent;
        private int minCalibDataCount;
        public const string XmlElem_BlueChannels = "BlueChannels";

        #region constuction
        public BlueChannelsList()
        { }

        /// <summary>
        /// The channels of the box for a document, with the default acquisition parameters: each selected,
        /// transmitted over Bluetooth and named after its number.
        /// </summary>
        public BlueChannelsList(Ralralin.DocClasses.CDocument theDoc)
        {
            document = theDoc;
            InitDefaultParamAcq();
            Frequency = 1000;
            uniqueGain = true;
            voltageRange = BlueChannel.VoltageRangesStr[gainCode];
            for (int i = 0; i < Ralralin.Application_classes.kADNbChannels.nb16; i++)
                Add(new BlueChannel(theDoc) { ChannelNum = i + 1, Unite = "mV", Sensitivity = 1.0, Frequency = frequency, GainCode = gainCode });
            SelectAndName(Count, "EMG");
        }
        void InitDefaultParamAcq()
        {
            // Replaces any existing acquisition parameters with a fresh set of defaults: two
            // frames per datagram, stream segment 10, no high-pass filter, notch on, and the other
            // filters off.
            ParamAcq = new MBTParamAcq();
            ParamAcq.vFramesParDatagram = 2;
            ParamAcq.vStreamSegment = 10;
            ParamAcq.vHighPassFilter = 0;
            ParamAcq.vCommonMode = false;
            ParamAcq.vFrequenceUtilisateur = false;
            ParamAcq.vEnvelopeEnable = false;
            ParamAcq.vNotch = true;
            ParamAcq.vDERI = false;
            ParamAcq.vFilterSpikes = false;
            ParamAcq.vOffsetCompensation = false;
        }
        #endregion

        /// <summary>Public Preparer la liste des canaux sélectionnés par l'utilisateur, leur initialisation avec les paramètres courants de la classe et les étiquettes auxquelles elles correspondent</summary>
        /// <param name="nbChannels">#kind#nombre de canaux sélectionnés</param>
        /// <param name="baseName">#kind#radical des noms des canaux sélectionnés</param>
        public void SelectAndName(int nbChannels, string baseName = null)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].Selected = this[i].BluetoothTransmit = i < nbChannels;
                if (i < nbChannels && baseName != null)
                    this[i].Name = baseName + (i + 1);
                if (i < nbChannels)
                    this[i].Frequency = frequency;
            }
        }
        public void UnselectFrom(int index)
        {
            for (int i = index; i < Count; i++)
                this[i].Selected = this[i].BluetoothTransmit = false;
        }

        /// <summary>Public Initialiser la table des données de chaque canal, les paramètres d'acquisition, le nombre d'échantillons reçus</summary>
        public void InitDataTables()
        {
        }

        /// <summary>Public Initialiser la table des données de chaque canal, les paramètres d'acquisition, le nombre d'échantillons reçus avec l'indication de la durée acquise pour réserver la place mémoire voulue pour les données.</summary>
        /// <param name="duration">#kind#Durée des canaux EMG en sec.</param>
        public void InitDataTables(double duration)
        {
        }

        public void RestorePreviousData()
        {
        }

        public BlueChannelsList Copy()
        {
            // The copy starts with no data, and only the selected channels are copied, so channel
            // positions can differ from the source list.
            BlueChannelsList anOtherOne = new BlueChannelsList
            {
                DataPresent = false,
                StartRecordTime = startRecordTime,
                UniqueGain = this.uniqueGain,
                VoltageRange = this.voltageRange
            };
            foreach (BlueChannel bc in this)
            {
                if (bc.Selected)
                {
                    var nc = bc.Copy();
                    anOtherOne.Add(nc);
                }
            }
            return anOtherOne;
        }
        #region EMG parameters acces
        public bool DataPresent {
            get
            {
                return dataPresent;
            }

            set
            {
                dataPresent = value;
            }
        }

        public TimeSpan StartRecordTime {
            get
            {
                return startRecordTime;
            }
            set
            {
                // A negative start time is clamped to zero.
                if (value.TotalSeconds < 0)
                    startRecordTime = new TimeSpan(0, 0, 0, 0, 0);
                else
                    startRecordTime = value;
            }
        }


        public bool UniqueGain {
            get { return uniqueGain; }
            set { uniqueGain = value; }
        }


        public string VoltageRange {
            get {return voltageRange;}
            set { voltageRange = value; }
        }
        #region Synthèse de gain
        public float GenScale
        {
            get { return genScale; }
        }

        public UInt16 GainCode
        {
            get { return gainCode; }
            set { gainCode = value; }
        }
        #endregion
        public int Frequency {
            get {
                return frequency;
            }
            set {
                // The sampling rate is clamped to 500 to 4000; for example, 250 becomes 500 and
                // 5000 becomes 4000.
                if (value < 500)
                    frequency = 500;
                else
                     if (value > 4000)
                        frequency = 4000;
                else
                        frequency = value;
            }
        }
        public bool BluetoothTransmit
        {
            set
            {
                // Write-only; the value is pushed to every non-null channel and is not stored in
                // the list itself.
                foreach (BlueChannel chan in this)
                {
                    if (chan != null)
                        chan.BluetoothTransmit = value;

                }
            }
        }
        public bool SDCardSave
        {
            set
            {
                foreach (BlueChannel chan in this)
                {
                    if (chan != null)
                        chan.SDCardSave = value;

                }
            }
        }
        public string FileNameSDCard {
            get
            {
                return fileNameSDCard;
            }

            set
            {
                fileNameSDCard = value;
            }
        }
        public MBTComPort CommunicationPort {
            get { return communicationPort; }
            set { communicationPort = value; }
        }
        public string PortName {
            get { return portName; }
            set { portName = value; }
        }
        public MBTParamAcq ParamAcq {
            get { return paramAcq; }
            set { paramAcq = value; }
        }

        public MBTParamAcq ParamAcqWitoutSDCardSave
        {
            get
            {
                // The stored parameters are returned as they are when SD saving is off. Otherwise
                // a new set is built that copies the listed fields and turns SD saving off, so the
                // stored parameters stay unchanged.
                if(!paramAcq.vSDCardSave)
                    return paramAcq;
                MBTParamAcq pt = new MBTParamAcq();
                pt.vSDCardSave = false;
                pt.vBluetoothTransmit = paramAcq.vBluetoothTransmit;
                pt.vGenScale = paramAcq.vGenScale;
                pt.vUniqueGain = paramAcq.vUniqueGain;
                pt.vDerivation = paramAcq.vDerivation;
                pt.vDERI = paramAcq.vDERI;
                pt.vCommonMode = paramAcq.vCommonMode;
                pt.vOffsetCompensation = paramAcq.vOffsetCompensation;
                pt.vFilterSpikes = paramAcq.vFilterSpikes;
                pt.vNotch = paramAcq.vNotch;
                pt.vEnvelopeEnable = paramAcq.vEnvelopeEnable;
                pt.vEnvelopeTimeConstant = paramAcq.vEnvelopeTimeConstant;
                pt.vFrequenceUtilisateur = paramAcq.vFrequenceUtilisateur;
                pt.vHighPassFilter = paramAcq.vHighPassFilter;
                pt.vStreamSegment = paramAcq.vStreamSegment;
                pt.vFramesParDatagram = paramAcq.vFramesParDatagram;
                return pt;
            }
        }

        /// <summary>
        /// Returns the index of the first selected channel. With none selected it also returns 0,
        /// the same as when the first channel is selected.
        /// </summary>
        public int FirstSelectedChannel
        {
            get {
                int n = 0;
                foreach (BlueChannel bc in this)
                {
                    if (bc.Selected)
                        return n;
                    ++n;
                }
                return 0;
            }
        }
        #endregion

        /// <summary>public Retarder toutes les données EMG du délai passé en paramètre à condition qu'il ne soit pas positif </summary>
        /// <param name="delay">Le délai souhaité en seconde</param>
        public void SetOffsetDelay(double delay)
        {
            // Only zero or negative delays are applied; a positive delay is ignored without any
            // error.
            if (delay > 0.0)
                return;
            foreach (BlueChannel bc in this)
                bc.SetOffsetDelay(delay);
        }

        /// <summary>public Retarder toutes les données EMG du délai passé en paramètre </summary>
        /// <param name="offset">Le délai souhaité en seconde</param>
        public void OffsetOffsetDelay(double offset)
        {
            foreach (BlueChannel bc in this)
                bc.OffsetOffsetDelay(offset);
        }

        /// <summary>
        /// Returns the largest backward shift among selected channels as a positive number. For
        /// example, offsets of -0.2 and -0.5 give 0.5. Positive offsets never lower the starting 0,
        /// so the result is at least 0.
        /// </summary>
        public double GetDuration()
        {
            double delay = 0.0;
            double offset = -1.0E10;
            foreach (BlueChannel bc in this)
            {
                if (bc.Selected)
                {
                    offset = bc.GetOffSetDuration();
                    if (delay > offset)
                        delay = offset;
                }
            }
            return -delay;
        }

        #region Calibration
        public void ClearCalibration()
        {
            foreach (BlueChannel bc in this)
                bc.Calad = 0;
        }
        public void PrepareToCalibrate(int miniCalibDataCount)
        {
            minCalibDataCount = miniCalibDataCount;
            foreach (BlueChannel bc in this)
                if (bc.Selected)
                    bc.PrepareToCalibrate(miniCalibDataCount);
        }

        /// <summary>Cumuler une donnée de calibration non bruitée </summary>
        /// <param name="data">Un triplet de données MBTAcqData, résultat d'un datagram capturé</param>
        /// <returns>la calibration est complète</returns>
        public bool CumulCalibData(MBTAcqData data)
        {
            bool complete = true;
            foreach (MBTAcqChannel acqChannel in data.Channels)
            {
                BlueChannel bc = Find(c => c.Selected && c.ChannelNum == acqChannel.ChannelNum);
                if (bc != null && !bc.CumulCalibData(acqChannel))
                    complete = false;
            }
            return complete;
        }

        /// <summary>Public Calculer l'offset de chaque donnée sélectionnée moyennant les cumuls faits au préalable sur chaque canal.</summary>
        /// Les valeurs calculées sont assignées à chaque canal concerné. Là doit s'arrêter l'action de la classe.
        public void ComputeCalibOffset()
        {
            foreach (BlueChannel bc in this)
                if (bc.Selected)
                    bc.ComputeCalibOffset();
        }
        #endregion

        #region restauration of the data
        public void ChangeDuration(double acquisDuration)
        {
        }

        #endregion

        /// <summary>Ranger les valeurs selon les propriétés de chaque canal</summary>
        /// Les valeurs lue par MbtAPI sont strockées dans chaque canal. Cette méthode permet de les dispatcher dans les bons canaux mais surtout de le faire au le bon rang de lecture. En effet, en cas de message erroné les valeurs reçues décrivent seulement uen partie de la trajectoire et il faut replacer correctement les valeurs lu dans les dataGrid
        /// <param name="data">Un triplet de données MBTAcqData, résultat d'un datagram reçu</param>
        /// <returns>#kind#Etat de la copie, un vecteur corrompu,ne permet pas de mettre à jour certaines table</returns>
        public bool StoreData(MBTAcqData data)
        {
            return true;
        }
        public bool StoreData(MBTAcqData data, TimeSpan fromTime, out int firstIndex)
        {
            firstIndex = 0;
            return true;
        }

        public void StoreFBData(MBTAcqData data)
        {
        }

        public bool AreThereMissingData()
        {
            return true;
        }

        public uint CountMissindData()
        {
            return 0;
        }

        public bool AreDataRecoverable(bool testAlsoMissing)
        {
            return true;
        }

        public void PrepareRecovering()
        {
        }
        public int RecoverFrom(MBTAcqData recoveredData)
        {
            int recoveredCount = 0;
            return recoveredCount;
        }

        public void PrepareToLoad(int capacity)
        {
        }
        public void LoadFrom(MBTAcqData loadedData)
        {
        }

        public int GetNumSelectedChannels(bool BT=true, bool SD=true)
        {
            int numSelected = 0;
            foreach (BlueChannel bc in this)
            {
                // A channel counts if it transmits over Bluetooth while BT is true, or saves to SD
                // card while SD is true; Selected is not checked here.
                if ((BT && bc.BluetoothTransmit) || (SD && bc.SDCardSave))
                    ++numSelected;
            }
            return numSelected;
        }
        #region Input Ouput

        /// <summary>public Retourner un canal sur sa position relative parmi les canaux sélectionnés</summary>
        /// <param name="n">#kind#Position relative souhaitée</param>
        /// <returns>#kind#La référence du canal</returns>
        public BlueChannel GetNthSelectedChannel(int n)
        {
            // Only n >= Count is rejected; a negative n matches no channel in the loop.
            if (n >= Count)  throw new IndexOutOfRangeException("BlueChannelsList.GetNthSelectedChannel() n= " + n + " but max available = " + Count);

            foreach (BlueChannel bc in this)
            {
                if (bc.Selected)
                {
                    if (n == 0)
                        return bc;
                    --n;
                }
            }
            // When fewer than n+1 channels are selected, n has been lowered by the number of
            // selected channels, and that remainder is used as a plain index into the full list.
            if (Count>0)
                return this[n];
            return null;
        }
        public void SelectAllChannelsToCalibrate(bool calibrate)
        {
            foreach (BlueChannel bc in this)
                bc.MustBeCalibrated = calibrate;
        }
        #region binary input output
        /// <summary> Sauvegarde sur MemoryStream dans le byte []</summary>
        public byte[] ToBinary()
        {
            return null;
        }
        public void PutTo(BinaryWriter bWriter)
        {
        }

        public bool LoadFrom(byte[] data)
        {
            return true;
        }

        public void GetFrom(BinaryReader bReader, int version)
        {
        }

        /// <summary> Met à jour le dicitonnaire utilisé pour la classe qui contient les chaines de caractères  </summary>
        /// <para> utilisé pour lire et ecrire avec XmlDictionnaryReader les noeuds XML  </para>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            // The element name must be in the dictionary before an XmlDictionaryReader or
            // XmlDictionaryWriter handles BlueChannels nodes.
            dictionary.Add(XmlElem_BlueChannels);
        }
        /// <summary> Pour lire le fichier xml utilise un XmlDictionaryReader</summary>
        /// <para> utilisé pour lire et ecrire avec XmlDictionnaryReader les noeuds XML  </para>
        public void GetSetupFrom(XmlReader reader)
        {
        }
        #endregion
        public void PutSetupTo(XmlWriter writer)
        {
        }
        #endregion
    }
}
