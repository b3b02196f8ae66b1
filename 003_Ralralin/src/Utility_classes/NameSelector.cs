namespace Ralralin.Utility_classes
{
	/// <summary>
	/// Where a variable takes its name from: its own entry, a names list, or a field of another variable.
	/// </summary>
	public class NameSelector
	{
		public enum Name_Type
		{
			Used_Only_For_This_Var,
			Used_Entry_Area,
			From_Names_List,
			Named_Field_Of_Other_Var
		}

		public Name_Type UsedName = Name_Type.Used_Only_For_This_Var;
		public string Name = "";

		/// <summary>The name is the variable's own.</summary>
		public bool Name_is_equal_variable_name => UsedName == Name_Type.Used_Only_For_This_Var;
	}
}
