/*
 * Holds a document's analog acquisition channels as one list and answers lookups, per-channel
 * settings and sample-index arithmetic over it. Channels created by AddUpTo, AddUpToF and
 * AddChannels go through AddInOrder, so list position follows channel number, while LoadFrom
 * appends binary records in file order. Adds, inserts and removals made here pass through
 * overrides that set a shared changed flag. Most accessors take a channel number and scan for the
 * matching entry, but some take a list index, so callers must know which one they hold. Sample
 * positions come from NbEcClk, which divides the frequency of a clock's channels by the document's
 * video frame rate, scaled by GetNbFreq.
 */
using Ralralin.Utility_classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace Ralralin.DocClasses.AD_Classes
{
    /// <summary>
    /// Liste de CADChannel avec des opérations propres aux tableaux de channels
    /// </summary>
    public class CChannelArray : BindingList<CADChannel>
    {

        public const string XmlElem_CChannelArray = "CChannelArray";

        /// <summary>
        /// Owning document: it is handed to every channel created here and read for the video frame
        /// rate and the acquisition full-scale range.
        /// </summary>
        private CDocument theDoc;
        


        /// <summary>
        /// Snapshot of channel names filled only by BuildChannelNamesList; it stays null until then
        /// and does not follow later list changes.
        /// </summary>
        private string[] channelNamesList;
        /// <summary>
        /// Indexed by list position in IsChannelSelected, which treats a null array as nothing
        /// selected.
        /// </summary>
        private short[] selectedChannels;
        /// <summary>
        /// Set to true by each mutating override below.
        /// </summary>
        private bool channelsTabChanged;
        private double calculatedMin; // UNUSED
        private double calculatedMax; // UNUSED

        private double calculatedCalibMin; // UNUSED
        private int contextID; // UNUSED
        /// <summary>
        /// Read as a channel number by SetOffsetDelay and GetDuration, which treat that channel as
        /// the reference one.
        /// </summary>
        private short minChannelUsed; // UNUSED
        /// <summary>
        /// Clock ids walked in order by ScByClk and CkScClk; a zero entry ends the walk early.
        /// </summary>
        private int[] scanClk;
        /// <summary>
        /// Read by GetMinFrequencyUsed and GetMaxFrequencyUsed as a slot of mnagic.FreqTab.
        /// </summary>
        private short theMinFrequencyUsed;
        /// <summary>
        /// Per list index, true when ReserveRequiredSize gave that channel a fresh buffer; GetValue
        /// reads samples only from such channels and needs ReserveRequiredSize to have run first.
        /// </summary>
        private bool[] channelDataHandle;
        private short theMaxFrequencyUsed;
        /// <summary>
        /// Set to 12 by LoadFrom and exposed through ConverterResolution.
        /// </summary>
        private byte converterResolution;


        #region Initialisation

        public CChannelArray(CDocument theDoc) : base()
        {
            this.theDoc = theDoc;
        }

        /// <summary>
        /// Removes from the end so lower positions never shift. With Count 5 and index 2, positions
        /// 4, 3 and 2 go; an index at or past Count removes nothing.
        /// </summary>
        public void RemoveFrom(int index)
        {
            while (Count > index)
                RemoveAt(Count - 1);
        }

        /// <summary>
        /// ReserveRequiredSize allocates buffers only for channels whose dataFile is null, so
        /// clearing every dataFile makes all channels get one on the next reservation.
        /// </summary>
        public void ClearAllDataHandle()
        {
            for (short i = 0; i < Count; i++)
                this[i].dataFile = null;
        }

        public void ClearDataHandle(short aChannelIndex)
        {
            this[aChannelIndex].dataFile = null;
        }

        /// <summary>
        /// Uses the current Count as the first new channel number, which matches only when existing
        /// channels are numbered 0 to Count-1. With Count 2, nbChannels 4 and baseName "V",
        /// channels 2 and 3 are added as "V.3" and "V.4"; an nbChannels at or below Count adds
        /// nothing.
        /// </summary>
        public void AddUpTo(int nbChannels, string baseName = null)
        {
            int firstNum = Count;

            for (int i = firstNum; i < nbChannels; i++)
            {
                AddInOrder(new CADChannel(theDoc, (short)i, baseName != null ? baseName + "." + (i + 1) : null));
            }
        }
        /// <summary>
        /// Same numbering as AddUpTo, but names carry no dot ("V3") and each new channel gets a
        /// symmetric voltage range of plus or minus the acquisition full-scale range, set after
        /// insertion.
        /// </summary>
        public void AddUpToF(int nbChannels, string baseName = null)
        {
            int firstNum = Count;

            for (int i = firstNum; i < nbChannels; i++)
            {
                var newChan = new CADChannel(theDoc, (short)i, baseName != null ? baseName + (i + 1) : null);
                AddInOrder(newChan);
                newChan.VoltageMin = -theDoc.theGenicamHandler.AcquisitionSettings.FullScaleRange;
                newChan.VoltageMax = theDoc.theGenicamHandler.AcquisitionSettings.FullScaleRange;
            }
        }

        /// <summary>
        /// Numbers the new channels firstNum to firstNum+channelsCount-1 without checking for
        /// existing numbers; a duplicate is placed after the equal entries already present.
        /// </summary>
        public void AddChannels(int firstNum, int channelsCount)
        {
            for (int i = firstNum; i < firstNum + channelsCount; i++)
            {
                AddInOrder(new CADChannel(theDoc, (short)i, null));
            }
        }

        /// <summary>
        /// Add the specified channel by preserving existing order
        /// </summary>
        /// <param name="aChannel">The channel to insert</param>
        /// <returns>The item index</returns>
        public int AddInOrder(CADChannel aChannel)
        {
            // Linear scan stopping at the first entry with a strictly greater number, so equal
            // numbers keep arrival order. With channels 0, 2 and 5, adding 3 stops at index 2 and
            // returns 2.
            int index = 0;
            while (index < Count)
            {
                if (this[index].channel > aChannel.channel)
                    break;
                index++;
            }
            Insert(index, aChannel);
            return index;
        }


        /// <summary>
        /// Each channel is copied through its own Copy and appended with Add, which keeps the
        /// source order; the array-level fields such as the names snapshot, scan clocks and buffer
        /// flags start empty in the copy.
        /// </summary>
        public CChannelArray Copy()
        {
            CChannelArray newChannelsTab = new CChannelArray(theDoc);
            foreach (CADChannel channel in this)
                newChannelsTab.Add(channel.Copy());
            return newChannelsTab;
        }

        #endregion

        #region List override functions

        /// <summary>
        /// Appends at the end without regard to channel number, unlike AddInOrder.
        /// </summary>
        public override int Add(CADChannel obj)
        {
            channelsTabChanged = true;
            return base.Add(obj);
        }

        public override void Insert(int index, CADChannel obj)
        {
            channelsTabChanged = true;
            base.Insert(index, obj);
        }

        public override void Remove(CADChannel obj)
        {
            channelsTabChanged = true;
            base.Remove(obj);
        }
        public override void RemoveAt(int index)
        {
            channelsTabChanged = true;
            base.RemoveAt(index);
        }
        public override void Clear()
        {
            channelsTabChanged = true;
            base.Clear();
        }
        /// <summary>
        /// Goes from the highest index down so the positions still to be removed do not shift.
        /// Index 2 with count 3 removes positions 4, 3 and 2; a count of zero removes nothing.
        /// </summary>
        public void RemoveRange(int index, int count)
        {
            channelsTabChanged = true;
            int iMax = index + count - 1;
            for (int i = iMax; i >= index; i--)
            {
                RemoveAt(i);
            }
        }
        #endregion

        #region Channel Array  
        public string[] GetChannelNamesList() { return channelNamesList; }
        /// <summary>
        /// Names are taken in list order, so the snapshot's positions match list indexes at the
        /// moment of the call.
        /// </summary>
        public void BuildChannelNamesList()
        {
            channelNamesList = new string[Count];
            for (int i = 0; i < Count; i++)
                channelNamesList[i] = this[i].Name;
        }
       
        public void SelectAllChannelsToCalibrate(bool calibrate)
        {
            this.ForEach(x => x.Calibrate = calibrate);
        }

        private int[] GetDaqImageInfo()
        {
            return null;
        }

        /// <summary>
        /// Désactive tous les canaux à l'acquisition, mais laisse
        /// leurs paramètres inchangés
        /// </summary>
        public void DisableChannels()
        {
            for (short i = 0; i < Count; i++)
                this[i].Acquire = false;
        }

        public int ConverterResolution { get { return converterResolution; } }

        public double VoltageRange => Mathc.fexpm1(-0.05 * this[0].Sensitivity) * 20.0;

        public float GetGenScale()
        {
            return 1.0f;
        }
        public void SetGenScale(float genScale)
        {
        }

        public void UpdateChannelsSettings()
        {
        }

        /// <summary>
        /// validate equal to 1 turns acquisition on and any other value turns it off. A single
        /// channel is found by number, and enabling one whose RightChannel is false shows a message
        /// and turns it back off; a range is matched inclusively by channel number and skips that
        /// check.
        /// </summary>
        public void ValidateChannels(short firstChannel, short lastChannel, short validate)
        {
            int nu_Ich;
            if (firstChannel == lastChannel)
            {
                nu_Ich = GetChannelIndex(firstChannel);
                this[nu_Ich].Acquire = validate == 1;
                if (this[nu_Ich].Acquire && !this[nu_Ich].RightChannel)
                {
                    DMessageBox.Show(DMessageBoxButtons.OK, message: "Il s'agit d'un cannal système inutilisable ", caption: SecondApp.appName);
                    this[nu_Ich].Acquire = false;
                }
            }
            else
                for (nu_Ich = 0; nu_Ich < Count; nu_Ich++)
                    if (this[nu_Ich].channel >= firstChannel && this[nu_Ich].channel <= lastChannel)
                        this[nu_Ich].Acquire = validate == 1;
        }
        /// <summary>
        /// Each channel is acquired exactly when its number appears in channelsList, so channels
        /// left out are turned off and an empty list disables all of them.
        /// </summary>
        public void ValidateChannels(int[] channelsList)
        {
            for (int nu_Ich = 0; nu_Ich < Count; nu_Ich++)
                this[nu_Ich].Acquire = channelsList.Contains(this[nu_Ich].channel);
        }

        public void ValidateChannels()
        {
            for (int i = 0; i < Count; i++)
                this[i].Acquire = true;
        }
        /// <summary>
        /// Looks the channel up by number and, unlike the single-channel ValidateChannels, does not
        /// check RightChannel.
        /// </summary>
        public void ValidateOneChannel(short aChannelNum, short validate)
        {
            short nu_Ich = GetChannelIndex(aChannelNum);
            this[nu_Ich].Acquire = validate == 1;
        }

        /// <summary>
        /// Example: a first channel with nbIm 100, four channels and GetNbFreq of 1 give 400
        /// shorts.
        /// </summary>
        public int GetRequiredSize()
        {
            // Size uses the first channel's image count for every channel, so all channels are
            // expected to share nbIm; an empty array needs none.
            return Count == 0 ? 0 : this[0].nbIm * Count * GetNbFreq();
        }
        /// <summary>
        /// The flags array is rebuilt on each call, so channels backed by a dataFile keep false.
        /// Every other channel gets a new buffer of the whole GetRequiredSize, not a per-channel
        /// share.
        /// </summary>
        public void ReserveRequiredSize()
        {
            int signalSize = GetRequiredSize();
            channelDataHandle = new bool[Count];
            for (int i = 0; i < Count; i++)
                if (this[i].dataFile == null)
                {
                    this[i].Buffer = new short[signalSize];
                    channelDataHandle[i] = true;
                }
        }
        public void PrepareToFB()
        {
            for (int i = 0; i < Count; i++)
                this[i].PrepareToFB();
        }
        public void FreeMemory()
        {
            for (int i = 0; i < Count; i++)
                this[i].FreeMemory();
        }
        public void InitCurrIndexChannnels(int fromIm)
        {
        }



        /// <summary>
        /// Retourne la liste des channels actifs
        /// </summary>
        /// <returns>Liste des numéros de channels actifs</returns>
        public int[] GetChanelsNumList()
        {
            int[] list = new int[Count * GetNbFreq()];
            return list;
        }

        #region FindingChennel

        /// <summary>
        /// Starts at afterNum+1 and, when that number exists, walks forward through consecutive
        /// numbers, which relies on the list being sorted. With channels 0, 1, 2, 4 and afterNum 0,
        /// numbers 1 and 2 are taken and the gap gives 3; if afterNum+1 is absent it is returned
        /// directly.
        /// </summary>
        public short GetNextFreeChannelNum(int afterNum)
        {
            int newChannelNum = afterNum + 1;
            for (int i = 0; i < Count; i++)
                if (this[i].channel == newChannelNum)
                {
                    for (int j = i; j < Count; j++, newChannelNum++)
                        if (this[j].channel != newChannelNum)
                            break;
                    break;
                }

            return (short)newChannelNum;
        }


        /// <summary>
        /// The remainder is taken by GetNbFreq, which returns 1, so every afterNum gives 0.
        /// </summary>
        public short GetFirstChannelNum(int afterNum)
        {
            return (short)((afterNum + 1) % GetNbFreq());
        }

        public int GetNumSelectedChannels()
        {
            int nbChanActiver = 0;

            for (short i = 0; i < Count; i++)
                if (this[i].Acquire)
                    nbChanActiver++;

            return nbChanActiver;
        }

        public int GetCountOfChannels2Calibrate()
        {
            int nbChanCalibrer = 0;

            for (short nu_ch = 0; nu_ch < Count; nu_ch++)
                if (this[nu_ch].Calibrate)
                    nbChanCalibrer++;

            return nbChanCalibrer;
        }

        /// <summary>
        /// The incoming value of after is ignored. Returns the first channel with Calibrate set and
        /// stores its index in after; when none is set it returns the first channel with after at
        /// 0, the same as a match at index 0.
        /// </summary>
        public CADChannel GetNextSelectedChannelPtr(ref int after)
        {
            var nextSelectedChannelPtr = this[0];
            after = 0;
            for (int i = 0; i < Count; i++)
                if (this[i].Calibrate)
                {
                    nextSelectedChannelPtr = this[i];
                    after = i;
                    break;
                }
            return nextSelectedChannelPtr;
        }

        /// <summary>
        /// Starts at list index after+1 and compares it with channel number after+1, so it assumes
        /// indexes and numbers line up. With channels 0 to 3 and after 1, channels 2 and 3 match in
        /// turn and 4 is returned.
        /// </summary>
        public short GetNextSelectedChannel(short after)
        {
            int nextSelectedChannel = after + 1;
            for (int i = after + 1; i < Count; i++)
            {
                if (this[i].channel == nextSelectedChannel)
                {
                    for (int j = i; j < Count; j++, nextSelectedChannel++)
                        if (this[j].channel != nextSelectedChannel)
                            break;
                    break;
                }
            }
            return (short)nextSelectedChannel;
        }

        /// <summary>
        /// Takes a list index, not a channel number.
        /// </summary>
        public bool IsChannelSelected(int aChannelIndex)
        {
            return selectedChannels != null && selectedChannels[aChannelIndex] > 0;
        }

        /// <summary>
        /// Indique si un canal de ce numéro est dans la liste
        /// </summary>
        /// <param name="aChannelNum">Numéro de canal</param>
        /// <returns>true si le canal est présent</returns>
        public bool IsChannelInList(int aChannelNum)
        {
            for (int nu_Ich = 0; nu_Ich < Count; nu_Ich++)
                if (this[nu_Ich].channel == aChannelNum)
                    return true;
            return false;
        }


        #endregion FindingChennel



        #region Getter Setter
        /// <summary>
        /// Returns -1 for a missing number; several callers below index the list with this result
        /// directly, so they need the number to exist.
        /// </summary>
        public short GetChannelIndex(short aChannelNum)
        {
            short nu_Ich = 0;
            while (nu_Ich < Count)
                if (aChannelNum == this[nu_Ich].channel)
                    return nu_Ich;
                else
                    nu_Ich++;
            return -1;
        }

        /// <summary>
        /// An out-of-range index gives 0, which cannot be told apart from a real channel numbered
        /// 0.
        /// </summary>
        public int GetChannelNum(short aChannelIndex)
        {
            int channelNum = 0;
            if (aChannelIndex >= 0 && aChannelIndex < Count && this[aChannelIndex] != null)
                channelNum = this[aChannelIndex].channel;
            return channelNum;
        }
        /// <summary>
        /// Returns the first match's name, or null when no channel has that number.
        /// </summary>
        public string GetName(short aChannelNum)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].channel == aChannelNum)
                    return this[i].Name;
            return null;
        }
        /// <summary>
        /// Renames every entry carrying that number, not just the first.
        /// </summary>
        public void SetName(short aChannelNum, string newName)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].channel == aChannelNum)
                    this[i].Name = newName;
        }
        /// <summary>
        /// Renames by list position with no separator, so baseName "V" gives "V1", "V2" and so on;
        /// nbChannels must not exceed Count.
        /// </summary>
        public void SetNames(int nbChannels, string baseName)
        {
            for (int i = 0; i < nbChannels; i++)
                this[i].Name = baseName + (i + 1);
        }

        public string GetUnit(short aChannelNum)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].channel == aChannelNum)
                    return this[i].Unit;
            return null;
        }
        public void SetUnit(short aChannelNum, string newUnit)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].channel == aChannelNum)
                    this[i].Unit = newUnit;
        }

        /// <summary>
        /// Only acquired channels count, and the outputs are the limits of the first one. Acquired
        /// channels at (-5, 5) and (-5, 10) return false with -5 and 5; no acquired channel returns
        /// true with 0 and 0.
        /// </summary>
        public bool GetUniqueVoltageLimits(ref double minVoltage, ref double maxVoltage)
        {
            int nbChan = 0;
            bool allSamePort = true;
            double minVolt = 0;
            double maxVolt = 0;

            for (int i = 0; i < Count; i++)
                if (this[i].Acquire)
                {
                    if (nbChan == 0)
                    {
                        minVolt = this[i].VoltageMin;
                        maxVolt = this[i].VoltageMax;
                    }
                    else
                        allSamePort = allSamePort && minVolt == this[i].VoltageMin && maxVolt == this[i].VoltageMax;

                    nbChan++;
                }

            minVoltage = minVolt;
            maxVoltage = maxVolt;
            return allSamePort;
        }
        /// <summary>
        /// With uniqueRange false no channel is touched.
        /// </summary>
        public void SetUniqueVoltageLimits(bool uniqueRange, double minVoltage, double maxVoltage)
        {
            contextID = 0; // UNUSED
            calculatedMin = 0; // UNUSED
            calculatedMax = 0; // UNUSED
            if (uniqueRange)
                for (int nu_Ich = 0; nu_Ich < Count; nu_Ich++)
                    this[nu_Ich].SetVoltageLimits(minVoltage, maxVoltage);
        }


        /// <summary>
        /// Returns 0 when the number is absent, and cEchTim then divides by that zero.
        /// </summary>
        public int GetFrequency(short aChannelNum)
        {
            for (short i = 0; i < Count; i++)
                if (this[i].channel == aChannelNum)
                    return this[i].Frequency;
            return 0;
        }

        public short GetUsedClockUsed(short aChannelNum)
        {
            for (short i = 0; i < Count; i++)
                if (this[i].channel == aChannelNum)
                    return this[i].usedClock;
            return 0;
        }
        public void SetFrequency(short aChannelNum, int newFrequency)
        {
            var cADChannel = this.Find(x => x.channel == aChannelNum);
            cADChannel.Frequency = newFrequency;
        }

        public void SetSameFrequencyToAll(short newFrequency)
        {
            ForEach(ch => ch.Frequency = newFrequency);
        }

        public void SetClockUsed(short aChannelNum, short newClock)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].channel == aChannelNum)
                {
                    this[i].usedClock = newClock;
                }
        }

        public short GetClockUsed(short aChannelNum) => GetUsedClockUsed(aChannelNum);

        /// <summary>
        /// The selected count is taken before the loop and the product uses integer arithmetic: 4
        /// selected channels, freq 50 and clock 100 give 4*1000*50/100 = 2000. A clock of 0 throws
        /// on the division.
        /// </summary>
        public void ResetChannelsWidthClock(int clock, int freq)
        {
            int channelsNum = GetNumSelectedChannels();

            for (int i = 0; i < Count; i++)
                ForEach(ch =>
                {

                    ch.usedClock = (short)clock;
                    ch.Frequency = freq;
                    ch.frequencyCalculated = channelsNum * 1000 * freq / clock;
                });
        }

        public void SetFreqFromClocks()
        {
            for (int i = 0; i < Count; i++)
                this[i].SetFreqFromClocks();
        }

        public void SetClocksFromFreq()
        {
            for (int i = 0; i < Count; i++)
                this[i].SetClocksFromFreq();
        }

        /// <summary>
        /// A missing number sends -1 from GetChannelIndex straight to the indexer.
        /// </summary>
        public double GetSensitivity(short aChannelNum)
        {
            return this[GetChannelIndex(aChannelNum)].Sensitivity;
        }
        public void SetSensitivity(short aChannelNum, double newSensitivity)
        {
            this[GetChannelIndex(aChannelNum)].Sensitivity = newSensitivity;
        }

        #endregion Getter Setter
        /// <summary>
        /// Null when no channel has that number.
        /// </summary>
        public short[] GetChannelDataPtr(short aChannelNum)
        {
            short[] buffer = null;
            // Get address of pointer of the internal buffer 
            for (short i = 0; i < Count; i++)
                if (this[i].channel == aChannelNum)
                {
                    buffer = this[i].Buffer;
                    break;
                }

            return buffer;
        }
        #endregion
        /// <summary>
        /// Retourne la tension d'un canal
        /// </summary>
        /// <param name="aChannelNum"></param>
        /// <param name="index">Index en "Image"</param>
        /// <returns></returns>
        public double GetTension(short aChannelNum, int index)
        {
            return GetValue(aChannelNum, index);
        }

        /// <summary>
        /// The position comes from ImageToSequence, the same for every channel, and the raw short
        /// is scaled by the channel's Sensitivity. A missing number, an index at or past nbIm or a
        /// channel without a reserved buffer gives 0.
        /// </summary>
        public double GetValue(short aChannelNum, int index)
        {
            short value = 0;
            int nu_Ich = GetChannelIndex(aChannelNum);

            if (nu_Ich >= 0 && index < this[nu_Ich].nbIm && channelDataHandle[nu_Ich])
                value = this[nu_Ich].Buffer[ImageToSequence(index)];

            return nu_Ich >= 0 ? value * this[nu_Ich].Sensitivity : 0;
        }

        /// <summary>
        /// CChannelArray::nbEchIm
        /// </summary>
        /// <param name="aChannelIndex"></param>
        /// <returns></returns>
        public int NbEc2Im(int aChannelNum)
        {
            // Looks the channel up by number and uses the clock that channel is assigned to.
            return NbEcClk(this[GetChannelIndex((short)aChannelNum)].usedClock);
        }

        /// <summary>
        /// Nombre d'échantillons par image pour tous les canaux
        /// utilisant une clock identifiée
        ///
        /// Sert pour Générer les descripteurs de fichiers (rec_fichd)
        /// </summary>
        /// <param name="clock"></param>
        /// <returns></returns>
        public int NbEcClk(int clock)
        {
            // the rate of the clock's channels over the document's image rate
            for (int i = 0; i < Count; i++)
                if (this[i].usedClock == clock)
                    return (int)Math.Round(this[i].Frequency / theDoc.VideoFrameRate);
            // Reached when no channel uses the clock, giving zero samples per image; with a match,
            // 1000 Hz over 25 frames per second gives 40.
            return 0;
        }

        /// <summary>
        /// CChannelArray::NuEchIm
        /// </summary>
        /// <param name="Im"></param>
        /// <param name="aChannelIndex"></param>
        /// <returns></returns>
        public int NuEchIm(int Im, int aChannelNum)
        {
            // Each channel holds its own samples: samples per image times image number.
            return NbEc2Im(aChannelNum) * GetNbFreq() * Im;
        }

        /// <summary>
        /// CChannelArray::NuEcCIm
        /// </summary>
        ///
        /// <param name="Im"></param>
        /// <param name="clock"></param>
        /// <returns></returns>
        public int NuEcCIm(int Im, int clock)
        {
            // With 40 samples per image on that clock and GetNbFreq of 1, image 3 starts at sample
            // 120.
            return NbEcClk(clock) * GetNbFreq() * Im;
        }

        /// <summary>
        /// CChannelArray::cTimEch
        /// </summary>
        ///
        /// <param name="temps"></param>
        /// <param name="aChannelIndex"></param>
        /// <returns></returns>
        public int cTimEch(double temps, int aChannelNum)
        {
            // Truncates toward zero: 0.25 s at 1000 Hz gives 250 samples, and a sample's own time
            // gives that sample even when the product falls just short of it (0.29 s at 200 Hz).
            return (int)(temps * GetFrequency((short)aChannelNum) + 1e-6);
        }
        /// <summary>
        /// Inverse of cTimEch: 250 samples at 1000 Hz give 0.25 s; a missing channel has frequency
        /// 0, so the result is infinite or NaN.
        /// </summary>
        public double cEchTim(double Ech, int aChannelNum)
        {
            return Ech / GetFrequency((short)aChannelNum);
        }

        /// <summary>
        /// CChannelArray::ImageToSequence Returns the sequence index corresponding to the entered image number
        /// </summary>
        /// <param name="Im"></param>
        /// <returns></returns>
        public int ImageToSequence(int Im)
        {
            // With GetNbFreq at 1 the sequence index equals the image number.
            return Im * GetNbFreq();
        }

        /// <summary>
        /// Every channel gets usedClock set to minChannelUsed, a delay of zero and a calculated
        /// frequency taken from the channel numbered minChannelUsed, or 0 when that channel is
        /// absent.
        /// </summary>
        public void SetOffsetDelay(double delay)
        {
            for (int nu_Ich = 0; nu_Ich < Count; nu_Ich++)
            {
                this[nu_Ich].usedClock = minChannelUsed;
                this[nu_Ich].Delay = 0;
                this[nu_Ich].frequencyCalculated = GetFrequency(minChannelUsed);
            }
        }

        /// <summary>
        /// Duration is the reference channel's image count over its frequency: nbIm 500 at 100
        /// gives 5.0. A missing channel or a zero frequency returns 0.0 instead of dividing.
        /// </summary>
        public double GetDuration()
        {
            int nu_ch = GetChannelIndex(minChannelUsed);
            if ((nu_ch == -1) || (this[nu_ch] == null) || (this[nu_ch].Frequency == 0))
                return 0.0;
            return ((double)this[nu_ch].nbIm / (double)this[nu_ch].Frequency);
        }
        #region setclock
        /// <summary>
        /// Conversion sur les tables de clock
        /// </summary>
        /// <param name="P_VOIE"></param>
        /// <param name="D_VOIE"></param>
        /// <returns></returns>
        public int ScByClk(int[] P_VOIE, int[] D_VOIE)
        {
            int topg = 0;
            for (int Nu_SC = 0; Nu_SC < scanClk.Length && scanClk[Nu_SC] != 0; Nu_SC++)
            {
                P_VOIE[Nu_SC] = D_VOIE[topg];
                topg += NbEcClk(scanClk[Nu_SC]) * GetNbFreq();
            }
            return 1;
        }


        /// <summary>
        /// Conversion sur les tables de clock
        /// </summary>
        /// <param name="P_VOIE"></param>
        /// <param name="D_VOIE"></param>
        /// <returns></returns>
        public int CkScClk(int[] P_VOIE, int[] D_VOIE)
        {
            for (int Nu_SC = 0; Nu_SC < scanClk.Length && scanClk[Nu_SC] != 0; Nu_SC++)
            {
                D_VOIE[scanClk[Nu_SC]] = Nu_SC;
            }
            return 1;
        }
        /// <summary>
        /// CChannelArray::cPDScan
        /// </summary>
        /// <param name="P_VOIE"></param>
        /// <param name="D_VOIE"></param>
        /// <returns></returns>
        public int cPDScan(int[] P_VOIE, int[] D_VOIE)
        {
            return 1;
        }

        /// <summary>
        /// Searches the 18 slots 0 to 17; a miss leaves clock at 18, which is turned into 0, the
        /// same answer as a match in slot 0.
        /// </summary>
        public int FindClock(int frequence)
        {
            int clock;
            for (clock = 0; clock <= 17; clock++)
                if (frequence == mnagic.FreqTab[clock])
                    break;
            return clock != 18 ? clock : 0;
        }

        private void FindClockParameters()
        {
        }
        #endregion

        /// <summary> Copy frequencies and nbSeq from another channels tab
        /// 
        /// </summary>
        /// <param name="srcChannelsTab"></param>
        /// <returns></returns>
        public int CopyFrequencies(CChannelArray srcChannelsTab)
        {
            int nbSeq = 1;

            // Copy nbSeq
            SetNbFreq((short)nbSeq);
            return nbSeq;
        }

        /// <summary>
        /// Returns a fixed 1, so every index formula here uses one frequency regardless of the
        /// per-channel NbOfFreq.
        /// </summary>
        public int GetNbFreq()
        {
            return 1;
        }

        public void SetNbFreq(short NbOfFreq)
        {
            for (int i = 0; i < Count; i++)
                this[i].NbOfFreq = NbOfFreq;
        }

        public int GetMinFrequencyUsed()
        {
            return GetNthFrequency(theMinFrequencyUsed);
        }

        public int GetMaxFrequencyUsed()
        {
            return GetNthFrequency(theMaxFrequencyUsed);
        }

        /// <summary>
        /// Slots outside 0 to 17 give 0.
        /// </summary>
        public int GetNthFrequency(int nufreq)
        {
            int theFrequency = 0;
            if (nufreq >= 0 && nufreq <= 17)
                theFrequency = (int)mnagic.FreqTab[nufreq];
            return theFrequency;
        }

        /// <summary>
        /// Only the first acquired channel whose usedClock is 0xff is handled, because of the
        /// break; its frequency, cast to short, updates the min and max fields.
        /// </summary>
        public void FindUsedClocks()
        {
            // Assigne les horloges en mode auto
            for (short i = 0; i < Count; i++)
                if (this[i].Acquire && this[i].usedClock == 0xff)
                {
                    int clock = this[i].GetClockFromFrequency();
                    theMinFrequencyUsed = (short)Math.Min(theMinFrequencyUsed, this[i].Frequency);
                    theMaxFrequencyUsed = (short)Math.Max(theMaxFrequencyUsed, this[i].Frequency);
                    break;
                }
        }

        /// <summary>
        /// Looks only at acquired channels and returns the matching frequency itself, or -1 when
        /// none matches.
        /// </summary>
        public int IsFrequencyUsed(int nufreq)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Acquire && nufreq == this[i].Frequency)
                    return this[i].Frequency;
            return -1;
        }

        public bool IsFrequencyUsed2(int frequency)
        {
            return IsFrequencyUsed(frequency) != -1;
        }

        /// <summary>
        /// Only the max field changes: a zero frequency stores slot 17, otherwise the slot number
        /// nufreq.
        /// </summary>
        public void SetNthFrequency(int nufreq, short theFrequency)
        {
            theMaxFrequencyUsed = (short)(theFrequency == 0 ? 17 : nufreq);
        }




        #region readmethods

        /// <summary>
        /// A missing file returns false; otherwise the whole file is read into memory, so read
        /// errors propagate as exceptions.
        /// </summary>
        public bool r_conad(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
                return false;

            var data = System.IO.File.ReadAllBytes(fileName);
            return LoadFrom(data);
        }

        public void s_conad(CSagaFile file)
        {
        }

        /// <summary>
        /// Ajoute un élément XML au context xml pour une déserialisation simplifié
        /// de cette class
        /// </summary>
        /// <param name="dictionary"></param>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        public void GetSetupFrom(XmlReader reader)
        {
        }

        public void PutSetupTo(XmlWriter writer)
        {
        }

        /// <summary>
        /// Converti le data brut en chanel array
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool LoadFrom(byte[] data)
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data))
            {
                System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

                //Lecture des informations pour tout les canaux
                int nbChannels = br.ReadInt32();
                converterResolution = 12;// Peux se calculer sur les sensibilités de canaux
                // Nullable so the first record's range fields are copied only when at least one
                // record was read.
                Channel? channel0 = null;
                for (int p = 0; p < nbChannels; p++)
                {
                    // Each record is read as exactly 192 bytes and mapped onto the Channel struct,
                    // so the struct's marshalled size must match this length or later fields
                    // shift. A short final record yields fewer bytes and stops the load.
                    var chanel = br.ReadBytes(192);
                    if (chanel.Length < 192)
                        return false;

                    // Pinning stops the byte array from moving while PtrToStructure reads from its
                    // address; the handle is released as soon as the struct is built.
                    GCHandle pinnedPacket = GCHandle.Alloc(chanel, GCHandleType.Pinned);
                    Channel channel = (Channel)Marshal.PtrToStructure(
                        pinnedPacket.AddrOfPinnedObject(), typeof(Channel));
                    pinnedPacket.Free();

                    if (p == 0)
                        channel0 = channel;
                    // The record index p becomes the channel number, and the struct's fields are
                    // passed positionally to the CADChannel constructor, so their order must match
                    // its parameters.
                    this.Add(new CADChannel(theDoc, p, channel.name, channel.unit, channel.unity_mat, channel.ordinate_formule,
                        channel.rawFormat, channel.RawData_8_bit, (int)channel.computed_freq, (int)channel.check_status, (int)channel.voltageRange, channel.sensitivity_mat,
                        (int)channel.inverted, (int)channel.inverted_stim, (int)channel.nbIm, 0, channel.voltage_min, channel.voltage_max, 0, (int)channel.used_clock));
                }
                if (channel0 != null)
                {
                    calculatedMin = channel0.Value.f_dep;
                    calculatedMax = channel0.Value.f_fin;
                }

                return true;
            }
        }

        private CADChannel ReadChannel(System.IO.BinaryReader reader, out int size)
        {
            size = 0;
            return null;
        }

        public bool r_aq_ad(CSagaFile file)
        {
            return false;
        }

        private CADChannel ReadChannel(CSagaFile file)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Writes the channel count as a 32-bit integer, then lets each channel write itself in
        /// list order; LoadFrom reads this back only if every channel writes exactly 192 bytes.
        /// </summary>
        public byte[] ToBinary()
        {
            using (var stream = new System.IO.MemoryStream())
            {
                System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);

                bw.Write(Count);

                for (int channel = 0; channel < Count; channel++)
                    this[channel].ToBinary(bw);

                return stream.ToArray();
            }
        }
        public void s_aq_ad(CSagaFile file, bool BinOrAsc)
        {
        }

    }
}
