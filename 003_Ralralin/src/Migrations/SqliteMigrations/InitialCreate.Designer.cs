using Ralralin.DB;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ralralin.Migrations.SqliteMigrations
{
    public partial class InitialCreate : Migration {}
}
