/*
 * Holds two value types of settings. VarGenParam carries a derivation order, two integers named
 * degre and mu, a curve colour and Y-axis bounds. TableMode carries options for exporting data.
 * Their shorter constructors fill in defaults and leave the remaining fields at zero, false or
 * null.
 */
using System;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using System.Xml.Serialization;
using System.Drawing;



namespace Ralralin.DocClasses.Variable_Classes
{
    #region (Double,Int,Color),(Double,Int)
    public struct VarGenParam
    {
        private DerivationOrders mVarType;

        public int degre;
        public int mu;

        public System.Drawing.Color CurveColor;

        public double YMinimum;
        public double YMaximum;
        public double YGraduation;

        /// <summary>
        /// Every overload chains to the four-argument constructor. A missing derivation order
        /// becomes kValeur and a missing colour becomes Black.
        /// </summary>
        public VarGenParam(int aDegre, int aMu, System.Drawing.Color aColor) : this(DerivationOrders.kValeur, aDegre, aMu, aColor)
        {
        }
        /// <summary>
        /// The call to this() zeroes every field first, so YMinimum, YMaximum and YGraduation start
        /// at 0 whichever constructor is used.
        /// </summary>
        public VarGenParam(DerivationOrders aVva, int aDegre, int aMu, System.Drawing.Color aColor) : this()
        {
            mVarType = aVva;
            degre = aDegre;
            mu = aMu;
            CurveColor = aColor;
        }
        public VarGenParam(int aDegre, int aMu) : this(DerivationOrders.kValeur, aDegre, aMu, System.Drawing.Color.Black)
        {
        }
        public VarGenParam(DerivationOrders aVva, int aDegre, int aMu) : this(aVva, aDegre, aMu, System.Drawing.Color.Black)
        {
        }
    }
    #endregion 

    #region "Structure TableMode"
    /// <summary>
    /// Class TableMode
    /// utilisé pour l'exportation des donnée d'un fichier SAGA vers Excel
    /// </summary>
    public struct TableMode
    {
        public  bool  LargeHeader;
        public bool AllDataWanted;
        public Boolean TimeWanted;
        public bool EmptyString;
        public bool SkipEmptyLines;
        public char DecimalChar;
        public int precision;
        public string ReplacementString;

        
        /// <summary>
        /// Only AllDataWanted, TimeWanted and EmptyString follow defaultValue. LargeHeader and
        /// SkipEmptyLines stay false, the decimal character is '.' and precision is six.
        /// </summary>
        public TableMode(bool defaultValue) : this()
        {
            AllDataWanted = defaultValue;
            TimeWanted = defaultValue;
            EmptyString = defaultValue;
            DecimalChar = '.';
            precision = 6;
            ReplacementString = "";
        }
        



        /// <summary>
        /// Returns the settings of TableMode(true), so the three flags set by that constructor are
        /// on.
        /// </summary>
        static public TableMode GetFromPref()
        {
            TableMode aResult=new TableMode(true);
            return aResult;
        }


    }
    #endregion

}
