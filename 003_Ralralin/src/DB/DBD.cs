using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Ralralin.DB
{
    /// <summary>
    /// The SQL dialect a command text is written in.
    /// </summary>
    public enum OleDbMethod
    {
        OleDbSqlite,
        OleDbPostgreSQL,
        OleDbSqlServer
    }

    /// <summary>
    /// Plain lookups and SQL commands on the database in use.
    /// </summary>
    public static class DBD
    {
        /// <summary>The dialect of the database in use.</summary>
        public static OleDbMethod ExecMethod
        {
            get
            {
                switch (DBSetupForm.DBSettings.EngineType)
                {
                    case SQLengineTypes.PostgreSQL: return OleDbMethod.OleDbPostgreSQL;
                    case SQLengineTypes.SQLserver: return OleDbMethod.OleDbSqlServer;
                    default: return OleDbMethod.OleDbSqlite;
                }
            }
        }

        /// <summary>The patient whose number is the first key, or null.</summary>
        public static Patient SelectPatients(List<object> keys)
        {
            if (keys == null || keys.Count == 0 || !(keys[0] is int number))
                return null;
            using (EFcBioModel dbContext = DBSetupForm.GetAppDbContext())
                return dbContext.Patient.Include(p => p.Person).FirstOrDefault(p => p.PatientId == number);
        }

        /// <summary>
        /// The patient when tests of theirs span a time window, that is when they have tests;
        /// otherwise null.
        /// </summary>
        public static Patient GetPatientTimeWindow(int patientId)
        {
            using (EFcBioModel dbContext = DBSetupForm.GetAppDbContext())
            {
                if (!dbContext.Test.Any(t => t.Patient.PatientId == patientId))
                    return null;
                return dbContext.Patient.Include(p => p.Person).FirstOrDefault(p => p.PatientId == patientId);
            }
        }

        /// <summary>
        /// Runs a command written in the given dialect on the database in use and returns the
        /// number of rows it changed; nothing runs when the database speaks another dialect.
        /// </summary>
        public static int Execute(string sql, OleDbMethod method)
        {
            if (method != ExecMethod)
                return 0;
            using (EFcBioModel dbContext = DBSetupForm.GetAppDbContext())
                return dbContext.Database.ExecuteSqlRaw(sql);
        }

        /// <summary>One of two values, by the condition.</summary>
        public static T AA<T>(this bool condition, T whenTrue, T whenFalse)
        {
            return condition ? whenTrue : whenFalse;
        }
    }
}
