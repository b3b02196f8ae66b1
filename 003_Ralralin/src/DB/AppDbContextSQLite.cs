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

        private string GetSQLiteConnectionString()
        {
            // With no DbPath the method returns null, and UseSqlite in OnConfiguring is given no
            // data source.
            if (this != null && !string.IsNullOrEmpty(this.DbPath))
            {
                string password = DBSetupForm.DBSettings.DatabasePW;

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
