namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>Where a variable's name comes from, and the name taken from there.</summary>
    public class NameSelector
    {
        public enum Name_Type
        {
            /// <summary>A name of the names list.</summary>
            From_Names_List,
            /// <summary>The name typed in the editor.</summary>
            Used_Entry_Area,
            /// <summary>A named field of another item (a body plan, a sensor).</summary>
            Named_Field_Of_Other_Var,
            /// <summary>A name kept for this variable only.</summary>
            Used_Only_For_This_Var
        }

        public Name_Type UsedName = Name_Type.Used_Entry_Area;
        public string Name = "";
        /// <summary>Whether the variable is named exactly Name.</summary>
        public bool Name_is_equal_variable_name;
    }
}
