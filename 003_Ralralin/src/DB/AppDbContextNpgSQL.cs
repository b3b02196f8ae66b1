using System;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Ralralin.DB
{
	///<summary>
	/// The application database.
	/// With control data modification, with use of PostgreSQL as database.
	/// </summary>
	public class AppDbContextNpgSQL : EFcBioModel
	{
        private string sysCharSet;
        private string codeSySc;
        private string databaseName;
        private int databasePort;
        
        static AppDbContextNpgSQL()
        {
            // This runs once per process, before the first AppDbContextNpgSQL is built, so the
            // settings must already be loaded by then; changing the flag later has no effect on
            // the mappings.
            if (DBSetupForm.DBSettings.PostgreSQLEnhancementsUsed)
            {
                /* Code to use enumerations into the database as PostgreSQL unnamed enumeration (i.e "enum" field type used within table definitions)
                * That code allow crud operations on those enumration as string but with definition of those enums through a specific
                * PostgreSQL enum type.
                * This way of doing implies that you can enter only data that has a corresponding value inside the PostgreSQL enum type
                *     used by the field. 
                * If data entered is not corresponding to such a value you will got an error stating that like 
                *     "Unknown Message  Code: SYS_CHAR_SET_CD" under pgAdmin for example (data is written with double simple quotes arround the value entered).
                */
                NpgsqlConnection.GlobalTypeMapper.MapEnum<Gender>();
                // Each mapped CLR enum is read and written as a PostgreSQL enum type, so the
                // database must already hold a matching type with every member name, or reads and
                // writes fail.
                NpgsqlConnection.GlobalTypeMapper.MapEnum<ShoeKind>();
                NpgsqlConnection.GlobalTypeMapper.MapEnum<ShoeSizeUnit>();
                NpgsqlConnection.GlobalTypeMapper.MapEnum<Side>();
            }
        }

		///<summary>
        ///Returns a PostgreSQL connexion string to access the database storing Movia all reference data. Returns null if Movia reference storage is not working with PostgreSQL reference data storage engine
        ///</summary>
        ///<returns></returns>
        public AppDbContextNpgSQL()
        {
        }

        public AppDbContextNpgSQL(string dbPath)
        {
            DbPath = dbPath;
        }

        private string GetNpgSqlConnectionString()
        {
            // The connection string is built only when DbPath is set; otherwise null reaches
            // UseNpgsql in OnConfiguring.
            if (this != null && !string.IsNullOrEmpty(DbPath))
            {
                // Host, port, login, password and connection options come from the shared settings;
                // the database is the one this context was made for.
                DBSetup settings = DBSetupForm.DBSettings;
                return new NpgsqlConnectionStringBuilder
                {
                    Host = settings.DatabaseHost,
                    Port = settings.DatabasePort,
                    Database = DbPath,
                    Username = settings.DatabaseLogin,
                    Password = settings.DatabasePW,
                    Pooling = !string.Equals(settings.Pooling, "false", StringComparison.OrdinalIgnoreCase),
                    MinPoolSize = int.TryParse(settings.MinPoolSize, out int minPool) ? minPool : 1,
                    MaxPoolSize = int.TryParse(settings.MaxPoolSize, out int maxPool) ? maxPool : 60,
                    SslMode = Enum.TryParse(settings.SSLMode, true, out SslMode sslMode) ? sslMode : SslMode.Disable,
                    TrustServerCertificate = string.Equals(settings.TrustServerCertificate, "true", StringComparison.OrdinalIgnoreCase),
                    Timeout = settings.ConnectionTimeOut > 0 ? settings.ConnectionTimeOut : 15
                }.ConnectionString;
            }
            else
            {
                return null;
            }
        }

		/// <summary>
		/// Method called on the creation of the database; nothing more is done for PostgreSQL
		/// </summary>
        public override void DoOnCreateDataBase()
        {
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
        /// Overrided protected method of the DbContext class permitting to configure this database context as a PostgreSQL database context
        /// </summary>
        /// <param name="optionsBuilder"></param>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The provider is told the server is version 9.5, so the SQL it generates keeps to
            // features that version supports.
            optionsBuilder.UseNpgsql(GetNpgSqlConnectionString(), options => options.SetPostgresVersion(new Version(9, 5)));
        }
	}
}
