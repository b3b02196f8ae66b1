/*
 * Holds the calibration fields of a force plate and derives a centre of pressure from the plate's
 * moments and vertical force. LoadFPDescription reads the description lines in a fixed order, and
 * SaveFPDecription writes the same lines in the same order, so a saved description loads back
 * field for field. Copy clones every field that the description carries. SetRanges, GetRanges and
 * GetScales share the range fields and the FzMini array. GetPositionVectorDbl and GetLocalPosition
 * divide moments by the vertical force. The C3D origin is kept as the negation of the stored
 * origin.
 */
using Ralralin.Document_Forms;
using System;
using System.IO;
using System.Windows.Forms;
using Point3D = VELDENOR.PointD;
using CPoint3D = VELDENOR.PointD;

namespace Ralralin.DocClasses.AD_Classes
{
  public class CFPKistlerAA : CForcePlate
  {
    public double a_SensorTo_y = 0.0;
    public double b_SensorTo_x = 0.0;
    /// <summary>
    /// Read from and written to the #Gain: line; nothing else in this class uses it.
    /// </summary>
    public double az0 = 0.0;
    /// <summary>
    /// Both ranges start at 100 and 71, the values of the sample #Range line. The SetRanges
    /// overloads, SetFxyRange and SetFzRange overwrite them without checking the value.
    /// </summary>
    public int FxiFyiRange = 100;
    public int FziRange = 71;
    /// <summary>
    /// Eight rows of six values, one row per #0: line in file order; Copy moves all 48 entries in
    /// row-major order.
    /// </summary>
    public double[,] Sensitivity = new double[8,6];
    /// <summary>
    /// Four slots start at NaN, but only the first three are loaded, saved, set from scales and
    /// returned by GetScales; slot 3 changes only through Copy.
    /// </summary>
    public double[] FzMini = new double[4]{ EVARIABLES.DNAN,EVARIABLES.DNAN,EVARIABLES.DNAN,EVARIABLES.DNAN};

    /// <summary>
    /// The default coordinates match the sample description; on load each pair is overwritten by
    /// its own #Sensor line.
    /// </summary>
    public double P1x = 0;
    public double P1y = 0.5774;
    public double P2x = 0;
    public double P2y = -0.2112;
    public double P3x = 0.4083;
    public double P3y = 0.2112;
    public double P4x = -0.4083;
    public double P4y = 0.2112;
    public double P5x = 0.4083;
    public double P5y = -0.2112;
    public double P6x = -0.4083;
    public double P6y = -0.2112;

    /// <summary>
    /// Both gains default to 1 and are loaded from the #GainCalibre lines; SetRanges with scales
    /// recomputes them from FzMini.
    /// </summary>
    public double gainFxyi = 1;
    public double gainFzi = 1;

    public static void PrepareToProgram()
    {
    }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Operate(int indexInType, short operate)
    {
    }

    /// <summary>
    /// NextProgramStep advances this counter before returning it, so the first call gives 14 and
    /// the next gives 15; Copy does not carry it over.
    /// </summary>
    private short programStep = 13;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		short NextProgramStep(int indexInType)
		{
			return ++programStep;
		}

    ////////////////////////////////////////////////////////////////////////////////
    public void ProgramFxyRange(int indexInType)
    { 
    }
    ////////////////////////////////////////////////////////////////////////////////
    public void ProgramFzRange(int indexInType)
    { 
    }

    /// <summary>
    /// Sends global Ranges parameters to modules
    /// </summary>
    public void ProgramRanges(int indexInType)
    { 
    }
    /////////////////////////////////////////////////////////////////////////////////

    public override CForcePlate Copy() {
      // The fresh plate is filled through Copy(CForcePlate), which copies the base fields first
      // and then this class's fields.
      CFPKistlerAA newFp = new CFPKistlerAA();
      newFp.Copy(this);

      return newFp;
    }
    /////////////////////////////////////////////////////////////////////////////////

    public override void Copy(CForcePlate aForcePlate) {
      base.Copy(aForcePlate);

      // The cast throws InvalidCastException when the source is another plate type, after
      // base.Copy has already run.
      CFPKistlerAA aKistlerFp = (CFPKistlerAA)aForcePlate;

      this.a_SensorTo_y = aKistlerFp.a_SensorTo_y;
      this.b_SensorTo_x = aKistlerFp.b_SensorTo_x;
      this.az0 = aKistlerFp.az0;
      this.FxiFyiRange = aKistlerFp.FxiFyiRange;
      this.FziRange = aKistlerFp.FziRange;

      // Copies the full length of this FzMini, all four slots, including the one the description
      // never stores.
      Array.Copy(aKistlerFp.FzMini, this.FzMini, this.FzMini.Length);

      this.P1x = aKistlerFp.P1x;
      this.P1y = aKistlerFp.P1y;
      this.P2x = aKistlerFp.P2x;
      this.P2y = aKistlerFp.P2y;
      this.P3x = aKistlerFp.P3x;
      this.P3y = aKistlerFp.P3y;
      this.P4x = aKistlerFp.P4x;
      this.P4y = aKistlerFp.P4y;
      this.P5x = aKistlerFp.P5x;
      this.P5y = aKistlerFp.P5y;
      this.P6x = aKistlerFp.P6x;
      this.P6y = aKistlerFp.P6y;

      this.gainFxyi = aKistlerFp.gainFxyi;
      this.gainFzi = aKistlerFp.gainFzi;

      // Array.Copy treats the 8×6 arrays as 48 contiguous values, so one call copies the whole
      // matrix; both arrays must keep the same shape.
      Array.Copy(aKistlerFp.Sensitivity, 0, this.Sensitivity, 0, aKistlerFp.Sensitivity.Length);
    }

    // #Forceplate_description=Kistler8861
    // #SensorTo(x;y):4;-2
    // #Sensor(P1x;P1y):0;0.5774
    // #Sensor(P2x;P2y):0;-0.2112
    // #Sensor(P3x;P3y):0.4083;0.2112
    // #Sensor(P4x;P4y):-0.4083;0.2112
    // #Sensor(P5x;P5y):0.4083;-0.2112
    // #Sensor(P6x;P6y):-0.4083;-0.2112
    // #GainCalibre(Fxyi):1
    // #GainCalibre(Fzi):1
    // #Fz(Min1;Min2;Min3):NaN;NaN;NaN    // #Range:100;71				// 20
    // #Gain:-496		// 22
    // #0: 1.003;-0.044;0.011;1.864;0.145;0.468
    // #0: 1.014;-0.012;-0.016;1.839;-0.149;-0.435
    // #0: 0.96;-0.003;-0.005;1.942;0.303;-0.266
    // #0: 1.021;-0.007;-0.043;1.98;0.08;-0.143
    // #0: 0.989;0.009;0.016;1.889;-0.27;0.555
    // #0: 0.981;0.07;0.033;1.82;0.063;0.21
    // #0: 0.294;0.003;0.002;0.237;-0.001;-0.209
    // #0: 0.304;0.002;0.001;0.361;-0.001;-0.127

    /// <summary>
    /// Descriptif de la pla
    /// </summary>
    public override bool LoadFPDescription(Ralralin.Utility_classes.ZaldezoStreamReader aStream)
    {
      // lève l'exception idoine le cas échéant
      aStream.CheckNextLine("#SensorTo(x;y):");

      // The return value of CheckNextLine is ignored here, and the values come from GetLine
      // instead. The first field goes to the X offset and the second to Y, so the sample 4;-2
      // gives b_SensorTo_x 4 and a_SensorTo_y -2.
      string[] values = aStream.GetLine().Split(';');
      b_SensorTo_x = Convert.ToDouble(values[0]);
      a_SensorTo_y = Convert.ToDouble(values[1]);
      
      values = aStream.CheckNextLine("#Sensor(P1x;P1y):").Split(';');
      P1x = Convert.ToDouble(values[0]);
      P1y = Convert.ToDouble(values[1]);

      values = aStream.CheckNextLine("#Sensor(P2x;P2y):").Split(';');
      P2x = Convert.ToDouble(values[0]);
      P2y = Convert.ToDouble(values[1]);

			values = aStream.CheckNextLine("#Sensor(P3x;P3y):").Split(';');
      P3x = Convert.ToDouble(values[0]);
      P3y = Convert.ToDouble(values[1]);

      values = aStream.CheckNextLine("#Sensor(P4x;P4y):").Split(';');
      P4x = Convert.ToDouble(values[0]);
      P4y = Convert.ToDouble(values[1]);

      values = aStream.CheckNextLine("#Sensor(P5x;P5y):").Split(';');
      P5x = Convert.ToDouble(values[0]);
      P5y = Convert.ToDouble(values[1]);

			values = aStream.CheckNextLine("#Sensor(P6x;P6y):").Split(';');
      P6x = Convert.ToDouble(values[0]);
      P6y = Convert.ToDouble(values[1]);

      // Only the first field of each gain line is used; any extra fields are ignored.
      values = aStream.CheckNextLine("#GainCalibre(Fxyi):").Split(';');
      gainFxyi = Convert.ToDouble(values[0]);

      values = aStream.CheckNextLine("#GainCalibre(Fzi):").Split(';');
      gainFzi = Convert.ToDouble(values[0]);

      // Exactly three values are read, into FzMini[0] to FzMini[2]. A line with fewer fields
      // throws, and FzMini[3] is left as it was.
      values = aStream.CheckNextLine("#Fz(Min1;Min2;Min3):").Split(';');
      for(int i = 0; i < 3; i++) 
        FzMini[i] = Convert.ToDouble(values[i]);

      // Convert.ToInt32 rejects a decimal value such as 71.5 with FormatException; the sample line
      // gives FxiFyiRange 100 and FziRange 71.
      values = aStream.CheckNextLine("#Range:").Split(';');
      FxiFyiRange = Convert.ToInt32(values[0]);
      FziRange = Convert.ToInt32(values[1]);

      values = aStream.CheckNextLine("#Gain:").Split(';');
      az0 = Convert.ToDouble(values[0]);

      // Eight #0: lines must follow, each with at least six fields; line i fills Sensitivity row
      // i, columns 0 to 5.
      for(int i = 0; i < 8; i++)
      {
        values = aStream.CheckNextLine("#0:").Split(';');   //all sensor heads must have same version!!!
        Sensitivity[i, 0] = Convert.ToDouble(values[0]);
        Sensitivity[i, 1] = Convert.ToDouble(values[1]);
        Sensitivity[i, 2] = Convert.ToDouble(values[2]);
        Sensitivity[i, 3] = Convert.ToDouble(values[3]);
        Sensitivity[i, 4] = Convert.ToDouble(values[4]);
        Sensitivity[i, 5] = Convert.ToDouble(values[5]);
      }

      // Any malformed or missing line throws out of this method, so true is the only value it
      // returns.
      return true;
    }
    //////////////////////////////////////////////////////////////////////////////

    public override bool SaveFPDecription(StreamWriter stream)
    {
      // The order and prefixes mirror LoadFPDescription, with the X offset before Y, so the output
      // reloads; string concatenation formats the values with the current culture.
      stream.WriteLine("#SensorTo(x;y):" + b_SensorTo_x +  ";" + a_SensorTo_y);
      stream.WriteLine("#Sensor(P1x;P1y):" +  P1x + ";" + P1y);
      stream.WriteLine("#Sensor(P2x;P2y):" +  P2x + ";" + P2y);
      stream.WriteLine("#Sensor(P3x;P3y):" +  P3x + ";" + P3y);
      stream.WriteLine("#Sensor(P4x;P4y):" +  P4x + ";" + P4y);
      stream.WriteLine("#Sensor(P5x;P5y):" +  P5x + ";" + P5y);
      stream.WriteLine("#Sensor(P6x;P6y):" +  P6x + ";" + P6y);
      stream.WriteLine("#GainCalibre(Fxyi):" + gainFxyi);
      stream.WriteLine("#GainCalibre(Fzi):" + gainFzi);
      // Only the first three FzMini slots are written, which matches what load reads.
      stream.WriteLine("#Fz(Min1;Min2;Min3):" +  FzMini[0] + ";" + FzMini[1] + ";" + FzMini[2]);                                   // 18		
      stream.WriteLine("#Range:" + FxiFyiRange + ";" + FziRange);																				// 20
      stream.WriteLine("#Gain:" + az0);
      for(int i = 0; i < 8; i++)
        stream.WriteLine("#0:" + Sensitivity[i, 0] + ";" + Sensitivity[i, 1] + ";" + Sensitivity[i, 2] + ";" + Sensitivity[i, 3] + ";" + Sensitivity[i, 4] + ";" + Sensitivity[i, 5]);

      return true;
    }
    //////////////////////////////////////////////////////////////////////////////
    public void SetRanges(int range, double [] scales) {
      // Both axes get the same range. Example: scales {2, 4, 5} store FzMini 2, 4 and 5, gainFxyi
      // (2+4)/2 = 3 and gainFzi 5. scales needs at least three entries, otherwise the indexing
      // throws.
      FxiFyiRange = FziRange = range;
      FzMini[0] = scales[0];    // Fx scale
      FzMini[1] = scales[1];    // Fy scale
      FzMini[2] = scales[2];    // Fz scale
      gainFxyi = (FzMini[0] + FzMini[1])/2.0;
      gainFzi = FzMini[2];
    }
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    public void SetRanges(int aFxiFyiRange, int aFziRange)
    {
      // Sets the horizontal range first, then the vertical one; neither setter validates its
      // value.
      SetFxyRange(aFxiFyiRange);
      SetFzRange(aFziRange);
    }
    //////////////////////////////////////////////////////////////////////////////
    public void SetFxyRange(int aFxiFyiRange)
    {
      FxiFyiRange= aFxiFyiRange;
    }
    //////////////////////////////////////////////////////////////////////////////
    public void SetFzRange(int aFziRange)
    {
      FziRange = aFziRange;
    }
    //////////////////////////////////////////////////////////////////////////////
    public void GetRanges(out int aFxiFyiRange, out int aFziRange)
    {
      aFxiFyiRange = FxiFyiRange;
      aFziRange = FziRange;
    }
    //////////////////////////////////////////////////////////////////////////////
    public override void GetScales(double[] scales) {
      // Returns the values that SetRanges(range, scales) stored, so the two round-trip; the scales
      // array must hold at least three slots.
      scales[0] = FzMini[0];
      scales[1] = FzMini[1];
      scales[2] = FzMini[2];
    }
    //////////////////////////////////////////////////////////////////////////////
    public override void GetC3D_Origin(float[] origine) {
      // The C3D origin is the stored origin negated: a stored origin (0.2, -0.3, 0.05) gives
      // (-0.2, 0.3, -0.05), and SetC3D_Origin reverses this.
      Point3D origFP = GetOrigine();
      origine[0] = -(float)origFP.X;
      origine[1] = -(float)origFP.Y;
      origine[2] = -(float)origFP.Z;
    }

		public override void SetC3D_Origin(float[] origine)
		{
			// Stored origin is the negation of the C3D one, which GetC3D_Origin negates back.
			Point3D newOrigine = new Point3D(-origine[0], -origine[1], -origine[2]);
			SetOrigine(newOrigine);
		}

    //////////////////////////////////////////////////////////////////////////////
    public override void GetForceVectorDbl(int index, double[] theForce) {
      // This plate produces no force vector: every call throws, and so do the moment and position
      // methods that start from this call.
      throw new RalralinException(Resource.strNotSupportedInvalid, "CFPKistlerAA.GetForceVectorDbl");
    }

    //////////////////////////////////////////////////////////////////////////////
    public override void GetMomentumVectorDbl(int index, double[] theMomentum) {
      this.GetForceVectorDbl(index, theMomentum);
      // The three components are scaled by 0.001 after the force getter has filled the array; this
      // step runs only if that getter returns.
      theMomentum[0] = theMomentum[0] * 0.001;
      theMomentum[1] = theMomentum[1] * 0.001;           //  we give momentum in Newton meter
      theMomentum[2] = theMomentum[2] * 0.001;
    }
    //////////////////////////////////////////////////////////////////////////////
    /// renvoit la postion du centre des pressions : on peut renvoyer 0 si on est
    /// sur une pla en translation, et centre des pressions dans le repère de la pla sinon.
    /// aApplicPoint contient le point d'application
    public override bool GetPositionVectorDbl(int index, double[] theApplicPoint) {
      double[] Force = new double[3];
      double[] Momentum = new double[3];
      this.GetForceVectorDbl(index, Force);
      this.GetMomentumVectorDbl(index, Momentum);
      CPoint3D Origine = this.GetOrigine();

      // Centre of pressure from moments over vertical force. With origin (0, 0, 0.04), Fz 800, Mx
      // 40 and My -80: x = 0 + 80/800 = 0.1, y = 40/800 = 0.05 and z = -0.04. A zero Fz yields
      // infinity or NaN rather than an exception.
      theApplicPoint[0] = Origine.X - Momentum[1] / Force[2];
      theApplicPoint[1] = Origine.Y + Momentum[0] / Force[2];
      theApplicPoint[2] = -Origine.Z;

      return true;
    }

    /// Renvoit la Fz, Mx ou My de la plateforme : correction de l'offset et décalage
    /// Mx ou My si ce sont des offsets mobiles
    public override double GetLocalPosition(int index, short anAxis) {
      double FxyFz;
      double Mxy;
      double LocalPos;
      // Axis 0 gives X and any other axis value gives Y. Example for X: Fz 800, My -80,
      // b_SensorTo_x 4 and b_Coordinates[0] 0 give 80/800 + 4 = 4.1.
      if (anAxis == 0) {
        FxyFz = GetSingleForceDbl(index, 2);
        Mxy = GetSingleMomentDbl(index, 1);

        LocalPos = -Mxy / FxyFz + b_SensorTo_x + b_Coordinates[0]; // décalage plate-forme centrée / Sensor center
      } else {
        FxyFz = GetSingleForceDbl(index, 2);
        Mxy = GetSingleMomentDbl(index, 0);

        // X uses the negated moment about Y and Y the moment about X, as GetPositionVectorDbl
        // does.
        LocalPos = Mxy / FxyFz + a_SensorTo_y + b_Coordinates[1];
      }
      return LocalPos;
    }
  }
}
