using Microsoft.EntityFrameworkCore.Migrations;

namespace Ralralin.Migrations.SqlServerMigrations
{
    public partial class InitialCreate : Migration
    {
    }
}
