using System.Collections.Generic;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.DocClasses.Markers_Classes;
using VELDENOR;

namespace Ralralin.WirelessSensor
{
	/// <summary>A marker seen by the cameras where a sensor is physically placed, at the live image.</summary>
	public class PositioningMarker
	{
		public Marker Marker { get; set; }
		public VectorD Position { get; set; }
	}

	/// <summary>The wireless sensors of a live kinegram's document and the markers they are positioned with.</summary>
	public class WlSensorMgr
	{
		readonly Kinegram3DRT kine;

		public WlSensorMgr(Kinegram3DRT kine)
		{
			this.kine = kine;
		}

		public WlSensorList WlSensorList { get { return kine.Document?.WlSensors; } }

		/// <summary>The document's markers that have a position at the live image, in their order; null without document.</summary>
		public List<PositioningMarker> GetPhysPositioningMarkers()
		{
			var doc = kine.Document;
			var data = kine.Data3D ?? doc?.Data3DPath;
			if (doc?.Markers == null || data == null)
				return null;
			var markers = new List<PositioningMarker>();
			foreach (Marker m in doc.Markers)
			{
				var p = new VectorD();
				if (data.Get3DCoordinatesAtIm(kine.CurrentIm, m.Index, p))
					markers.Add(new PositioningMarker { Marker = m, Position = p });
			}
			return markers;
		}
	}
}
