/*
 * Test infrastructure for the shared database settings. DatabaseCollection puts every Database
 * test in one xUnit collection so they run one after another. DatabaseSetup points
 * DBSetupForm.DBSettings at a new SQLite folder or a PostgreSQL database and connects it.
 * PostgresServer is a class fixture that uses the server named in the environment, or starts one
 * with tests/pg-start, exports its settings and stops it on Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ralralin.DB;
using Xunit;

namespace Ralralin.Tests.Database
{
    /// <summary>
    /// The database tests share DBSetupForm.DBSettings, so they run one at a time.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection
    {
    }

    /// <summary>
    /// Points the program's database settings at a fresh database and connects it, as the
    /// setup dialog does.
    /// </summary>
    static class DatabaseSetup
    {
        public static string NewFolder()
        {
            // A GUID in "N" format gives each call a folder name that cannot clash with an earlier
            // run.
            string folder = Path.Combine(Path.GetTempPath(), "ralralin-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static SQLengine UseSqlite(string folder, string name = "tests")
        {
            DBSetup settings = DBSetupForm.DBSettings;
            // The previous test's engine is closed before the settings change.
            settings.SqlEngine?.Close();
            settings.EngineType = SQLengineTypes.SQLite;
            settings.DataBasesRootFolder = folder;
            // The blobs folder sits inside the test folder, so one folder holds the whole
            // database.
            settings.DatabaseBlobsFolder = Path.Combine(folder, "DBbLobs");
            settings.Password = "";
            settings.DatabaseName = name;
            return Connect(settings);
        }

        public static SQLengine UsePostgres(string name)
        {
            DBSetup settings = DBSetupForm.DBSettings;
            settings.SqlEngine?.Close();
            settings.EngineType = SQLengineTypes.PostgreSQL;
            // Every value comes from the environment, which PostgresServer fills in when it starts
            // its own server; an unset variable gives null.
            settings.Host = Environment.GetEnvironmentVariable("RALRALIN_PG_HOST");
            settings.Port = Environment.GetEnvironmentVariable("RALRALIN_PG_PORT");
            settings.UserName = Environment.GetEnvironmentVariable("RALRALIN_PG_USER");
            settings.Password = Environment.GetEnvironmentVariable("RALRALIN_PG_PASSWORD");
            settings.DatabaseName = name;
            return Connect(settings);
        }

        static SQLengine Connect(DBSetup settings)
        {
            // When InitDBSQLengine returns null, the exception it reported becomes the assertion
            // message.
            SQLengine engine = settings.InitDBSQLengine(out Exception exception);
            Assert.True(engine != null, exception?.ToString());
            // The engine is stored in the shared settings before RalralinDB.Reset runs.
            settings.SqlEngine = engine;
            RalralinDB.Reset();
            return engine;
        }
    }

    /// <summary>
    /// The PostgreSQL server the tests use: the one named by RALRALIN_PG_HOST/PORT/USER/PASSWORD,
    /// or else a throwaway one started with tests/pg-start for these tests.
    /// </summary>
    public class PostgresServer : IDisposable
    {
        readonly string script;
        readonly bool started;

        public PostgresServer()
        {
            // A host that is already set means that server is used as it is; started stays false,
            // so Dispose leaves it running.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("RALRALIN_PG_HOST")))
                return;
            script = FindScript();
            int owner = Process.GetCurrentProcess().Id;
            // Sourcing the script runs it in the same bash process, so the variables it exports
            // show up in env; the grep prints only the RALRALIN_PG_ lines, and the test process id
            // is passed as RALRALIN_PG_OWNER.
            string output = Bash($"RALRALIN_PG_OWNER={owner} . '{script}' >/dev/null && env | grep ^RALRALIN_PG_");
            // Each line is split at its first '=', so a value that itself contains '=' stays
            // whole, and Trim removes any trailing whitespace.
            foreach (string line in output.Split('\n').Where(l => l.Contains("=")))
                Environment.SetEnvironmentVariable(line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1).Trim());
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("RALRALIN_PG_HOST")),
                "No PostgreSQL server: set RALRALIN_PG_HOST/PORT/USER/PASSWORD or install postgresql for tests/pg-start.");
            // Only a server this fixture started is marked, so that Dispose stops it.
            started = true;
        }

        public void Dispose()
        {
            if (!started)
                return;
            // The stop runs before the variables are cleared, so the script still finds the server
            // it started.
            Bash($"'{script}' stop");
            // The server is gone: the next class's fixture starts its own.
            foreach (string setting in new[] { "HOST", "PORT", "USER", "PASSWORD", "DIR" })
                Environment.SetEnvironmentVariable("RALRALIN_PG_" + setting, null);
        }

        static string FindScript()
        {
            // The search climbs from the test binaries' folder through each parent until one of
            // them contains tests/pg-start.
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "tests", "pg-start")))
                    return Path.Combine(dir.FullName, "tests", "pg-start");
            throw new FileNotFoundException("tests/pg-start");
        }

        static string Bash(string command)
        {
            // The command is wrapped in double quotes for bash -c, so any double quote inside it
            // is escaped first.
            var info = new ProcessStartInfo("bash", "-c \"" + command.Replace("\"", "\\\"") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(info))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child while the parent waits.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
