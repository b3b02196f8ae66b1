/*
 * Turns one foot contact window into a support that carries the spatio-temporal gait parameters of
 * that contact. The parameters live in one nullable array indexed by SupportParameters and
 * allocated on first access; every named parameter property reads or writes a slot of it.
 * ComputeSpatioTemporalParameters fills the array from this contact and its neighbours: the next
 * contact of the same foot and the previous and next contacts of the other foot. Supports compare
 * by the start time of their contact. A contact window converts implicitly into a support on the
 * window's side.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using static Ralralin.DocClasses.Event;
using static Ralralin.DocClasses.Mathematics;

namespace Ralralin.DocClasses.Gait
{
    public partial class FootSupport : System.IComparable<FootSupport>
    {
        /// <summary>
        /// Contact the support was built from. S, P, IdentMode, MinAbsTime, MaxAbsTime and the
        /// parameter computation read it live, so it must be set before any of them is used.
        /// </summary>
        public FootContactWindow FootContact;
        public Side Side;
        /// <summary>
        /// Allocated lazily by Parameters; AverageSupport assigns its own array here directly.
        /// </summary>
        protected double?[] parameters;

        /// <summary>
        /// Leaves FootContact null, so the members that read the contact fail until it is assigned.
        /// </summary>
        public FootSupport() : base()
        {
        }
        /// <summary>
        /// Name, Start and TerminalStanceStart are copied from the window once, here. Later edits
        /// to the window show through S but not through Start.
        /// </summary>
        public FootSupport(FootContactWindow footContact, Side side) : base()
        {
            FootContact = footContact;
            Side = side;
            Name = footContact.Name;
            Start = footContact.start;
            TerminalStanceStart = footContact.terminalStanceStart;
        }

        /// <summary>
        /// A support made from one contact window, on the window's side.
        /// </summary>
        public FootSupport(FootContactWindow footContact) : this(footContact, footContact.Side)
        {
        }

        /// <summary>
        /// Lets a FootContactWindow be passed where a FootSupport is expected; each conversion
        /// creates a new support with its own parameter array.
        /// </summary>
        public static implicit operator FootSupport(FootContactWindow footContact) => new FootSupport(footContact);

        /// <summary>
        /// Foot corners as drawn on the walkway: the right foot's corners come before Left, the left foot's after it.
        /// </summary>
        public enum Position
        {
            OFCR,
            IFCR,
            IBCR,
            OBCR,
            /// <summary>
            /// Left sits between the two groups, so right-foot corners have values 0 to 3 and
            /// left-foot corners 5 to 8.
            /// </summary>
            Left,
            OFCL,
            IFCL,
            IBCL,
            OBCL,
        }

        /// <summary>
        /// Null until set, which lets Corner follow the side.
        /// </summary>
        private Position? corner;
        /// <summary>
        /// Corner the support is drawn from: the outer front corner of its foot unless set.
        /// </summary>
        public Position Corner { get => corner ?? (Side == Side.Left ? Position.OFCL : Position.OFCR); set => corner = value; }

        /// <summary>
        /// Start time of the support.
        /// </summary>
        public double S => FootContact.start;

        /// <summary>
        /// Position of the support (position of the foot at mid-contact).
        /// </summary>
        public SPoint3D P => FootContact.PositionAtMidTime;

        /// <summary>
        /// Index of the walk (series of supports) the support belongs to.
        /// </summary>
        public int TravelIdx { get; set; }

        /// <summary>
        /// Next support of the series.
        /// </summary>
        public FootSupport Next { get; set; }

        public bool IdentMode => FootContact.IdentMode;

        /// <summary>
        /// Same value as the Side field, under another name.
        /// </summary>
        public Side ContactSide => Side;

        /// <summary>
        /// Contact start and end as stored on the window, read at each call.
        /// </summary>
        public double MinAbsTime => FootContact.start;

        public double MaxAbsTime => FootContact.end;

        /// <summary>
        /// Supports sort by start time.
        /// </summary>
        public int CompareTo(FootSupport other) => S.CompareTo(other.S);

        public string Name { get; set; }
        /// <summary>
        /// Copies taken at construction; setting them later does not touch the contact window.
        /// </summary>
        public double Start { get; set; }
        public double TerminalStanceStart { get; set; }
        /// <summary>
        /// Allocated on first read with one slot per SupportParameters member, all null. Every
        /// accessor below indexes it by enum value, which must stay below that member count.
        /// </summary>
        public double?[] Parameters
        {
            get
            {
                if (parameters == null)
                    parameters = new double?[typeof(SupportParameters).GetEnumValues().Length];
                return parameters;
            }
        }

        /// <summary>
        /// Every parameter property goes through Parameters, so the first get or set allocates the
        /// array; a slot stays null until something sets it.
        /// </summary>
        public double? Stance
        {
            get => Parameters[(int)SupportParameters.Stance];
            set => Parameters[(int)SupportParameters.Stance] = value;
        }
        public double? Swing
        {
            get => Parameters[(int)SupportParameters.Swing];
            set => Parameters[(int)SupportParameters.Swing] = value;
        }
        public double? SingleSupport
        {
            get => Parameters[(int)SupportParameters.SingleSupport];
            set => Parameters[(int)SupportParameters.SingleSupport] = value;
        }
        public double? DoubleSupport
        {
            get => Parameters[(int)SupportParameters.DoubleSupport];
            set => Parameters[(int)SupportParameters.DoubleSupport] = value;
        }
        public double? StancePc
        {
            get => Parameters[(int)SupportParameters.StancePc];
            set => Parameters[(int)SupportParameters.StancePc] = value;
        }
        public double? SwingPc
        {
            get => Parameters[(int)SupportParameters.SwingPc];
            set => Parameters[(int)SupportParameters.SwingPc] = value;
        }
        public double? SingleSupportPc
        {
            get => Parameters[(int)SupportParameters.SingleSupportPc];
            set => Parameters[(int)SupportParameters.SingleSupportPc] = value;
        }
        public double? DoubleSupportPc
        {
            get => Parameters[(int)SupportParameters.DoubleSupportPc];
            set => Parameters[(int)SupportParameters.DoubleSupportPc] = value;
        }
        public double? TerminalStance
        {
            get => Parameters[(int)SupportParameters.TerminalStance];
            set => Parameters[(int)SupportParameters.TerminalStance] = value;
        }
        public double? TerminalStancePc
        {
            get => Parameters[(int)SupportParameters.TerminalStancePc];
            set => Parameters[(int)SupportParameters.TerminalStancePc] = value;
        }
        public double? StepLength
        {
            get => Parameters[(int)SupportParameters.StepLength];
            set => Parameters[(int)SupportParameters.StepLength] = value;
        }
        public double? StepLengthN
        {
            get => Parameters[(int)SupportParameters.StepLengthN];
            set => Parameters[(int)SupportParameters.StepLengthN] = value;
        }
        public double? StrideLength
        {
            get => Parameters[(int)SupportParameters.StrideLength];
            set => Parameters[(int)SupportParameters.StrideLength] = value;
        }
        public double? StrideLengthN
        {
            get => Parameters[(int)SupportParameters.StrideLengthN];
            set => Parameters[(int)SupportParameters.StrideLengthN] = value;
        }
        public double? Step
        {
            get => Parameters[(int)SupportParameters.Step];
            set => Parameters[(int)SupportParameters.Step] = value;
        }
        public double? StepFreq
        {
            get => Parameters[(int)SupportParameters.StepFreq];
            set => Parameters[(int)SupportParameters.StepFreq] = value;
        }
        public double? StepSpeed
        {
            get => Parameters[(int)SupportParameters.StepSpeed];
            set => Parameters[(int)SupportParameters.StepSpeed] = value;
        }
        public double? StepSpeedN
        {
            get => Parameters[(int)SupportParameters.StepSpeedN];
            set => Parameters[(int)SupportParameters.StepSpeedN] = value;
        }
        public double? Stride
        {
            get => Parameters[(int)SupportParameters.Stride];
            set => Parameters[(int)SupportParameters.Stride] = value;
        }
        public double? StrideFreq
        {
            get => Parameters[(int)SupportParameters.StrideFreq];
            set => Parameters[(int)SupportParameters.StrideFreq] = value;
        }
        public double? StrideSpeed
        {
            get => Parameters[(int)SupportParameters.StrideSpeed];
            set => Parameters[(int)SupportParameters.StrideSpeed] = value;
        }
        public double? StrideSpeedN
        {
            get => Parameters[(int)SupportParameters.StrideSpeedN];
            set => Parameters[(int)SupportParameters.StrideSpeedN] = value;
        }
        public double? OpenFootAngle
        {
            get => Parameters[(int)SupportParameters.OpenFootAngle];
            set => Parameters[(int)SupportParameters.OpenFootAngle] = value;
        }

        /// <summary>
        /// Calcul les paramètres spatio-temporels de la marche associés à un appui.
        /// </summary>
        /// <param name="nextSameSideSupport">Appui suivant du même coté</param>
        /// <param name="previousOppSideSupport">Appui opposé précédent</param>
        /// <param name="nextOppSideSupport">Appui sopposé suivant</param>
        /// <param name="legLength">Longueur de la jambe du sujet (en mm)</param>
        /// <param name="stepsStridesFromDistance">Indique si les longueurs de pas et de foulée sont calculées à partir de la distance du déplacement</param>
        /// <param name="usePositionAtMidTime">Indique si les positions de début et de fin utilisées pour calculer les paramètres sont les positions à t_start et t_end ou les positions moyennnes sur 10ms (en général la différence est faible)</param>
        /// <param name="travelAxis">Axe de déplacement du sujet (2 suivant le vecteur directeur ou 1 suivant les indices)</param>
        public void ComputeSpatioTemporalParameters(FootSupport nextSameSideSupport, FootSupport previousOppSideSupport, FootSupport nextOppSideSupport, float legLength, bool stepsStridesFromDistance = false, bool usePositionAtMidTime = true, int travelAxis = 1)
        {
            // Contact duration; it is also the denominator of TerminalStancePc.
            var dur = FootContact.Duration;

            // This support's reference point is the contact's position at mid-time, or its start
            // position when usePositionAtMidTime is false. The next same-side support is read the
            // same way and gives null when there is none.
            SPoint3D supportPosition0 = usePositionAtMidTime ? FootContact.PositionAtMidTime : FootContact.StartPosition;
            SPoint3D? followingSupportPosition0 = usePositionAtMidTime ? nextSameSideSupport?.FootContact.PositionAtMidTime : nextSameSideSupport?.FootContact.StartPosition;
            // travelAxis 1 keeps only X and any other value keeps only Z, so distances are taken
            // between points with the other coordinates zeroed. For example, X values 1.20 and
            // 2.50 become (1.20, 0, 0) and (2.50, 0, 0).
            if (travelAxis == 1)
            {
                supportPosition0 = new SPoint3D(supportPosition0.X, 0, 0);
                if (followingSupportPosition0 != null)
                    followingSupportPosition0 = new SPoint3D(followingSupportPosition0.Value.X, 0, 0);
            }
            else
            {
                supportPosition0 = new SPoint3D(0, 0, supportPosition0.Z);
                if (followingSupportPosition0 != null)
                    followingSupportPosition0 = new SPoint3D(0, 0, followingSupportPosition0.Value.Z);
            }

            // With a leg length, the step and stride lengths and the step timings are left null,
            // and Stride runs from this contact's start to the next same-side contact's end.
            // Without one, they are computed and Stride runs end to end.
            if (legLength > 0)
            {
                // Stance equals dur. The swing, single- and double-support slots are cleared here
                // and in the other branch alike.
                Stance = (FootContact.end - FootContact.start);
                Swing = null;
                SingleSupport = null;
                DoubleSupport = null;
                // Ratio of this contact's duration to the next same-side one's, and null when
                // there is no next same-side support; 0.6 s over 0.75 s gives 0.8.
                StancePc = dur / nextSameSideSupport?.FootContact.Duration;
                SwingPc = null;
                SingleSupportPc = null;
                DoubleSupportPc = null;
                // The window returns zero unless its contact opens on a first contact and closes
                // on a toe off, in which case the percentage is 0 as well.
                TerminalStance = FootContact.TerminalStance;
                TerminalStancePc = TerminalStance / dur;

                StepLength = null;
                StepLengthN = null;
                StrideLength = null;
                StrideLengthN = null;

                Step = null;
                StepFreq = null;
                StepSpeed = null;
                StepSpeedN = null;

                // Lifted arithmetic: a missing next same-side support makes Stride null.
                Stride = nextSameSideSupport?.FootContact.end - FootContact.start;
                // A null or non-positive next duration gives null; a duration of 0.5 s gives 2.0.
                StrideFreq = nextSameSideSupport?.FootContact.Duration > 0 ? 1.0 / nextSameSideSupport?.FootContact.Duration : null;
                // Computed only when stepsStridesFromDistance is set: the distance between the two
                // projected positions over the next same-side contact's duration.
                StrideSpeed = (nextSameSideSupport != null && stepsStridesFromDistance && nextSameSideSupport.FootContact.Duration > 0) ? (double?)(Distance(supportPosition0, followingSupportPosition0) / nextSameSideSupport.FootContact.Duration) : null;
                // Leg length is converted from millimetres to metres, so 1.2 with a leg of 800 mm
                // gives 1.2 / 0.8 = 1.5; a null StrideSpeed stays null.
                StrideSpeedN = StrideSpeed / (legLength / 1000.0);

                OpenFootAngle = null;
            }
            else
            {
                Stance = (FootContact.end - FootContact.start);
                Swing = null;
                SingleSupport = null;
                DoubleSupport = null;
                StancePc = dur / nextSameSideSupport?.FootContact.Duration;
                SwingPc = null;
                SingleSupportPc = null;
                DoubleSupportPc = null;
                TerminalStance = FootContact.TerminalStance;
                TerminalStancePc = TerminalStance / dur;

                // The previous opposite support's start position gets the same axis projection
                // as supportPosition0.
                SPoint3D? previousOppSidePosition0 = previousOppSideSupport?.FootContact.StartPosition;
                if (previousOppSidePosition0 != null)
                    previousOppSidePosition0 = travelAxis == 1 ? new SPoint3D(previousOppSidePosition0.Value.X, 0, 0) : new SPoint3D(0, 0, previousOppSidePosition0.Value.Z);
                // Measured from this support's chosen position (mid-time or start, as
                // usePositionAtMidTime says) to the previous opposite contact's start position,
                // which is always the start.
                StepLength = previousOppSideSupport != null ? (double?)Distance(supportPosition0, previousOppSidePosition0) : null;
                StepLengthN = null;
                StrideLength = nextSameSideSupport != null ? (double?)Distance(supportPosition0, followingSupportPosition0) : null;
                StrideLengthN = null;

                // End-to-end time from this contact to the next opposite one; null when there is
                // none.
                Step = nextOppSideSupport?.FootContact.end - FootContact.end;
                // The frequency uses the next opposite contact's duration, while StepSpeed below
                // divides by the previous opposite contact's duration.
                StepFreq = nextOppSideSupport?.FootContact.Duration > 0 ? 1.0 / nextOppSideSupport?.FootContact.Duration : null;
                StepSpeed = (previousOppSideSupport != null && stepsStridesFromDistance && previousOppSideSupport.FootContact.Duration > 0) ? (double?)(Distance(supportPosition0, previousOppSidePosition0) / previousOppSideSupport.FootContact.Duration) : null;
                // Without a leg length there is nothing to normalise by, as for the lengths.
                StepSpeedN = null;

                // Contacts ending at 1.8 s and 2.9 s give 1.1 s; without a next same-side support
                // Stride is null.
                Stride = nextSameSideSupport != null ? (double?)(nextSameSideSupport.FootContact.end - FootContact.end) : null;
                StrideFreq = nextSameSideSupport?.FootContact.Duration > 0 ? 1.0 / nextSameSideSupport?.FootContact.Duration : null;
                // Same rule as StrideSpeed in the leg-length branch, but its normalised value
                // stays null here.
                StrideSpeed = (nextSameSideSupport != null && stepsStridesFromDistance && nextSameSideSupport.FootContact.Duration > 0) ? (double?)(Distance(supportPosition0, followingSupportPosition0) / nextSameSideSupport.FootContact.Duration) : null;
                StrideSpeedN = null;
            }
        }

    }
}
