// Stands in for the EntityFramework6.Npgsql provider (NuGet EntityFramework6.Npgsql), which is not served here.
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;

namespace Npgsql
{
    /// <summary>
    /// Entity Framework's services for PostgreSQL: the manifest of store types, and commands
    /// whose SQL is made from Entity Framework's command trees.
    /// </summary>
    public class NpgsqlServices : DbProviderServices
    {
        public static NpgsqlServices Instance { get; } = new NpgsqlServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            foreach (var parameter in commandTree.Parameters)
                command.Parameters.Add(new NpgsqlParameter(parameter.Key, SqlGenerator.DbType(parameter.Value)));
            command.CommandText = new SqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }

        /// <summary>
        /// Gives the fixed token "15" without opening the connection, whereas the real provider
        /// opens it and takes the token from the server's version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => NpgsqlProviderManifest.Token;

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new NpgsqlProviderManifest();

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            if (connection.State == ConnectionState.Open)
                return true;
            try
            {
                connection.Open();
                return true;
            }
            catch (PostgresException e) when (e.SqlState == PostgresErrorCodes.InvalidCatalogName)
            {
                return false;
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
