/*
 * Holds one Bluetooth acquisition channel: its setup fields, an array of raw sample values, and
 * the arithmetic that turns a 16-bit sample into a voltage and a scaled value. The range text
 * given to VoltageRange or GainCode is parsed into mMinValue and mMaxValue, in thousandths. Those
 * two integers, not the text, drive GetVoltageLimits, ValueToTension and GainCode. Calibration
 * runs as PrepareToCalibrate, then CumulCalibData for each datagram, then ComputeCalibOffset,
 * which writes Calad. The setup goes to XML through PutSetupTo and back through GetSetupFrom,
 * which read the same elements in the same order. SetupWith and Copy duplicate a channel.
 */
using System;
using System.Globalization;
using Ralralin.DocClasses;
using System.Xml;
using System.IO;
using MBTAPI;

namespace Ralralin.Document_Forms.BluetoothAcq
{
	#region BlueChannel
	/// <summary>
	/// BlueChannel class repesents a Bluetooth acquisition channel, including the settings used for acquisition, the calibration data, 
	/// the temporal series of value and time, infos about data quality (overflow, missing points etc.) and transmition to other objects.  
	/// </summary>
	public class BlueChannel
	{
		/// <summary>
		/// Root element name of the XML setup; CompleteDictionary also registers it.
		/// </summary>
		public const string XmlElem_BlueChannel = "BlueChannel";
		
		/// <summary>
		/// Document whose save flag SetupWith raises; null for channels built by GetSetupFrom, and
		/// for a Copy until its setup has been copied.
		/// </summary>
		CDocument	mCurrentDoc;
		/// <summary>
		/// Subtracted from GetDuration; SetOffsetDelay replaces it, OffsetOffsetDelay shifts it,
		/// and SetupWith copies it.
		/// </summary>
		double      mDurationOffsetDelay;
		
		int			mChannelNum;
		string		mName;
		double		mSensitivity;
		string		mUnit;
		bool		mBluetoothTransmit;
		bool		mSDCardSave;
		int			mFrequency;
		ushort		mCaliGain;
		/// <summary>
		/// Range limits in thousandths, e.g. -2900 and 2900 for "-2.9 +2.9"; in this class only the
		/// VoltageRange setter and SetupWith assign them, so both stay 0 until a range is set.
		/// </summary>
		int			mMaxValue, mMinValue;
		int			mAcquisDuration;
		int			mConverterResolution;
		short		mCalad;
		bool		mMustBeCalibrated;

		bool		mMissingPoints;
		bool		mOverFlow;
		bool		mDoublon;

        /// <summary>
        /// One raw sample per index; GetTension, GetValue and PutTo dereference it, so it must be
        /// non-null before they are called.
        /// </summary>
        double[] mDataValues;

        /// <summary>
        /// Entry i is the full span of VoltageRangesStr[i] (5.8 for "-2.9 +2.9"), and i is the gain
        /// code that GainCode maps to and from.
        /// </summary>
        public static double[] VoltageRanges = { 17.0, 10.4, 7.4, 5.8, 4.6, 3.4, 2.0, 1.6, 1.4, 1.2, 1.0 };
        public static string[] VoltageRangesStr = { "-8.5 +8.5", "-5.2 +5.2", "-3.7 +3.7", "-2.9 +2.9", "-2.3 +2.3", "-1.7 +1.7", "-1   +1", "-0.8 +0.8", "-0.7 +0.7", "-0.6 +0.6", "-0.5 +0.5" };

        /// <summary>
        /// Last non-null text given to VoltageRange, kept even when it could not be parsed into
        /// limits.
        /// </summary>
        string mVoltageRange;
        string mPrevVoltageRangeStr;

        public int totalRecovered;
        public int totalMissing;

        // samples cumulated for the calibration, and how many it needs
        long mCalibSum;
        /// <summary>
        /// The sum is a long because 70,000 samples at the short maximum 32767 already pass the int
        /// range.
        /// </summary>
        int mCalibCount, mMinCalibCount;

		public BlueChannel(CDocument theDoc)
		{
			mCurrentDoc = theDoc;
		}

		#region Data storage
		public void InitData()
		{
		}

		public void InitData(double duration)
		{
		}

		public void RestorePreviousData()
		{
		}

		/// <summary>
		/// A channel of the same document with the same setup, selection and data.
		/// </summary>
		public BlueChannel Copy()
		{
			// Built without a document so that SetupWith does not raise the save flag; the
			// document is attached afterwards.
			BlueChannel copy = new BlueChannel(null);
			copy.SetupWith(this);
			copy.mCurrentDoc = mCurrentDoc;
			copy.Selected = Selected;
			// Clone gives the copy its own array, so changing one channel's samples leaves the
			// other's alone; a null array stays null.
			copy.mDataValues = (double[])mDataValues?.Clone();
			return copy;
		}

		/// <summary>
		/// Starts a calibration that needs miniCalibDataCount samples.
		/// </summary>
		public void PrepareToCalibrate(int miniCalibDataCount)
		{
			// Resetting here is what separates runs: without it, the sum and count of a previous
			// calibration are added to. A minimum of 0 makes the first CumulCalibData return true.
			mMinCalibCount = miniCalibDataCount;
			mCalibSum = 0;
			mCalibCount = 0;
		}

		/// <summary>
		/// Cumulates the samples of a datagram; true once the calibration has the samples it needs.
		/// </summary>
		public bool CumulCalibData(MBTAcqChannel acqChannel)
		{
			// Every sample of the datagram is added, even past the minimum: with a minimum of 100
			// and datagrams of 64 samples, the second call returns true with 128 samples summed.
			foreach (short sample in acqChannel.Samples)
			{
				mCalibSum += sample;
				mCalibCount++;
			}
			return mCalibCount >= mMinCalibCount;
		}

		/// <summary>
		/// The offset of the channel (Calad): the mean of the samples cumulated, kept when none was.
		/// </summary>
		public short ComputeCalibOffset()
		{
			if (mCalibCount > 0)
				mCalad = (short)Math.Round((double)mCalibSum / mCalibCount);
			return mCalad;
		}

		public void ChangeDuration(double acquisDuration)
		{
		}

		public bool StoreData(MBTAcqChannel acqChannel)
		{
			return true;
		}

		public bool StoreData(MBTAcqChannel acqChannel, TimeSpan fromTime, out int firstIndex)
		{
			firstIndex = 0;
			return true;
		}

		public void StoreFBData(MBTAcqChannel acqChannel)
		{
		}

		public void PrepareRecovering()
		{
		}

		public uint CountMissindData()
		{
			return 0;
		}

		public int RecoverFrom(MBTAcqChannel channelData)
		{
			return 0;
		}

		public void PrepareToLoad(int capacity)
		{
		}

		public void LoadFrom(MBTAcqChannel channelData)
		{
		}
		#endregion

        #region Settings
        public int ChannelNum
		{ get { return mChannelNum; } set { mChannelNum = value; } }
		
		public string Name
		{ get { return mName; } set { mName = value; } }
		
		/// <summary>
		/// Names shorter than 8 characters come back whole, longer ones are cut to 5: "Biceps"
		/// stays, "Triceps1" gives "Trice". A null name throws.
		/// </summary>
		public string ShortName
		{ get { return mName.Substring(0, (mName.Length < 8) ? mName.Length : 5); } }
		
		public static string GetNameProperty()
		{
			return "Name";
		}
		
		public double Sensitivity
		{ get { return mSensitivity; } set { mSensitivity = value; } }
		
		public string Unite
		{ get { return mUnit; } set { mUnit = value; } }
		
		public bool BluetoothTransmit
		{ get { return mBluetoothTransmit; } set { mBluetoothTransmit = value; } }
		
		public bool SDCardSave
		{ get { return mSDCardSave; } set { mSDCardSave = value; } }

        public string VoltageRange
        { 
            get 
	        {
		        return mVoltageRange;
	        } 
	        set 
	        {
                double minVoltage = 0, maxVoltage = 0;
				// A null value is ignored, keeping both the previous text and the previous limits.
				if(value != null)
				{
					mVoltageRange = value;
					// The limits are read from the range text, "-2.9 +2.9" giving -2900 and 2900;
					// a text without two numbers leaves them unchanged.
					string[] limits = value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					// RemoveEmptyEntries lets "-1   +1" split into two parts, giving -1000 and
					// 1000; the invariant culture keeps "." as the decimal point whatever the
					// user's settings.
					if (limits.Length == 2
						&& double.TryParse(limits[0], NumberStyles.Float, CultureInfo.InvariantCulture, out minVoltage)
						&& double.TryParse(limits[1], NumberStyles.Float, CultureInfo.InvariantCulture, out maxVoltage))
					{
						// Rounding before the cast avoids truncation: 2.9 * 1000 in floating point
						// may fall just under 2900, and a plain cast would then give 2899.
						mMinValue = (int)Math.Round(minVoltage * 1000);
						mMaxValue = (int)Math.Round(maxVoltage * 1000);
					}
				}

	        }
        }

		public void GetVoltageLimits(ref double minVoltage, ref double maxVoltage)
		{
            if( mVoltageRange == null || !mVoltageRange.Equals(mPrevVoltageRangeStr) )
            {
				if (mVoltageRange != null)
				{
					if ((mMinValue * mMaxValue) < 0)	// signes opposés, différents de 0
						mPrevVoltageRangeStr = string.Format("-{0} +{1}", mMaxValue / 1000.0, mMinValue / 1000.0);
					else
						mPrevVoltageRangeStr = string.Format(" {0} +{1}", mMaxValue / 1000.0, mMinValue / 1000.0);
				}
            }
			

			// The incoming values of the ref arguments are ignored; an unset channel returns 0 and
			// 0.
			minVoltage = (double)mMinValue / 1000.0;
			maxVoltage = (double)mMaxValue / 1000.0;
		}

		public ushort GainCode
        { 
            get 
            {
                double minVoltage = 0, maxVoltage = 0;
                ushort gainCode;

                GetVoltageLimits(ref minVoltage, ref maxVoltage);

                // Only the magnitude of the upper limit chooses the code. Each threshold lies
                // between two neighbouring maxima of VoltageRangesStr, so every one of its 11
                // texts reads back its own index: "-2.9 +2.9" gives 2.9 ≥ 2.8, code 3; "-1   +1"
                // gives code 6. Anything under 0.55, including the 0 of an unset channel, gives
                // 10.
                if (Math.Abs(maxVoltage) >= 8.4)
                    gainCode = 0; 
                else if( Math.Abs(maxVoltage) >= 5 )
                    gainCode = 1;
                else if( Math.Abs(maxVoltage) >= 3.6 )
                    gainCode = 2; 
                else if( Math.Abs(maxVoltage) >= 2.8 )
                    gainCode = 3;
                else if( Math.Abs(maxVoltage) >= 2.2 )
                    gainCode = 4;
                else if( Math.Abs(maxVoltage) >= 1.6 )
                    gainCode = 5;
                else if( Math.Abs(maxVoltage) >= 0.9 )
				    gainCode = 6;
                else if( Math.Abs(maxVoltage) >= 0.75 )
				    gainCode = 7;
                else if( Math.Abs(maxVoltage) >= 0.65 )
                    gainCode = 8;
                else if( Math.Abs(maxVoltage) >= 0.55 )
                    gainCode = 9;
                else
                    gainCode = 10;

                return gainCode; 
            }
            set
            { // calcul de VoltageRange selon le code gain spécifié
                string voltageRange;
                
                // Code n selects VoltageRangesStr[n] and any code above 10 falls back to the
                // widest text; going through VoltageRange updates the limits, so the getter then
                // returns the code just set.
                switch( value )
                {
                    case 0:
                        voltageRange = VoltageRangesStr[0];
                        break;
                    case 1:
                        voltageRange = VoltageRangesStr[1];
                        break;
                    case 2:
                        voltageRange = VoltageRangesStr[2];
                        break;
                    case 3:
                        voltageRange = VoltageRangesStr[3];
                        break;
                    case 4:
                        voltageRange = VoltageRangesStr[4];
                        break;
                    case 5:
                        voltageRange = VoltageRangesStr[5];
                        break;
                    case 6:
                        voltageRange = VoltageRangesStr[6];
                        break;
                    case 7:
                        voltageRange = VoltageRangesStr[7];
                        break;
                    case 8:
                        voltageRange = VoltageRangesStr[8];
                        break;
                    case 9:
                        voltageRange = VoltageRangesStr[9];
                        break;
                    case 10:
                        voltageRange = VoltageRangesStr[10];
                        break;
                    default:
                        voltageRange = VoltageRangesStr[0];
                        break;
                }

                this.VoltageRange = voltageRange;
            }
        }
		
		public int Frequency
		{ get { return mFrequency; } set { mFrequency = value; } }
		
		public int ConverterResolution
		{ get { return mConverterResolution; } set { mConverterResolution = value; } }
		
		public short Calad
		{ get { return mCalad; } set { mCalad = value; } }
		
		public bool MustBeCalibrated
		{ get { return mMustBeCalibrated; } set { mMustBeCalibrated = value; } }
		
		public bool MissingPoints
		{
			get { return mMissingPoints; }
		}
		
		public bool OverFlow
		{
			get { return mOverFlow; }
		}

		public bool Doublon
		{
			get { return mDoublon; }
		}
		#endregion

		#region Data manipulaiton
		public bool GetTension(int index, out double tension)
		{
			// Out-of-range indexes give NaN and false rather than an exception.
			if( index < 0 || index >= mDataValues.Length )
			{
				tension = double.NaN;
				return false;
			}
			else
			{
				tension = ValueToTension(mDataValues[index]);
				return true;			
			}
		}

        double ValueToTension(double a)
        {
            // These two steps fold any value outside [-32768, 32767] back into it; values inside
            // are left as they are. With "-2.9 +2.9" (limits -2900 and 2900), a sample of 32767
            // then gives 65535 × 5800 / 65535 / 1000 − 2.9 = 2.9, and 0 gives about 0.00004.
            if (a < -0x8000L)
                a = 0x8000 - ((a + 0x8000 - 1) % 0x10000);
            if (a >= 0x8000)
                a = -0x8000 + ((a + 0x8000) % 0x10000);
            // The offset of 32768 maps -32768 to 0 and 32767 to 65535, so the result runs linearly
            // from mMinValue/1000 to mMaxValue/1000, the limits GetVoltageLimits gives.
            return (a + 32768.0) * (mMaxValue - mMinValue) / 65535.0 / 1000.0 + mMinValue / 1000.0;
        }
		
		public bool GetValue(int index, out double value)
		{
			// Unlike GetTension, an out-of-range index gives 0 here, not NaN.
			if( index < 0 || index >= mDataValues.Length )
			{
				value = 0;
				return false;
			}
			else
			{
                // The value is the voltage times Sensitivity: 1.5 with a sensitivity of 2 gives 3.
                value = ValueToTension(mDataValues[index]) * mSensitivity;
				return true;			
			}
		}
		
		double ShortToValue(short a)
		{
			double result;
			
			result = (a)*(double)(mConverterResolution - 1) / 65535.0 / 1000.0 + mMinValue;
            double originalResult = result;
            // Rounding a hundredth of the value to one decimal, then multiplying by 100, rounds to
            // the nearest 10, halves away from zero: 1234 → 12.34 → 12.3 → 1230, and -1236 → -12.4
            // → -1240.
            double scaling = Math.Round(originalResult*0.01,1,MidpointRounding.AwayFromZero);
            result = scaling * 100;

			return result;

		}
		
		public double dNbEc2Im()
		{
			// Computed in double: Frequency 1000 and duration 500 give 2000; a duration of 0 gives
			// infinity, or NaN when Frequency is 0 too.
			return Frequency * 1000.0 / mAcquisDuration;
		}
		
		public int NbEc2Im()
		{
			// Truncates toward zero: Frequency 1000 and duration 300 give 3333.33, hence 3333.
			return (int)(Frequency * 1000.0 / mAcquisDuration);
		}
		
		public int NuEchIm(int Im)
		{
			// Im counts from 1: Im 1 gives sample 0, Im 3 at Frequency 1000 gives 2000.
			return ((Im - 1) * Frequency);
		}
		
		public int cTimEch(double temps)
		{
			// The cast truncates toward zero: 0.0025 × 1000 = 2.5 gives 2.
			return ((int)((temps) * Frequency));
		}
		
		public double cEchTim(double Ech)
		{
			// This multiplies by 1000 where cTimEch does not, so a round trip scales by 1000: t =
			// 2 at Frequency 500 gives 1000 samples, then 2000.
			return ((Ech)*1000.0 /Frequency);
		}

        /// <summary>
        /// Whether the channel is among those chosen in the channel list.
        /// </summary>
        public bool Selected { get; set; }

        public double GetOffSetDuration()
        {
            return mDurationOffsetDelay;
        }

        public void SetOffsetDelay(double delay)
        {
            mDurationOffsetDelay = delay;
        }

		public void OffsetOffsetDelay(double offset)
        {
            // Adds to the current delay, so repeated calls accumulate.
            mDurationOffsetDelay = mDurationOffsetDelay + offset;
        }
		
		public double GetDuration()
		{
			if( mDataValues != null )
				return (mDataValues.Length-1) * (1000.0D / Frequency) - mDurationOffsetDelay;
			else
				return 0;
		}
		#endregion
		#region Data IO
		public void PutTo(BinaryWriter bWriter)
		{
			// The fields go out in this fixed order and type, and a reader must take them back the
			// same way. Name and Unite are written as length-prefixed strings, with their lengths
			// also written as ints. A null name, unit or data array throws.
			bWriter.Write(mChannelNum);			// Numero du channel
			bWriter.Write(mName);				// Nom
			bWriter.Write(mSensitivity);		// Sensitivity
			bWriter.Write(mMinValue);			// 
			bWriter.Write(mMaxValue);			// 
			bWriter.Write(Name.Length);			// 
			bWriter.Write(Unite.Length);		// 
			bWriter.Write(Unite);				// Unité
			
			bWriter.Write(mCaliGain);			// Nouveauté R310
			bWriter.Write(mDataValues.Length);	// Nouveauté R306, utile pour DEMO
			for ( int i = 0; i < mDataValues.Length; i++ )
				bWriter.Write(mDataValues[i]);

			bWriter.Write(mBluetoothTransmit);	// Nouveau R330
			bWriter.Write(mSDCardSave);			// Nouveau R330
		}

		public void GetFrom(BinaryReader bReader, int version)
		{
		}
		#endregion

		//************************************************************************************************
		/// <summary> Gives Xml representation of the channel setup in a dictionary  </summary>
		//************************************************************************************************
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			// The element names are registered so that a binary XML reader or writer built on this
			// dictionary can refer to them by index.
			dictionary.Add(XmlElem_BlueChannel);
			dictionary.Add("ShortName");
			dictionary.Add("Unit");
			dictionary.Add("Frequency");
			dictionary.Add("Calad");
			dictionary.Add("AcquisDuration");
            dictionary.Add("Sensitivity");
            dictionary.Add("mVoltageRange");
        }

		//************************************************************************************************
		/// <summary> restore Setup from an external xml source </summary>
		
		public static BlueChannel GetSetupFrom( XmlReader reader )
		{
			// Null for a plain XmlReader; the MoveToContent step below is then skipped.
			XmlDictionaryReader dictionaryReader = reader as XmlDictionaryReader;
			// When the reader is not on a BlueChannel start element, null is returned and the
			// reader is not moved.
			if( reader.IsStartElement(XmlElem_BlueChannel, DocClasses.CDocument.DefNSUri) )
			{
				// No document, so the setup does not raise a save flag; Name is not read and stays
				// null.
				BlueChannel chanSetup = new BlueChannel(null);
				
				reader.ReadStartElement();
		
                // Elements must come in the order PutSetupTo writes them, or ReadElementString
                // throws an XmlException. An empty unit, "V" or "Volts" becomes "mV".
                string currentUnit = reader.ReadElementString("Unit");
                if( currentUnit != null && (currentUnit.Equals("") ||currentUnit.Equals("V") || currentUnit.Equals("Volts") ))
                    chanSetup.Unite = "mV";
                else
				    chanSetup.Unite = currentUnit;
				chanSetup.ChannelNum = XmlConvert.ToInt32(reader.ReadElementString("ChannelNum")); //not in use
                chanSetup.Frequency = XmlConvert.ToInt32(reader.ReadElementString("Frequency"));
				// Read as a long, then cast without a range check: in an unchecked context 40000
				// becomes -25536.
				chanSetup.Calad = (short)XmlConvert.ToInt64(reader.ReadElementString("Calad"));
				chanSetup.mAcquisDuration = XmlConvert.ToInt32(reader.ReadElementString("AcquisDuration"));
                chanSetup.Sensitivity = XmlConvert.ToDouble(reader.ReadElementString("Sensitivity"));
                // An empty element gives "", which VoltageRange stores but cannot parse, so the
                // limits stay 0.
                chanSetup.VoltageRange = reader.ReadElementString("mVoltageRange");
				
				if( dictionaryReader != null )
					dictionaryReader.MoveToContent();
				
				reader.ReadEndElement();
				
				return chanSetup;
			}
			else
				return null;
		}

		//************************************************************************************************
		/// <summary> Xml channel setup writing  </summary>
		
		public void PutSetupTo(  XmlWriter writer )
		{
			writer.WriteStartElement(XmlElem_BlueChannel);

            writer.WriteElementString("Unit", Unite);
			writer.WriteElementString("ChannelNum", ChannelNum.ToString());	//not in use
            writer.WriteElementString("Frequency", Frequency.ToString());
			writer.WriteElementString("Calad", Calad.ToString());
			writer.WriteElementString("AcquisDuration", mAcquisDuration.ToString());
            writer.WriteElementString("Sensitivity", XmlConvert.ToString(Sensitivity));
            // A null range writes an empty element, which GetSetupFrom reads back as "".
            writer.WriteElementString("mVoltageRange", mVoltageRange);
            writer.WriteEndElement();
        }
		
		//************************************************************************************************
		/// <summary> Setup copy  </summary>
		public void SetupWith( BlueChannel channelSetup)
		{
			// Only the setup is copied: Selected, the samples and the quality flags are not.
			this.ChannelNum = channelSetup.ChannelNum;
			this.Name = channelSetup.Name;
			this.Sensitivity = channelSetup.Sensitivity;
			this.Unite = channelSetup.Unite;
			this.BluetoothTransmit = channelSetup.BluetoothTransmit;
			this.SDCardSave = channelSetup.SDCardSave;
			this.Frequency = channelSetup.Frequency;
			this.mCaliGain = channelSetup.mCaliGain;
			this.mMinValue = channelSetup.mMinValue;
			this.mMaxValue = channelSetup.mMaxValue;
			this.mAcquisDuration = channelSetup.mAcquisDuration;
			this.ConverterResolution = channelSetup.ConverterResolution;
			this.Calad = channelSetup.Calad;
			this.MustBeCalibrated = channelSetup.MustBeCalibrated;
            // The setter re-parses the source text after the limits were copied, giving the same
            // limits. When the source text is null the setter ignores it, so this channel keeps
            // its own text alongside the source's limits.
            this.VoltageRange = channelSetup.VoltageRange;
            this.SetOffsetDelay(channelSetup.mDurationOffsetDelay );

			
			// Only a channel attached to a document raises its save flag; Copy and GetSetupFrom
			// call this without one.
			if( mCurrentDoc != null )
				mCurrentDoc.IsMustBeSavedFlag = true;
		}
	}
	// class BlueChannel
	#endregion
}
