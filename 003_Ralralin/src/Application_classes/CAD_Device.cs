using System;
using Ralralin.DocClasses.AD_Classes;
using System.Globalization;


namespace Ralralin.Application_classes
{
	/// <summary>
	/// Fournit les fonctions de base et les méthodes de séquence de calibration
	/// </summary>
	public class CAD_Device
	{
		/// <summary>
		/// 
		/// </summary>
		protected int nbDOLines;

		/// <summary>
		/// 
		/// </summary>
		protected short BIO_DeviceType;

		/// <summary>
		/// Contient le nombre de voies dont dispose le <see cref="CAD_Device" />.
		/// </summary>
		protected short nbChannels;

		/// <summary>
		/// 
		/// </summary>
		protected int converterResolution;

		/// <summary>
		/// 
		/// </summary>
		protected short polarMode;

		/// <summary>
		/// 
		/// </summary>
		protected short[] Offset;

		/// <summary>
		/// 
		/// </summary>
		protected string deviceName;

		/// <summary>
		/// 
		/// </summary>
		protected string[] AIPhysicalChannels;

		/// <summary>
		/// 
		/// </summary>
		protected string[] DIPhysicalChannels;

		/// <summary>
		/// 
		/// </summary>
		protected string[] DOPhysicalChannels;

		/// <summary>
		/// Contient l'index du plus grand périphérique AD terminé par un numéro.
		/// </summary>
		protected static int nbvADMax;

		/// <summary>
		/// La date de départ de l'enregistrement du premier échantillon
		/// </summary>
		protected DateTime timeOfFirstSample;

		/// <summary>
		/// Initializes a new instance of the <see cref="CAD_Device" /> class.
		/// </summary>
		public CAD_Device()
		{
			InitVarDevice();
      }

		/// <summary>
		/// Cleans up the device.
		/// </summary>
		public virtual void CleanUp()
		{
		}

		/// <summary>
		/// Get Device Type.
		/// </summary>
		/// <returns></returns>
		public short GetDeviceType()
		{
			return BIO_DeviceType;
      }

		/// <summary>
		/// Get the error text for the specified <paramref name="errorCode">errorCode</paramref>.
		/// </summary>
		/// <returns>The text.</returns>
		public virtual string GetErrorMsg(short errorCode)
		{
			return errorCode == 0 ? "" : "Acquisition error " + errorCode.ToString(CultureInfo.InvariantCulture);
      }

		/// <summary>
		/// Init AD_Device variables.
		/// </summary>
		public virtual void InitVarDevice()
		{
			converterResolution = 16;
			polarMode = 0;
			deviceName = deviceName ?? "";
			AIPhysicalChannels = AIPhysicalChannels ?? new string[0];
			DIPhysicalChannels = DIPhysicalChannels ?? new string[0];
			DOPhysicalChannels = DOPhysicalChannels ?? new string[0];
			nbChannels = (short)AIPhysicalChannels.Length;
			nbDOLines = DOPhysicalChannels.Length;
			Offset = new short[nbChannels];
			nbvADMax = System.Math.Max(nbvADMax, nbChannels);
      }

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetDeviceName()
		{
			return deviceName;
      }

		/// <summary>
		/// Get number of AI channels available on the board.
		/// </summary>
		/// <returns>The number of channels.</returns>
		public int GetNbChannels()
		{
			return nbChannels;
      }

		/// <summary>
		/// Get number of channels to scan.
		/// </summary>
		/// <returns>The number of channels.</returns>
		public virtual int GetNumChannelsToScan()
		{
			return nbChannels;
      }

		/// <summary>
		/// Prefix added to Physical channels to specify an analog input channel.
		/// </summary>
		public static string AIPhysicalChannelNamePrefix
		{
			get
			{
				return "ai";
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channelIdx"></param>
		/// <returns></returns>
		public string GetAIPhysicalChannel(int channelIdx)
		{
			return AIPhysicalChannels[channelIdx];
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channelIdx"></param>
		/// <returns></returns>
		public string GetDIPhisicalChannel(int channelIdx)
		{
			return DIPhysicalChannels[channelIdx];
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channelIdx"></param>
		/// <returns></returns>
		public string GetDOPhisicalChannel(int channelIdx)
		{
			return DOPhysicalChannels[channelIdx];
      }

		/// <summary>
		/// Get the polar mode.
		/// </summary>
		/// <returns></returns>
		public virtual int GetPolarMode()
		{
			return polarMode;
      }

		/// <summary>
		/// 
		/// </summary>
		public int ConverterResolution
		{
			get
			{
				return converterResolution;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		public static string MakeVoltageRange(double minValue, double maxValue)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} V .. {1} V", minValue, maxValue);
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="voltageRange"></param>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		public static void MakeVoltageLimits(string voltageRange, ref double minValue, ref double maxValue)
		{
			string[] limits = voltageRange.Replace("V", "").Split(new[] { ".." }, System.StringSplitOptions.None);
			if (limits.Length == 2
				&& double.TryParse(limits[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double min)
				&& double.TryParse(limits[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double max))
			{
				minValue = min;
				maxValue = max;
			}
      }

		/// <summary>
		/// Get the count of <see cref="P:Ralralin.Application_classes.CAD_Device.VoltageRangesCount">VoltageRangesCount</see> supported by the device.      
		/// </summary>
		public virtual int VoltageRangesCount
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Get the specified voltage range supported boundaries.
		/// </summary>
		/// <param name="voltageRangeIdx">index of the voltage range</param>
		/// <param name="minValue">Returns the lower value supported of the voltage ranges supported.</param>
		/// <param name="maxValue">Returns the highter value supported of the voltage ranges supported.</param>
		public virtual bool GetVoltageLimits(int voltageRangeIdx, ref double minValue, ref double maxValue)
		{
			return false;
      }

		/// <summary>
		/// Get the specified voltage range supported boundaries.
		/// </summary>
		/// <param name="voltageRangeIdx">index of the voltage range</param>
		public virtual string GetVoltageRange(int voltageRangeIdx)
		{
			double min = 0, max = 0;
			return GetVoltageLimits(voltageRangeIdx, ref min, ref max) ? MakeVoltageRange(min, max) : null;
      }

		/// <summary>
		/// Get the voltage range supported expressed in string.
		/// </summary>
		/// <returns>An array of string.</returns>
		public virtual string[] GetVoltageRanges()
		{
			string[] ranges = new string[VoltageRangesCount];
			for (int i = 0; i < ranges.Length; i++)
				ranges[i] = GetVoltageRange(i);
			return ranges;
      }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channel"></param>
		public virtual short GetChannelOffset(int channel)
		{
			// Offsets are in raw converter bits, the same unit CalibrateChannel measures by
			// averaging nbSamples readings.
			return channel >= 0 && channel < Offset.Length ? Offset[channel] : (short)0;
      }

		/// <summary>
		/// Acquires <paramref name="nbSamples" /> of <paramref name="channel" /> signal and calculates its mean in raw bits obtained in the AD converter resolution.
		/// </summary>
		/// <param name="channel">An object describing the chanel to get the Offset.</param>
		/// <param name="nbSamples"></param>
		/// <returns>True</returns>
		public virtual bool CalibrateChannel(CADChannel channel, int nbSamples)
		{
			// Overrides replace this with a real acquisition; the base version does no sampling.
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="ChanelTab"></param>
		/// <param name="duration"></param>
		/// <param name="tasc"></param>
		public virtual short PrepareToScan(CChannelArray ChanelTab, double duration, TriggerAndScanConfig tasc)
		{
			// Scan setup is split from StartToScan so channels, duration and trigger lines are
			// configured before acquisition begins.
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		public virtual short StartToScan()
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="ChanelTab"></param>
		/// <param name="duration"></param>
		/// <param name="tasc"></param>
		/// <param name="record"></param>
		public virtual short PrepareToFeedback(CChannelArray ChanelTab, double duration, TriggerAndScanConfig tasc, bool record)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		public virtual void FastStartToScan()
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public virtual int GetLastSequence()
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="channels"></param>
		/// <param name="indexSequence"></param>
		public virtual void GetDataSequence(CChannelArray channels, int indexSequence)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="ChannelTab"></param>
		/// <param name="samplesCount"></param>
		public virtual void StoreDataAD(CChannelArray ChannelTab, long samplesCount)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="PFIsource"></param>
		/// <param name="signalMode"></param>
		public virtual short SetExternScan(int PFIsource, TriggerAndScanMode signalMode)
		{
			// The PFIsource overloads take the physical line explicitly; the other overloads take
			// only the signal mode.
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="signalMode"></param>
		public virtual short SetExternScan(TriggerAndScanMode signalMode)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="PFIsource"></param>
		/// <param name="signalMode"></param>
		public virtual short SetExternTrigger(int PFIsource, TriggerAndScanMode signalMode)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="signalMode"></param>
		public virtual short SetExternTrigger(TriggerAndScanMode signalMode)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		public virtual bool IsScanStarted()
		{
			return false;
      }

		/// <summary>
		/// 
		/// </summary>
		public virtual bool IsScanComplete(bool cleanDAQ)
		{
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="timeOut"></param>
		public virtual void WaitForStopped(double timeOut)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public virtual uint GetCurrSamplesCount()
		{
			// Unsigned count, so it is never negative.
			return 0u;
		}

		/// <summary>
		/// 
		/// </summary>
		public virtual void StopToScan()
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public virtual double GetAcquiredDuration()
		{
			return 0.0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="ChannelTab"></param>
		/// <param name="fromIm"></param>
		public virtual void CollectDataAD(CChannelArray ChannelTab, int fromIm)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="numChannels"></param>
		/// <param name="nbSamples"></param>
		/// <param name="ChannelList"></param>
		/// <param name="ChannelTab"></param>
		public virtual short StartContinousScan(int numChannels, int nbSamples, short[] ChannelList, CChannelArray ChannelTab)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="data"></param>
		/// <param name="nbSamples"></param>
		public virtual uint GetLastScan(short[][] data, int nbSamples)
		{
			// data is a jagged array of per-channel sample rows, and nbSamples bounds how many
			// samples are copied into each row.
			return 0u;
		}

		/// <summary>
		/// 
		/// </summary>
		public DateTime TimeOfFirstSample
		{
			get
			{
				return timeOfFirstSample;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public virtual int DOCount
		{
			get
			{
				return nbDOLines;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="on"></param>
		public virtual void SetCaptureSignal(bool on)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="line"></param>
		/// <param name="direction"></param>
		public virtual short ConfigDIOLine(short line, short direction)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="line"></param>
		/// <param name="state"></param>
		public virtual short WriteDIOLine(short line, short state)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="line"></param>
		/// <param name="state"></param>
		public virtual short ReadDIOLine(short line, out short state)
		{
			// An out parameter must be assigned on every path, so state is set even when nothing
			// is read; callers should rely on the return code, not on state.
			state = 0;
			return 0;
		}
	}
}
