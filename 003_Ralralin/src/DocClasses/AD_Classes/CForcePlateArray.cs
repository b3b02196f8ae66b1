using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.AD_Classes
{
	/// <summary>
	/// Bindable list holding all force plates of one setup.
	/// </summary>
	public class CForcePlateArray : BindingList<CForcePlate>
	{
		/// <summary>
		/// Element name written to XML; renaming it changes the stored format.
		/// </summary>
		public const string XmlElem_ForcesPlates = "ForcesPlates";   //!<  Name of XML element
	}
}
