using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;


namespace Ralralin.DB
{
	/// <summary>
	/// Class permitting to enable database migration using command line for the SQL Server database provider.
	/// </summary>
    public class AppDbContextSqlServerFactory : IDesignTimeDbContextFactory<AppDbContextSqlServer>
    {
    	/// <summary>
    	/// Method implementing the mechanisms of migrating database with command line.
    	/// </summary>
    	/// <param name="args">
    	/// </param>
    	/// <returns>A new database context for migrating the database</returns>
        public AppDbContextSqlServer CreateDbContext(string[] args)
        {
            // Migrations built through this factory reach the server named in the shared settings,
            // not one taken from the args.
            return new AppDbContextSqlServer();
        }
    }
}
