/*
 * Holds the camera settings that go beyond the base CameraSettings: a white-balance method, ROI
 * and sub-ROI rectangles with their flags, parallel-grab flags, focus, zoom, contrast and
 * sharpness. ReadOtherElement fills them from the XML elements the base reader passes in, and
 * SaveOtherElements writes the same element and attribute names back. CopyTo and Copy duplicate
 * all of them into another instance. The subRoi and roi arrays exist only after a "Value" element
 * is read, or after a CopyTo from an instance that holds them. GetRoi, SetRoi, their sub-ROI twins
 * and saving all index those arrays, so a Value element must be read first.
 */
using System;
using System.Drawing;

namespace Ralralin.CameraData
{
internal class ExtendedCameraSettings : Ralralin.CameraSettings
{
	public Ralralin.WhiteBalanceMethod WbMethod;
	public bool SubRoiEnabled;
	public bool RoiEnabled;
	public bool AllowSubRoi;
	public bool AllowRoi;
	public bool AllowPartialRoi;
	/// <summary>
	/// Holds x, y, width and height in that order, as GetSubRoi and SetSubRoi use them; roi below
	/// has the same layout.
	/// </summary>
	private int[] subRoi;
	private int[] roi;
	public bool ParallelEnabled;
	public bool ParallelLocked;
	public bool SubRoiFollowSensor;
	public bool SubRoiLockSize;
	public bool SubRoiFollowCamera;
	private int focus;
	private double zoomFactor;
	public double ContrastValue;
	public int SharpnessValue;
	private bool subRoiRestricted;
	private bool roiRestricted;
	private bool partialRoi;
	private bool parallelGrabEnabled;
	public ExtendedCameraSettings() {
	}
	/// <summary>
	/// The base class's CopyFrom fills the fresh instance from this one, so the result has this
	/// runtime type rather than the base type.
	/// </summary>
	public override Ralralin.CameraSettings Copy()
	{
		ExtendedCameraSettings copy = new ExtendedCameraSettings();
		copy.CopyFrom(this);
		return copy;
	}
	public override void CopyTo(Ralralin.CameraSettings settings)
	{
		// The cast throws InvalidCastException when settings is a different CameraSettings type.
		ExtendedCameraSettings target = (ExtendedCameraSettings)(settings);
		// A white-balance method of the same runtime type is updated in place through CopyTo, and
		// any other type is replaced by a Copy. A target holding a CannedWhiteBalanceMethod
		// therefore gets a new object when the source holds another kind.
		if (WbMethod==null)
		{
			target.WbMethod = null;
		}
		else
		{
			if (target.WbMethod==null)
			{
				target.WbMethod = WbMethod.Copy();
			}
			else
			{
				if (!WbMethod.GetType().Equals(target.WbMethod.GetType()))
				{
					target.WbMethod = WbMethod.Copy();
				}
				else
				{
					WbMethod.CopyTo(target.WbMethod);
				}
			}
		}
		target.SubRoiEnabled = SubRoiEnabled;
		target.RoiEnabled = RoiEnabled;
		target.AllowSubRoi = AllowSubRoi;
		target.AllowRoi = AllowRoi;
		target.AllowPartialRoi = AllowPartialRoi;
		// Cloning gives the target its own array, so a later SetSubRoi on either instance leaves
		// the other alone. An array that is null or not four long makes the target's null.
		if (subRoi==null || subRoi.Length!=4)
		{
			target.subRoi = null;
		}
		else
		{
			target.subRoi = (int[])(subRoi.Clone());
		}
		if (roi==null || roi.Length!=4)
		{
			target.roi = null;
		}
		else
		{
			target.roi = (int[])(roi.Clone());
		}
		target.ParallelEnabled = ParallelEnabled;
		target.ParallelLocked = ParallelLocked;
		target.SubRoiFollowSensor = SubRoiFollowSensor;
		target.SubRoiLockSize = SubRoiLockSize;
		target.SubRoiFollowCamera = SubRoiFollowCamera;
		target.focus = focus;
		target.zoomFactor = zoomFactor;
		target.ContrastValue = ContrastValue;
		target.SharpnessValue = SharpnessValue;
		target.subRoiRestricted = subRoiRestricted;
		target.roiRestricted = roiRestricted;
		target.partialRoi = partialRoi;
		target.parallelGrabEnabled = parallelGrabEnabled;
	}
	public int Focus
	{
		get
		{
			return focus;
		}
		set
		{
			focus = value;
		}
	}
	public double ZoomFactor
	{
		get
		{
			return zoomFactor;
		}
		set
		{
			zoomFactor = value;
		}
	}
	/// <summary>
	/// Only the setter takes LockObject; the getter reads the field without it.
	/// </summary>
	public double Contrast
	{
		get
		{
			return ContrastValue;
		}
		set
		{
			lock (LockObject)
			{
				ContrastValue = value;
			}
		}
	}
	public int Sharpness
	{
		get
		{
			return SharpnessValue;
		}
		set
		{
			lock (LockObject)
			{
				SharpnessValue = value;
			}
		}
	}
	public bool IsSubRoiRestricted() {
		return subRoiRestricted;
	}
	public void GetSubRoi(out int x, out int y, out int width, out int height) {
		x = subRoi[0];
		y = subRoi[1];
		width = subRoi[2];
		height = subRoi[3];
	}
	/// <summary>
	/// Writes into the existing array, which must already hold four elements; it never allocates
	/// one.
	/// </summary>
	public void SetSubRoi(int x, int y, int width, int height) {
		lock (LockObject)
		{
			subRoi[0]=x;
			subRoi[1]=y;
			subRoi[2]=width;
			subRoi[3]=height;
		}
	}
	public bool IsRoiRestricted() {
		return roiRestricted;
	}
	public void GetRoi(out int x, out int y, out int width, out int height) {
		x = roi[0];
		y = roi[1];
		width = roi[2];
		height = roi[3];
	}
	public void SetRoi(int x, int y, int width, int height) {
		lock (LockObject)
		{
			roi[0]=x;
			roi[1]=y;
			roi[2]=width;
			roi[3]=height;
		}
	}
	/// <summary>
	/// The reader is not used: the settings start at their defaults, and their content arrives
	/// later through ReadOtherElement.
	/// </summary>
	public static Ralralin.CameraSettings Create(System.Xml.XmlReader reader) {
		return new ExtendedCameraSettings();
	}
	/// <summary>
	/// Returns true for an element name this class handles, and false so the caller can deal with
	/// any other element. An absent boolean or integer attribute reads as false or 0, because
	/// Convert maps a null string to those values.
	/// </summary>
	public override bool ReadOtherElement(System.Xml.XmlReader reader)
	{
		if (reader.Name=="WhiteBalanceMethod")
		{
			WbMethod = Ralralin.WhiteBalanceMethod.Load(reader);
			return true;
		}
		if (reader.Name=="SubRoiFeatures")
		{
			SubRoiEnabled = Convert.ToBoolean(reader.GetAttribute("Enabled"));
			SubRoiFollowCamera = Convert.ToBoolean(reader.GetAttribute("FollowCamera"));
			SubRoiFollowSensor = Convert.ToBoolean(reader.GetAttribute("FollowSensor"));
			SubRoiLockSize = Convert.ToBoolean(reader.GetAttribute("LockSize"));
			return true;
		}
		if (reader.Name=="RoiFeatures")
		{
			RoiEnabled = Convert.ToBoolean(reader.GetAttribute("Enabled"));
			AllowSubRoi = Convert.ToBoolean(reader.GetAttribute("AllowSubRoi"));
			AllowRoi = Convert.ToBoolean(reader.GetAttribute("AllowROI"));
			AllowPartialRoi = Convert.ToBoolean(reader.GetAttribute("AllowPartialROI"));
			return true;
		}
		// Must match the element name written by SaveOtherElements, spelling included, or parallel
		// settings will not round-trip.
		if (reader.Name=="ParalellFeatures")
		{
			ParallelEnabled = Convert.ToBoolean(reader.GetAttribute("Enabled"));
			ParallelLocked = Convert.ToBoolean(reader.GetAttribute("Locked"));
			return true;
		}
		if (reader.Name=="Value")
		{
			focus = Convert.ToInt32(reader.GetAttribute("Focus"));
			zoomFactor = Convert.ToDouble(reader.GetAttribute("ZoomFactor"));
			// A missing Contrast becomes 1.0 and a missing Sharpness 0, so files without these
			// attributes still load. An absent Focus or ZoomFactor becomes 0.
			if (reader.GetAttribute("Contrast")==null)
			{
				ContrastValue = 1.0;
			}
			else
			{
				ContrastValue = Convert.ToDouble(reader.GetAttribute("Contrast"));
			}
			if (reader.GetAttribute("Sharpness")==null)
			{
				SharpnessValue = 0;
			}
			else
			{
				SharpnessValue = Convert.ToInt32(reader.GetAttribute("Sharpness"));
			}
			roiRestricted = Convert.ToBoolean(reader.GetAttribute("ROIRestricted"));
			partialRoi = Convert.ToBoolean(reader.GetAttribute("PartialROI"));
			parallelGrabEnabled = Convert.ToBoolean(reader.GetAttribute("ParallelGrabEnabled"));
			// Each Value element allocates new arrays, replacing any arrays taken from an earlier
			// read or copy.
			subRoi = new int[4];
			subRoi[0] = Convert.ToInt32(reader.GetAttribute("SubRoiX"));
			subRoi[1] = Convert.ToInt32(reader.GetAttribute("SubRoiY"));
			subRoi[2] = Convert.ToInt32(reader.GetAttribute("SubRoiWidth"));
			subRoi[3] = Convert.ToInt32(reader.GetAttribute("SubRoiHeight"));
			roi = new int[4];
			roi[0] = Convert.ToInt32(reader.GetAttribute("RoiX"));
			roi[1] = Convert.ToInt32(reader.GetAttribute("RoiY"));
			roi[2] = Convert.ToInt32(reader.GetAttribute("RoiWidth"));
			roi[3] = Convert.ToInt32(reader.GetAttribute("RoiHeight"));
			return true;
		}
		return false;
	}
	/// <summary>
	/// The white-balance element is written only when a method is set; the four other elements are
	/// always written. A load then leaves WbMethod as it was unless the element appears.
	/// </summary>
	public override void SaveOtherElements(System.Xml.XmlWriter writer)
	{
		if (WbMethod!=null)
		{
			writer.WriteStartElement("WhiteBalanceMethod");
			WbMethod.Save(writer);
			writer.WriteEndElement();
		}
		writer.WriteStartElement("SubRoiFeatures");
		lock (LockObject)
		{
			writer.WriteAttributeString("Enabled", SubRoiEnabled.ToString());
			writer.WriteAttributeString("FollowCamera", SubRoiFollowCamera.ToString());
			writer.WriteAttributeString("FollowSensor", SubRoiFollowSensor.ToString());
			writer.WriteAttributeString("LockSize", SubRoiLockSize.ToString());
		}
		writer.WriteEndElement();
		writer.WriteStartElement("RoiFeatures");
		lock (LockObject)
		{
			writer.WriteAttributeString("Enabled", RoiEnabled.ToString());
			writer.WriteAttributeString("AllowSubRoi", AllowSubRoi.ToString());
			writer.WriteAttributeString("AllowROI", AllowRoi.ToString());
			writer.WriteAttributeString("AllowPartialROI", AllowPartialRoi.ToString());
		}
		writer.WriteEndElement();
		writer.WriteStartElement("ParalellFeatures");
		lock (LockObject)
		{
			writer.WriteAttributeString("Enabled", ParallelEnabled.ToString());
			writer.WriteAttributeString("Locked", ParallelLocked.ToString());
		}
		writer.WriteEndElement();
		writer.WriteStartElement("Value");
		lock (LockObject)
		{
			writer.WriteAttributeString("Focus", Convert.ToString(focus));
			writer.WriteAttributeString("ZoomFactor", Convert.ToString(zoomFactor));
			writer.WriteAttributeString("Contrast", Convert.ToString(ContrastValue));
			writer.WriteAttributeString("Sharpness", Convert.ToString(SharpnessValue));
			writer.WriteAttributeString("ROIRestricted", roiRestricted.ToString());
			writer.WriteAttributeString("PartialROI", partialRoi.ToString());
			writer.WriteAttributeString("ParallelGrabEnabled", parallelGrabEnabled.ToString());
			writer.WriteAttributeString("SubRoiX", Convert.ToString(subRoi[0]));
			writer.WriteAttributeString("SubRoiY", Convert.ToString(subRoi[1]));
			writer.WriteAttributeString("SubRoiWidth", Convert.ToString(subRoi[2]));
			writer.WriteAttributeString("SubRoiHeight", Convert.ToString(subRoi[3]));
			writer.WriteAttributeString("RoiX", Convert.ToString(roi[0]));
			writer.WriteAttributeString("RoiY", Convert.ToString(roi[1]));
			writer.WriteAttributeString("RoiWidth", Convert.ToString(roi[2]));
			writer.WriteAttributeString("RoiHeight", Convert.ToString(roi[3]));
		}
		writer.WriteEndElement();
	}
}
}
