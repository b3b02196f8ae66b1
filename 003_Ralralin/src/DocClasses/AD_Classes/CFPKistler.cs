/*
 * Plate made by CForcePlate.Create for kKISTLER, adding a one-dimensional gain array, vect_gain.
 */
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.AD_Classes
{
	public class CFPKistler : CForcePlate
	{
		public double[] vect_gain;
	}
}
