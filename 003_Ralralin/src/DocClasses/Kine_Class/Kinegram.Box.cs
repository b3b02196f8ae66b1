using System;
using Ralralin.DocClasses.Markers_Classes;
using VELDENOR;

namespace Ralralin.DocClasses.Kine_Class
{
	public static class MxD
	{
		/// <summary>A box, from its lowest corner Min to its highest Max.</summary>
		public class R
		{
			public VectorD Min { get; set; } = new VectorD();
			public VectorD Max { get; set; } = new VectorD();
		}
	}

	public partial class Kinegram
	{
		/// <summary>The box around the visible markers at the current image (all zero when none has a position).</summary>
		public MxD.R ImaginaryRect()
		{
			var box = new MxD.R();
			var data = thisDoc?.Data3DPath;
			if (thisDoc?.Markers == null || data == null)
				return box;
			bool first = true;
			foreach (Marker m in thisDoc.Markers)
			{
				var p = new VectorD();
				if (!m.Visible || !data.Get3DCoordinatesAtIm(thisDoc.GetCurrentImage(), m.Index, p))
					continue;
				for (int k = 0; k < 3; k++)
				{
					box.Min[k] = first ? p[k] : Math.Min(box.Min[k], p[k]);
					box.Max[k] = first ? p[k] : Math.Max(box.Max[k], p[k]);
				}
				first = false;
			}
			return box;
		}
	}
}
