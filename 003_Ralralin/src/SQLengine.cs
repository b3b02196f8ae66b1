namespace Ralralin
{
namespace DB
{
    /// <summary>
    /// The engines start at 1, so 0 is not a valid engine.
    /// </summary>
    public enum SQLengine
    {
        PostgreSQL = 1,
        SQLite = 2,
        SQLserver = 3,
        Access = 4,
    }
}
}
