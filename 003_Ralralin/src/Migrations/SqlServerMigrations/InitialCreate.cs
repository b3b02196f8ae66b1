/*
 * Defines an EF Core migration for the SQL Server context whose three overrides are empty, so
 * applying or reverting it changes no schema.
 */
namespace Ralralin.Migrations.SqlServerMigrations;

using System.Resources;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Ralralin.DB;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

[DbContext(typeof(AppDbContextSqlServer))]
[Migration("20200929155042_InitialCreate")]
public partial class InitialCreate : Migration
{
    /// <summary>
    /// Adds no operations, so applying this migration leaves the database as it is.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

    /// <summary>
    /// Likewise adds no operations when the migration is reverted.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }

    /// <summary>
    /// Leaves the model recorded for this migration empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
    }
}
