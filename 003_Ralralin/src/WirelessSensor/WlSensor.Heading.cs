using System.Linq;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.WirelessSensor
{
	public partial class WlSensor
	{
		/// <summary>Unit vector of the sensor axis that points up.</summary>
		public float[] VerticalAxis { get; set; } = { 0f, 0f, 1f };

		/// <summary>Unit vector of the sensor axis that points forward.</summary>
		public float[] Heading { get; set; } = { 1f, 0f, 0f };

		/// <summary>The heading becomes the axis aligned on the positioning marker (AlignmentToNormString), unless that one is vertical.</summary>
		public void setHeadingAccordingToDefinition()
		{
			int axis = "XYZ".IndexOf((AlignmentToNormString ?? "X").ToUpperInvariant().FirstOrDefault());
			if (axis < 0 || VerticalAxis[axis] != 0f)
				return;
			var heading = new float[3];
			heading[axis] = 1f;
			Heading = heading;
		}

		/// <summary>
		/// Puts the axes of the recorded 3D data in a new order: new axis k is the old axis |q[k]| (1 to 3), negated
		/// when q[k] is negative.
		/// </summary>
		public void RotateIMUData(int[] q)
		{
			foreach (var channel in channels.OfType<WlSCaptureableChannel>().Where(c => c.Time.Dimension == 3))
			{
				for (int i = 0; i < channel.Time.NRecs; i++)
				{
					double[] record = channel.Time.Record(i);
					double[] old = (double[])record.Clone();
					for (int k = 0; k < 3; k++)
						record[k] = q[k] < 0 ? -old[-q[k] - 1] : old[q[k] - 1];
				}
			}
		}

		/// <summary>The sensor's own variable named name in the document.</summary>
		public CVariable GetVariableByNameEx(string name, IDocument startdoc = null)
		{
			return startdoc?.GetVariableByNameEx(name, this);
		}
	}
}
