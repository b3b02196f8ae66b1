namespace Ralralin.UserControls
{
	/// <summary>
	/// A named whole number that is shown but not edited, with the largest value it may take.
	/// </summary>
	public class NumberParameterReadOnly
	{
		public string Name { get; }

		public int Value { get; }

		public int Maximum { get; }

		public NumberParameterReadOnly(string name, int value, int maximum)
		{
			Name = name;
			Value = value;
			Maximum = maximum;
		}
	}
}
