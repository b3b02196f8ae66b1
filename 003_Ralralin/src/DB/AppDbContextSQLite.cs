using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;

namespace Ralralin.DB
{
	///<summary>
	/// The application database.
	/// With software modification controled, with use of SqLite as database.
	/// </summary>
	public class AppDbContextSQLite : EFcBioModel
	{
        private string sysCharSet;
        private string codeSySc;
        public override string DbPath
        {
            get;
            protected set;
        }

        /// <summary>
        /// Points SQLite at the e_sqlite3 native library once, before the first connection.
        /// </summary>
        static AppDbContextSQLite()
        {
            SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_e_sqlite3());
        }

        public AppDbContextSQLite()
        {
        }

        public AppDbContextSQLite(string dbPath)
        {
            DbPath = dbPath;
        }

        private string GetSQLiteConnectionString()
        {
            // With no DbPath the method returns null, and UseSqlite in OnConfiguring is given no
            // data source.
            if (this != null && !string.IsNullOrEmpty(this.DbPath))
            {
                // The password of the settings belongs to the engine they choose; a SQLite file
                // opened beside a server database (import, export) has none.
                string password = DBSetupForm.DBSettings.EngineType == SQLengineTypes.SQLite ? DBSetupForm.DBSettings.DatabasePW : null;

                // ReadWriteCreate makes a missing database file get created at DbPath instead of
                // failing to open.
                return new SqliteConnectionStringBuilder
                {
                    DataSource = this.DbPath,
                    Password = password == null ? "" : password,
                    Mode = SqliteOpenMode.ReadWriteCreate
                }.ConnectionString;
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Overrided protected method of the DbContext class permitting to configure model created with Code First method
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Overrided protected method of the DbContext class permitting to configure this database context as a SQLite  database context
        /// </summary>
        /// <param name="optionsBuilder"></param>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(GetSQLiteConnectionString());
        }
	}
}
