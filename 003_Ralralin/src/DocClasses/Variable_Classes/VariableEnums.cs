/*
 * Enums and constant holders for variables cover derivation order, displacement plane, envelope
 * mode, axis scale settings, variable type codes, Euler indices, and operations on or between
 * variables. IWlChannelVar reports how much data a wireless channel variable has received and
 * whether any was lost.
 */
namespace Ralralin.DocClasses.Variable_Classes
{
    public enum DerivationOrders
    {
        /// <summary>
        /// kSomme is -1, so the names from kValeur onward take 0 to 3.
        /// </summary>
        kSomme = -1,
        kValeur,
        kVitesse,
        kAccelere,
        kDerive3,
    }

    public enum DisplacementIn
    {
        _3D,
        XOY_plan,
        XOZ_plan,
        YOZ_plan,
    }

    public enum EnvelopModes
    {
        None,
        Upper,
        Lower,
    }

    public interface IWlChannelVar
    {
        /// <summary>
        /// GetDataCountReceivedBetween takes an older and a newer index, for instance two readings
        /// of FirstFreeFBDataIdx taken at different moments.
        /// </summary>
        int FirstFreeFBDataIdx { get; }
        int GetDataCountReceivedBetween(int oldIndex, int newIndex);
        bool DataLost { get; }
    }

    public enum VarAre
    {
        k2Dand3D,
        kOnly2D,
        kOnlyAD,
        kOnly3D,
    }

    public struct VarGenConst
    {
        /// <summary>
        /// Bit values let several choices share one int: axes are 1, 2 and 4, so X with Z is 1 | 4
        /// = 5, unlike kFP where axes are indices 0 to 2. The valeur, vitesse, acceler set and the
        /// force, moment, cof set reuse 1, 2 and 4, so a mask is read according to the set that
        /// built it. order_XYZ and order_XvXaX are plain codes 0 and 1, not bits.
        /// </summary>
        public const int nothing = 0;
        public const int axeX = 1;
        public const int axeY = 2;
        public const int axeZ = 4;
        public const int valeur = 1;
        public const int vitesse = 2;
        public const int acceler = 4;
        public const int force = 1;
        public const int moment = 2;
        public const int cof = 4;
        public const int order_XYZ = 0;
        public const int order_XvXaX = 1;
    }

    public struct VarScale
    {
        /// <summary>
        /// A value struct, so copying a VarScale copies every field, and changing the copy leaves
        /// the original unchanged.
        /// </summary>
        public bool YAutomatic;
        public double YMinimum;
        public double YMaximum;
        public double YGraduation;
        public short XCrossMethod;
        public double XCrossYAt;
    }

    public struct VarTimeScale
    {
        public bool XAutomatic;
        public int XGraduation;
        public short YCrossMethod;
        public double YCrossXAt;
    }

    public enum VariableTypes
    {
        /// <summary>
        /// kCOOR3D is 1 and the codes climb by one up to kLastEditableVarType at 31. kIMPORTEDVAR2
        /// jumps to 101 and kPressureSum follows at 102, so no name has 0 or 32 to 100.
        /// </summary>
        kCOOR3D = 1,
        kANG2V,
        kANG1P,
        kCOOR2D,
        kDISTANCE,
        kPOSITION,
        kANALOG,
        kFORCE,
        kMOMENT,
        kAPPLIC,
        kEULER,
        kV_ROT_A,
        kANGP2,
        kANGAXE,
        kEULERPARAM,
        kEULERSPEED,
        kTWOVARCOMBI,
        kBLUECHANNEL,
        kIMPORTEDVAR,
        kDynAngle2D3Pts,
        kDynAngle2DH,
        kDynAngle2DV,
        kMicrostrainChannel,
        kEventVar,
        kWlChannel,
        kWlInertial,
        kInheritedVar,
        kWlInterSensorOrVar,
        kWlInter3DPartOrVar,
        kWl3DPartDataVar,
        kLastEditableVarType,
        kIMPORTEDVAR2 = 101,
        kPressureSum,
    }

    public struct kEulerAngle
    {
        /// <summary>
        /// Indices 0 to 2 for the three Euler angles and, in kEulerParam, 0 to 3 for the four Euler
        /// parameters, both as short.
        /// </summary>
        public const short phi = 0;
        public const short teta = 1;
        public const short psi = 2;
    }

    public struct kEulerParam
    {
        public const short e0 = 0;
        public const short e1 = 1;
        public const short e2 = 2;
        public const short e3 = 3;
    }

    /// <summary>
    /// Backed by short, so the value fits a 16-bit field; Sum is 0, Diff 1, Mult 2 and Ratio 3.
    /// </summary>
    public enum kInterVarOp : short
    {
        Sum,
        Diff,
        Mult,
        Ratio,
    }

    public enum kOpOnVar : short
    {
        /// <summary>
        /// Equal is 0, so an unset kOpOnVar field reads as Equal.
        /// </summary>
        Equal,
        Neg,
        Absolute,
        Square,
        Cube,
        SquareRoot,
        CubicRoot,
        Sinus,
        Cosinus,
        Tangent,
        ArcSinus,
        ArcCosinus,
        ArcTangent,
        Logarithm,
        Logarithm10,
        Exponential,
        Inverse,
    }

    public enum kTransformOp : short
    {
        /// <summary>
        /// None is 0, so a fresh field of this type reads as None.
        /// </summary>
        None,
        ThresoldUp,
        ThresoldDown,
        ThresoldUpDown,
        SatureUpDown,
        Binaire,
        BooleanWind,
        Discrete,
        Integral,
        DblIntegral,
        CadenceUp,
        CadenceDown,
    }
}

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// Units of the angle variables (AngleUnit).
    /// </summary>
    public enum AngleTypes : short
    {
        /// <summary>
        /// dg is 0, so an unset AngleTypes value reads as dg.
        /// </summary>
        dg,
        rad,
        grad,
    }
}
