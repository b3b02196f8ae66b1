/*
 * Keeps the wireless sensors of a test as a List<WlSensor>, and adds the work done on the whole
 * set. That work covers name, part and channel lookups, counts and rates over sensors and
 * channels, merging a device scan into the stored sensors, pose computation for a test document,
 * and binary and XML persistence. ComputePoses runs a Kalman filter over each sensor's recorded
 * data and registers per-sensor variables. It then hands over to ComputeGaitHumanPoses, which
 * builds inter-part variables and graphs and sets which channels stay active. PutTo/LoadFrom and
 * PutSetupTo/GetSetupFrom are write/read pairs and must keep the same element order and names. The
 * lower-body display mode is static, so every list shares it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Ralralin.B3D;
using Ralralin.DB;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Variable_Classes;
using NLog;
using VELDENOR;

namespace Ralralin.WirelessSensor
{
	public partial class WlSensorList: List<WlSensor>
	{
		/// <summary>
		/// Only stored and returned through the static LowerBodyDisplayMode property in this class.
		/// </summary>
		public enum LowerBodyDisplayModes{PreserveFeetSupportsLocation,AdjustPelvisWidth,PreservePelvisLinkAndWidths,Stationary};
		public  const string 				XmlElem_WirelessSensors= "WirelessSensors";
		/// <summary>
		/// Static, so a change made through LowerBodyDisplayMode holds for every list in the
		/// process.
		/// </summary>
		private static LowerBodyDisplayModes	lowerBodyDisplayMode= LowerBodyDisplayModes.PreservePelvisLinkAndWidths;

		/// <summary>The sensors as a plain list.</summary>
		public List<WlSensor> GetList() => this;

		/// <summary>
		/// Linear search by exact, case-sensitive name. With duplicate names the first sensor in
		/// list order wins. An unknown name throws a plain Exception instead of returning null, so
		/// callers that may miss must check SensorNames first.
		/// </summary>
		[SuppressMessage("Major Code Smell", "S2372:Exceptions should not be thrown from property getters", Justification = "<Pending>")]
		public WlSensor this[string sensorName]
		{
			get
			{
				foreach(WlSensor ws in this)
					if (ws.Name== sensorName)
						return ws;

				throw new Exception(sensorName+" not found among wireless sensors");
			}
		}

		/// <summary>
		/// Returns the first sensor whose Model3D equals the given one, or null when none does, as
		/// List.Find gives the default for no match.
		/// </summary>
		public WlSensor GetSenorOf(Model3DProperties model3D)
		{
			return this.Find(wls => wls.Model3D== model3D);
		}

		/// <summary>
		/// Asks each sensor in list order and stops at the first that knows the channel id. The
		/// result is null for an empty list or an unknown id.
		/// </summary>
		public WlChannel GetChannel(Guid channelId)
		{
			WlChannel ch= null;

			foreach(WlSensor sensor in this)
			{
				if ((ch= sensor.GetChannel(channelId))!= null)
					break;
			}

			return ch;
		}

		/// <summary>
		/// The result is a new list object filled through Copy(WlSensorList), so adding to or
		/// removing from it leaves this list unchanged.
		/// </summary>
		public WlSensorList Copy()
		{
			WlSensorList copy= new WlSensorList();
			copy.Copy(this);
			return copy;
		}

		/// <summary>
		/// Replaces the content: clears first, then appends one WlSensor.Copy() result per source
		/// sensor, keeping the source order.
		/// </summary>
		public void Copy(WlSensorList sensors)
		{	Clear();

			foreach(WlSensor ws in sensors)
				Add(ws.Copy());
		}
		/// <summary>
		/// The returned list holds the same sensor objects as this one, not copies, so changes made
		/// through it show here too.
		/// </summary>
		public WlSensorList GetSensorsOfManufacturer(WlSensorManufacturers manufacturer)
		{
			WlSensorList sensors1= new WlSensorList();

			foreach(WlSensor ws in this)
				if (ws.Manufacturer== manufacturer)
					sensors1.Add(ws);

			return sensors1;
		}
        /// <summary>
        /// Merges a scan into the stored sensors by Name. Stored sensors of the scanned
        /// manufacturer, or of all manufacturers when Unknown is passed, are first marked not
        /// found. Every scanned sensor is then marked found, either on its existing entry or on a
        /// new copy. Stored sensors that the scan did not return are kept, with IsFound false.
        /// </summary>
        public void UpdateWithScan(WlSensorList sensors, WlSensorManufacturers manufacturer= WlSensorManufacturers.Unknown)
        {
            for(int i = this.Count-1; i >= 0; --i)
                if (manufacturer== WlSensorManufacturers.Unknown || this[i].Manufacturer== manufacturer)
                    this[i].IsFound= false;

            foreach(WlSensor ws in sensors)
            {
                // Matching is by Name only, so two scanned sensors with the same name update the
                // same stored entry, and the later one wins.
                WlSensor ws1= this.Find(s => s.Name== ws.Name);

                // A new sensor is added as a copy, so the list never holds the scan's own objects.
                if (ws1== null) // new sensor?
                    this.Add(ws1= ws.Copy());

                // Copies the scanned values into the stored sensor object, so references other
                // code holds to it stay valid; where the sensor is placed (its Tag) is the user's and stays.
                WlSensorTags tag= ws1.Tag;
                ws1.Copy(ws);
                ws1.Tag= tag;
                // Set after the copy, so the scanned IsFound value cannot override it.
                ws1.IsFound= true;
            }
        }

		/// <summary>
		/// Hides List.FindAll so callers get a WlSensorList back and can chain this class's
		/// members. The matched sensor objects are shared, not copied.
		/// </summary>
		public WlSensorList FindAll(Predicate<WlSensor> match)
		{
			List<WlSensor> sensLst1= base.FindAll(match);
			WlSensorList wlsLst= new WlSensorList();
			wlsLst.AddRange(sensLst1);

			return wlsLst;
		}

		/// <summary>
		/// Names come in list order, and an empty list gives an empty array.
		/// </summary>
		public string[] SensorNames
		{
			get
			{
				string[] names= new string[this.Count];

				for(int i = 0; i < this.Count; ++i)
					names[i]= this[i].Name;

				return names;
			}
		}
		/// <summary>
		/// Counts the set bits among bits 0 to 15 of each sensor's ChannelFlags, summed over
		/// sensors. Higher bits are not looked at. For example, flags 0b1011 on one sensor and 0b1
		/// on another give 3 + 1 = 4.
		/// </summary>
		public uint DataLostCount
		{
			get
			{
				uint nDataLost= 0u;

				foreach (WlSensor s in this.Where(s => s.ChannelFlags != 0u))
				for (int k = 0; k < 16; ++k)
					if ((s.ChannelFlags & (1 << k)) != 0u)
						++nDataLost;

				return nDataLost;
			}
		}
		/// <summary>
		/// Length of the longest run of adjacent set bits within bits 0 to 15 of any single
		/// sensor's ChannelFlags. For flags 0x72 (bits 1, 4, 5 and 6), the run at bit 1 has width
		/// 1. The inner loop then walks bits 4 to 6 and breaks at zero bit 7, giving width 3, so
		/// the result is 3.
		/// </summary>
		public uint MaxLostWidth
		{
			get
			{
				uint maxW= 0;

				foreach(WlSensor s in this.Where(s => s.ChannelFlags!= 0u))
					for (int k= 0; k< 16; ++k)
					{
						if((s.ChannelFlags& (1<<k))!= 0)
						{
							uint width= 1;
							// Advances the shared k past the run. The outer ++k then skips the
							// zero bit that ended it. A run reaching bit 15 ends with k = 16, and
							// width has already been counted for the last bit.
							for(++k; k< 16; ++k, ++width)
								if((s.ChannelFlags& (1 << k))== 0)
									break;

							maxW= Math.Max(width, maxW);
						}
					}

				return maxW;
			}
		}
		/// <summary>
		/// Activated sensors, leaving out those tagged LowerBodySupportingPart.
		/// </summary>
		public int ActivateSensorCount
		{
			get{ var snrLst= this.FindAll(s => s.IsActivated && !s.Tag.HasFlag(WlSensorTags.LowerBodySupportingPart));	return snrLst.Count; }
		}
		public int InertialSensorCount
		{
			// Same filter as ActivateSensorCount, further limited to sensors whose Type is
			// Accelero.
			get{ var snrLst= this.FindAll(s => s.IsActivated && !s.Tag.HasFlag(WlSensorTags.LowerBodySupportingPart) && s.Type== WlChannelTypes.Accelero);	return snrLst.Count; }
		}
		/// <summary>
		/// True for an empty list, since no sensor can fail the test.
		/// </summary>
		public bool PositionsComputed
		{
			get
			{	foreach(WlSensor sensor in this)
					if (!sensor.PositionsComputed)
						return false;

				return true;
			}
		}
		/// <summary>
		/// Unlike ActivateSensorCount, this does not leave out LowerBodySupportingPart sensors.
		/// </summary>
		public int ActiveSensorCountFrom(WlSensorManufacturers manufacturer)
		{
			return this.Count(s => s.IsActivated && s.Manufacturer== manufacturer);
		}
		/// <summary>
		/// Total number of channels over all sensors, whatever their state.
		/// </summary>
		public int ChannelCount
		{
			get
			{	int count= 0;

				foreach(WlSensor sensor in this)
					count+= sensor.Count;

				return count;
			}
		}
		/// <summary>
		/// Counts every channel of an activated sensor, whether or not the channel itself is
		/// active.
		/// </summary>
		public int ActivateChannelCount
		{
			get
			{	int count= 0;

				foreach(WlSensor sensor in this)
					count+= sensor.IsActivated? sensor.Count: 0;

				return count;
			}
		}
		/// <summary>
		/// Sums the sizes of each sensor's own active-channel lists for the type.
		/// </summary>
		public int GetActiveChannelsOfType(WlChannelTypes channelType)
		{
			int count= 0;

			foreach(WlSensor sensor in this)
				count+= sensor.GetActiveChannelsOfType(channelType).Count;

			return count;
		}
		/// <summary>
		/// Displayed sensors, leaving out those tagged LowerBodySupportingPart, the same way
		/// ActivateSensorCount does for activation.
		/// </summary>
		public int DisplayedSensorCount
		{
			get{ var snrLst= this.FindAll(s => s.IsDisplayed && !s.Tag.HasFlag(WlSensorTags.LowerBodySupportingPart));	return snrLst.Count; }
		}
		/// <summary>
		/// Counts every channel of a displayed sensor, not per-channel display flags.
		/// </summary>
		public int DisplayedChannelCount
		{
			get{int count= 0;	foreach(WlSensor s in this) { count+= s.IsDisplayed? s.Count: 0; }	return count; }
		}
		public int GetDisplayedChannelsOfType(WlChannelTypes channelType)
		{
			int count= 0;

			foreach(WlSensor sensor in this)
				count+= sensor.GetDisplayedChannelsOfType(channelType).Count;

			return count;
		}
		/// <summary>
		/// A channel matches when its Type contains every bit of channelType. Passing 0 therefore
		/// matches every channel, because any value ANDed with 0 gives 0.
		/// </summary>
		public void ActivateChannelsOfType(WlChannelTypes channelType, bool activate)
		{
			ForEachChannel(ch => {ch.Activate= activate;}, ch => (ch.Type & channelType)== channelType);
		}
		public void ActivateEMGChannelsOfMode(EmgModes emgMode, bool activate)
		{
			// The && stops before the cast for non-EMG channels. An EMG channel that is not a
			// WlDelsysEMGChannel throws InvalidCastException.
			ForEachChannel(ch => {ch.Activate= activate;}, ch => ch.Type== WlChannelTypes.EMG && ((Delsys.WlDelsysEMGChannel)ch).EmgMode== emgMode);
		}
		public void DisplayChannelsOfType(WlChannelTypes channelType, bool display)
		{
			// Same bit-containment test as ActivateChannelsOfType, applied to the display flag.
			ForEachChannel(ch => { ch.IsDisplayed= display; }, ch => (ch.Type & channelType)== channelType);
		}

		/// <summary>
		/// True as soon as any sensor is a DelsysTrigno or CometaMiniWholeBody sensor. An empty
		/// list gives false.
		/// </summary>
		public bool ConstainsProgrammableFrequencySensor
		{
			get
			{
				foreach (WlSensor sensor in this)
					switch (sensor.Manufacturer)
				{
					case WlSensorManufacturers.DelsysTrigno:
					case WlSensorManufacturers.CometaMiniWholeBody:
						return true;
				}

				return false;
			}
		}
		/// <summary>
		/// Lowest first-channel Rate among DelsysTrigno and CometaMiniWholeBody sensors, always
		/// counted, and other sensors, counted only when IsFound. The 3000 start means nothing was
		/// seen yet and is mapped to 0. For example, rates 148 and 2000 give 148.
		/// </summary>
		public virtual float FrequencyMin
		{
			get
			{
				float min= 3000;

				foreach (WlSensor sensor in this)
					switch (sensor.Manufacturer)
				{
					case WlSensorManufacturers.DelsysTrigno:
					case WlSensorManufacturers.CometaMiniWholeBody:
						// sensor[0] needs at least one channel on every sensor that reaches this
						// line.
						min= Math.Min(min, (float) sensor[0].Rate);
						break;
					default:
						if (sensor.IsFound) // it means connected to a computer
							min= Math.Min(min, (float) sensor[0].Rate);
						break;
				}

				return min== 3000? 0: min;
			}
		}
		/// <summary>
		/// Same sensor selection as FrequencyMin. Starting from 0 means an empty list, or one with
		/// no qualifying sensor, reports 0.
		/// </summary>
		public virtual float FrequencyMax
		{
			get
			{
				float max= 0;

				foreach (WlSensor sensor in this)
				{
					switch (sensor.Manufacturer)
					{
						case WlSensorManufacturers.DelsysTrigno:
						case WlSensorManufacturers.CometaMiniWholeBody:
							max= (float) Math.Max(max, sensor[0].Rate);
							break;
						default:
							if (sensor.IsFound) // it means connected to a computer
								max= (float)Math.Max(max, sensor[0].Rate);
							break;
					}
				}
				return max;
			}
		}

		/// <summary>
		/// Shortest DurationCaptured among all sensors, so the stored span is the one every sensor
		/// covers. For example, 12.5 s and 10.0 s give 10.0. An empty list gives 0.
		/// </summary>
		public virtual double DurationStored
		{
			get
			{	double min= double.MaxValue;

				foreach(WlSensor sensor in this)
					min= Math.Min(min, sensor.DurationCaptured);

				return min== double.MaxValue? 0.0: min;
			}
		}

		/// <summary>
		/// Static, so the mode is read and set for all lists at once.
		/// </summary>
		public static LowerBodyDisplayModes LowerBodyDisplayMode
		{
			get{ return lowerBodyDisplayMode; }
			set{ lowerBodyDisplayMode= value; }
		}

		/// <summary>
		/// Gives the start position of a 3D part and writes into time the moment it belongs to. It
		/// first looks for a PositionChannel on the part's sensors. If one exists, time becomes the
		/// channel's start and the values are read there, with each axis whose zero flag is true
		/// forced to 0. If none exists, time becomes -1.
		/// </summary>
		public VectorD GetStartPosition(Model3DParts part3D, ref double time, bool zeroX= false, bool zeroY= false, bool zeroZ= true)
		{	WlChannel pch= null;

			foreach(WlSensor ws in this.FindAll(s => s.Model3D.Model3DPart== part3D))
				if ((pch= ws.GetChannel<PositionChannel>())!= null)
					break;

			// Fallback: sums each part sensor's current pose position, scaled per axis by the
			// pelvis ParentConnectionLocation. Axes whose zero flag is false are halved and the
			// others are kept. For example, scaled x values 0.4 and 0.6 with zeroX false give (0.4
			// + 0.6) / 2 = 0.5. Sensors without a current pose add nothing.
			if (pch== null)
			{	VectorD v= new VectorD(0.0,0.0,0.0);
				foreach (WlSensor wls in this.FindAll(s => s.Model3D.Model3DPart== part3D))
				if (wls.CurrentPose!= null)
				for(int k= 0; k< 3; ++k)
					v[k]+= wls.CurrentPose.Position[k]/wls.Model3D.Config.Pelvis.ParentConnectionLocation[k];

				v[0]/= zeroX? 1: 2;
				v[1]/= zeroY? 1: 2;
				v[2]/= zeroZ? 1: 2;
				time= -1.0; // constant pose

				return v;
			}
			else
			{	PositionChannel pch1= (PositionChannel) pch;
				time= pch1.Time.StartStop.Start;

				// Each cursor is moved to the start time before caching, so the High-priority
				// cache load covers the values read on the return line.
				ValueSeries x= pch1[0]; x.CursorAt= time;
				ValueSeries y= pch1[1]; y.CursorAt= time;
				ValueSeries z= pch1[2]; z.CursorAt= time;

				x.CacheCurrentValues(e => CacheQueue.Priority.High);
				y.CacheCurrentValues(e => CacheQueue.Priority.High);
				z.CacheCurrentValues(e => CacheQueue.Priority.High);

				return new VectorD(zeroX?0: x.Value, zeroY?0: y.Value, zeroZ? 0: z.Value);
			}
		}

		/// <summary>
		/// Start position of a foot part taken from OptionalPositionChannel values. A left sensor
		/// with such a channel sets both lch and rch to that channel, so its halves add up to the
		/// full value. For example, (0.4, 0.2, 0) gives v = d = (0.2, 0.1, 0) and a sum of (0.4,
		/// 0.2, 0). A right-only match contributes just the half read into d.
		/// </summary>
		public VectorD GetFootStartPosition(Model3DParts part3D, ref double time, bool zeroX= false, bool zeroY= false, bool zeroZ= true)
		{	OptionalPositionChannel lch= null, rch= null;

			foreach(WlSensor ws in this.FindAll(s => s.Model3D.Model3DPart== part3D))
				switch(ws.Model3D.LrMode)
				{
					case WlSensorLeftOrRight.Left:
							if ((lch= ws.GetChannel<OptionalPositionChannel>())!= null)
								rch= ws.GetChannel<OptionalPositionChannel>();
							break;

					case WlSensorLeftOrRight.Right:
							if ((rch= ws.GetChannel<OptionalPositionChannel>())!= null && lch== null)
								time= -1.0; // constant pose
							break;

					default:
							if(lch== null) time= -1.0; // constant pose
							break;
				}

			// No position channel at all gives the fixed vector (0, -1, 0), and time keeps
			// whatever the loop left in it.
			if (lch== null && rch== null)
			{	VectorD v= new VectorD(0.0,-1.0, 0.0);
				return v;
			}
			else
			{	VectorD v= new VectorD(0.0,0.0,0.0), d= new VectorD(0.0,0.0,0.0);
				time= ((OptionalPositionChannel) (lch== null? rch: lch)).Time.StartStop.Start;

				if (lch!= null)
				for(int k= 0; k< 3; ++k)
				{	ValueSeries vs= lch[k]; vs.CursorAt= time;
					vs.CacheCurrentValues(e => CacheQueue.Priority.High);
					v[k]= vs.Value/2;
				}
				if (rch!= null)
				for(int k= 0; k< 3; ++k)
				{	ValueSeries vs= rch[k]; vs.CursorAt= time; vs.CacheCurrentValues(e => CacheQueue.Priority.High);
					d[k]= vs.Value/2;
				}

				return lch== null? d: rch== null? v: v+d;
			}
		}
		/// <summary>
		/// Uses the first sensors whose Tag holds LowerBody together with Left, and LowerBody
		/// together with Right. It returns right minus left of their first channel's PositionsC at
		/// time 0. Find returns null when no sensor has a tag, and the indexing that follows then
		/// throws.
		/// </summary>
		public VectorD GetFeetDistances()
		{
			WlSensor leftFoot = this.Find(s => (s.Tag & (WlSensorTags.LowerBody | WlSensorTags.Left) )== (WlSensorTags.LowerBody | WlSensorTags.Left));
			WlSensor rightFoot= this.Find(s => (s.Tag & (WlSensorTags.LowerBody | WlSensorTags.Right))== (WlSensorTags.LowerBody | WlSensorTags.Right));

			return rightFoot[0].PositionsC.ValuesAt(0.0).AsVectorD - leftFoot[0].PositionsC.ValuesAt(0.0).AsVectorD;
		}
		/// <summary>
		/// The result is part2 minus part1 at time 0, using the first sensor of each part. A
		/// missing part gives a null sensor, and the index then throws.
		/// </summary>
		public VectorD ComputePartDistances(Model3DParts part3d1, Model3DParts part3d2)
		{
			WlSensor sensor1= this.Find(s => s.Model3D.Model3DPart== part3d1);
			WlSensor sensor2= this.Find(s => s.Model3D.Model3DPart== part3d2);

			return sensor2[0].PositionsC.ValuesAt(0.0).AsVectorD - sensor1[0].PositionsC.ValuesAt(0.0).AsVectorD;
		}

		/// <summary>
		/// Like GetStartPosition, but it reads the PositionChannel at the caller's time instead of
		/// the channel start. It writes time only in the fallback, where it sets -1.
		/// </summary>
		public VectorD ComputePart3DPosition(Model3DParts part3D, ref double time, bool zeroX= false, bool zeroY= false, bool zeroZ= true)
		{	WlChannel pch= null;

			foreach(WlSensor ws in this.FindAll(s => s.Model3D.Model3DPart== part3D))
				if ((pch= ws.GetChannel<PositionChannel>())!= null)
					break;

			if (pch== null)
			{	VectorD v= new VectorD(0.0,0.0,0.0);

				foreach (WlSensor wls in this.FindAll(s => s.Model3D.Model3DPart== part3D))
				if (wls.CurrentPose!= null)
				for(int k= 0; k< 3; ++k)
					v[k]+= wls.CurrentPose.Position[k]/wls.Model3D.Config.Pelvis.ParentConnectionLocation[k];

				time= -1.0; // constant pose
				v[0]/= zeroX? 1: 2;
				v[1]/= zeroY? 1: 2;
				v[2]/= zeroZ? 1: 2;

				return v;
			}
			else
			{	PositionChannel pch1= (PositionChannel) pch;
				ValueSeries x= pch1[0]; x.CursorAt= time;
				ValueSeries y= pch1[1]; y.CursorAt= time;
				ValueSeries z= pch1[2]; z.CursorAt= time;

				x.CacheCurrentValues(e => CacheQueue.Priority.High);
				y.CacheCurrentValues(e => CacheQueue.Priority.High);
				z.CacheCurrentValues(e => CacheQueue.Priority.High);

				return new VectorD(zeroX? 0: x.Value, zeroY? 0: y.Value, zeroZ? 0: z.Value);
			}
		}

		/// <summary>
		/// Returns false for every list.
		/// </summary>
		public bool ImplementsLowerBodyModel
		{
			get
			{
				return false;
			}
		}
		/*! Compute the poses of each segment of the 3D model for each sensor.
			\param test is the test to which the sensors belong
			\param wlInertialSettings is the settings for the position and orientation
			integration computation. */
		public static void ComputePoses(Test test, PosesComputationsSettings wlInertialSettings= null)
		{
			// The flag is read on each call, so switching it changes the method used for the next
			// computation.
			if (AWearable3DModel.UseOldComputePoseMethod)
				ComputePoses_old(test, wlInertialSettings);
			else
				ComputePoses_new(test, wlInertialSettings);
		}

		/// <summary>
		/// Per sensor, it registers the sensor's quaternion, Lg/Lt and Rx/Ry/Rz variables. It steps
		/// a PositionOrientationKalmanFilter over every record present in both the accelerometer
		/// and gyroscope series, then adds an error graph. After all sensors, it builds the gait
		/// variables with ComputeGaitHumanPoses, reorders the sensors and refreshes the document.
		/// An empty sensor list makes the Max over DurationCaptured throw
		/// InvalidOperationException.
		/// </summary>
		public static void ComputePoses_new(Test test, PosesComputationsSettings wlInertialSettings= null)
		{	DateTime tick= DateTime.Now;

			if (LogManager.GetCurrentClassLogger().IsDebugEnabled) LogManager.GetCurrentClassLogger().Debug("ComputePoses Start");
			CDocument		doc= test.Document;
			CVarArray		vars= doc.Variables;
			WlSensorList	wls = test.WlSRecords.Sensors;

			vars.SortDataByName();
			foreach(var v in vars) v.SetUpUse(true);

			foreach(WlSensor wlSensor in wls)
			{
				CUIniFile		iniFile= null;
				WlCalibration	clb= wlSensor.Calibration;
				WlSetting		styWl;

				// Only replaces a null argument, so after the first sensor every sensor uses the
				// same settings object. The flags set just below are written into that shared
				// object, which may be the global PosesComputationsSettings.Settings.
				if (wlInertialSettings == null)  wlInertialSettings = PosesComputationsSettings.Settings;

				QuaternionD		qR= clb.ComputeAxesRotation(wlInertialSettings.ComputeAxesMainFromJumpForwardDuration); // rotation of quaternion to align sensor axes with test variable axes

				// order of computation of position/orientation depends on the order of computation of the orientation parameters
				if (wlInertialSettings.ComputeOrientationWithMagnetometer)
				   if (wlInertialSettings.ComputePositionWithMagnetometer)
						 wlSensor.ComputePositionFirstWithMagnetometer= true;
				   else if (wlInertialSettings.ComputeBiasesThenOrientationThenPositionWithMagnetometer)
				   		{	wlInertialSettings.ComputeOrientationFromBiases= true;
							wlInertialSettings.ComputeOrientation= true;
				   		}

				// iniFile stays null here, so the setting and calibration passed to the filter are
				// built from a null file.
				styWl= new WlSetting(iniFile);
				var clbWl= new WlCalibration(iniFile);

				WlGeometrySetting geoWl= new WlGeometrySetting(true, iniFile, "Anthropometry", wlSensor.Name);
				styWl.GeometrySetting= geoWl;

				// register variables that need to be computed
				CVariable q0Var= doc.RegisterOrReplaceVariable(wlSensor.Name+"Q0", 0), qxVar= doc.RegisterOrReplaceVariable(wlSensor.Name+"QX", 0), qyVar= doc.RegisterOrReplaceVariable(wlSensor.Name+"QY", 0), qzVar= doc.RegisterOrReplaceVariable(wlSensor.Name+"QZ", 0);
				CVariable lgVar= doc.RegisterOrReplaceVariable(wlSensor.Name+"Lg"), ltVar= doc.RegisterOrReplaceVariable(wlSensor.Name+"Lt");
				CVariable rxVar= doc.RegisterOrReplaceVariable(wlSensor.Name+"Rx"), ryVar= doc.RegisterOrReplaceVariable(wlSensor.Name+"Ry"), rzVar= doc.RegisterOrReplaceVariable(wlSensor.Name+"Rz");

				ValueSeriesWithTimeCursor accelerometerData = wlSensor.AccelerometerData;
				ValueSeriesWithTimeCursor gyroscopeData = wlSensor.GyroscopeData;

				styWl.PelvisModel = wlSensor;
				// Gravity of the calibration handed to the filter is zeroed on all three axes
				// before the filter is created.
				clbWl.Gravity[0]= clbWl.Gravity[1]= clbWl.Gravity[2]= 0;
				// Taken from the global settings even when a caller passed its own settings
				// object. It is 0 when the global settings are null.
				double estimatedErrorMax = PosesComputationsSettings.Settings!=null? PosesComputationsSettings.Settings.StopEstimationAfterErrorOf: 0.0;
				PositionOrientationKalmanFilter kalmanPoseComputation = new PositionOrientationKalmanFilter(wlSensor, accelerometerData, gyroscopeData, wlSensor.MagnetometerData, styWl, clbWl, doc, estimatedErrorMax);


				// compute poses: save each pose details in the sensor and the position and quaternions
				var m= Math.Min(accelerometerData.NRecs, gyroscopeData.NRecs);
				double time= accelerometerData.XValue(0);
				bool acceptReset = kalmanPoseComputation.AcceptsRest();
				int lastRecDisplay = 0;
				for (int n= 0; n< m; ++n)
				{
					// A cancel stops only this sensor's loop. The following sensors still start
					// their own loops, each of which then stops at once.
					if (Program.ImportCancelled)  break; // stop import when button back clicked

					kalmanPoseComputation.Step(n);

					// Progress is refreshed every 10 records with fraction n/m. For example, m =
					// 1000 and n = 10 shows 0.01.
					if (n - lastRecDisplay >= 10)
					{
						lastRecDisplay = n;
						StatusMessage.ShowMessage("Computing position and orientation for sensor " + wlSensor.Name, 1.0*n / m);
					}
				}

				GraphPositionError graph = new GraphPositionError();
				doc.AddGraph(graph);
				// Each sensor gets its own graph filled from the filter's static GraphError.
				PositionOrientationKalmanFilter.GraphError.CopyTo(graph);

				wlSensor.IsFound= true;
			}
			// The longest sensor sets the span that ComputeGaitHumanPoses samples.
			double duration = wls.Max(ws => ws.DurationCaptured);

			// Without gait coordinates, the walkway orientation is a fixed yaw of -35 degrees,
			// converted to radians as -π/180 × 35. Otherwise it comes from the gait coordinates'
			// initial acceleration.
			ComputeGaitHumanPoses(test, wls, duration, test.GaitCoordinates == null ? System.Numerics.Quaternion.CreateFromYawPitchRoll((float)(-Math.PI / 180 * 35), 0f, 0f).AsQuaterniond() :
				test.GaitCoordinates.ComputeOrientationFromVector(test.GaitCoordinates.AccelerationInit));// orientation of the treadmill

			// Moves sensors with no 3D part (Model3DParts.Unknown) after those that have one; every
			// other pair compares equal.
			wls.Sort((s1,s2) => s1.Model3D.Model3DPart== s2.Model3D.Model3DPart? 0: s2.Model3D.Model3DPart== Model3DParts.Unknown? -1: s1.Model3D.Model3DPart== Model3DParts.Unknown? 1: 0);

			RegisterModelGraphs(test, wls);


			vars.SortDataByName();
			doc.UpdateVariablesChange();
			doc.UpdateVariablesChange();

			if (LogManager.GetCurrentClassLogger().IsDebugEnabled) LogManager.GetCurrentClassLogger().Debug(String.Format("ComputePoses End (duration: {0:0.0}s)", (DateTime.Now - tick).TotalSeconds));
		}

		/*! compute poses of human body based on angles and spatial markers */
		public static void ComputeGaitHumanPoses(Test test, IEnumerable<WlSensor> sensors, double duration, QuaternionD walkwayOrientation)
		{	CDocument doc= test.Document;

			// LF, RT and LT are the left foot, right thigh and left thigh relative to the pelvis,
			// all using the LowerBody Euler sequence. RF, created after the sequence check, is the
			// right foot relative to the left foot.
			CWlInter3DPartOrVar leftFoot= CreateInterPartVariable(doc, "LF", Model3DParts.Pelvis, Model3DParts.LeftFoot, WlPoseComponents.All, false, EulerSequences.LowerBody, Color.LightSkyBlue, 2);// left foot wrt. pelvis
			CWlInter3DPartOrVar rightThigh= CreateInterPartVariable(doc, "RT", Model3DParts.Pelvis, Model3DParts.RightThigh, WlPoseComponents.All, false, EulerSequences.LowerBody, Color.LightSkyBlue);// right thigh wrt. pelvis
			CWlInter3DPartOrVar leftThigh= CreateInterPartVariable(doc, "LT", Model3DParts.Pelvis, Model3DParts.LeftThigh, WlPoseComponents.All, false, EulerSequences.LowerBody, Color.LightSkyBlue);// left thigh wrt. pelvis

			doc.Variables.SortDataByName();

			EulerSequences sequence;
			// The sequence that leaves this block is NedXyz whenever no step throws, because the
			// second assignment replaces the tested one. Zyx is used only when something above
			// throws, for example when no sensor has an accelerometer channel and FirstOrDefault
			// yields null.
			try
			{	VectorD acceleration;
				var accelerometerChannel= sensors.FirstOrDefault(s => s.GetChannel(WlChannelTypes.Accelero)!= null).GetChannel(WlChannelTypes.Accelero);
				if (accelerometerChannel is WlSCaptureableChannel sch)
					acceleration= sch.Time.ValuesAt(0.1).AsVectorD;
				else
					acceleration= ((WlChannel) accelerometerChannel).AsVectorD(null).ValuesAt(0.1).AsVectorD;
				sequence = acceleration[0] > 0.98 * Math.Sqrt(acceleration.Magnitude2()) ? EulerSequences.Zyx : acceleration[2] > 0.98 * Math.Sqrt(acceleration.Magnitude2()) ? EulerSequences.NedXyz : EulerSequences.Xzy;
				sequence = EulerSequences.NedXyz;
			}
			catch {	sequence= EulerSequences.Zyx; }

			CWlInter3DPartOrVar feet= CreateInterPartVariable(doc, "RF", Model3DParts.LeftFoot, Model3DParts.RightFoot, WlPoseComponents.All, false, sequence, Color.LightSkyBlue, 2);// right foot wrt. left foot

			// The graphs are only filled for a nonzero duration, sampled every 0.1 s from 0 up to,
			// but not including, duration. For example, 0.35 s gives points at 0, 0.1, 0.2 and
			// 0.3. The LF and LT rows read the Left-tagged lower-body sensor, and the RT and RF
			// rows the Right-tagged one.
			if (!duration.Equals(0.0))
			{	leftFoot.NewSeries<CGraph2D>();
				rightThigh.NewSeries<CGraph2D>();
				leftThigh.NewSeries<CGraph2D>();

				feet.NewSeries<CGraph2D>();

				CGraph2D leftFootGraph= leftFoot.ValueGraph;
				CGraph2D rightThighGraph= rightThigh.ValueGraph;
				CGraph2D leftThighGraph= leftThigh.ValueGraph;
				CGraph2D feetGraph= feet.ValueGraph;

				for(double time= 0.0; time< duration; time+= 0.1)
				{
					leftFootGraph.Add(time, GetPartPosition(sensors, time, sensors.FirstOrDefault(s => (s.Tag & (WlSensorTags.LowerBody | WlSensorTags.Left) )== (WlSensorTags.LowerBody | WlSensorTags.Left)), Model3DParts.LeftFoot));
					rightThighGraph.Add(time, GetPartPosition(sensors, time, sensors.FirstOrDefault(s => (s.Tag & (WlSensorTags.LowerBody | WlSensorTags.Right) )== (WlSensorTags.LowerBody | WlSensorTags.Right)), Model3DParts.RightThigh));
					leftThighGraph.Add(time, GetPartPosition(sensors, time, sensors.FirstOrDefault(s => (s.Tag & (WlSensorTags.LowerBody | WlSensorTags.Left) )== (WlSensorTags.LowerBody | WlSensorTags.Left)), Model3DParts.LeftThigh));
					feetGraph.Add(time, GetPartPosition(sensors, time, sensors.FirstOrDefault(s => (s.Tag & (WlSensorTags.LowerBody | WlSensorTags.Right))== (WlSensorTags.LowerBody | WlSensorTags.Right)), Model3DParts.LeftFoot));
				}
				leftFoot.ValueGraph.Rebuild();
				rightThigh.ValueGraph.Rebuild();
				leftThigh.ValueGraph.Rebuild();

				feet.ValueGraph.Rebuild();
			}

			PrepareSensorPose(sensors, 0.0, sensors.FirstOrDefault(s => (s.Tag& (WlSensorTags.LowerBody | WlSensorTags.Left))== (WlSensorTags.LowerBody | WlSensorTags.Left)));

			Orientation.OrFromNED.Set_o__N_and__V_(doc);

			var coordinates= test.Experiment.Platform.Coordinates;

			// Removes the sensor's raw and per-sensor quaternion and rotation variables from the
			// document. The Lg and Lt variables registered in ComputePoses_new are not in this
			// list and stay.
			foreach (WlSensor ws in sensors)
			{
				doc.Variables.RemoveByName(ws.Name);
				doc.Variables.RemoveByName(ws.Name+"Q0");
				doc.Variables.RemoveByName(ws.Name+"QX");
				doc.Variables.RemoveByName(ws.Name+"QY");
				doc.Variables.RemoveByName(ws.Name+"QZ");
				doc.Variables.RemoveByName(ws.Name+"Rx");
				doc.Variables.RemoveByName(ws.Name+"Ry");
				doc.Variables.RemoveByName(ws.Name+"Rz");

		   		// A path graph per sensor is added only when the experiment platform has
		   		// coordinates.
		   		if (coordinates!=null)
		   		{	GraphPath path= new GraphPath(ws);
					doc.AddGraph(path);
		   		}

				// Each sensor's channels are switched off in its own pass. A channel switched on
				// by an earlier pass therefore stays on only if its sensor was already passed, so
				// the list order decides the final activation.
				foreach (var ch in ws)
					ch.Activate= false;

				if (ws.Model3D.Model3DPart== Model3DParts.LeftFoot)
				{
					// With the HeelAndFootOnSkin arrangement, the Left-tagged lower-body sensor is
					// switched on instead of the left-foot sensor itself.
					if (ws.Model3D.Sensors== ModelSensors.HeelAndFootOnSkin)
					{	WlSensor s2= sensors.FirstOrDefault(se => ( se.Tag& (WlSensorTags.LowerBody | WlSensorTags.Left))== (WlSensorTags.LowerBody | WlSensorTags.Left));
						if(s2!= null) foreach (var ch in s2)
							ch.Activate= true;
					}
					else
					foreach (var ch in ws)
						ch.Activate= true;
				}

				if (ws.Model3D.Model3DPart== Model3DParts.LeftThigh)
				{
					WlSensor s2= sensors.FirstOrDefault(se => ( se.Tag& (WlSensorTags.LowerBody | WlSensorTags.Left))== (WlSensorTags.LowerBody | WlSensorTags.Left));
					if(s2!= null) foreach (var ch in s2)
						ch.Activate= true;
				}
			}

			// Removes only the first GraphPositionError in the document.
			var graphError = doc.Graphs.OfType<GraphPositionError>().FirstOrDefault();
			if (graphError != null) doc.DeleteGraph(graphError);

			doc.Variables.SortDataByName();
			doc.UpdateVariablesAndGraphsChange();
		}
		/// <summary>
		/// The result comes from the given sensor's first channel positions at time alone. A null
		/// sensor throws on the index.
		/// </summary>
		private static VectorD GetPartPosition(IEnumerable<WlSensor> sensors, double time, WlSensor sensor, Model3DParts part)
        {
            return sensor[0].PositionsC.ValuesAt(time).AsVectorD;
        }

		/// <summary>
		/// Serializes through PutTo into memory. The writer is closed, and so flushed, before
		/// ToArray, which MemoryStream still allows on a closed stream.
		/// </summary>
		[SuppressMessage("Style Cop Maintainability", "SA1541:Avoid magic numbers", Justification = "<Pending>")]
		public byte[] ToBinary()
		{	MemoryStream ms= new MemoryStream();
			BinaryWriter bw= new BinaryWriter(ms);

			PutTo(bw);
			bw.Close();

			byte[] data= ms.ToArray();
			return data;
		}

		/// <summary>
		/// Layout: an Int32 sensor count, then each sensor's own record in list order. An empty
		/// list writes the count 0 and nothing else.
		/// </summary>
		public void PutTo(BinaryWriter writer)
		{
			writer.Write((int)this.Count);

			foreach(WlSensor sensor in this)
				sensor.PutTo(writer);
		}

		/// <summary>
		/// Replaces the list content from bytes made by ToBinary. Any exception gives false, and
		/// ReadSensors has then already emptied the list.
		/// </summary>
		public bool LoadFrom(byte[] data, CDocument doc)
		{	MemoryStream ms= new MemoryStream(data);
			BinaryReader br= new BinaryReader(ms);

			try
			{	ReadSensors(br, doc);
				br.Close();
			}
			catch
			{
				br.Close();
				return false;
			}
			return true;
		}
		/// <summary>
		/// Clears before reading and again on any failure, so a partial read never stays in the
		/// list.
		/// </summary>
		private void ReadSensors(BinaryReader reader, CDocument doc)
        {
            try
			{	this.Clear();

				// A count of zero or less reads no sensor records.
				for (int i= reader.ReadInt32(); i> 0; --i) // read sensors
					Add(WlSensor.CreateFrom(reader, doc));
			}
			catch (Exception ex)
			{
				Clear();
				throw ex;
			}
        }

		/// <summary>
		/// Registers element and attribute names with the given XmlDictionary, covering among
		/// others those PutSetupTo writes, such as IniFile, StartTime, the RF values and
		/// SensorDetectedTimes.
		/// </summary>
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			dictionary.Add("DeviceManufacturer");
			dictionary.Add("DeviceModel3D");
			dictionary.Add("DeviceFirmware");
			dictionary.Add("IniFile");
			dictionary.Add("Channel_of_");
			dictionary.Add("Comment");
			dictionary.Add("StartTime");
			dictionary.Add("StopTime");
			dictionary.Add("TrimIncludeFirst");
			dictionary.Add("TrimIncludeLast");
			dictionary.Add("Trimmed");
			dictionary.Add("RFCenterFreqHz");
			dictionary.Add("RFEffectiveSpectrum");
			dictionary.Add("RFNativeBandwidthInGHz");
			dictionary.Add("RFNativeSourceInGHz");
			dictionary.Add("SensorDetectedTimes");
			dictionary.Add("AdvancedSettings");
			dictionary.Add("MovellaKF");
			dictionary.Add("SearchDurationInMilli");

			// for historical reasons...
			CompleteDictionaryFromV170(dictionary);
			CompleteDictionaryFromV188(dictionary);
		}

		public static void CompleteDictionaryFromV170(XmlDictionary dictionary)
		{
		}
		public static void CompleteDictionaryFromV188(XmlDictionary dictionary)
		{
		}

		/// <summary>
		/// Reads back the sensors PutSetupTo wrote, from the reader placed on the first of their elements, in place
		/// of those of the list; stops on the enclosing end element, which it leaves to the caller.
		/// </summary>
		public void GetSetupFrom(XmlReader reader)
		{
			Clear();
			reader.MoveToContent();
			// Reads consecutive elements whose names start with Device. The rest of the name
			// selects the sensor class, so DeviceYost gives "Yost" and a WlYostSensor.
			while (reader.IsStartElement() && reader.Name.StartsWith("Device"))
			{
				WlSensor sensor = CreateSensorOf(reader.Name.Substring("Device".Length));
				sensor.Model3D.Manufacturer = reader.GetAttribute("DeviceModel3D");
				// Taken before ReadStartElement, because after that call IsEmptyElement describes
				// the next node instead.
				bool empty = reader.IsEmptyElement;
				reader.ReadStartElement();
				int channelIndex = 0;
				while (!empty && reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case "IniFile": sensor.UserFilePath = reader.ReadElementContentAsString(); break;
						case "RFEffectiveSpectrum": sensor.RFEffectiveSpectrum = reader.ReadElementContentAsString(); break;
						// Parsed with the invariant culture, matching how PutSetupTo writes the
						// value.
						case "RFCenterFreqHz": sensor.RFCenterFreqHz = double.Parse(reader.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
						case "RFNativeBandwidthInGHz": sensor.RFNativeBandwidthInGHz = reader.ReadElementContentAsString(); break;
						case "RFNativeSourceInGHz": sensor.RFNativeSourceInGHz = reader.ReadElementContentAsString(); break;
						// An empty list element is skipped whole. Otherwise each Item is parsed
						// with the invariant culture, matching the writer, and added to
						// DetectedTimes.
						case "SensorDetectedTimes":
							if (reader.IsEmptyElement)
							{
								reader.Skip();
								break;
							}
							reader.ReadStartElement();
							while (reader.IsStartElement("Item"))
								sensor.DetectedTimes.Add(DateTime.Parse(reader.ReadElementContentAsString(), CultureInfo.InvariantCulture));
							reader.ReadEndElement();
							break;
						case "StartTime": case "StopTime": case "TrimIncludeFirst": case "TrimIncludeLast":
							// Times of the recorded data, which comes back with the data itself.
							reader.Skip();
							break;
						default:
							// Channel elements are matched by position, not by the type in their
							// name: the nth Channel_of_ element goes to sensor[n]. Elements beyond
							// the sensor's channel count are skipped. Inside, only IsActivated and
							// IsSaved are read, and bool.Parse accepts the True/False text the
							// writer produces.
							if (reader.Name.StartsWith("Channel_of_"))
							{
								WlChannel channel = channelIndex < sensor.Count ? sensor[channelIndex] : null;
								channelIndex++;
								if (channel == null || reader.IsEmptyElement)
								{
									reader.Skip();
									break;
								}
								reader.ReadStartElement();
								while (reader.IsStartElement())
									if (reader.Name == "IsActivated")
										channel.IsActivated = bool.Parse(reader.ReadElementContentAsString());
									else if (reader.Name == "IsSaved")
										channel.IsSaved = bool.Parse(reader.ReadElementContentAsString());
									else
										reader.Skip();
								reader.ReadEndElement();
							}
							else
								sensor.GetSetupFrom(reader);
							break;
					}
				}
				if (!empty)
					reader.ReadEndElement();
				Add(sensor);
			}
		}

		/// <summary>A sensor of the family a setup element names, without channels until its setup is read.</summary>
		private static WlSensor CreateSensorOf(string manufacturer)
		{
			// Wit, Yost, Movella, Delsys and QSense get their own sensor classes. Any other name
			// gives a plain WlSensor, whose Manufacturer is set only when the name parses as a
			// WlSensorManufacturers member.
			switch (manufacturer)
			{
				case nameof(WlSensorManufacturers.Wit): return new Wit.WlWitSensor(WlSensorModels.WtGyro);
				case nameof(WlSensorManufacturers.Yost): return new Yost.WlYostSensor(WlSensorModels.YOST_WIRELESS);
				case nameof(WlSensorManufacturers.Movella): return new XsDot.WlXsDotSensor(WlSensorModels.XsDot);
				case nameof(WlSensorManufacturers.Delsys): return new Delsys.WlDelsysSensor();
				case nameof(WlSensorManufacturers.QSense): return new QSense.WlQSenseSensor();
				default:
					var sensor = new WlSensor();
					if (Enum.TryParse(manufacturer, out WlSensorManufacturers m))
						sensor.Manufacturer = m;
					return sensor;
			}
		}

		/// <summary>
		/// Writes one Device element per sensor: attribute, IniFile, capture times, RF values,
		/// detected times, the sensor's own setup, then one element per channel. GetSetupFrom reads
		/// these back in the same order. A null writer is replaced by one writing to an in-memory
		/// StringWriter under a WirelessSensorList element.
		/// </summary>
		[SuppressMessage("Style Cop Maintainability", "SA1541:Avoid magic numbers", Justification = "<Pending>")]
		[SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "<Pending>")]
		public void PutSetupTo(XmlWriter writer)
		{
			string str;
			if (writer== null)
			{	StringWriter	sw= new StringWriter(new StringBuilder());
				writer= new XmlTextWriter(sw);
				writer.WriteStartElement("WirelessSensorList");
			}

			foreach(WlSensor sensor in this)
			{
				switch(sensor.Manufacturer)
				{
					// This changes the sensor object itself to Biometrics while saving, so after
					// the call it reports Biometrics in memory too.
					case WlSensorManufacturers.Meggit:
						sensor.Manufacturer = WlSensorManufacturers.Biometrics;
						writer.WriteStartElement("DeviceBiometrics");
						break;
					case WlSensorManufacturers.Mecaflex:
						writer.WriteStartElement("DeviceMecaflex");
						break;
					default:
						writer.WriteStartElement("Device" + sensor.Manufacturer.ToString());
						break;
				}
				// Read back by GetSetupFrom into Model3D.Manufacturer.
				writer.WriteAttributeString("DeviceModel3D", sensor.Model3D.Manufacturer);

				writer.WriteStartElement("IniFile");
				writer.WriteString(sensor.UserFilePath);
				writer.WriteEndElement();

				// Start and stop come from the first captureable channel only. Seconds are scaled
				// by 10,000,000 ticks per second and added to a fixed tick offset. For example, a
				// start of 1.5 s adds 15,000,000 ticks to that offset.
				foreach(var ch in sensor)
				{
					if (ch is WlSCaptureableChannel)
					{
						writer.WriteStartElement("StartTime");
						writer.WriteString((new DateTime((long)(10000000.0*((WlSCaptureableChannel)ch).Time.StartStop.Start) + 621355968000000000L, DateTimeKind.Utc)).ToString(CultureInfo.InvariantCulture));
						writer.WriteEndElement();

						writer.WriteStartElement("StopTime");
						writer.WriteString((new DateTime((long)(10000000.0*((WlSCaptureableChannel)ch).Time.StartStop.Stop) + 621355968000000000L, DateTimeKind.Utc)).ToString(CultureInfo.InvariantCulture));
						writer.WriteEndElement();

						// Each trim element appears only when its value is nonzero, so its text is
						// then True. A zero value leaves the element out.
						if (((WlSCaptureableChannel)ch).TrimInclusion[0]!= 0.0)
						{
							writer.WriteStartElement("TrimIncludeFirst");
							writer.WriteString(((WlSCaptureableChannel)ch).TrimInclusion[0]!=0.0? "True": "False");
							writer.WriteEndElement();
						}

						if (((WlSCaptureableChannel)ch).TrimInclusion[1]!= 0.0)
						{
							writer.WriteStartElement("TrimIncludeLast");
							writer.WriteString(((WlSCaptureableChannel)ch).TrimInclusion[1]!=0.0? "True": "False");
							writer.WriteEndElement();
						}

						break; // sensor use variale start/stop for all channels
					}
				}

				writer.WriteStartElement("RFEffectiveSpectrum");
				writer.WriteString(sensor.RFEffectiveSpectrum);
				writer.WriteEndElement();

				writer.WriteStartElement("RFCenterFreqHz");
				writer.WriteString(sensor.RFCenterFreqHz.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();

				writer.WriteStartElement("RFNativeBandwidthInGHz");
				writer.WriteString(sensor.RFNativeBandwidthInGHz);
				writer.WriteEndElement();

				writer.WriteStartElement("RFNativeSourceInGHz");
				writer.WriteString(sensor.RFNativeSourceInGHz);
				writer.WriteEndElement();

				writer.WriteStartElement("SensorDetectedTimes");
				foreach(DateTime dateTime in sensor.DetectedTimes)
				{
					writer.WriteStartElement("Item");
					writer.WriteString(dateTime.ToString(CultureInfo.InvariantCulture));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();

				sensor.PutSetupTo(writer);

				// Channels are written in channel order, which GetSetupFrom relies on to match
				// them back by position.
				foreach(WlChannel wlCh in sensor)
				{
					var ch= wlCh;
					writer.WriteStartElement("Channel_of_" + ch.Type);

					// The geometry setting is stored as CDATA, and only when it turns into a
					// non-empty string.
					if (ch is WlChannelWithGeometrySetting && ((WlChannelWithGeometrySetting) ch).GeometrySetting!= null)
					{	if (!string.IsNullOrEmpty(str= ((WlChannelWithGeometrySetting)ch).GeometrySetting.ToXmlString()))
						{
							writer.WriteStartElement("CalibrationSetting");
							writer.WriteCData(str);
							writer.WriteEndElement();
						}
					}

					if (ch is WlChannelWithThroughPutQuality && ((WlChannelWithThroughPutQuality) ch).ThroughRate!= null)
					{	if (!string.IsNullOrEmpty(str= ((WlChannelWithThroughPutQuality) ch).ThroughRate.ToXmlString()))
						{
							writer.WriteStartElement("ThroughRateSetting");
							writer.WriteCData(str);
							writer.WriteEndElement();
						}
					}

					if (ch.Type== WlChannelTypes.EMG)
					{
						var chEmg= (Delsys.WlDelsysEMGChannel) ch;

						writer.WriteAttributeString("Mode", CXmlHelper.XmlStringFromEmgMode(chEmg.EmgMode));

						if (chEmg.EmgMode== EmgModes.Envelope || chEmg.EmgMode== EmgModes.EnvelopeFullRange)
						{
							writer.WriteStartElement("RectifySignal");
							writer.WriteString(chEmg.RectifySignal? "true": "false");
							writer.WriteEndElement();

							writer.WriteStartElement("EnvelopeCutOff");
							writer.WriteString(chEmg.EnvelopeCutOff.ToString(CultureInfo.InvariantCulture));
							writer.WriteEndElement();
						}
					}
					else if (ch.Type== WlChannelTypes.Pressure)
					{
						var chPres= (PressureChannel) ch;

						writer.WriteAttributeString("Mode", chPres.Mode==PressureResultModes.Voltage? "Voltage": "Mmhg");
					}
					else if (ch.Type== WlChannelTypes.RigidBody)
					{
						var chRigB= (RigidBodyChannel) ch;

						writer.WriteAttributeString("Mode", CXmlHelper.XmlStringFromRigidMode(chRigB.Mode));

						writer.WriteStartElement("RotationSequenceId");
						writer.WriteString(chRigB.RotSequenceId.ToString());
						writer.WriteEndElement();
					}

					writer.WriteStartElement("IsActivated");
					writer.WriteString(ch.IsActivated.ToString());
					writer.WriteEndElement();

					// GenericService channels get no IsSaved element, so reading the setup back
					// leaves their IsSaved unchanged.
					if (ch.Type!= WlChannelTypes.GenericService)
					{
						writer.WriteStartElement("IsSaved");
						writer.WriteString(ch.IsSaved.ToString());
						writer.WriteEndElement();
					}

					// Only channel classes carrying DumpSpectrum, inherited ones included, whose
					// DataS is exactly VectorDSeriesInTimeCursor<VectorD>, write spectrum values
					// and calibration data. A subclass of that series type does not match the
					// GetType comparison.
					var dumpSpectrumDataAttr= ch.GetType().GetCustomAttributes(typeof(ChannelAttributes.DumpSpectrum), true);
					if (dumpSpectrumDataAttr.Length> 0)
					{
						if (ch is WlCChannel chan && chan.DataS.GetType()== typeof(VectorDSeriesInTimeCursor<VectorD>))
						{
							var channel= (WlCChannel) ch;

							writer.WriteStartElement("SpectrumMinimum0");
							writer.WriteString(channel.GetSafeSpectrumProperty(IqHelper.IntPropKeysEm.SpectrumMinimum0, ((VectorDSeriesInTimeCursor<VectorD>) channel.DataS).SpectrumMinimum).ToString(CultureInfo.InvariantCulture));
							writer.WriteEndElement();

							writer.WriteStartElement("SpectrumResolutionInverse");
							writer.WriteString(channel.GetSafeSpectrumProperty(IqHelper.IntPropKeysEm.SpectrumResolutionInverse, ((VectorDSeriesInTimeCursor<VectorD>)channel.DataS).SpectrumResolutionInverse).ToString(CultureInfo.InvariantCulture));
							writer.WriteEndElement();

							writer.WriteStartElement("CalibrationData");
							((VectorDSeriesInTimeCursor<VectorD>)channel.DataS).PutTo(writer);		// need the calibration data for recovering the data
							writer.WriteEndElement();
						}
					}

					writer.WriteEndElement();
				}

				// Closes the Device element. Any enclosing element is left to the caller, as
				// GetSetupFrom expects.
				writer.WriteEndElement();
			}
        }

		/// <summary>
		/// Loads the sample-mode files of the Delsys and Yost sensor classes.
		/// </summary>
		public static void LoadSampleModesFiles()
		{
			Delsys.WlDelsysSensor.LoadSampleModesFiles();
			Ralralin.WirelessSensor.Yost.WlYostSensor.LoadSampleModesFiles();
		}

		public WlSensorList()
		{ }
	}
}
