using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;

namespace Ralralin.DB
{
	///<summary>
	/// The application database.
	/// With software modification controled, with use of SQL Server as database.
	/// </summary>
	public class AppDbContextSqlServer : EFcBioModel
	{
        private string sysCharSet;
        private string codeSySc;
        private string databaseName;
        private int databasePort;
        private string sqlFilePath;

        public AppDbContextSqlServer()
        {
        }

        public AppDbContextSqlServer(string dbPath)
        {
            DbPath = dbPath;
        }

        private string GetSqlServerConnectionString()
        {
            // DbPath is only checked here; the server, catalog and credentials all come from the
            // shared settings, and without a DbPath null is returned.
            if (this != null && !string.IsNullOrEmpty(this.DbPath))
            {
                // No port is set, so the data source is used as it stands in DatabaseHost.
                return new SqlConnectionStringBuilder
                {
		         	DataSource = DBSetupForm.DBSettings.DatabaseHost,
			        InitialCatalog = DbPath,
			        UserID = DBSetupForm.DBSettings.DatabaseLogin,
			        Password = DBSetupForm.DBSettings.DatabasePW
		         }.ConnectionString;
            }
            else
            {
                return null;
            }
        }
		
		/// <summary>
        /// Overrided protected method of the DbContext class permitting to configure this database context as a Sqlserver  database context
        /// </summary>
        /// <param name="optionsBuilder"></param>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
	        optionsBuilder.UseSqlServer(GetSqlServerConnectionString());
        }
	}
}
