/*
 * Plate made by CForcePlate.Create for kAMTI, adding a two-dimensional gain table, mat_gain.
 */
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.AD_Classes
{
	public class CFPAmti : CForcePlate
	{
		public double[,] mat_gain;
	}
}
