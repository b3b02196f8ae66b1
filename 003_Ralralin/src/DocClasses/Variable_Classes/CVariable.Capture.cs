using System.Collections.Generic;
using Ralralin.CaptureUserControls;
using Ralralin.CaptureUserControls.Scan_Test_Sequence_Classes;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// How a captured channel's raw values are turned into the variable's values.
	/// </summary>
	public enum EncodingType { Linear, BioGeneric }

	/// <summary>
	/// The capture channel a variable was generated from by the capture wizard.
	/// </summary>
	public abstract partial class CVariable
	{
		public CVarArray VarArray { get; set; }
		public WlChannelTypes ChannelType { get; set; }
		public int Channel { get; set; }
		public string Id { get; set; }
		public WlChannelTypes[] Pairs { get; set; }
		public EncodingType Encoding { get; set; }
		public WlChannelTypes BridgeParam { get; set; }

		/// <summary>
		/// The index of the variable in the capture's definitions, and its current scanned value
		/// with the range a gauge shows it in.
		/// </summary>
		public int Code { get; set; }
		public double Value { get; set; }
		public double GaugeMin { get; set; }
		public double GaugeMax { get; set; }
		public bool Bound { get; set; }
		public VarDefinitions.GaugeDrawingMinMaxMode GaugeDrawingMinMaxMode { get; set; }

		private readonly List<List<double>> scannedSequences = new List<List<double>>();

		public int Count(int sequence) => sequence < scannedSequences.Count ? scannedSequences[sequence].Count : 0;

		public double GetValue(int sequence, int index) => scannedSequences[sequence][index];

		/// <summary>
		/// The current value is added to the sequence being scanned.
		/// </summary>
		public virtual void OnNewDataScanned(int sequence)
		{
			while (scannedSequences.Count <= sequence)
				scannedSequences.Add(new List<double>());
			scannedSequences[sequence].Add(Value);
		}

		/// <summary>
		/// The recorded sequences take the place of those of the same index.
		/// </summary>
		public void InsertVariableSequence(VariableSequences sequences)
		{
			for (int i = 0; i < sequences.SequenceCount; i++)
			{
				while (scannedSequences.Count <= i)
					scannedSequences.Add(new List<double>());
				scannedSequences[i] = new List<double>(sequences[i]);
			}
		}
	}
}
