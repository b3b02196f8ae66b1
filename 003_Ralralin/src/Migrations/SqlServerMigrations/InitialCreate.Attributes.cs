using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Ralralin.DB;

namespace Ralralin.Migrations.SqlServerMigrations
{
    [DbContext(typeof(AppDbContextSqlServer))]
    [Migration("20200929155042_InitialCreate")]
    public partial class InitialCreate : Migration
    {
    }
}
