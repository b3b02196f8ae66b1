using System;

namespace Ralralin.DocClasses.Measure
{
	/// <summary>
	/// Marks a measure member whose result depends on more than the measure's colours.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class NotOnlyColorDependentAttribute : Attribute
	{
	}
}
