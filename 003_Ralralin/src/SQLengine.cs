using System;
using Microsoft.EntityFrameworkCore;

namespace Ralralin
{
namespace DB
{
    /// <summary>
    /// The engines start at 1, so 0 is not a valid engine.
    /// </summary>
    public enum SQLengineTypes
    {
        PostgreSQL = 1,
        SQLite = 2,
        SQLserver = 3,
        Access = 4,
    }

    /// <summary>
    /// An opened database of one engine: it builds the provider context from the settings it was
    /// created with, creates the schema from the model when the database is new, and hands out
    /// contexts on that database.
    /// </summary>
    public class SQLengine : IDisposable
    {
        private EFcBioModel context;

        public SQLengine(SQLengineTypes engineType, string databaseName, string dbPath)
        {
            EngineType = engineType;
            DatabaseName = databaseName;
            DbPath = dbPath;
            ServiceID = Guid.NewGuid();
        }

        public SQLengineTypes EngineType { get; }

        public string DatabaseName { get; }

        /// <summary>
        /// The SQLite file, or the database name on a server.
        /// </summary>
        public string DbPath { get; }

        /// <summary>
        /// Identifies this engine while it is the one in use.
        /// </summary>
        public Guid ServiceID { get; }

        public bool IsOpen => context != null;

        /// <summary>
        /// A new context on this engine's database; the caller disposes it.
        /// </summary>
        public EFcBioModel GetAppDbContext()
        {
            switch (EngineType)
            {
                case SQLengineTypes.PostgreSQL:
                    return new AppDbContextNpgSQL(DbPath);
                case SQLengineTypes.SQLserver:
                    return new AppDbContextSqlServer(DbPath);
                case SQLengineTypes.SQLite:
                    return new AppDbContextSQLite(DbPath);
                default:
                    throw new NotSupportedException($"Database engine {EngineType} is not supported.");
            }
        }

        /// <summary>
        /// Opens the database, creating it and its tables when missing. Returns false and the
        /// reason when it can't be reached.
        /// </summary>
        public bool Connect(out Exception exception)
        {
            exception = null;
            EFcBioModel model = null;
            try
            {
                model = GetAppDbContext();
                if (model.Database.EnsureCreated())
                    model.DoOnCreateDataBase();
                model.Database.OpenConnection();
                Close();
                context = model;
                return true;
            }
            catch (Exception ex)
            {
                model?.Dispose();
                exception = ex;
                return false;
            }
        }

        public void Close()
        {
            if (context != null)
            {
                context.Database.CloseConnection();
                context.Dispose();
                context = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
}
