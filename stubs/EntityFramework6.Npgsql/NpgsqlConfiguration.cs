// Stands in for the EntityFramework6.Npgsql provider (NuGet EntityFramework6.Npgsql), which is not served here.
using System;
using System.Data.Entity;

namespace Npgsql
{
    /// <summary>
    /// Registers the provider for the invariant name "Npgsql"; a host names this class in the
    /// codeConfigurationType of its entityFramework configuration section.
    /// </summary>
    public class NpgsqlConfiguration : DbConfiguration
    {
        public NpgsqlConfiguration()
        {
            // The timestamp columns take DateTime values of any kind, as they did before Npgsql 6.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            SetProviderFactory("Npgsql", NpgsqlFactory.Instance);
            SetProviderServices("Npgsql", NpgsqlServices.Instance);
            SetMigrationSqlGenerator("Npgsql", () => new NpgsqlMigrationSqlGenerator());
        }
    }
}
