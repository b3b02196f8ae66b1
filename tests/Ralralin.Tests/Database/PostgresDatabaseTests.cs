/*
 * Runs the database layer against PostgreSQL databases created under unique names and dropped in
 * finally blocks. One test checks that the schema creates its enum types and that patients and
 * gait results round-trip through fresh contexts. The others import a SQLite file into PostgreSQL,
 * either whole or limited to chosen patients, and read the copied rows back.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Ralralin.DB;
using Xunit;

namespace Ralralin.Tests.Database
{
    [Collection("Database")]
    public class PostgresDatabaseTests : IClassFixture<PostgresServer>
    {
        /// <summary>
        /// A prefix plus the first 12 hex digits of a new GUID gives each test its own database
        /// name.
        /// </summary>
        static string NewName() => "ralralin_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Runs raw SQL on the context's own connection and returns its single value; the
        /// connection is opened first because the command needs an open connection.
        /// </summary>
        static long Count(EFcBioModel db, string sql)
        {
            DbConnection connection = db.Database.GetDbConnection();
            db.Database.OpenConnection();
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                // PostgreSQL's count(*) returns bigint, so the scalar is converted to long.
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        [Fact]
        public void TheSchemaIsCreatedWithItsEnumTypesAndPatientsAndGaitResultsAreStored()
        {
            DatabaseSetup.UsePostgres(NewName());
            try
            {
                int testId;
                using (var db = new EFcBioModel())
                {
                    // All four enum types must exist in pg_type once the context has made the
                    // schema.
                    Assert.Equal(4, Count(db, "SELECT count(*) FROM pg_type WHERE typname IN ('gender', 'shoe_kind', 'shoe_size_unit', 'side')"));
                    var patient = new Patient("Ada", "Lovelace") { BirthDate = new DateTime(1815, 12, 10), Gender = Gender.female };
                    Assert.True(db.NewPatient(patient));
                    // The same name and birth date a second time is refused with false, not an
                    // exception.
                    Assert.False(db.NewPatient(new Patient("Ada", "Lovelace") { BirthDate = new DateTime(1815, 12, 10) }));
                    Test test = Test.Create(1, DateTime.Now, 10f, 100f, 0, 25f, new TestType("Walk"), null, patient);
                    // The gait parameter is created against the test, so saving the test stores it
                    // too.
                    GlobalGaitParam.Create(Side.Right, 8, test).Cadence = 110;
                    db.NewTest(test);
                    testId = test.TestId;
                }
                // A new context, so the values checked come from the database, not from tracked
                // entities.
                using (var db = new EFcBioModel())
                {
                    Assert.Equal(Gender.female, db.GetPatientFrom("Ada", "Lovelace").Gender);
                    Test test = db.GetTestFrom(testId, EFcBioModel.DocPartsToLoad.all);
                    Assert.Equal(110, test.GlobalGaitParams.Single(g => g.Side == Side.Right).Cadence);
                    // A patient without a first name fails at save time with DbUpdateException.
                    Assert.Throws<DbUpdateException>(() => db.NewPatient(new Patient(null, "Byron")));
                }
            }
            finally
            {
                // Dropped even when an assertion fails, so no test databases are left on the
                // server.
                using (var db = new EFcBioModel())
                    db.Database.EnsureDeleted();
            }
        }

        [Fact]
        public void ImportCopiesASqliteDatabaseIntoPostgreSQL()
        {
            string folder = DatabaseSetup.NewFolder();
            DatabaseSetup.UseSqlite(folder, "source");
            using (var db = new EFcBioModel())
            {
                Referent referent = Referent.CreateReferentUnsafe();
                referent.Person = new Person { FirstName = "Jane", LastName = "Doe" };
                db.NewReferent(referent);
                Test test = Test.Create(referent.ReferentId, DateTime.Now, 10f, 100f, 0, 25f, new TestType("Walk"), null,
                    new Patient("Ada", "Lovelace") { Gender = Gender.female });
                FootSupport.Create(Side.Right, test).Stance = 0.6;
                db.NewTest(test);
            }
            DatabaseSetup.UsePostgres(NewName());
            try
            {
                // The destination context comes from this factory, which uses the PostgreSQL
                // database set just above.
                var import = new DBImport { DstDbContextDlg = () => new EFcBioModel() };
                import.Import(() => new AppDbContextSQLite(Path.Combine(folder, "source.db")), DBImportModes.WholeDB, null, true, true, true);
                using (var db = new EFcBioModel())
                {
                    Test test = db.GetTestFrom(db.Tests.Single().TestId, EFcBioModel.DocPartsToLoad.all);
                    Assert.Equal(Gender.female, test.Patient.Gender);
                    Assert.Equal(Side.Right, test.FootSupports.Single().Side);
                    // The referent's names are read back joined by one space.
                    Assert.Equal("Jane Doe", db.GetReferentFullName(test.Referent1Id));
                }
            }
            finally
            {
                using (var db = new EFcBioModel())
                    db.Database.EnsureDeleted();
            }
        }

        [Fact]
        public void APatientsImportCopiesOnlyTheChosenPatientsWithTheirTests()
        {
            string folder = DatabaseSetup.NewFolder();
            DatabaseSetup.UseSqlite(folder, "source");
            int lovelace;
            using (var db = new EFcBioModel())
            {
                foreach (string lastName in new[] { "Lovelace", "Byron" })
                    db.NewTest(Test.Create(1, DateTime.Now, 10f, 100f, 0, 25f, new TestType("Walk"), null, new Patient("Ada", lastName)));
                lovelace = db.GetPatientFrom("Ada", "Lovelace").PatientId;
            }
            DatabaseSetup.UsePostgres(NewName());
            try
            {
                var import = new DBImport { DstDbContextDlg = () => new EFcBioModel() };
                import.Import(() => new AppDbContextSQLite(Path.Combine(folder, "source.db")), DBImportModes.Patients, new List<int> { lovelace }, true, true, true);
                using (var db = new EFcBioModel())
                    Assert.Equal(new[] { "Lovelace" }, db.Tests.Select(t => t.Patient.Person.LastName).ToArray());
            }
            finally
            {
                using (var db = new EFcBioModel())
                    db.Database.EnsureDeleted();
            }
        }
    }
}
