/*
 * Holds the gain tables of a force plate with ten channels and reads or writes them as a
 * plain-text description. LoadFPDescription reads the offset line, one gain line and five #Voies
 * lines, each of which fills two rows of the 10×6 mat_gain table. SaveFPDecription writes the same
 * lines back in that order. Copy clones the offsets, decalex and both arrays. No force or moment
 * vector is produced here: the force getter throws, and the moment getter starts from it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.Document_Forms;

namespace Ralralin.DocClasses.AD_Classes {
	public class CFPLogabex : CForcePlate {
    /// <summary>
    /// Starts at -1; in this class only Copy reads or writes it.
    /// </summary>
    public short decalex = -1;
    /// <summary>
    /// Ten rows of six values. On load, row n (0 to 4) takes the first six fields of line #Voies n,
    /// and row n+5 takes the last six.
    /// </summary>
    public double [,] mat_gain = {{0.5643617, 0.018073395, -0.00032479, -1.1926606, 0.013304815, 0.562355622},
                              {0.007493949, 0.563763269, -0.00011537, -1.9518405, 0.012360133, -0.545981698},
                              {0.003326198, 0.009935751, -0.00486411, -1.695876, -1.131027541, 0.007365184},
                              {-0.000498448, -0.001562713, -1.32629627, -0.01620619, 1.006309687, -0.003518415},
                              {0.001220291, -0.001326862, -1.46148611, -0.015061183, -0.862260831, -0.002302886},
                              {-8.71887281, -0.306935807, 0.033747195, 4.801328025, -0.0097783, -8.772387171},
                              {-0.148302844, -8.753962245, 0.031511274, -0.265473999, 0.022141263, 8.731436484},
                              {-0.057054004, 0.013837575, -0.012463926, 0.179814505, -8.425303563, 0.009801725},
                              {-0.000457366, -0.014190785, -9.547200081, -0.000757215, 8.514823798, -0.019327313},
                              {0.002230875, -0.061059198, 10.134045826, 0.020503005, -8.784826452, -0.047655764}};
    /// <summary>
    /// One gain per row of mat_gain. Load overwrites entries 2, 5, 6, 8 and 9, and the others keep
    /// these defaults; after a load, entries 6 and 9 always equal entries 5 and 8.
    /// </summary>
    public double [] gain_voi = {0.1129, 0.1129, 0.0566, 0.0612, 0.0612, 1.019389, 1.019389, 1.066419, 1.113449, 1.113449};

    //////////////////////////////////////////////////////////////////////////////
    public override CForcePlate Copy()
    {
      CFPLogabex newFp = new CFPLogabex();
      // The fresh plate is filled through Copy(CForcePlate), which copies the base fields and then
      // the gain fields.
      newFp.Copy(this);	
      return newFp;
    }
    //////////////////////////////////////////////////////////////////////////////
    public override void Copy(CForcePlate aForcePlate)
    {
      base.Copy(aForcePlate);
      // The cast throws InvalidCastException for another plate type, after the base fields have
      // already been copied.
      CFPLogabex aCFPLogabex = (CFPLogabex)aForcePlate;
      decalex = aCFPLogabex.decalex;
      // Array.Copy copies all 60 entries of the rectangular table row by row; both tables must
      // keep the 10×6 shape.
      Array.Copy(aCFPLogabex.mat_gain, this.mat_gain, this.mat_gain.Length);
      Array.Copy(aCFPLogabex.gain_voi, this.gain_voi, this.gain_voi.Length);
    }
    //////////////////////////////////////////////////////////////////////////////
    public override bool LoadFPDescription(Ralralin.Utility_classes.ZaldezoStreamReader aStream)
    {
      // The SensorTo offsets are inherited fields here; the first field is X and the second is Y,
      // both parsed with the current culture.
      string[] values = aStream.CheckNextLine("#SensorTo(x;y):").Split(';');
      b_SensorTo_x = Convert.ToDouble(values[0]);
      a_SensorTo_y = Convert.ToDouble(values[1]);
      
      // The Fxyi gain goes to channels 5 and 6 and the Fzi gain to channels 8 and 9; the other
      // channel gains keep their defaults.
      values = aStream.CheckNextLine("#GainCalibre(Fz;Fxyi;Fzi):").Split(';');		 
      gain_voi[2] = Convert.ToDouble(values[0]);
      gain_voi[5] = gain_voi[6] = Convert.ToDouble(values[1]);
      gain_voi[8] = gain_voi[9] = Convert.ToDouble(values[2]);

      // Each #Voies line must carry at least twelve fields. Fewer fields throw
      // IndexOutOfRangeException, and the cells already filled keep their new values.
      values = aStream.CheckNextLine("#Voies0:").Split(';');
      mat_gain[0, 0] = Convert.ToDouble(values[0]);
      mat_gain[0, 1] = Convert.ToDouble(values[1]);
      mat_gain[0, 2] = Convert.ToDouble(values[2]);
      mat_gain[0, 3] = Convert.ToDouble(values[3]);
      mat_gain[0, 4] = Convert.ToDouble(values[4]);
      mat_gain[0, 5] = Convert.ToDouble(values[5]);
      mat_gain[5, 0] = Convert.ToDouble(values[6]);
      mat_gain[5, 1] = Convert.ToDouble(values[7]);
      mat_gain[5, 2] = Convert.ToDouble(values[8]);
      mat_gain[5, 3] = Convert.ToDouble(values[9]);
      mat_gain[5, 4] = Convert.ToDouble(values[10]);
      mat_gain[5, 5] = Convert.ToDouble(values[11]);
      
      values = aStream.CheckNextLine("#Voies1:").Split(';');
      mat_gain[1,0] = Convert.ToDouble(values[0]);
      mat_gain[1,1] = Convert.ToDouble(values[1]);
      mat_gain[1,2] = Convert.ToDouble(values[2]);
      mat_gain[1,3] = Convert.ToDouble(values[3]);
      mat_gain[1,4] = Convert.ToDouble(values[4]);
      mat_gain[1,5] = Convert.ToDouble(values[5]);
      mat_gain[6,0] = Convert.ToDouble(values[6]);
      mat_gain[6,1] = Convert.ToDouble(values[7]);
      mat_gain[6,2] = Convert.ToDouble(values[8]);
      mat_gain[6,3] = Convert.ToDouble(values[9]);
      mat_gain[6,4] = Convert.ToDouble(values[10]);
      mat_gain[6,5] = Convert.ToDouble(values[11]);
      
      values = aStream.CheckNextLine("#Voies2:").Split(';');
      mat_gain[2,0] = Convert.ToDouble(values[0]);
      mat_gain[2,1] = Convert.ToDouble(values[1]);
      mat_gain[2,2] = Convert.ToDouble(values[2]);
      mat_gain[2,3] = Convert.ToDouble(values[3]);
      mat_gain[2,4] = Convert.ToDouble(values[4]);
      mat_gain[2,5] = Convert.ToDouble(values[5]);
      mat_gain[7,0] = Convert.ToDouble(values[6]);
      mat_gain[7,1] = Convert.ToDouble(values[7]);
      mat_gain[7,2] = Convert.ToDouble(values[8]);
      mat_gain[7,3] = Convert.ToDouble(values[9]);
      mat_gain[7,4] = Convert.ToDouble(values[10]);
      mat_gain[7,5] = Convert.ToDouble(values[11]);

      values = aStream.CheckNextLine("#Voies3:").Split(';');
      mat_gain[3,0] = Convert.ToDouble(values[0]);
      mat_gain[3,1] = Convert.ToDouble(values[1]);
      mat_gain[3,2] = Convert.ToDouble(values[2]);
      mat_gain[3,3] = Convert.ToDouble(values[3]);
      mat_gain[3,4] = Convert.ToDouble(values[4]);
      mat_gain[3,5] = Convert.ToDouble(values[5]);
      mat_gain[8,0] = Convert.ToDouble(values[6]);
      mat_gain[8,1] = Convert.ToDouble(values[7]);
      mat_gain[8,2] = Convert.ToDouble(values[8]);
      mat_gain[8,3] = Convert.ToDouble(values[9]);
      mat_gain[8,4] = Convert.ToDouble(values[10]);
      mat_gain[8,5] = Convert.ToDouble(values[11]);

      values = aStream.CheckNextLine("#Voies4:").Split(';');
      mat_gain[4,0] = Convert.ToDouble(values[0]);
      mat_gain[4,1] = Convert.ToDouble(values[1]);
      mat_gain[4,2] = Convert.ToDouble(values[2]);
      mat_gain[4,3] = Convert.ToDouble(values[3]);
      mat_gain[4,4] = Convert.ToDouble(values[4]);
      mat_gain[4,5] = Convert.ToDouble(values[5]);
      mat_gain[9,0] = Convert.ToDouble(values[6]);
      mat_gain[9,1] = Convert.ToDouble(values[7]);
      mat_gain[9,2] = Convert.ToDouble(values[8]);
      mat_gain[9,3] = Convert.ToDouble(values[9]);
      mat_gain[9,4] = Convert.ToDouble(values[10]);
      mat_gain[9,5] = Convert.ToDouble(values[11]);
      // Any missing or malformed line throws instead of returning false, so true is the only
      // result.
      return true;
    }

    //////////////////////////////////////////////////////////////////////////////
    public override bool SaveFPDecription(StreamWriter stream)
    {
      // The lines LoadFPDescription checks, in its order.
      stream.WriteLine("#SensorTo(x;y):" + b_SensorTo_x + ";" + a_SensorTo_y);
      // Writes one value per gain pair; entries 6 and 9 are not saved, because load copies entry 5
      // into 6 and entry 8 into 9.
      stream.WriteLine("#GainCalibre(Fz;Fxyi;Fzi):" + gain_voi[2] + ";" + gain_voi[5] + ";" + gain_voi[8]);
      for (int n = 0; n < 5; n++)
        stream.WriteLine("#Voies" + n + ":" + string.Join(";", Enumerable.Range(0, 12).Select(k => mat_gain[k < 6 ? n : n + 5, k % 6])));
      return true;
    }

    //////////////////////////////////////////////////////////////////////////////
    
    public override void GetForceVectorDbl(int index, double[] theForce) {
      // No force vector is computed for this plate; every call throws, including calls that come
      // through GetMomentumVectorDbl.
      throw new RalralinException(Resource.strNotSupportedInvalid, "CFPLogabex.GetForceVectorDbl");
    }

    //////////////////////////////////////////////////////////////////////////////
    public override void GetMomentumVectorDbl(int index, double[] theMomentum) {
      this.GetForceVectorDbl(index, theMomentum);
      // The 0.001 scaling runs only if the force getter above fills the array without throwing.
      theMomentum[0] = theMomentum[0] * 0.001;
      theMomentum[1] = theMomentum[1] * 0.001;           //  we give momentum in Newton meter
      theMomentum[2] = theMomentum[2] * 0.001;
    }
  }
}
