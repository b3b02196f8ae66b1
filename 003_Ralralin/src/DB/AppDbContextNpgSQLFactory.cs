using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;


namespace Ralralin.DB
{
	/// <summary>
	/// Class permitting to enable database migration using command line for the PostgreSQL database provider.
	/// </summary>
    public class AppDbContextNpgSQLFactory : IDesignTimeDbContextFactory<AppDbContextNpgSQL>
    {
    	/// <summary>
    	/// Method implementing the mechanisms of migrating database with command line.
    	/// </summary>
    	/// <param name="args">
    	/// </param>
    	/// <returns>A new database context for migrating the database</returns>
        public AppDbContextNpgSQL CreateDbContext(string[] args)
        {
            // The design-time tools use this context unchanged, so the static enum mapping and the
            // settings-based connection string apply to migrations too.
            return new AppDbContextNpgSQL();
        }
    }
}
