namespace Ralralin
{
    /// <summary>
    /// Texts of the program's resources by name.
    /// </summary>
    public static class Translate
    {
        /// <summary>
        /// The text of a resource in the program's language; its name when it has none.
        /// </summary>
        public static string FromResx(string name) => Language.Value.Translate(name, name);
    }
}
