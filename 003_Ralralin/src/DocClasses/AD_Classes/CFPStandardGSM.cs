/*
 * A standard plate whose sensitivity step records a clone of the buffer it receives and leaves the
 * buffer unchanged. As a result, the inherited force and moment getters see the zeros they
 * allocated.
 */
using Ralralin.Document_Forms;
using System.Windows.Forms;

namespace Ralralin.DocClasses.AD_Classes
{
	public class CFPStandardGSM : CFPStandard
  {
    private double[] lastSensitivityByMeasure;
    //////////////////////////////////////////////////////////////////////////////
    public override CForcePlate Copy()
    {
      CFPStandardGSM newFp = new CFPStandardGSM();
      newFp.Copy(this);
      return newFp;
    }
    //////////////////////////////////////////////////////////////////////////////
    public override void Copy(CForcePlate aForcePlate) {
      base.Copy(aForcePlate);
      CFPStandardGSM gsmFP = (CFPStandardGSM) aForcePlate;
    }
    //////////////////////////////////////////////////////////////////////////////
    public override bool LoadFPDescription(Ralralin.Utility_classes.ZaldezoStreamReader aStream)
    {
      return true;
    }
    //////////////////////////////////////////////////////////////////////////////
		protected override void CalcSensitivityByMeasureVect(int index, double[] sensitivityByMeasure)
		{
			// Replaced on every call; Copy does not carry it over.
			lastSensitivityByMeasure = (double[]) sensitivityByMeasure.Clone();
		}
  }
}
