using System.Drawing;
using System.Xml;

namespace Ralralin.DocClasses.Measure
{
	/// <summary>
	/// The distance between the two ends of the measure, in the units its scale gives (pixels by
	/// default).
	/// </summary>
	public partial class StaticMeasureDistance
	{
		static readonly Pen Pen1 = new Pen(Color.Black, 3);
		static readonly Pen Pen2 = new Pen(Color.GreenYellow, 1);

		float measureValue;
		Point pointDynText;

		public override float Measure
		{
			get { return this.measureValue; }
		}

		static void FillDictionary(XmlDictionary dictionary)
		{
			StaticMeasure.CompleteDictionary(dictionary);
			Ralralin.Utility_classes.XmlDictionaryExtensions.AddKeys(dictionary, new string[] { XmlElem_ClassName, "ScaleH", "ScaleV", "Scale" });
		}
	}
}
