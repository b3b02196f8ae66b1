using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;


namespace Ralralin.DB
{
	/// <summary>
	/// Class permitting to enable database migration using command line for the SQLite database provider.
	/// </summary>
    public class AppDbContextSQLiteFactory : IDesignTimeDbContextFactory<AppDbContextSQLite>
    {
    	/// <summary>
    	/// Method implementing the mechanisms of migrating database with command line.
    	/// </summary>
    	/// <param name="args">
    	/// </param>
    	/// <returns>A new database context for migrating the database</returns>
        public AppDbContextSQLite CreateDbContext(string[] args)
        {
            // The design-time context gets its connection string from DbPath and the shared
            // settings like any other instance.
            return new AppDbContextSQLite();
        }
    }
}
