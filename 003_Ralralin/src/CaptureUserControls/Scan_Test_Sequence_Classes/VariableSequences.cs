/*
 * Holds one list of values per sequence index. OnPrepareToScan presizes nScan empty lists,
 * PrepareToAddSequence grows and clears one list, AddTo appends to a list that must already exist,
 * and RemoveEmptyTail drops empty lists at the end.
 */
using System.Collections.Generic;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.CaptureUserControls.Scan_Test_Sequence_Classes
{
    /// <summary>
    /// The values of one variable recorded during a capture, one list per sequence (scan).
    /// </summary>
    public class VariableSequences
    {
        private readonly List<List<double>> sequences = new List<List<double>>();
        private readonly int nScan;

        public VariableSequences(CVariable variable, int nScan = 0)
        {
            Variable = variable;
            this.nScan = nScan;
        }

        public CVariable Variable { get; }

        public int SequenceCount => sequences.Count;

        public List<double> this[int index] => sequences[index];

        public void OnPrepareToScan()
        {
            // All earlier values are discarded; with nScan 0 no list is made ahead of time.
            sequences.Clear();
            for (int i = 0; i < nScan; i++)
                sequences.Add(new List<double>());
        }

        public void PrepareToAddSequence(int index)
        {
            // Grows as needed, so with 2 lists and index 4 it adds 3; the target list is then
            // emptied for reuse.
            while (sequences.Count <= index)
                sequences.Add(new List<double>());
            sequences[index].Clear();
        }

        /// <summary>
        /// An index past the end counts as 0 instead of throwing.
        /// </summary>
        public int Count(int index) => index < sequences.Count ? sequences[index].Count : 0;

        /// <summary>
        /// The index must already exist, through OnPrepareToScan or PrepareToAddSequence; otherwise
        /// the list indexer throws.
        /// </summary>
        public void AddTo(double value, int index) => sequences[index].Add(value);

        public void RemoveEmptyTail()
        {
            // Only trailing empty lists go, so empty lists between filled ones keep their indices.
            while (sequences.Count > 0 && sequences[sequences.Count - 1].Count == 0)
                sequences.RemoveAt(sequences.Count - 1);
        }
    }
}
