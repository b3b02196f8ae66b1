namespace Ralralin.DB
{
    /// <summary>
    /// Names of the databases the program uses by default.
    /// </summary>
    public static class DatabasAcess
    {
        /// <summary>
        /// The database the settings name when none was chosen.
        /// </summary>
        public const string CoreNormalCatalog = "ralralin";
    }
}
