/*
 * Holds one camera's adjustable settings as public fields, many paired with a support flag, and
 * moves them to and from XML. CreateFrom walks the children of whatever element the reader is on
 * and matches each child name against the XmlElm_ constants. It stores the value, and for six
 * elements it also raises a support flag. Save writes the values under those same names inside a
 * DirectShowCameraSettings element. CopyFrom transfers values only and leaves deviceName and the
 * support flags untouched.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using Ralralin;

namespace DraleTix
{
	public class DirectShowCameraSettings
	{
		/// <summary>
		/// Stays null after construction until CreateFrom reads a Name element; CopyFrom does not
		/// transfer it.
		/// </summary>
		public string deviceName;

		public ExposureAutoModes exposureAutoMode;

		public float exposure;

		public GainAutoModes gainAutoMode;

		public WhiteBalanceModes whiteBalanceAutoMode;

		/// <summary>
		/// CreateFrom sets this true when it reads an ExposureAutoMode element, and Save never
		/// writes it.
		/// </summary>
		public bool supportAutoExposure;

		public bool supportExposure;

		public bool supportHwGainAuto;

		public bool supportWhiteBalanceAuto;

		public bool supportVPA_WhiteBalanceAuto;

		public bool supportVPA_GainAuto;

		public bool supportGainBoost;

		public bool gainBoostEnabled;

		public bool LeftRightMirror;

		public bool UpDownMirror;

		/// <summary>
		/// Four entries, with index 0 for total, 1 for red, 2 for green and 3 for blue, as
		/// GetHwGain and SetHwGain map them. CopyFrom and IsHwGainZero read all four indices, so an
		/// array shorter than four, as CreateFrom may load, makes them throw
		/// IndexOutOfRangeException.
		/// </summary>
		public int[] HwGain;

		/// <summary>
		/// Same four-entry total, red, green, blue layout as HwGain, read and written by
		/// GetHwGainFactor and SetHwGainFactor.
		/// </summary>
		public int[] HwGainFactor;

		public bool supportUeyeBacklightCompensation;

		public bool supportWideDynamicRange;

		public bool supportNoiseReduction;

		public bool supportAntiFlicker;

		public bool supportAutoFocus;

		/// <summary>
		/// CreateFrom sets this true when it reads a Focus element.
		/// </summary>
		public bool supportManualFocus;

		public bool support_uEyeZoom;

		public bool supportBrightness;

		public bool supportContrast;

		public bool supportSharpness;

		public bool UeyeBacklightCompensationEnabled;

		public bool WideDynamicRangeEnabled;

		public bool NoiseReductionEnabled;

		public bool AntiFlickerEnabled;

		public bool AutoFocusEnabled;

		public bool BrightnessAuto;

		public bool ContrastAuto;

		public bool SharpnessAuto;

		public double ZoomFactor;

		public double Contrast;

		public int uEyeFocus;

		public int Brightness;

		public int Sharpness;

		public bool supportHueAuto;

		public bool supportHueManual;

		public bool supportSaturationAuto;

		public bool supportSaturationManual;

		public bool supportGammaAuto;

		public bool supportGammaManual;

		public bool supportBacklightCompensationAuto;

		public bool supportBacklightCompensationManual;

		public bool supportGainAuto;

		public bool supportGainManual;

		public bool supportColorEnable;

		public bool supportPowerLineFrequency;

		public bool HueAuto;

		public bool SaturationAuto;

		public bool GammaAuto;

		public bool BacklightCompensationAuto;

		public bool GainAuto;

		public int Hue;

		public int Saturation;

		public int Gamma;

		public int BacklightCompensation;

		public int Gain;

		public int ColorEnable;

		public int PowerLineFrequency;

		public bool supportExpositionAuto;

		public bool supportExpositionManual;

		public bool supportFocusAuto;

		public bool supportFocusManual;

		public bool supportIrisAuto;

		public bool supportIrisManual;

		public bool supportPan;

		public bool supportTilt;

		public bool supportRoll;

		public bool supportZoom;

		public bool ExpositionAuto;

		public bool AUTO_EXPOSURE_PRIORITY;

		public bool FocusAuto;

		public bool IrisAuto;

		public int Exposition;

		public int Focus;

		public int Iris;

		public int Pan;

		public int Tilt;

		public int Roll;

		public int Zoom;

		/// <summary>
		/// Element names are shared by CreateFrom and Save, so editing one changes both the tag
		/// that is written and the tag matched on read. Matching is ordinal and case-sensitive.
		/// </summary>
		private static string XmlElm_Name = "Name";

		private static string XmlElm_ExposureAutoMode = "ExposureAutoMode";

		private static string XmlElm_Exposure = "Exposure";

		private static string XmlElm_GainAutoMode = "GainAutoMode";

		private static string XmlElm_WhiteBalanceAutoMode = "WhiteBalanceAutoMode";

		private static string XmlElm_GainBoostEnabled = "GainBoostEnabled";

		private static string XmlElm_HwGain = "HwGain";

		private static string XmlElm_HwGainFactor = "HwGainFactor";

		private static string XmlElm_LeftRightMirror = "LeftRightMirror";

		private static string XmlElm_UpDownMirror = "UpDownMirror";

		private static string XmlElm_UeyeBacklightCompensationEnabled = "uEyeBacklightCompensationEnabled";

		private static string XmlElm_WideDynamicRangeEnabled = "WideDynamicRangeEnabled";

		private static string XmlElm_NoiseReductionEnabled = "NoiseReductionEnabled";

		private static string XmlElm_AntiFlickerEnabled = "AntiFlickerEnabled";

		/// <summary>
		/// The tag text differs from the field name: AutoFocusEnabled is stored under
		/// uEyeAutoFocusEnabled.
		/// </summary>
		private static string XmlElm_AutoFocusEnabled = "uEyeAutoFocusEnabled";

		private static string XmlElm_UeyeFocus = "uEyeFocus";

		private static string XmlElm_ZoomFactor = "ZoomFactor";

		private static string XmlElm_Brightness = "Brightness";

		private static string XmlElm_Contrast = "Contrast";

		private static string XmlElm_Sharpness = "Sharpness";

		private static string XmlElm_HueAuto = "HueAuto";

		private static string XmlElm_Hue = "Hue";

		private static string XmlElm_SaturationAuto = "SaturationAuto";

		private static string XmlElm_Saturation = "Saturation";

		private static string XmlElm_GammaAuto = "GammaAuto";

		private static string XmlElm_Gamma = "Gamma";

		private static string XmlElm_BacklightCompensationAuto = "BacklightCompensationAuto";

		private static string XmlElm_BacklightCompensation = "BacklightCompensation";

		private static string XmlElm_GainAuto = "GainAuto";

		private static string XmlElm_Gain = "Gain";

		private static string XmlElm_ColorEnable = "ColorEnable";

		private static string XmlElm_PowerLineFrequency = "PowerLineFrequency";

		private static string XmlElm_ExpositionAuto = "ExpositionAuto";

		private static string XmlElm_AutoExposurePriority = "AUTO_EXPOSURE_PRIORITY";

		private static string XmlElm_Exposition = "Exposition";

		private static string XmlElm_Zoom = "Zoom";

		private static string XmlElm_FocusAuto = "FocusAuto";

		private static string XmlElm_Focus = "Focus";

		private static string XmlElm_IrisAuto = "IrisAuto";

		private static string XmlElm_Iris = "Iris";

		private static string XmlElm_Pan = "Pan";

		private static string XmlElm_Tilt = "Tilt";

		private static string XmlElm_Roll = "Roll";

		/// <summary>
		/// Save writes this root tag, but CreateFrom does not check it and accepts whichever
		/// element the reader is on.
		/// </summary>
		public static string XmlElm_DirectShowCameraSettings = "DirectShowCameraSettings";

		/// <summary>
		/// Every support flag starts false and most values start at zero or Off. gainBoostEnabled
		/// and uEyeFocus are not assigned here and keep the defaults false and 0.
		/// </summary>
		public DirectShowCameraSettings()
		{
			deviceName = null;
			exposureAutoMode = ExposureAutoModes.Off;
			// Exposure starts at 10000 rather than zero.
			exposure = 10000f;
			gainAutoMode = GainAutoModes.Off;
			whiteBalanceAutoMode = WhiteBalanceModes.Off;
			supportWhiteBalanceAuto = false;
			supportHwGainAuto = false;
			supportExposure = false;
			supportAutoExposure = false;
			supportWideDynamicRange = false;
			supportNoiseReduction = false;
			supportAntiFlicker = false;
			supportUeyeBacklightCompensation = false;
			supportBrightness = false;
			supportSharpness = false;
			supportContrast = false;
			support_uEyeZoom = false;
			supportGainBoost = false;
			// Fresh four-entry arrays are all zero, so IsHwGainZero and IsHwGainFactorZero return
			// true on a new instance.
			HwGain = new int[4];
			HwGainFactor = new int[4];
			UpDownMirror = false;
			LeftRightMirror = false;
			UeyeBacklightCompensationEnabled = false;
			WideDynamicRangeEnabled = false;
			NoiseReductionEnabled = false;
			AntiFlickerEnabled = false;
			AutoFocusEnabled = false;
			ZoomFactor = 0.0;
			Brightness = 0;
			Sharpness = 0;
			Contrast = 0.0;
			supportSaturationManual = false;
			supportSaturationAuto = false;
			supportHueManual = false;
			supportHueAuto = false;
			supportGammaManual = false;
			supportGammaAuto = false;
			supportGainManual = false;
			supportGainAuto = false;
			supportBacklightCompensationManual = false;
			supportBacklightCompensationAuto = false;
			supportPowerLineFrequency = false;
			supportColorEnable = false;
			GainAuto = false;
			BacklightCompensationAuto = false;
			GammaAuto = false;
			SaturationAuto = false;
			HueAuto = false;
			Gain = 0;
			BacklightCompensation = 0;
			Gamma = 0;
			Saturation = 0;
			Hue = 0;
			PowerLineFrequency = 0;
			ColorEnable = 0;
			supportExpositionManual = false;
			supportExpositionAuto = false;
			supportIrisManual = false;
			supportIrisAuto = false;
			supportFocusManual = false;
			supportFocusAuto = false;
			supportZoom = false;
			supportRoll = false;
			supportTilt = false;
			supportPan = false;
			// Exposition starts in automatic mode, with the value int.MaxValue until a loaded or
			// copied value replaces it.
			ExpositionAuto = true;
			AUTO_EXPOSURE_PRIORITY = false;
			Exposition = int.MaxValue;
			FocusAuto = false;
			IrisAuto = false;
			Zoom = 0;
			Roll = 0;
			Tilt = 0;
			Pan = 0;
			Iris = 0;
			Focus = 0;
		}

		/// <summary>
		/// Copies settings values from cameraSettings but leaves deviceName and all support flags
		/// as they were, so the target keeps its own device name and capabilities. A null argument
		/// throws NullReferenceException.
		/// </summary>
		public void CopyFrom(DirectShowCameraSettings cameraSettings)
		{
			exposureAutoMode = cameraSettings.exposureAutoMode;
			exposure = cameraSettings.exposure;
			gainAutoMode = cameraSettings.gainAutoMode;
			gainBoostEnabled = cameraSettings.gainBoostEnabled;
			// Copies entries 0 to 3 one by one into this object's own arrays, so the two instances
			// do not share arrays afterwards. Both sides need at least four entries.
			int num = 0;
			while (true)
			{
				HwGain[num] = cameraSettings.HwGain[num];
				HwGainFactor[num] = cameraSettings.HwGainFactor[num];
				int num2 = num + 1;
				num = num2;
				if (num2 >= 4)
				{
					break;
				}
			}
			whiteBalanceAutoMode = cameraSettings.whiteBalanceAutoMode;
			LeftRightMirror = cameraSettings.LeftRightMirror;
			UpDownMirror = cameraSettings.UpDownMirror;
			AutoFocusEnabled = cameraSettings.AutoFocusEnabled;
			uEyeFocus = cameraSettings.uEyeFocus;
			UeyeBacklightCompensationEnabled = cameraSettings.UeyeBacklightCompensationEnabled;
			WideDynamicRangeEnabled = cameraSettings.WideDynamicRangeEnabled;
			NoiseReductionEnabled = cameraSettings.NoiseReductionEnabled;
			AntiFlickerEnabled = cameraSettings.AntiFlickerEnabled;
			ZoomFactor = cameraSettings.ZoomFactor;
			Sharpness = cameraSettings.Sharpness;
			Brightness = cameraSettings.Brightness;
			Contrast = cameraSettings.Contrast;
			HueAuto = cameraSettings.HueAuto;
			Hue = cameraSettings.Hue;
			SaturationAuto = cameraSettings.SaturationAuto;
			Saturation = cameraSettings.Saturation;
			GammaAuto = cameraSettings.GammaAuto;
			Gamma = cameraSettings.Gamma;
			BacklightCompensationAuto = cameraSettings.BacklightCompensationAuto;
			BacklightCompensation = cameraSettings.BacklightCompensation;
			GainAuto = cameraSettings.GainAuto;
			Gain = cameraSettings.Gain;
			ColorEnable = cameraSettings.ColorEnable;
			PowerLineFrequency = cameraSettings.PowerLineFrequency;
			ExpositionAuto = cameraSettings.ExpositionAuto;
			AUTO_EXPOSURE_PRIORITY = cameraSettings.AUTO_EXPOSURE_PRIORITY;
			Exposition = cameraSettings.Exposition;
			FocusAuto = cameraSettings.FocusAuto;
			IrisAuto = cameraSettings.IrisAuto;
			Focus = cameraSettings.Focus;
			Iris = cameraSettings.Iris;
			Pan = cameraSettings.Pan;
			Tilt = cameraSettings.Tilt;
			Roll = cameraSettings.Roll;
			Zoom = cameraSettings.Zoom;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsHwGainZero()
		{
			int[] hwGain = this.HwGain;
			int num;
			if (hwGain[0] == 0 && hwGain[1] == 0 && hwGain[2] == 0 && hwGain[3] == 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			// num holds 1 or 0 and is narrowed to a byte before the test, which keeps the same
			// truth value.
			return (byte)num != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsHwGainFactorZero()
		{
			int[] hwGainFactor = this.HwGainFactor;
			int num;
			if (hwGainFactor[0] == 0 && hwGainFactor[1] == 0 && hwGainFactor[2] == 0 && hwGainFactor[3] == 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			return (byte)num != 0;
		}

		/// <summary>
		/// Hands the four gains back through ref parameters in the order total, red, green, blue.
		/// </summary>
		public void GetHwGain(ref int gTotal, ref int gRed, ref int gGreen, ref int gBlue)
		{
			gTotal = HwGain[0];
			gRed = HwGain[1];
			gGreen = HwGain[2];
			gBlue = HwGain[3];
		}

		/// <summary>
		/// Writes into the existing HwGain array rather than replacing it, so any code holding that
		/// array sees the change.
		/// </summary>
		public void SetHwGain(int gTotal, int gRed, int gGreen, int gBlue)
		{
			HwGain[0] = gTotal;
			HwGain[1] = gRed;
			HwGain[2] = gGreen;
			HwGain[3] = gBlue;
		}

		public void GetHwGainFactor(ref int gTotal, ref int gRed, ref int gGreen, ref int gBlue)
		{
			gTotal = HwGainFactor[0];
			gRed = HwGainFactor[1];
			gGreen = HwGainFactor[2];
			gBlue = HwGainFactor[3];
		}

		public void SetHwGainFactor(int gTotal, int gRed, int gGreen, int gBlue)
		{
			HwGainFactor[0] = gTotal;
			HwGainFactor[1] = gRed;
			HwGainFactor[2] = gGreen;
			HwGainFactor[3] = gBlue;
		}

		/// <summary>
		/// Builds a new instance from the element the reader is on and reads its children until the
		/// matching end tag. Any exception during parsing gives null instead of a partly filled
		/// object. For example, &lt;Exposure&gt;abc&lt;/Exposure&gt; makes
		/// ReadElementContentAsFloat throw, and the method returns null.
		/// </summary>
		public static DirectShowCameraSettings CreateFrom(XmlReader reader)
		{
			DirectShowCameraSettings directShowCameraSettings3;
			try
			{
				DirectShowCameraSettings directShowCameraSettings = new DirectShowCameraSettings();
				// The name is captured before Read moves off the start element, and the loop stops
				// at the end element with this same name.
				string name = reader.Name;
				reader.Read();
				// For input <Cam><Hue>3</Hue></Cam>, the loop reads Hue, then meets the </Cam> end
				// element and stops with Hue set to 3. Children may appear in any order.
				while (reader.NodeType != XmlNodeType.EndElement || !reader.Name.Equals(name))
				{
					// Each ReadElementContentAs call consumes the whole child element and leaves
					// the reader on the following node, so the matched branches need no extra
					// Read.
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.Name.Equals(XmlElm_Name))
						{
							reader.MoveToContent();
							// The device name is stored as read, with no trimming or checking.
							directShowCameraSettings.deviceName = reader.ReadElementContentAsString();
						}
						else if (reader.Name.Equals(XmlElm_ExposureAutoMode))
						{
							reader.MoveToContent();
							// The integer is cast straight to the enum with no range check, so an
							// undefined number is kept as it is.
							directShowCameraSettings.exposureAutoMode = (ExposureAutoModes)reader.ReadElementContentAsInt();
							// Reading this element marks the feature as supported. Exposure,
							// GainAutoMode, GainBoostEnabled, WhiteBalanceAutoMode and Focus do
							// the same for their flags, while every other element sets only its
							// value.
							directShowCameraSettings.supportAutoExposure = true;
						}
						else if (reader.Name.Equals(XmlElm_Exposure))
						{
							reader.MoveToContent();
							directShowCameraSettings.exposure = reader.ReadElementContentAsFloat();
							directShowCameraSettings.supportExposure = true;
						}
						else if (reader.Name.Equals(XmlElm_GainAutoMode))
						{
							reader.MoveToContent();
							directShowCameraSettings.gainAutoMode = (GainAutoModes)reader.ReadElementContentAsInt();
							directShowCameraSettings.supportHwGainAuto = true;
						}
						else if (reader.Name.Equals(XmlElm_GainBoostEnabled))
						{
							reader.MoveToContent();
							directShowCameraSettings.gainBoostEnabled = reader.ReadElementContentAsBoolean();
							directShowCameraSettings.supportGainBoost = true;
						}
						else if (reader.Name.Equals(XmlElm_HwGain))
						{
							reader.MoveToContent();
							// Replaces the default array with whatever Utilities.ReadElementIntTab
							// returns, so the array's length comes from the XML.
							directShowCameraSettings.HwGain = Utilities.ReadElementIntTab(reader);
						}
						else if (reader.Name.Equals(XmlElm_HwGainFactor))
						{
							reader.MoveToContent();
							directShowCameraSettings.HwGainFactor = Utilities.ReadElementIntTab(reader);
						}
						else if (reader.Name.Equals(XmlElm_WhiteBalanceAutoMode))
						{
							reader.MoveToContent();
							directShowCameraSettings.whiteBalanceAutoMode = (WhiteBalanceModes)reader.ReadElementContentAsInt();
							directShowCameraSettings.supportWhiteBalanceAuto = true;
						}
						else if (reader.Name.Equals(XmlElm_LeftRightMirror))
						{
							reader.MoveToContent();
							directShowCameraSettings.LeftRightMirror = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name.Equals(XmlElm_UpDownMirror))
						{
							reader.MoveToContent();
							directShowCameraSettings.UpDownMirror = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name.Equals(XmlElm_AutoFocusEnabled))
						{
							reader.MoveToContent();
							directShowCameraSettings.AutoFocusEnabled = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name.Equals(XmlElm_UeyeFocus))
						{
							reader.MoveToContent();
							directShowCameraSettings.uEyeFocus = reader.ReadElementContentAsInt();
						}
						else if (reader.Name.Equals(XmlElm_UeyeBacklightCompensationEnabled))
						{
							reader.MoveToContent();
							directShowCameraSettings.UeyeBacklightCompensationEnabled = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name.Equals(XmlElm_WideDynamicRangeEnabled))
						{
							reader.MoveToContent();
							directShowCameraSettings.WideDynamicRangeEnabled = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name.Equals(XmlElm_NoiseReductionEnabled))
						{
							reader.MoveToContent();
							directShowCameraSettings.NoiseReductionEnabled = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name.Equals(XmlElm_AntiFlickerEnabled))
						{
							reader.MoveToContent();
							directShowCameraSettings.AntiFlickerEnabled = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name.Equals(XmlElm_ZoomFactor))
						{
							reader.MoveToContent();
							directShowCameraSettings.ZoomFactor = reader.ReadElementContentAsDouble();
						}
						else if (reader.Name.Equals(XmlElm_Brightness))
						{
							reader.MoveToContent();
							directShowCameraSettings.Brightness = reader.ReadElementContentAsInt();
						}
						else if (reader.Name.Equals(XmlElm_Contrast))
						{
							reader.MoveToContent();
							directShowCameraSettings.Contrast = reader.ReadElementContentAsDouble();
						}
						else if (reader.Name.Equals(XmlElm_Sharpness))
						{
							reader.MoveToContent();
							directShowCameraSettings.Sharpness = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_HueAuto)
						{
							reader.MoveToContent();
							directShowCameraSettings.HueAuto = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name == XmlElm_Hue)
						{
							reader.MoveToContent();
							directShowCameraSettings.Hue = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_SaturationAuto)
						{
							reader.MoveToContent();
							directShowCameraSettings.SaturationAuto = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name == XmlElm_Saturation)
						{
							reader.MoveToContent();
							directShowCameraSettings.Saturation = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_GammaAuto)
						{
							reader.MoveToContent();
							directShowCameraSettings.GammaAuto = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name == XmlElm_Gamma)
						{
							reader.MoveToContent();
							directShowCameraSettings.Gamma = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_BacklightCompensationAuto)
						{
							reader.MoveToContent();
							directShowCameraSettings.BacklightCompensationAuto = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name == XmlElm_BacklightCompensation)
						{
							reader.MoveToContent();
							directShowCameraSettings.BacklightCompensation = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_GainAuto)
						{
							reader.MoveToContent();
							directShowCameraSettings.GainAuto = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name == XmlElm_Gain)
						{
							reader.MoveToContent();
							directShowCameraSettings.Gain = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_ColorEnable)
						{
							reader.MoveToContent();
							directShowCameraSettings.ColorEnable = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_PowerLineFrequency)
						{
							reader.MoveToContent();
							directShowCameraSettings.PowerLineFrequency = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_ExpositionAuto)
						{
							reader.MoveToContent();
							directShowCameraSettings.ExpositionAuto = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name == XmlElm_AutoExposurePriority)
						{
							reader.MoveToContent();
							directShowCameraSettings.AUTO_EXPOSURE_PRIORITY = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name == XmlElm_Exposition)
						{
							reader.MoveToContent();
							directShowCameraSettings.Exposition = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_FocusAuto)
						{
							reader.MoveToContent();
							directShowCameraSettings.FocusAuto = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name == XmlElm_Focus)
						{
							reader.MoveToContent();
							directShowCameraSettings.Focus = reader.ReadElementContentAsInt();
							// For example, <Focus>5</Focus> sets Focus to 5 and supportFocusManual
							// to true.
							directShowCameraSettings.supportFocusManual = true;
						}
						else if (reader.Name == XmlElm_IrisAuto)
						{
							reader.MoveToContent();
							directShowCameraSettings.IrisAuto = reader.ReadElementContentAsBoolean();
						}
						else if (reader.Name == XmlElm_Iris)
						{
							reader.MoveToContent();
							directShowCameraSettings.Iris = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_Pan)
						{
							reader.MoveToContent();
							directShowCameraSettings.Pan = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_Tilt)
						{
							reader.MoveToContent();
							directShowCameraSettings.Tilt = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_Roll)
						{
							reader.MoveToContent();
							directShowCameraSettings.Roll = reader.ReadElementContentAsInt();
						}
						else if (reader.Name == XmlElm_Zoom)
						{
							reader.MoveToContent();
							directShowCameraSettings.Zoom = reader.ReadElementContentAsInt();
						}
						else
						{
							// Unrecognised children are handed to Utilities.SkipElement instead of
							// being stored.
							Utilities.SkipElement(reader);
						}
					}
					else
					{
						// Whitespace, comments, text and other non-element nodes are stepped over
						// one node at a time.
						reader.Read();
					}
				}
				return directShowCameraSettings;
			}
			catch (Exception)
			{
				// The exception is discarded, so callers learn of the failure only through the
				// null result.
				directShowCameraSettings3 = null;
			}
			return directShowCameraSettings3;
		}

		/// <summary>
		/// Writes every value in a fixed order regardless of the support flags, and does not write
		/// the flags themselves. ExposureAutoMode, Exposure, GainAutoMode, GainBoostEnabled,
		/// WhiteBalanceAutoMode and Focus are always emitted. If Utilities.WriteElement emits each
		/// one as an element of that name, reading the output back with CreateFrom sets their six
		/// support flags to true, even when they were false at save time.
		/// </summary>
		public void Save(XmlWriter writer)
		{
			Exception error = null;
			try
			{
				// The order below is not required by CreateFrom, which accepts the children in any
				// order.
				writer.WriteStartElement(XmlElm_DirectShowCameraSettings);
				Utilities.WriteElement(writer, XmlElm_Name, deviceName);
				Utilities.WriteElement(writer, XmlElm_ExposureAutoMode, (int)exposureAutoMode);
				Utilities.WriteElement(writer, XmlElm_Exposure, exposure);
				Utilities.WriteElement(writer, XmlElm_GainAutoMode, (int)gainAutoMode);
				Utilities.WriteElement(writer, XmlElm_GainBoostEnabled, gainBoostEnabled);
				Utilities.WriteElement(writer, XmlElm_HwGain, HwGain);
				Utilities.WriteElement(writer, XmlElm_HwGainFactor, HwGainFactor);
				Utilities.WriteElement(writer, XmlElm_WhiteBalanceAutoMode, (int)whiteBalanceAutoMode);
				Utilities.WriteElement(writer, XmlElm_LeftRightMirror, LeftRightMirror);
				Utilities.WriteElement(writer, XmlElm_UpDownMirror, UpDownMirror);
				Utilities.WriteElement(writer, XmlElm_AutoFocusEnabled, AutoFocusEnabled);
				Utilities.WriteElement(writer, XmlElm_UeyeFocus, uEyeFocus);
				Utilities.WriteElement(writer, XmlElm_UeyeBacklightCompensationEnabled, UeyeBacklightCompensationEnabled);
				Utilities.WriteElement(writer, XmlElm_WideDynamicRangeEnabled, WideDynamicRangeEnabled);
				Utilities.WriteElement(writer, XmlElm_NoiseReductionEnabled, NoiseReductionEnabled);
				Utilities.WriteElement(writer, XmlElm_AntiFlickerEnabled, AntiFlickerEnabled);
				Utilities.WriteElement(writer, XmlElm_ZoomFactor, ZoomFactor);
				Utilities.WriteElement(writer, XmlElm_Brightness, Brightness);
				Utilities.WriteElement(writer, XmlElm_Contrast, Contrast);
				Utilities.WriteElement(writer, XmlElm_Sharpness, Sharpness);
				Utilities.WriteElement(writer, XmlElm_HueAuto, HueAuto);
				Utilities.WriteElement(writer, XmlElm_Hue, Hue);
				Utilities.WriteElement(writer, XmlElm_SaturationAuto, SaturationAuto);
				Utilities.WriteElement(writer, XmlElm_Saturation, Saturation);
				Utilities.WriteElement(writer, XmlElm_GammaAuto, GammaAuto);
				Utilities.WriteElement(writer, XmlElm_Gamma, Gamma);
				Utilities.WriteElement(writer, XmlElm_BacklightCompensationAuto, BacklightCompensationAuto);
				Utilities.WriteElement(writer, XmlElm_BacklightCompensation, BacklightCompensation);
				Utilities.WriteElement(writer, XmlElm_GainAuto, GainAuto);
				Utilities.WriteElement(writer, XmlElm_Gain, Gain);
				Utilities.WriteElement(writer, XmlElm_ColorEnable, ColorEnable);
				Utilities.WriteElement(writer, XmlElm_PowerLineFrequency, PowerLineFrequency);
				Utilities.WriteElement(writer, XmlElm_ExpositionAuto, ExpositionAuto);
				Utilities.WriteElement(writer, XmlElm_AutoExposurePriority, AUTO_EXPOSURE_PRIORITY);
				Utilities.WriteElement(writer, XmlElm_Exposition, Exposition);
				Utilities.WriteElement(writer, XmlElm_FocusAuto, FocusAuto);
				Utilities.WriteElement(writer, XmlElm_Focus, Focus);
				Utilities.WriteElement(writer, XmlElm_IrisAuto, IrisAuto);
				Utilities.WriteElement(writer, XmlElm_Iris, Iris);
				Utilities.WriteElement(writer, XmlElm_Pan, Pan);
				Utilities.WriteElement(writer, XmlElm_Tilt, Tilt);
				Utilities.WriteElement(writer, XmlElm_Roll, Roll);
				Utilities.WriteElement(writer, XmlElm_Zoom, Zoom);
				// Closes the root element. If any earlier write throws, this line is not reached,
				// and the catch rethrows the same exception object to the caller.
				writer.WriteEndElement();
			}
			catch (Exception ex)
			{
				error = ex;
				throw error;
			}
			// Keeps this instance reachable until every field has been written.
			GC.KeepAlive(this);
		}
	}
}
