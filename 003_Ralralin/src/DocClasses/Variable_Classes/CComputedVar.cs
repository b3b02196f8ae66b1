using Ralralin.Utility_classes;
using System.Windows.Forms;
using Ralralin.DocClasses.Plan_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    internal partial class CComputedVar : CVariable
	{
		private StateData state;

		private ContextData context;

		private bool firstFlag;

		private bool secondFlag;

		/// <summary>
		/// Fixed starting counts; nothing shown changes them.
		/// </summary>
		private int firstCount = 8;

		private int secondCount = 5;

		private int currentIndex;

		public void Update()
		{
		}

		private int ComputeCount()
		{
			return 0;
		}

		private void Refresh()
		{
		}

		private bool CheckIndex(int index)
		{
			return true;
		}

		/// <summary>
		/// Every index gives 0 with success reported.
		/// </summary>
		public override bool Calvar(int index, out double valeur)
		{
			valeur = 0;
			return true;
		}
	}
}
