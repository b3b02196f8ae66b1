/*
 * Records the EF Core model that migrations for the PostgreSQL context are compared against;
 * BuildModel adds nothing, so no entities are recorded.
 */
using Ralralin.DB;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Ralralin.DB.Migrations.NpgSQL
{
	/// <summary>
	/// Binds this snapshot to AppDbContextNpgSQL, so migration tooling uses it for that context.
	/// </summary>
	[DbContext(typeof(AppDbContextNpgSQL))]
	internal class AppDbContextNpgSQLModelSnapshot : ModelSnapshot
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void BuildModel(ModelBuilder modelBuilder)
		{
		}
	}
}
