/*
 * Computes angle variables from recorded marker data and picks the 360-degree window they are
 * shown in. Angle2DRangeFinder reads marker occurrences from a CData2DAccess and takes an angle
 * from the first valid occurrence. Its FindAngleRange sets AngleMini..AngleMaxi from two markers'
 * angles, and the window's centre is then used to wrap direction angles. CDynAngleVar and its
 * three 2D subclasses build their finder in InitVar, so InitVar must run before Calvar or gam_ang;
 * Calvar then scales each angle and converts it into the chosen unit. CEulerAngVar and
 * CEulerParamVar turn the rotation matrix that SegmentFrame builds from three markers into one
 * Euler angle or one Euler parameter, and CEulerAngSpeedVar differentiates that angle between
 * neighbouring samples.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
	public partial class Angle2DRangeFinder
	{
		/// <summary>
		/// Tables of four [min, max] windows for one, two, three and four quadrants, with widths
		/// 90, 180, 270 and 360; row j of each goes with entry j of the matching parcours table.
		/// They are static, so when ApplyPathRange overwrites row 0 the change is seen by every
		/// finder in the process.
		/// </summary>
		protected static short[,] range1cadran;
		protected static short[,] range2cadran;
		protected static short[,] range3cadran;
		protected static short[,] range4cadran;

		/// <summary>
		/// Quadrant paths written as digit strings; ApplyPathRange looks a path up here to choose a
		/// row, e.g. "23" is entry 1 of parcours2cadran and so selects {90, 270} from range2cadran.
		/// </summary>
		protected static string[] parcours2cadran;
		protected static string[] parcours3cadran;
		protected static string[] parcours4cadran;

		/// <summary>
		/// Gives marker values and per-occurrence statuses; it is whatever the owning variable
		/// passed, which for CDynAngleVar is null when the document or the camera index is missing.
		/// </summary>
		protected CData2DAccess data2DAccess;
		/// <summary>
		/// The two markers FindAngleRange compares; ANG_SG1 is called with each of them in turn.
		/// </summary>
		protected int marker1Num, marker2Num;
		/// <summary>
		/// The display window, always 360 wide once FindAngleRange has run and both 0 before that,
		/// which also gives a centre of 0 for ANG_SG1's wrapping.
		/// </summary>
		private short angleMini, angleMaxi, angleUnit;

		public Angle2DRangeFinder(CData2DAccess data2DAccess, int marker1Num, int marker2Num)
		{
			this.data2DAccess = data2DAccess;
			this.marker1Num = marker1Num;
			this.marker2Num = marker2Num;
		}

		public short AngleMini
		{
			get { return angleMini; }
		}

		public short AngleMaxi
		{
			get { return angleMaxi; }
		}

		/// <summary>
		/// Only stored here; every angle the finder computes stays in degrees, and the owning
		/// variable converts units itself.
		/// </summary>
		public short AngleUnit
		{
			get { return angleUnit; }
			set { angleUnit = value; }
		}

		/// <summary>
		/// Runs once per process and fills the shared tables that ApplyPathRange later edits in
		/// place.
		/// </summary>
		static Angle2DRangeFinder()
		{
			range1cadran = new short[,] {
				{ 0, 90 },
				{ 90, 180 },
				{ -180, -90 },
				{ -90, 0 }
			};

			range2cadran = new short[,] {
				{ 0, 180 },
				{ 90, 270 },
				{ -180, 0 },
				{ -90, 90 }
			};

			range3cadran = new short[,] {
				{ 0, 270 },
				{ -270, 0 },
				{ -180, 90 },
				{ -90, 180 }
			};

			range4cadran = new short[,] {
				{ 0, 360 },
				{ -270, 90 },
				{ -180, 180 },
				{ -90, 270 }
			};

			parcours2cadran = new string[] { "12", "23", "34", "14" };
			parcours3cadran = new string[] { "123", "234", "134", "124" };
			parcours4cadran = new string[] { "1234", "2341", "3412", "4123" };
		}

		/// <summary>
		/// Find the positions for yhe angles keeping a wide space withour overlap
		/// These positions may be modified , so they are saved into a stream
		/// </summary>
		public void FindAngleRange()
		{
      double AngleValueOfM1, AngleValueOfM2, diffAngle;

      //init range to 360
      short NEW_ANGLE_MIN = -180;
      // The full window -180..180 is set before either angle is read, so a marker with no valid
      // occurrence leaves this default in place, and the angle calls below wrap around centre 0.
      angleMini = NEW_ANGLE_MIN;
      angleMaxi = (short)(angleMini + 360);

      // Either marker failing ends the search with the default window; marker2 is not read at all
      // when marker1 fails, because || stops at the first true operand.
      if (!ComputeAngle(marker1Num, out AngleValueOfM1)
        || !ComputeAngle(marker2Num, out AngleValueOfM2))
        return;

      //Arange de façon a avoir la différence entre les deux positions angulaires la plus grande, au millieu du nouveau range.		
      //1er marqueur au milieu de l'axe
      diffAngle = AngleValueOfM1 - AngleValueOfM2;
      // Brings the two angles within half a turn of each other by adding a turn to the lower one;
      // for inputs 350 and 10 the difference 340 is above 180, so the second becomes 370.
      if (diffAngle > 180)
        AngleValueOfM2 += 360;
      else if (diffAngle < -180)
        AngleValueOfM1 += 360;

      //tous les deux du meme cote de l'axe. Voir si il faut modifier l'echelle
      if (Math.Abs(AngleValueOfM1 - AngleValueOfM2) < 120) // départage des cas les plus défavorables pour ordre des marqueur 12 34, limite de 120
      {
        // Midpoint minus half a turn; only a positive value moves the window, which then becomes
        // [midpoint - 360, midpoint]. Continuing 350 and 370: their gap of 20 is under 120, the
        // midpoint is 360, avgAngle is 180 and the window becomes 0..360. The short cast drops any
        // fraction.
        double avgAngle = (AngleValueOfM1 + AngleValueOfM2) / 2 - 180;
        if (avgAngle > 0)
          NEW_ANGLE_MIN = (short)(NEW_ANGLE_MIN + avgAngle);
        angleMini = NEW_ANGLE_MIN;
        angleMaxi = (short)(angleMini + 360);
      }
    }

    /// <summary>
    /// Returns ANG_SG1's third output, the triangle angle in degrees, and discards the direction
    /// angle; gives false with NaN when none of the marker's occurrences is Valid.
    /// </summary>
    public bool ComputeAngle(int Im, out double valeur)
    {
        return ANG_SG1(Im, out _, out valeur);
    }

    /// <summary>
    /// Maps 0 to 'a', 1 to 'b' and so on, e.g. 3 gives 'd'.
    /// </summary>
    private char ToLetter(int index)
    {
      return (char)(index + 'a');
    }
    private void AppendLetter(StringBuilder text, char letter)
    {
      text.Append(letter);
    }
    /// <summary>
    /// Puts the character before the last one, so "12" becomes "102"; an empty builder makes Insert
    /// throw because the position is -1.
    /// </summary>
    private void InsertZero(StringBuilder text)
    {
      text.Insert(text.Length - 1, (char)('0'));
    }
    /// <summary>
    /// Same as InsertZero but with '1': "12" becomes "112".
    /// </summary>
    private void InsertOne(StringBuilder text)
    {
      text.Insert(text.Length - 1, (char)('1'));
    }
    private void ApplyPathRange(string[] paths, short[,] ranges, StringBuilder path)
    {
      // Pads the path to four characters, each added one being the letter of the digit before it
      // ('3' gives 'd'), so "123" becomes "123d"; an empty path throws on path[i - 1].
      for (int i = path.Length; i < 4; i++)
        AppendLetter(path, ToLetter(path[i - 1] - '0'));
      // When the padded text equals entry j of paths, row j of ranges goes into row 0 of
      // range1cadran, and row 0 of the other three tables becomes that pair shifted by 90, 180 and
      // 270.
      for (int j = 0; j < 4; j++)
        if (paths[j] == path.ToString())
        {
          // The shifted copies stay within short range: the widest pair, {0, 360}, becomes {270,
          // 630}.
          range1cadran[0, 1] = ranges[j, 1];
          range1cadran[0, 0] = ranges[j, 0];

          range2cadran[0, 0] = (short)(range1cadran[0, 0] + 90);
          range2cadran[0, 1] = (short)(range1cadran[0, 1] + 90);

          range3cadran[0, 1] = (short)(range1cadran[0, 1] + 180);
          range3cadran[0, 0] = (short)(range1cadran[0, 0] + 180);


          range4cadran[0, 1] = (short)(range1cadran[0, 1] + 270);
          range4cadran[0, 0] = (short)(range1cadran[0, 0] + 270);
        }
    }

    /// <summary>
    /// Squared Euclidean distance over the first three components, evaluated in float and widened
    /// on return; e.g. (0,0,0) and (1,2,2) give 9. Both arrays need at least three elements.
    /// </summary>
    private double SquaredDistance(float[] first, float[] second)
    {
      return ((((((second)[0] - (first)[0]) * ((second)[0] - (first)[0])) + (((second)[1] - (first)[1]) * ((second)[1] - (first)[1]))) + (((second)[2] - (first)[2]) * ((second)[2] - (first)[2]))));
    }
    private double RadToDeg(double radians)
    {
      // Converts radians to degrees: Atan(1) is pi/4, so radians * 45 / (pi/4) equals radians *
      // 180 / pi. For example pi/2 gives 90.
      return ((radians * 45) / Math.Atan(1));
    }
    /// <summary>
    /// Compute the angle of segment pt1-pt2
    /// </summary>
    protected virtual bool ANG_SG1(int Im, out double valeur1, out double valeur)
    {
      // Both outputs start as NaN, so a marker with no Valid occurrence reports false and NaN.
      // Occurrences 0 to 2 are tried in order and the first Valid one decides the result; each
      // occurrence takes six values in A, a first point at oc*6..oc*6+2 and a second at
      // oc*6+3..oc*6+5.
      valeur1 = valeur = double.NaN;
      // marker stays 0, so marks2 is the origin and the triangle is first point, second point,
      // origin.
      double marker = 0;
      float[] marks = new float[3];
      float[] marks1 = new float[3];
      float[] marks2 = new float[3];

      // Squared lengths of the triangle's three sides.
      float[] V = new float[3];

      var A = this.data2DAccess.GetMarkerValueArray(Im);

      for (int oc = 0; oc < 3; ++oc)
      {
        AcqTimeStatus ts = data2DAccess.GetMarkerStatus(Im, oc);
        if (ts.Timestatus == EStatus.Valid)
        {
          for (int j = 0; j < 3; j++)
          {
            marks[j] = A[oc * 6 + j];
            marks1[j] = A[oc * 6 + 3 + j];
            marks2[j] = (float)marker;
          }

          V[0] = (float)SquaredDistance(marks, marks1);
          V[1] = (float)SquaredDistance(marks, marks2);
          V[2] = (float)SquaredDistance(marks1, marks2);

          // Sorts the squared sides ascending so V[2] is the longest, and the angle below is the
          // one opposite it, the largest in the triangle.
          for (int k = 0; k < 3; k++)
            for (int l = k + 1; l < 3; l++)
              if (V[k] > V[l])
              {
                float temp = V[l];
                V[l] = V[k];
                V[k] = temp;
              }
          // Law of cosines on squared sides: for points (1,0,0), (0,1,0) and the origin the sides
          // are 2, 1, 1, sorted 1, 1, 2, so COS is 0 and valeur is 90. A zero side, such as
          // coincident points, gives a zero denominator and a NaN valeur while the method still
          // returns true.
          double COS = (V[0] + V[1] - V[2]) / (2 * Math.Sqrt(V[0] * V[1]));
          valeur = RadToDeg(Math.Acos(COS));

          // Direction of the vector from the second point to the first in the x-y plane, then
          // converted to degrees; e.g. first (0,1) and second (0,0) give atan2(1, 0), which is 90.
          valeur1 = Math.Atan2(
            A[oc * 6 + 1] - A[oc * 6 + 4],
            A[oc * 6 + 0] - A[oc * 6 + 3]);
          valeur1 = RadToDeg(valeur1);
          // Centre of the current window: 0 for the default -180..180, so the direction is wrapped
          // into [-180, 180].
          double thetaPI = ((double)(angleMini + angleMaxi)) / 2;
          valeur1 = decide(valeur1, thetaPI);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Writes pt1 - pt2 into the first two cells of V, which must hold at least two; e.g. (5,3) and
    /// (2,1) give (3,2).
    /// </summary>
    protected virtual void CVECT(Point pt1, Point pt2, float[] V)
    {
      float[] aux = new float[2];
      aux[0] = pt1.X - pt2.X;
      aux[1] = pt1.Y - pt2.Y;
      V[0] = aux[0];
      V[1] = aux[1];
    }
    /// <summary>
    /// The base version writes nothing to V2 and reports false; the three subclasses override it.
    /// </summary>
    protected virtual bool CVECT_2(Point pt1, int Im, float[] V2)
    {
      return false;
    }
    /// <summary>
    /// Wraps an angle in degrees into [center - 180, center + 180] by whole turns. Above the
    /// window, the count of excess turns is truncated and one more turn is removed: 400 with centre
    /// 0 gives 220 / 360, truncated to 0, plus 1, so 40. Below it, -200 gives 160 through the
    /// zero-count branch, and -600 gives 420 / 360 = 1, plus 1, so -600 + 720 = 120.
    /// </summary>
    protected virtual double decide(double angle, double center)
    {
      if (angle < 180 + center && angle >= -180 + center)
        return angle;

      if (angle == 180 + center)
        return angle;

      if (angle > 180 + center)
      {
        double x = angle - ((int)((angle - 180 - center) / 360) + 1) * 360.0;
        return x;
      }
      else
      {
        if ((int)((-180 + center - angle) / 360) == 0)
          return angle + 360;
        return angle + ((int)((-180 + center - angle) / 360) + 1) * 360.0;
      }
    }

  }

  /// <summary>
  /// Angle du segment using 3 markers in the plan of the recorded space
  /// </summary>
	public partial class Angle2D3PtsRangeFinder: Angle2DRangeFinder
  {
    private int marker3Num;
    /// <summary>
    /// Cumpute the angle of the vector pt1-pt2
    /// </summary>
    protected override bool CVECT_2(Point pt1, int Im, float[] V2)
    {
      // Takes the first occurrence of marker Im whose status passes the test below and writes the
      // vector from pt1 to that occurrence's first point (x, y) into V2; returns false, with V2
      // untouched, when no occurrence qualifies. E.g. pt1 (10,10) and a point at (13,14) give
      // (3,4).
      var A = data2DAccess.GetMarkerValueArray(Im);
      for (int oc = 0; oc < 3; ++oc)
      {
        AcqTimeStatus ts = data2DAccess.GetMarkerStatus(Im, oc);
        // The <= comparison relies on the numeric order of EStatus: every status declared up to
        // FillGap is accepted.
        if (ts.Timestatus <= EStatus.FillGap)
        {
          float[] A1 = new float[] { A[oc * 6], A[oc * 6 + 1] };
          V2[0] = A1[0] - pt1.X;
          V2[1] = A1[1] - pt1.Y;
          return true;
        }
      }
      return false;
    }
	}

  public partial class Angle2DHRangeFinder: Angle2DRangeFinder
  {
    private int marker3Num;
    /// <summary>
    /// Same occurrence choice and vector as the three-point finder's CVECT_2.
    /// </summary>
    protected override bool CVECT_2(Point pt1, int Im, float[] V2)
    {
      var A = data2DAccess.GetMarkerValueArray(Im);
      for (int oc = 0; oc < 3; ++oc)
      {
        AcqTimeStatus ts = data2DAccess.GetMarkerStatus(Im, oc);
        if (ts.Timestatus <= EStatus.FillGap)
        {
          float[] A1 = new float[] { A[oc * 6], A[oc * 6 + 1] };
          V2[0] = A1[0] - pt1.X;
          V2[1] = A1[1] - pt1.Y;
          return true;
        }
      }
      return false;
    }
  }

  public partial class Angle2DVRangeFinder: Angle2DRangeFinder
  {
    private int marker3Num;
    /// <summary>
    /// Same occurrence choice and vector as the three-point finder's CVECT_2.
    /// </summary>
    protected override bool CVECT_2(Point pt1, int Im, float[] V2)
    {
      var A = data2DAccess.GetMarkerValueArray(Im);
      for (int oc = 0; oc < 3; ++oc)
      {
        AcqTimeStatus ts = data2DAccess.GetMarkerStatus(Im, oc);
        if (ts.Timestatus <= EStatus.FillGap)
        {
          float[] A1 = new float[] { A[oc * 6], A[oc * 6 + 1] };
          V2[0] = A1[0] - pt1.X;
          V2[1] = A1[1] - pt1.Y;
          return true;
        }
      }
      return false;
    }
  }

  #region Angular Variables contrsuited with sagafile
  /// <summary>
  /// An angular varaible can compute the angle using 2, 3 angular markers (3PtsEmbeddedAxis)
  /// and  3 pts plus other, or orthognore to one of these axis
  /// </summary>
public class CDynAngleVar : CMarkerVariable
{
    public const string XmlElem_CDynAngleVar = "CDynAngleVar";
    /// <summary>
    /// Unit labels indexed by angleUnit 0, 1 and 2; GetUnitBaseName throws IndexOutOfRangeException
    /// for any other code.
    /// </summary>
    protected static string[] Unit;

		protected short angleUnit;
		protected string marker1Name, marker2Name;
		protected short marker1Num, marker2Num;
		protected int cameraNum;
		// The angle min 
		protected float startAngle;

    /// <summary>
    /// Divisor in CamToPanel; Calvar treats a value outside 0.01..100 as 1.
    /// </summary>
    protected float blobsUnmagnifyFactor;
    /// <summary>
    /// Null until InitVar builds it, and reset to null by Copy, so a copied variable needs InitVar
    /// before Calvar or gam_ang.
    /// </summary>
    protected Angle2DRangeFinder angle2DRangeFinder;
    protected object marker1View, marker2View;
    /// <summary>
    /// Factor applied to every angle in Calvar before unit conversion; 1 leaves the angle
    /// unchanged.
    /// </summary>
    protected double convertRatio = 1.0;

    /// <summary>
    /// The 2D data of the variable's camera.
    /// </summary>
    protected CData2DAccess Data2DAccess
    {
      // Null unless there is a document with a channel list and cameraNum indexes it, e.g.
      // cameraNum 2 with two channels gives null.
      get
      {
        return document != null && document.Voies != null && cameraNum >= 0 && cameraNum < document.Voies.Count
          ? document.Voies[cameraNum].Data2D : null;
      }
    }

    static CDynAngleVar()
    {
      Unit = new string[] {  "Dg","Rd","Grad" };
    }
    /// <summary>
    /// Returns null whatever its arguments.
    /// </summary>
    public static CDynAngleVar CreateFrom(Markers_Classes.DynMeasure dm, IDocument doc, bool sameNameAsDynMeasure = true)  
    {
      return null;
    }
    #region Interface implementation

    public override CVariable Copy()
    {
			CDynAngleVar var = new CDynAngleVar();
			var.Copy(this);
			return var;
		}
		/// <summary>
		/// The cast throws InvalidCastException unless aVariable is a CDynAngleVar or a subclass.
		/// Views and the range finder are cleared rather than shared, so the copy builds its own
		/// finder in InitVar.
		/// </summary>
		public override void Copy(CVariable aVariable)
		{
			CDynAngleVar dvar = (CDynAngleVar)aVariable;
			base.Copy(aVariable);

			angleUnit = dvar.angleUnit;

			marker1Name = dvar.marker1Name;
			marker2Name = dvar.marker2Name;
			marker1Num = dvar.marker1Num;
			marker2Num = dvar.marker2Num;
			marker1View = null;
			marker2View = null;
			startAngle = dvar.startAngle;
			angle2DRangeFinder = null;
			convertRatio = dvar.convertRatio;
		}
    public short AngleUnit
    {
      get { return angleUnit; }
      set { angleUnit = value; }
    }
    public float StartAngle
    {
      get { return startAngle; }
      set { startAngle = value; }
    }
    public string Marker1Name
    {
      get { return marker1Name; }
      set { marker1Name = value; }
    }
    public string Marker2Name
    {
      get { return marker2Name; }
      set { marker2Name = value; }
    }

    public int CameraNumber
    {
      get { return cameraNum; }
      set { cameraNum = value; }
    }
    /// <summary>
    /// Label for the current unit code, taken from the static Unit table.
    /// </summary>
    public override string GetUnitBaseName()
    {
      return Unit[angleUnit];
    }
    /// <summary>
    /// The finder takes the current marker numbers and Data2DAccess, so these must be set first, by
    /// GetFrom or FindMarkersNumbers; FindAngleRange then reads the data at once. The three
    /// subclasses call this and then replace the finder, so the plain one's window is computed too.
    /// </summary>
    public override void InitVar()
    {
      base.InitVar();
      angle2DRangeFinder = new Angle2DRangeFinder(Data2DAccess, this.marker1Num, this.marker2Num);
      angle2DRangeFinder.FindAngleRange();
      angle2DRangeFinder.AngleUnit = angleUnit; //to sharre the unit (and maybe min and max value). To simplify the programs?
    }
    /// <summary>
    /// Resolves both names into the numbers that InitVar hands to the finder.
    /// </summary>
    protected virtual void FindMarkersNumbers()
    {
      marker1Num = GetMarkerNumber(marker1Name);
      marker2Num = GetMarkerNumber(marker2Name);
    }


    /// <summary>
    /// The angle is marker 1's triangle angle from ComputeAngle in degrees, times convertRatio,
    /// then passed through AccordToUnit; e.g. 90 with unit 2 gives 100. On failure calcOK is false
    /// and valeur stays NaN, since NaN survives both steps.
    /// </summary>
    public override bool Calvar(int index, out double valeur)
    {
      double myBlobsUnmagnifyFactor = this.blobsUnmagnifyFactor;
      if (myBlobsUnmagnifyFactor < 0.01 || myBlobsUnmagnifyFactor > 100)
        myBlobsUnmagnifyFactor = 1;
      bool calcOK = angle2DRangeFinder.ComputeAngle(marker1Num, out valeur);
      valeur = convertRatio * valeur;
      valeur = AccordToUnit(valeur);
      return calcOK;
    }
    public override void gam_ang()
    {
      // The scale of the variable: a full turn from the start of the range the angles were
      // found in, in the variable's unit.
      angle2DRangeFinder.FindAngleRange();
      // Converts degrees into the variable's unit: pi/180 for radians, 400/360 for grads, 1
      // otherwise. With the default window starting at -180, grads give -200..200.
      double factang = angleUnit == (short)AngleTypes.rad ? Math.PI / 180 : angleUnit == (short)AngleTypes.grad ? 400.0 / 360.0 : 1.0;
      MinValDyn = angle2DRangeFinder.AngleMini * factang;
      MaxValDyn = (angle2DRangeFinder.AngleMini + 360.0) * factang;
    }

    #endregion

    #region Implementation serialization
    /// <summary>
    /// Get data from a the stream source saved previously
    /// </summary>
    /// <param name="stream"></param>
    public override void GetFrom(CSagaFile stream)
		{
			// The field order after the base's fields is angleUnit, marker1Num, marker2Num,
			// startAngle and must match the file. Marker numbers are 1-based, hence the -1 for
			// MarkersDef; with no document the names stay null.
			base.GetFrom(stream);

			stream.Read(out angleUnit);
			stream.Read(out marker1Num);
			stream.Read(out marker2Num);
			stream.Read(out startAngle);

			marker1Name = document?.MarkersDef.GetName(marker1Num - 1);
			marker2Name = document?.MarkersDef.GetName(marker2Num - 1);
    }

    /// <summary>
    /// Completer le dictionnaire pour générer un bon code
    /// </summary>
    /// <param name="dictionary"></param>
    public static void CompleteDictionary(XmlDictionary dictionary)
    {
     
    }
    /// <summary>
    /// Read the variable from xml file
    /// </summary>
    /// <param name="reader"></param>
    public override void LoadFromXml(XmlReader reader)
    {
      base.LoadFromXml(reader);
    }
    /// <summary>
    /// Write the variable to xml file
    /// </summary>
    /// <param name="writer"></param>
    public override void PutTo(XmlWriter writer)
    {
      base.PutTo(writer);
      
    }
    protected virtual void SetAutoName()
    {
    
		}
		#endregion
	  /// <summary>
	  /// Scales camera coordinates down by blobsUnmagnifyFactor using float division, adds a zero
	  /// offset and truncates toward zero: (101, 51) with factor 2 gives (50, 25).
	  /// </summary>
	  protected Point CamToPanel(Point camPt)
    {
      Point panelOff = new Point();

			Point pt = new Point(
        (int)((camPt.X / blobsUnmagnifyFactor) + panelOff.X),
        (int)((camPt.Y / blobsUnmagnifyFactor) + panelOff.Y));
      return pt;
    }
    
    /// <summary>
    /// Units 0 and 1 return the input unchanged; unit 2 scales degrees to grads, so 90 gives 100;
    /// any other code yields NaN.
    /// </summary>
    protected virtual double AccordToUnit(double valeur)
    {
      if (angleUnit == 0 || angleUnit == 1)
        return valeur;
      if (angleUnit == 2)
        return valeur * 200.0F / 180.0F;
      return double.NaN;
    }
  }
  /// <summary>
  /// Adds a third marker to the angle variable and uses the three-point finder.
  /// </summary>
  public class CDynAngle2D3PtsVar : CDynAngleVar
  {
    public const string XmlElem_CDynAngle2D3PtsVar = "CDynAngle2D3PtsVar";
    protected string marker3Name;
    protected short marker3Num;
    #region interface implementation

    public override CVariable Copy()
    {
      CDynAngle2D3PtsVar var = new CDynAngle2D3PtsVar();
      var.Copy(this);
      return var;
    }
    /// <summary>
    /// base.Copy runs first and already casts aVariable to CDynAngleVar; the second cast then
    /// requires this type or a subclass.
    /// </summary>
    public override void Copy(CVariable aVariable)
    {
      base.Copy(aVariable);
			CDynAngle2D3PtsVar dvar = (CDynAngle2D3PtsVar)aVariable;
			marker3Name = dvar.marker3Name;
			marker3Num = dvar.marker3Num;
		}
    public string Marker3Name
    {
      get { return marker3Name; }
      set { marker3Name = value; }
    }
    protected override void SetAutoName()
    {
    }
    /// <summary>
    /// Base InitVar first builds and ranges a plain finder, which this one replaces; the new finder
    /// gets the first two marker numbers and computes its window again.
    /// </summary>
    public override void InitVar()
    {
      base.InitVar();
      angle2DRangeFinder = new Angle2D3PtsRangeFinder(this.Data2DAccess,this.marker1Num , this.marker2Num );
			angle2DRangeFinder.FindAngleRange();
      angle2DRangeFinder.AngleUnit = angleUnit; //to sharre the unit (and maybe min and max value). To simplify the programs?
		}
    /// <summary>
    /// Adds the third name to the two the base resolves.
    /// </summary>
    protected override void FindMarkersNumbers()
    {
      base.FindMarkersNumbers();
			marker3Num = GetMarkerNumber(marker3Name);
    }

    #endregion

    #region implementation serialization
    /// <summary>
    /// Get data from a the stream source saved previously
    /// </summary>
    /// <param name="stream"></param>
    public override void GetFrom(CSagaFile stream)
		{
			// base.GetFrom already reads angleUnit, marker1Num, marker2Num and startAngle; this
			// method then reads angleUnit, the three marker numbers and startAngle again, so the
			// stream holds both groups in that order and the second values win.
			base.GetFrom(stream);
			stream.Read(out angleUnit);
			stream.Read(out marker1Num);
			stream.Read(out marker2Num);
			stream.Read(out marker3Num);
			stream.Read(out startAngle);

			marker1Name = document?.MarkersDef.GetName(marker1Num - 1);
			marker2Name = document?.MarkersDef.GetName(marker2Num - 1);
			marker3Name = document?.MarkersDef.GetName(marker3Num - 1);
		}

    /// <summary>
    /// Delegates to CDynAngleVar.CompleteDictionary, which adds no keys.
    /// </summary>
    public new static void CompleteDictionary(XmlDictionary dictionary)
    {
      CDynAngleVar.CompleteDictionary(dictionary);
    }
    /// <summary>
    /// Read the variable from xml file
    /// </summary>
    /// <param name="reader"></param>
    public override void LoadFromXml(XmlReader reader)
    {
      base.LoadFromXml(reader);
    }
    /// <summary>
    /// Write the variable to xml file
    /// </summary>
    /// <param name="writer"></param>
    public override void PutTo(XmlWriter writer)
    {
      base.PutTo(writer);
    }
		#endregion
	}
  /// <summary>
  /// Uses an Angle2DHRangeFinder; otherwise it behaves like CDynAngleVar.
  /// </summary>
  public class CDynAngle2DHVar : CDynAngleVar
  {
    public const string XmlElem_CDynAngle2DHVar = "CDynAngle2DHVar";
    #region interface implementation

    public override CVariable Copy()
    {
      CDynAngle2DHVar var = new CDynAngle2DHVar();
      var.Copy(this);
      return var;
    }
    protected override void SetAutoName()
    {
    }
    public override void InitVar()
    {
      base.InitVar();
      // Replaces the finder built by base.InitVar with an Angle2DHRangeFinder over the same two
      // markers and computes its window.
      angle2DRangeFinder = new Angle2DHRangeFinder(this.Data2DAccess, this.marker1Num, this.marker2Num);
	    angle2DRangeFinder.FindAngleRange();
      angle2DRangeFinder.AngleUnit = angleUnit; //to sharre the unit (and maybe min and max value). To simplify the programs?
    }
    #endregion
    #region implementation serialization
    public new static void CompleteDictionary(XmlDictionary dictionary)
    {
      CDynAngleVar.CompleteDictionary(dictionary);
    }
    public override void LoadFromXml(XmlReader reader)
    {
      base.LoadFromXml(reader);
    }
    /// <summary>
    /// Write the variable to xml file
    /// </summary>
    /// <param name="writer"></param>
    public override void PutTo(XmlWriter writer)
    {
      base.PutTo(writer);
    }
		#endregion
	}
  /// <summary>
  /// Uses an Angle2DVRangeFinder; otherwise it behaves like CDynAngleVar.
  /// </summary>
  public class CDynAngle2DVVar : CDynAngleVar
  {
    public const string XmlElem_CDynAngle2DVVar = "CDynAngle2DVVar";
    #region interface implementation

    public override CVariable Copy()
    {
      CDynAngle2DVVar var = new CDynAngle2DVVar();
      var.Copy(this);
      return var;
    }

    protected override void SetAutoName()
    {
    }
    public override void InitVar()
    {
      base.InitVar();
      // Replaces the finder built by base.InitVar with an Angle2DVRangeFinder over the same two
      // markers and computes its window.
      angle2DRangeFinder = new Angle2DVRangeFinder(this.Data2DAccess, this.marker1Num, this.marker2Num);
			angle2DRangeFinder.FindAngleRange();
      angle2DRangeFinder.AngleUnit = angleUnit; //to sharre the unit (and maybe min and max value). To simplify the programs?
		}

    #endregion
    #region implementation serialization

    public new static void CompleteDictionary(XmlDictionary dictionary)
    {
      CDynAngleVar.CompleteDictionary(dictionary);
    }
    public override void LoadFromXml(XmlReader reader)
    {
      base.LoadFromXml(reader);
    }
    /// <summary>
    /// Write the variable to xml file
    /// </summary>
    /// <param name="writer"></param>
    public override void PutTo(XmlWriter writer)
    {
      base.PutTo(writer);
    }
		#endregion
	}

  /// <summary>
  /// Angular speed of one Euler angle, from a central difference of CEulerAngVar's angle at the
  /// samples on either side.
  /// </summary>
  public class CEulerAngSpeedVar : CEulerAngVar
  {
    public const string XmlElem_CEulerAngSpeedVar = "CEulerAngSpeedVar";
    #region interface implémentation
    /// <summary>
    /// Which Euler angle to differentiate; InitVar copies it into EulerAngle.
    /// </summary>
    public short Axis;  //MEAS_DIRECTION
		/// <summary>
		/// When true, Calvar returns the speed's magnitude.
		/// </summary>
		public bool Absolute;
    /// <summary>
    /// Kept with the variable; the document holds no treadmill data to scale by.
    /// </summary>
    public bool ScaleToTreadmill;
    private CEulerAngVar[] angleVars;
    /// <summary>
    /// Per-sample angles, nbvaldyn long, filled by IN_SOMD, M_SOM_D and RecalcBackward through the
    /// base Calvar; Calvar computes its two neighbours afresh.
    /// </summary>
    private double[] angleValues;

    public override CVariable Copy()
    {
      CEulerAngSpeedVar var = new CEulerAngSpeedVar();
      var.Copy(this);
      return var;
    }

    /// <summary>
    /// The cast throws unless aVariable is a CEulerAngSpeedVar; the base fields are copied before
    /// the three settings.
    /// </summary>
    public override void Copy(CVariable aVariable)
    {
      CEulerAngSpeedVar evar = (CEulerAngSpeedVar)aVariable;
      base.Copy(aVariable);
			Axis = evar.Axis;
			Absolute = evar.Absolute;
			ScaleToTreadmill = evar.ScaleToTreadmill;
		}

    /// <summary>
    /// The label comes from the angle unit code, 0 to 2; any other code throws
    /// IndexOutOfRangeException.
    /// </summary>
    public override string GetUnitBaseName()
    {
      return new string[] { "Dg", "Rd", "Grad" }[AngleUnit];
    }

    public override void InitVar()
    {
      // The speed of the Euler angle Axis (0 phi, 1 teta, 2 psi).
      EulerAngle = Axis;
      // Axis goes into EulerAngle before base.InitVar runs, and base.InitVar may then override
      // AngleUnit from the editor unit.
      base.InitVar();
      angleVars = new CEulerAngVar[0];
      // Max guards against a negative nbvaldyn; with 0 the cache is empty and the fill methods do
      // nothing.
      angleValues = new double[System.Math.Max(0, nbvaldyn)];
    }
    /// <summary>
    /// Start is clamped to the cache length; e.g. start 3 recomputes samples 2, 1 and 0.
    /// </summary>
    private void RecalcBackward(int start, int sync)
    {
      // The angles of the samples before start are computed again.
      for (int c = System.Math.Min(start, angleValues.Length) - 1; c >= 0; c--)
        base.Calvar(c, out angleValues[c]);
    }
    public override void SetUpUse(bool usage)
    {
      base.SetUpUse(usage);
    }
    /// <summary>
    /// Recomputes every cached angle whatever P and D are.
    /// </summary>
    public override void IN_SOMD(int P, int D = -1)
    {
      for (int pp = 0; pp < angleValues.Length; pp++)
        base.Calvar(pp, out angleValues[pp]);
    }
    /// <summary>
    /// Recomputes one cached angle; an index outside the cache is ignored.
    /// </summary>
    public override void M_SOM_D(int index)
    {
      if (index >= 0 && index < angleValues.Length)
        base.Calvar(index, out angleValues[index]);
    }
    public override int prepvar(int P, int D, out int PS, out int DS)
    {
      return base.prepvar(P, D, out PS, out DS);
    }
    public override bool Calvar(int index, out double valeur)
    {
      // Central difference of the angle, in the angle's unit a second; its size only when
      // Absolute.
      valeur = double.NaN;
      // Both neighbours must succeed; otherwise valeur stays NaN and false is returned.
      if (!base.Calvar(index - 1, out double before) || !base.Calvar(index + 1, out double after))
        return false;
      double delta = after - before;
      // A full turn in the variable's unit: 360 for degrees, 2 pi for radians, 400 for grads.
      // Wrapping the difference into half a turn keeps a crossing of the wrap point small: before
      // 170 and after -170 give -340, which becomes 20 degrees.
      double turn = AccordToUnit(2 * Math.PI);
      if (delta > turn / 2) delta -= turn;
      if (delta < -turn / 2) delta += turn;
      // When Unit is the degree-per-frame label the difference is halved per frame; otherwise it
      // is scaled by GetRate(), so a 20-degree change over two samples at rate 100 gives 1000 a
      // second.
      bool perFrame = Unit == VarUnits.AngVelocityUnitNames[(int)AngVelocityUnitType.degree_per_frame];
      valeur = delta * (perFrame ? 1.0 : GetRate()) / 2.0;
      if (Absolute)
        valeur = Math.Abs(valeur);
      return true;
    }
    #endregion
    #region implementation serialization
    public override void GetFrom(CSagaFile stream)
    {
      base.GetFrom(stream);
    }
    /// <summary>
    /// Completer le dictionnaire pour générer un bon code
    /// </summary>
    /// <param name="dictionary"></param>
    public new static void CompleteDictionary(XmlDictionary dictionary)
    {
      CEulerAngVar.CompleteDictionary(dictionary);
    }
    /// <summary>
    /// Read the variable from xml file
    /// </summary>
    /// <param name="reader"></param>
    public override void LoadFromXml(XmlReader reader)
    {
      base.LoadFromXml(reader);
      // The element follows the base's own output, which is how PutTo writes them; missing
      // attributes fall back to 0 and false.
      reader.ReadToFollowing(XmlElem_CEulerAngSpeedVar);
      Axis = XmlConvert.ToInt16(reader.GetAttribute("Axis") ?? "0");
      Absolute = XmlConvert.ToBoolean(reader.GetAttribute("Absolute") ?? "false");
      ScaleToTreadmill = XmlConvert.ToBoolean(reader.GetAttribute("ScaleToTreadmill") ?? "false");
    }
    /// <summary>
    /// Write the variable to xml file
    /// </summary>
    /// <param name="writer"></param>
    public override void PutTo(XmlWriter writer)
    {
      base.PutTo(writer);
      // Written after base.PutTo so that LoadFromXml finds it after the base's element.
      writer.WriteStartElement(XmlElem_CEulerAngSpeedVar);
      writer.WriteAttributeString("Axis", XmlConvert.ToString(Axis));
      writer.WriteAttributeString("Absolute", XmlConvert.ToString(Absolute));
      writer.WriteAttributeString("ScaleToTreadmill", XmlConvert.ToString(ScaleToTreadmill));
      writer.WriteEndElement();
    }
		#endregion
	}

  /// <summary>
  /// One Euler angle of the rotation of a three-marker segment frame relative to the laboratory, in
  /// degrees, radians or grads.
  /// </summary>
  public class CEulerAngVar : CEulerVar
  {
    public const string XmlElem_CEulerAngVar = "CEulerAngVar";
    /// <summary>
    /// Unit code for AccordToUnit; InitVar replaces it with the editor unit when that one names an
    /// angle type.
    /// </summary>
    protected short AngleUnit;
    
		/// <summary>
		/// Selects phi or teta by the kEulerAngle constants; any other value gives psi.
		/// </summary>
		public short EulerAngle;

    #region Interface CMarkerVariable
    /// <summary>
    /// Marker numbers, resolved from the names in InitVar or read by GetFrom; they feed
    /// SegmentFrame.
    /// </summary>
    private short Marker1;
    private short Marker2;
    private short Marker3;
    private float[] segmentX;
    private float[] segmentY;
    private float[] segmentZ;
    private double[][] referenceAxes;
    #endregion


    public override CVariable Copy()
    {
      CEulerAngVar var = new CEulerAngVar();
      var.Copy(this);
      return var;
    }

    /// <summary>
    /// The cast throws unless aVariable is a CEulerAngVar; names go through the inherited
    /// properties and numbers through the fields.
    /// </summary>
    public override void Copy(CVariable aVariable)
    {
      CEulerAngVar evar = (CEulerAngVar)aVariable;
      base.Copy(aVariable);
      AngleUnit = evar.AngleUnit;
      Marker1Name = evar.Marker1Name;
      Marker2Name = evar.Marker2Name;
      Marker3Name = evar.Marker3Name;
      Marker1 = evar.Marker1;
      Marker2 = evar.Marker2;
      Marker3 = evar.Marker3;
      EulerAngle = evar.EulerAngle;
    }
    public void SetAngleUnit(short aUnit)
    {
      AngleUnit = aUnit;
    }
    public short GetAngleUnit()
    {
      return AngleUnit;
    }

    public override void InitVar()
    {
      base.InitVar();
      // Numbers are resolved from names here, so names loaded from XML take effect only after
      // InitVar.
      Marker1 = GetMarkerNumber(Marker1Name);
      Marker2 = GetMarkerNumber(Marker2Name);
      Marker3 = GetMarkerNumber(Marker3Name);
      // The unit chosen in the editor, when it names one.
      short unit = VarUnits.AngleTypeOf(Unit);
      if (unit >= 0)
        AngleUnit = unit;
    }
    #region Algorithms et outils

    /// <summary>
    /// As in the 2D version, the angle in degrees is wrapped into the window of half-width 180
    /// around center, by whole turns of 360. The upper bound is inclusive.
    /// </summary>
    protected double decide(double angle, double center)
    {
			if (angle <= 180 + center && angle >= -180 + center)
				return angle;

			if (angle == 180 + center)
				return angle;

			// E.g. 400 with centre 0: 220 / 360 truncates to 0, so one turn is removed, giving 40.
			if (angle > 180 + center)
			{
				return angle - ((int)((angle - 180 - center) / 360) + 1) * 360.0F;
			}
			else
			{
				// -200 with centre 0 has a zero count and gets one turn, giving 160; -600 has a
				// count of 1 and gets two turns, giving 120.
				if ((int)((-180 + center - angle) / 360) == 0)
					return angle + 360.0F;
				return angle + ((int)((-180 + center - angle) / 360) + 1) * 360.0F;
			}
		}

    public override bool Calvar(int index, out double valeur)
    {
      // The segment's frame from its three markers: origin Marker1, x towards Marker2, z normal
      // to the plane of the three, y completing a direct frame. Its rotation from the laboratory,
      // R = Rz(psi).Ry(teta).Rx(phi), gives the three Euler angles.
      valeur = double.NaN;
      // SegmentFrame failing leaves NaN and false.
      double[][] R;
      if (!SegmentFrame(index, Marker1, Marker2, Marker3, out R))
        return false;

      switch (EulerAngle)
      {
        case kEulerAngle.phi:
          // With the identity matrix all three angles are 0.
          valeur = Math.Atan2(R[2][1], R[2][2]);
          break;
        case kEulerAngle.teta:
          // R[2][0] is clamped to [-1, 1] so that rounding just past 1 cannot make Asin return
          // NaN.
          valeur = -Math.Asin(Math.Max(-1.0, Math.Min(1.0, R[2][0])));
          break;
        default:
          // A 90-degree turn about z has R[1][0] = 1 and R[0][0] = 0, giving pi/2, which is 90 in
          // degrees.
          valeur = Math.Atan2(R[1][0], R[0][0]);
          break;
      }
      // All three branches give radians, which AccordToUnit converts.
      valeur = AccordToUnit(valeur);
      return true;
    }

    public double ProjectOmega(double[] omega, short Axis)
    {
      // The angular speed about one axis (0, 1 or 2), in degrees.
      if (Axis < 0 || Axis > 2)
        return double.NaN;
      // omega needs at least three elements; pi rad/s gives 180. The result is in degrees whatever
      // AngleUnit is.
      return omega[Axis] * 180.0 / Math.PI;
    }
    protected virtual double AccordToUnit(double valeur)
    {
      // From radians to the variable's unit: degrees, radians or grads.
      if (AngleUnit == (short)AngleTypes.rad)
        return valeur;
      // E.g. pi/2 gives 100 grads; unit codes other than rad and grad fall through to degrees,
      // giving 90.
      if (AngleUnit == (short)AngleTypes.grad)
        return valeur * 200.0 / Math.PI;
      return valeur * 180.0 / Math.PI;
    }
    #endregion

    #region serialization implementation
    /// <summary>
    /// Get data from the stream source
    /// </summary>
    /// <param name="stream"></param>
    public override void GetFrom(CSagaFile stream)
		{
			// The order after the base's fields is AngleUnit, the three 1-based marker numbers,
			// then EulerAngle; names are looked up at number - 1 and stay null when there is no
			// document.
			base.GetFrom(stream);
			stream.Read(out AngleUnit);
			stream.Read(out Marker1);
			stream.Read(out Marker2);
			stream.Read(out Marker3);
			stream.Read(out EulerAngle);
			Marker1Name = document?.MarkersDef.GetName(Marker1 - 1);
			Marker2Name = document?.MarkersDef.GetName(Marker2 - 1);
			Marker3Name = document?.MarkersDef.GetName(Marker3 - 1);
		}

    /// <summary>
    /// Completer le dictionnaire pour générer un bon code
    /// </summary>
    /// <param name="dictionary"></param>
    public static void CompleteDictionary(XmlDictionary dictionary)
    {
      CMarkerVariable.CompleteDictionary(dictionary);
      // Adds this element's name and its attribute names after the base keys.
      dictionary.AddKeys(new string[] { XmlElem_CEulerAngVar, "Marker1", "Marker2", "Marker3", "AngleUnit", "EulerAngle" });
    }
    public override void LoadFromXml(XmlReader reader)
    {
      base.LoadFromXml(reader);
      // Missing marker attributes leave null names; a missing unit or angle defaults to 0.
      reader.ReadToFollowing(XmlElem_CEulerAngVar);
      Marker1Name = reader.GetAttribute("Marker1");
      Marker2Name = reader.GetAttribute("Marker2");
      Marker3Name = reader.GetAttribute("Marker3");
      AngleUnit = XmlConvert.ToInt16(reader.GetAttribute("AngleUnit") ?? "0");
      EulerAngle = XmlConvert.ToInt16(reader.GetAttribute("EulerAngle") ?? "0");
    }
    public override void PutTo(XmlWriter writer)
    {
      base.PutTo(writer);
      writer.WriteStartElement(XmlElem_CEulerAngVar);
      // Null names are written as empty strings, so a round trip gives "" where null was.
      writer.WriteAttributeString("Marker1", Marker1Name ?? "");
      writer.WriteAttributeString("Marker2", Marker2Name ?? "");
      writer.WriteAttributeString("Marker3", Marker3Name ?? "");
      writer.WriteAttributeString("AngleUnit", XmlConvert.ToString(AngleUnit));
      writer.WriteAttributeString("EulerAngle", XmlConvert.ToString(EulerAngle));
      writer.WriteEndElement();
    }
    #endregion
  }
  /// <summary>
  /// One Euler parameter, a quaternion component e0 to e3, of the same segment frame rotation.
  /// </summary>
  public class CEulerParamVar : CEulerVar
  {
    public const string XmlElem_CEulerParamVar = "CEulerParamVar";
    /// <summary>
    /// Labels for EulerParam 0 to 3.
    /// </summary>
    protected static string[] Unit ;

    /// <summary>
    /// Set to -1 by the SetMarkerName methods and resolved from the names in InitVar.
    /// </summary>
    protected short Marker1, Marker2, Marker3;
    /// <summary>
    /// Index 0 to 3 of the quaternion component Calvar returns; any other value throws in Calvar
    /// and in GetUnitBaseName.
    /// </summary>
    public short EulerParam; 

    /// <summary>
    /// The Euler parameter the variable gives.
    /// </summary>
    public virtual CParameterSet ParameterSet
    {
      // The getter indexes CParameterSet.EulerParams with EulerParam; the setter ignores null and
      // otherwise takes the set's Index.
      get { return CParameterSet.EulerParams[EulerParam]; }
      set { if (value != null) EulerParam = value.Index; }
    }

    #region Interface CMarkerVariable

    private float[] firstValues;
    private float[] secondValues;
    private float[] thirdValues;
    private double[][] referenceAxes;
    #endregion

    protected double[] e;
    static CEulerParamVar()
    {
      Unit = new string[] { "e0","e1","e2","e3" };
    }
    public override CVariable Copy()
    {
      CEulerParamVar var = new CEulerParamVar();
      var.Copy(this);
      return var;
    }

    public override void Copy(CVariable aVariable)
    {
      CEulerParamVar evar = (CEulerParamVar)aVariable;
      base.Copy(aVariable);

      Marker1Name = evar.Marker1Name;
      Marker2Name = evar.Marker2Name;
      Marker3Name = evar.Marker3Name;

      Marker1 = evar.Marker1;
      Marker2 = evar.Marker2;
      Marker3 = evar.Marker3;

      EulerParam = evar.EulerParam;

    }
    /// <summary>
    /// -1 marks the number as stale until InitVar resolves the new name.
    /// </summary>
    public void SetMarker1Name(string aMarkerName)
    {
      Marker1Name = aMarkerName;
      Marker1 = -1;
    }

    public void SetMarker2Name(string aMarkerName)
    {
      Marker2Name = aMarkerName;
      Marker2 = -1;
    }
    public void SetMarker3Name(string aMarkerName)
    {
      Marker3Name = aMarkerName;
      Marker3 = -1;
    }
    public override string GetUnitBaseName()
    {
      return Unit[EulerParam];
    }

    public override void InitVar()
    {
      base.InitVar();
      Marker1 = GetMarkerNumber(Marker1Name);
      Marker2 = GetMarkerNumber(Marker2Name);
      Marker3 = GetMarkerNumber(Marker3Name);
    }
    public override bool Calvar(int index, out double valeur)
    {
      // The Euler parameters (the unit quaternion e0..e3) of the rotation of the segment's
      // frame from the laboratory's.
      valeur = double.NaN;
      if (!SegmentFrame(index, Marker1, Marker2, Marker3, out double[][] R))
        return false;
      double[] q = new double[4];
      // Using the trace branch when the trace is positive, and otherwise the branch of the largest
      // diagonal term, keeps s away from zero. Identity: trace 3, s = 4, q = (1, 0, 0, 0). Half
      // turn about x, diag(1, -1, -1): trace -1, R[0][0] is largest, s = 4, q = (0, 1, 0, 0).
      double tr = R[0][0] + R[1][1] + R[2][2];
      if (tr > 0)
      {
        double s = Math.Sqrt(tr + 1.0) * 2;
        q[0] = 0.25 * s;
        q[1] = (R[2][1] - R[1][2]) / s;
        q[2] = (R[0][2] - R[2][0]) / s;
        q[3] = (R[1][0] - R[0][1]) / s;
      }
      else if (R[0][0] > R[1][1] && R[0][0] > R[2][2])
      {
        double s = Math.Sqrt(1.0 + R[0][0] - R[1][1] - R[2][2]) * 2;
        q[0] = (R[2][1] - R[1][2]) / s;
        q[1] = 0.25 * s;
        q[2] = (R[0][1] + R[1][0]) / s;
        q[3] = (R[0][2] + R[2][0]) / s;
      }
      else if (R[1][1] > R[2][2])
      {
        double s = Math.Sqrt(1.0 + R[1][1] - R[0][0] - R[2][2]) * 2;
        q[0] = (R[0][2] - R[2][0]) / s;
        q[1] = (R[0][1] + R[1][0]) / s;
        q[2] = 0.25 * s;
        q[3] = (R[1][2] + R[2][1]) / s;
      }
      else
      {
        double s = Math.Sqrt(1.0 + R[2][2] - R[0][0] - R[1][1]) * 2;
        q[0] = (R[1][0] - R[0][1]) / s;
        q[1] = (R[0][2] + R[2][0]) / s;
        q[2] = (R[1][2] + R[2][1]) / s;
        q[3] = 0.25 * s;
      }
      // EulerParam picks the component; e0 is the scalar part.
      valeur = q[EulerParam];
      return true;
    }
    /// <summary>
    /// The order after the base's fields is EulerParam, then the three 1-based marker numbers,
    /// unlike CEulerAngVar, which reads its selector last.
    /// </summary>
    public override void GetFrom(CSagaFile stream)
		{
			base.GetFrom(stream);
			stream.Read(out EulerParam);
			stream.Read(out Marker1);
			stream.Read(out Marker2);
			stream.Read(out Marker3);
			Marker1Name = document?.MarkersDef.GetName(Marker1 - 1);
			Marker2Name = document?.MarkersDef.GetName(Marker2 - 1);
			Marker3Name = document?.MarkersDef.GetName(Marker3 - 1);
		}

    /// <summary>
    /// Completer le dictionnaire pour générer un bon code
    /// </summary>
    /// <param name="dictionary"></param>
    public static void CompleteDictionary(XmlDictionary dictionary)
    {
      CMarkerVariable.CompleteDictionary(dictionary);
      // Adds this element's name and its attribute names after the base keys.
      dictionary.AddKeys(new string[] { XmlElem_CEulerParamVar, "Marker1", "Marker2", "Marker3", "EulerParam" });
    }
    public override void LoadFromXml(XmlReader reader)
    {
      base.LoadFromXml(reader);
      // Missing marker attributes leave null names and a missing parameter defaults to 0; the
      // numbers are resolved later, in InitVar.
      reader.ReadToFollowing(XmlElem_CEulerParamVar);
      Marker1Name = reader.GetAttribute("Marker1");
      Marker2Name = reader.GetAttribute("Marker2");
      Marker3Name = reader.GetAttribute("Marker3");
      EulerParam = XmlConvert.ToInt16(reader.GetAttribute("EulerParam") ?? "0");
    }
    public override void PutTo(XmlWriter writer)
    {
      base.PutTo(writer);
      writer.WriteStartElement(XmlElem_CEulerParamVar);
      // Null names are written as empty strings.
      writer.WriteAttributeString("Marker1", Marker1Name ?? "");
      writer.WriteAttributeString("Marker2", Marker2Name ?? "");
      writer.WriteAttributeString("Marker3", Marker3Name ?? "");
      writer.WriteAttributeString("EulerParam", XmlConvert.ToString(EulerParam));
      writer.WriteEndElement();
    }
  }
  #endregion
}
