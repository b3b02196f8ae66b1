/*
 * Holds one foot-support record for a side: a side, a name, an order index, a set of nullable
 * timing, percentage, step, stride and angle values, and a link to a FootContact. Each property
 * reads or writes its own private field with no checks or derived updates. The one computed value
 * is MiddleStanceTime, which is excluded from mapping and built from Start and Stance. An instance
 * comes from either a parameterless path that leaves every field at its default or a side-and-test
 * path that sets Side and then adds the new row to that test's FootSupports collection.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

// ReSharper disable UseObjectOrCollectionInitializer
// ReSharper disable HeuristicUnreachableCode
// ReSharper disable PossibleMultipleEnumeration

namespace Ralralin.DB
{
    public partial class FootSupport
    {
        /// <summary>
        /// Key value; only this class or a subclass can assign it, through the protected
        /// FootSupportId setter.
        /// </summary>
        private int footSupportId;
        private int? orderIndex;
        private Side side;
        private string name;
        private double? start;
        private double? terminalStanceStart;
        private double? stance;
        private double? swing;
        private double? singleSupport;
        private double? doubleSupport;
        private double? terminalStance;
        private double? stancePc;
        private double? swingPc;
        private double? singleSupportPc;
        private double? doubleSupportPc;
        private double? terminalStancePc;
        private double? stepLength;
        private double? stepLengthN;
        private double? strideLength;
        private double? strideLengthN;
        private double? step;
        private double? stepFreq;
        private double? stepSpeed;
        private double? stepSpeedN;
        private double? stride;
        private double? strideFreq;
        private double? strideSpeed;
        private double? strideSpeedN;
        private double? openFootAngle;
        private FootContact footContact;

        #region MiddleStanceTime

        /// <summary>
        /// Marked NotMapped, so it has no backing column and is recomputed on every read from the
        /// current Start and Stance.
        /// </summary>
        [NotMapped] public double MiddleStanceTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A null Start or Stance counts as zero rather than making the result null: Start
                // 1.2 and Stance 0.6 give 1.2 + 0.3 = 1.5, Start null and Stance 0.6 give 0.3, and
                // both null give 0.
                return (Start ?? 0) + (Stance ?? 0) / 2;
            }
        }

        #endregion

        /// <summary>
        /// Leaves every field at its default: Side holds the enum's default value, FootContact is
        /// null and all the doubles are null. Being protected, it is reachable from outside only
        /// through CreateFootSupportUnsafe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected FootSupport()
        {
        }

        /// <summary>
        /// Returns a row with no chosen side and no link to any test, so a caller that needs either
        /// must set Side and attach the row itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FootSupport CreateFootSupportUnsafe()
        {
            return new FootSupport();
        }

        /// <summary>
        /// Side is assigned before the row is added, so the collection never holds this instance
        /// without its side set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FootSupport(Side side, Test _test0)
        {
            Side = side;
            // If the test or its FootSupports collection is null, the row is simply not attached
            // and no exception is raised.
            _test0?.FootSupports?.Add(this);
        }

        /// <summary>
        /// Forwards to the public constructor unchanged, so the same null handling for the test
        /// applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FootSupport Create(Side side, Test _test0)
        {
            return new FootSupport(side, _test0);
        }

        [Key] [Required] public int FootSupportId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => footSupportId;
            // The protected setter keeps outside code from assigning the key.
            [MethodImpl(MethodImplOptions.NoInlining)] protected set => footSupportId = value;
        }

        /// <summary>The test these rows belong to (the key of Test.FootSupports).</summary>
        public int? TestId { get; set; }

        /// <summary>
        /// Nullable and free-form; nothing in this class assigns it, sorts by it or checks it for
        /// duplicates.
        /// </summary>
        public int? OrderIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => orderIndex;
            [MethodImpl(MethodImplOptions.NoInlining)] set => orderIndex = value;
        }

        /// <summary>
        /// Required is checked against the stored enum value, which is never null, so a row from
        /// CreateFootSupportUnsafe still carries the enum's default here.
        /// </summary>
        [Required]
        public Side Side
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => side;
            [MethodImpl(MethodImplOptions.NoInlining)] set => side = value;
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => name;
            [MethodImpl(MethodImplOptions.NoInlining)] set => name = value;
        }

        /// <summary>
        /// Read together with Stance by MiddleStanceTime; a change to either one changes that
        /// result on its next read.
        /// </summary>
        public double? Start
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => start;
            [MethodImpl(MethodImplOptions.NoInlining)] set => start = value;
        }

        /// <summary>
        /// Stored independently of Start and TerminalStance; nothing here checks that the three
        /// values agree.
        /// </summary>
        public double? TerminalStanceStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => terminalStanceStart;
            [MethodImpl(MethodImplOptions.NoInlining)] set => terminalStanceStart = value;
        }

        public double? Stance
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => stance;
            [MethodImpl(MethodImplOptions.NoInlining)] set => stance = value;
        }

        public double? Swing
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => swing;
            [MethodImpl(MethodImplOptions.NoInlining)] set => swing = value;
        }

        public double? SingleSupport
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => singleSupport;
            [MethodImpl(MethodImplOptions.NoInlining)] set => singleSupport = value;
        }

        public double? DoubleSupport
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => doubleSupport;
            [MethodImpl(MethodImplOptions.NoInlining)] set => doubleSupport = value;
        }

        public double? TerminalStance
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => terminalStance;
            [MethodImpl(MethodImplOptions.NoInlining)] set => terminalStance = value;
        }

        /// <summary>
        /// The Pc values are set separately from Stance, Swing, SingleSupport, DoubleSupport and
        /// TerminalStance, so nothing here keeps a percentage in step with its matching time.
        /// </summary>
        public double? StancePc
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => stancePc;
            [MethodImpl(MethodImplOptions.NoInlining)] set => stancePc = value;
        }

        public double? SwingPc
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => swingPc;
            [MethodImpl(MethodImplOptions.NoInlining)] set => swingPc = value;
        }

        public double? SingleSupportPc
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => singleSupportPc;
            [MethodImpl(MethodImplOptions.NoInlining)] set => singleSupportPc = value;
        }

        public double? DoubleSupportPc
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => doubleSupportPc;
            [MethodImpl(MethodImplOptions.NoInlining)] set => doubleSupportPc = value;
        }

        public double? TerminalStancePc
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => terminalStancePc;
            [MethodImpl(MethodImplOptions.NoInlining)] set => terminalStancePc = value;
        }

        /// <summary>
        /// Step and stride values are plain storage; none is derived from another inside this
        /// class, so a caller that changes one must update the others itself.
        /// </summary>
        public double? StepLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => stepLength;
            [MethodImpl(MethodImplOptions.NoInlining)] set => stepLength = value;
        }

        /// <summary>
        /// The N variants are stored alongside the plain values and are never computed from them
        /// here.
        /// </summary>
        public double? StepLengthN
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => stepLengthN;
            [MethodImpl(MethodImplOptions.NoInlining)] set => stepLengthN = value;
        }

        public double? StrideLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => strideLength;
            [MethodImpl(MethodImplOptions.NoInlining)] set => strideLength = value;
        }

        public double? StrideLengthN
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => strideLengthN;
            [MethodImpl(MethodImplOptions.NoInlining)] set => strideLengthN = value;
        }

        public double? Step
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => step;
            [MethodImpl(MethodImplOptions.NoInlining)] set => step = value;
        }

        public double? StepFreq
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => stepFreq;
            [MethodImpl(MethodImplOptions.NoInlining)] set => stepFreq = value;
        }

        public double? StepSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => stepSpeed;
            [MethodImpl(MethodImplOptions.NoInlining)] set => stepSpeed = value;
        }

        public double? StepSpeedN
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => stepSpeedN;
            [MethodImpl(MethodImplOptions.NoInlining)] set => stepSpeedN = value;
        }

        public double? Stride
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => stride;
            [MethodImpl(MethodImplOptions.NoInlining)] set => stride = value;
        }

        public double? StrideFreq
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => strideFreq;
            [MethodImpl(MethodImplOptions.NoInlining)] set => strideFreq = value;
        }

        public double? StrideSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => strideSpeed;
            [MethodImpl(MethodImplOptions.NoInlining)] set => strideSpeed = value;
        }

        public double? StrideSpeedN
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => strideSpeedN;
            [MethodImpl(MethodImplOptions.NoInlining)] set => strideSpeedN = value;
        }

        /// <summary>
        /// Plain nullable storage with no range check, so any double or null is accepted.
        /// </summary>
        public double? OpenFootAngle
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => openFootAngle;
            [MethodImpl(MethodImplOptions.NoInlining)] set => openFootAngle = value;
        }

        /// <summary>
        /// Virtual, so a subclass can override both accessors; the field stays null until something
        /// assigns it.
        /// </summary>
        public virtual FootContact FootContact
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => footContact;
            [MethodImpl(MethodImplOptions.NoInlining)] set => footContact = value;
        }
    }
}
