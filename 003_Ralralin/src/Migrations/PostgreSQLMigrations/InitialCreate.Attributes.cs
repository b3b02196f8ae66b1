using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using NpgsqlTypes;

namespace Ralralin.Migrations.PostgreSQLMigrations
{
    [Migration("20200929155329_InitialCreate")]
    [DbContext(typeof(Ralralin.DB.AppDbContextNpgSQL))]
    public partial class InitialCreate : Migration
    {
    }
}
