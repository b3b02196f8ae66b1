using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Ralralin.Document_Forms.ImportExport
{
	/// <summary>
	/// Parameter block for the POINT group of a C3D file. The string collections are public fields
	/// and are never created here, so whoever fills this object must assign them before the helpers
	/// below are called.
	/// </summary>
	public class POINT_PARAMS
	{
		/// <summary>
		/// Private and never read or written in the shown code.
		/// </summary>
		short alignment; // maintain correct data alignment
		/// <summary>
		/// Number of sample Frames.
		/// </summary>
		public uint frames; // full aligned frame count
		/// <summary>
		/// Number of sample Frames without alignment padding.
		/// </summary>
		public float lframes;  // number of actual frames
		/// <summary>
		/// Sampling rate.
		/// </summary>
		public float rate;
		/// <summary>
		/// List of Labels for Output Parameters, e.g. Joint Angles.
		/// </summary>
		public StringCollection labels;
		/// <summary>
		/// List of Descriptions for Output Parameters, e.g. Hip X-Rotation,etc.
		/// </summary>
		public StringCollection descriptions;
		/// <summary>
		/// Joint Angle labels.
		/// </summary>
		public StringCollection angles;
		/// <summary>
		/// Joint Force labels.
		/// </summary>
		public StringCollection forces;
		/// <summary>
		/// Joint Moment labels.
		/// </summary>
		public StringCollection moments;
		/// <summary>
		/// Joint Power labels.
		/// </summary>
		public StringCollection powers;
		/// <summary>
		/// Joint Angle Unit label.
		/// </summary>
		public string AngleUnit;
		/// <summary>
		/// Joint Force Unit label.
		/// </summary>
		public string ForceUnit;
		/// <summary>
		/// Joint Moment Unit label.
		/// </summary>
		public string MomentUnit;
		/// <summary>
		/// Joint Power Unit label.
		/// </summary>
		public string PowerUnit;
		/// <summary>
		/// Analysis Units -> use to set proper display units with names
		/// </summary>
		public string Units;

		/// <summary>
		/// unused flag and push alignment boundary to a 16 byte
		/// </summary>
		public short Used { set; get; }
		/// <summary>
		/// Length unit scale factor. e.g. 1000 for mm to m conversion.
		/// </summary>
		public float Scale { get; }
		/// <summary>
		/// Labels count.
		/// </summary>
		public int LabelsCount { get; }
		/// <summary>
		/// Descriptions count.
		/// </summary>
		public int DescriptionsCount { get; }
		/// <summary>
		/// User marker count.
		/// </summary>
		public int MarkersCount { get; }

		/// <summary>
		/// Adds labels.
		/// </summary>
		/// <param name="sc">.</param>
		public void AddLabels(StringCollection sc) { }
		/// <summary>
		/// Adds descriptions.
		/// </summary>
		/// <param name="sc">.</param>
		public void AddDescriptions(StringCollection sc) { }
		/// <summary>
		/// True only when every entry of the collection contains the text. An empty collection
		/// gives true, and a null collection throws.
		/// </summary>
		private bool AllContain(string text, StringCollection collection) {
			for (int i = 0; i < collection.Count; ++i)
			{
				// A null entry throws here rather than counting as a mismatch.
				if (collection[i].Contains(text))
					continue;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Identifies if a label represent markers (points).
		/// </summary>
		/// <param name="label">.</param>
		/// <returns></returns>
		public bool IsMarker(string label) { return label.Contains(" "); }
	}
}
