using System;
using System.IO;
using System.Windows.Forms;
using Ralralin.Document_Forms;
using VELDENOR;

namespace Ralralin.DocClasses.AD_Classes {
	/// <summary>
	/// Force plate with no description fields of its own; its geometry matrix is rebuilt on demand
	/// rather than copied.
	/// </summary>
	public class CFPStandard : CForcePlate {
		private double[,] geometryMatrix = null;
    protected StdForcePlateTypes fpType;
    //////////////////////////////////////////////////////////////////////////////
    public override CForcePlate Copy() {
      CFPStandard newFp = new CFPStandard();
      newFp.Copy(this);
      return newFp;
    }
    //////////////////////////////////////////////////////////////////////////////
    public override void Copy(CForcePlate aForcePlate) {
      base.Copy(aForcePlate);
			// Dropping the matrix forces CreateGeometryMatrix to be called again after a copy, so
			// stale geometry is never reused.
			geometryMatrix = null;
		}
    //////////////////////////////////////////////////////////////////////////////
		public void CreateGeometryMatrix()
		{
      double [] right;
      double[] left;
      double[] anterior;
      double[] posterior;
      int l;
      int L;
      int ant;
      int post;

      // Half-extents of the plate: a unit square centred on the origin.
      double[] diag = {0.5, 0.5};

      GetGeometry(diag, out right, out left, out anterior, out posterior, out l, out L, out ant, out post);

      fpType = StdForcePlateTypes.SfptStd8;
      Shape = "Rectangular";

      // The sensor indices come from GetGeometry; two indices landing on the same entry would let
      // the later write win.
      PCoordinates[(int)right[0]] = new CPoint3D(-diag[0], diag[1], 0);
      PCoordinates[(int)left[0]] = new CPoint3D(diag[0], diag[1], 0);
      PCoordinates[(int)posterior[0]] = new CPoint3D(-diag[0], -diag[1], 0);
      PCoordinates[(int)anterior[0]] = new CPoint3D(0, -diag[1], 0);
      PCoordinates[L] = new CPoint3D(diag[0], -diag[1], 0);
      PCoordinates[post] = new CPoint3D(-diag[0], 0, 0);

      CreateGeometryMatrix(diag);
		}
    //////////////////////////////////////////////////////////////////////////////
    public void CreateGeometryMatrix(double[] diag)
    {
      double[] right;
      double[] left;
      double[] anterior;
      double[] posterior;
      int l;
      int L;
      int ant;
      int post;

      GetGeometry(diag, out right, out left, out anterior, out posterior, out l , out L, out ant, out post);

			Matrix geo_homogegene = new Matrix(6,3);
      Matrix moments = new Matrix(6,6);
      Matrix forces = new Matrix(6,3);

			for(int i = 0; i < 3; i++) {
        moments[i, i] = 1.5;
        moments[i + 3, i + 3] = -2.5;

        // Sign depends on whether the right sensor index equals L.
        forces[i, i] = (right[0] == L) ? 1 : -1;
        forces[i + 3, i] = +1;
      }
      
      Point3D right_pt = PCoordinates[(int)right[0]];
      Point3D left_pt = PCoordinates[(int)left[0]];
      Point3D anterior_pt = PCoordinates[(int)anterior[0]];

      geo_homogegene[0, 0] = left_pt.X - right_pt.X;
      geo_homogegene[0, 1] = left_pt.Y - right_pt.Y;
      geo_homogegene[1, 1] = anterior_pt.Y - right_pt.Y;
      geo_homogegene[1, 0] = anterior_pt.X - right_pt.X;

      geo_homogegene[3, 2] = right_pt.Y;
      geo_homogegene[4, 2] = -right_pt.X;
      geo_homogegene[5, 0] = -right_pt.Y;
      geo_homogegene[5, 1] = right_pt.X;
      				
      // Combines the force layout, sensor geometry and moment weights into a 3x6 matrix.
      Matrix geo_inversegene = CVecteur6.M6m3(forces);

      Matrix geo_transforgene = CVecteur6.M3m63(geo_inversegene, geo_homogegene);
      geometryMatrix = CVecteur6.M3m6m6(geo_transforgene, moments);

      double Volts = 2.8;
			// Force columns are divided by 2.8*2*pi*0.4, about 7.037.
			geometryMatrix[0,0] /= (Volts * 2 * Math.PI * 0.4); 
			geometryMatrix[0,1] /= (Volts * 2*	Math.PI * 0.4);
			geometryMatrix[0,2] /= (Volts * 2 * Math.PI * 0.4);
			geometryMatrix[1,0] /= (Volts * 2 * Math.PI * 0.4);
			geometryMatrix[1,1] /= (Volts * 2 * Math.PI * 0.4);
			geometryMatrix[1,2] /= (Volts * 2 * Math.PI * 0.4);
			geometryMatrix[2,0] /= (Volts * 2 * Math.PI * 0.4);
			geometryMatrix[2,1] /= (Volts * 2 * Math.PI * 0.4);
			geometryMatrix[2,2] /= (Volts * 2 * Math.PI * 0.4);

			// The first two moment columns are scaled by 75/0.4 = 187.5 and the last by 2.5.
			geometryMatrix[0,3] *= (75.0 / 0.4); 
			geometryMatrix[1,3] *= (75.0 / 0.4); 
			geometryMatrix[2,3] *= (75.0 / 0.4); 

			geometryMatrix[0,4] *= (75.0 / 0.4); 
			geometryMatrix[1,4] *= (75.0 / 0.4); 
			geometryMatrix[2,4] *= (75.0 / 0.4); 

			geometryMatrix[0,5] *= (5.0 / 2.0); 
			geometryMatrix[1,5] *= (5.0 / 2.0); 
			geometryMatrix[2,5] *= (5.0 / 2.0); 
    }
    //////////////////////////////////////////////////////////////////////////////
    public double[,] Geometry {
			get {return geometryMatrix;}
		}
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    public static CFPStandard CreateFromFile(string aPath, Ralralin.Document_Forms.IDocument aDoc, bool alwaysCreate = false)
    {
			CFPStandard standardFP = null;

      // Cast throws InvalidCastException if the file describes another plate type.
      standardFP = (CFPStandard)CForcePlate.CreateFromFile(aPath, aDoc, alwaysCreate);

      return standardFP;
    }
    //////////////////////////////////////////////////////////////////////////////
    public override bool LoadFPDescription(Ralralin.Utility_classes.ZaldezoStreamReader aStream) {
      return true;
    }
    //////////////////////////////////////////////////////////////////////////////
    public override bool SaveFPDecription(StreamWriter stream) {
      return true;
    }
    //////////////////////////////////////////////////////////////////////////////
    public override string GetTypeName() {
     return "StandardForcePlate";
    }
    //////////////////////////////////////////////////////////////////////////////
    protected virtual void CalcSensitivityByMeasureVect(int index, double[] sensitivityByMeasure) {
    }
    //////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Sensitivity * (Adcdata - Adcdata0)  
    /// </summary>
    public override void GetForceVectorDbl(int index, double[] theForce) {
      double[] sensitivityByMeasure = new double[6];
      this.CalcSensitivityByMeasureVect(index, sensitivityByMeasure);
      // Gains are applied per axis, then the result is multiplied by 1000.
      theForce[0] = sensitivityByMeasure[0] * this.GainX * 1000.0;
      theForce[1] = sensitivityByMeasure[1] * this.GainY * 1000.0;
      theForce[2] = sensitivityByMeasure[2] * this.GainZ * 1000.0;

    }
    //////////////////////////////////////////////////////////////////////////////
    public override void GetMomentumVectorDbl(int index, double[] theMomentum) {
			double[] sensitivityByMeasure = new double[6];
      CalcSensitivityByMeasureVect(index, sensitivityByMeasure);
      // Moments reuse the X, Y and Z gains of the matching axes.
      theMomentum[0] = sensitivityByMeasure[3] * this.GainX * 1000.0;
      theMomentum[1] = sensitivityByMeasure[4] * this.GainY * 1000.0;
      theMomentum[2] = sensitivityByMeasure[5] * this.GainZ * 1000.0;
    }
  }
}
