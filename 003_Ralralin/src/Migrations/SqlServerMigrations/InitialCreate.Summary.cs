using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore;
using Ralralin.DB;

namespace Ralralin.Migrations.SqlServerMigrations
{
    /// <summary>
    /// The inital create script for the sqlserver.
    /// </summary>
	[DbContext(typeof(AppDbContextSqlServer))]
	[Migration("20200929155042_InitialCreate")]
	public partial class InitialCreate : Migration
    {
	}
}
