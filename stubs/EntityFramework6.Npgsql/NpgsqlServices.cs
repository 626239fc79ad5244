// Stand-in for the EntityFramework6.Npgsql package (not served here), written for this project:
// the EF6 provider services for PostgreSQL over Npgsql (commands, parameters, database creation).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using System.Text;
using NpgsqlTypes;

namespace Npgsql
{
    public sealed class NpgsqlServices : DbProviderServices
    {
        /// <summary>The instance EF finds through the provider type named in the config file.</summary>
        public static NpgsqlServices Instance { get; } = new NpgsqlServices();

        private NpgsqlServices()
        {
        }

        protected override string GetDbProviderManifestToken(DbConnection connection) => NpgsqlProviderManifest.Token;

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => NpgsqlProviderManifest.Instance;

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand(SqlGenerator.Generate(commandTree, out var dmlParameters));
            foreach (var p in commandTree.Parameters)
                command.Parameters.Add(CreateParameter(p.Key, p.Value, null));
            command.Parameters.AddRange(dmlParameters.ToArray());
            return CreateCommandDefinition(command);
        }

        internal static NpgsqlParameter CreateParameter(string name, TypeUsage type, object value) =>
            new NpgsqlParameter(name, DbTypeOf(type)) { Value = value ?? DBNull.Value };

        /// <summary>The Npgsql type for an EDM or store type usage.</summary>
        internal static NpgsqlDbType DbTypeOf(TypeUsage type)
        {
            var edmType = type.EdmType is EnumType e ? e.UnderlyingType : type.EdmType;
            switch (edmType.Name)
            {
                case "date": return NpgsqlDbType.Date;
                case "varchar": return NpgsqlDbType.Varchar;
                case "bpchar": return NpgsqlDbType.Char;
            }
            switch (((PrimitiveType)edmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Interval;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                default: throw new NotSupportedException("No Npgsql type for " + edmType.FullName);
            }
        }

        // ---- Database creation: the tables of the model, in the search_path schema (EF's "dbo" is not used) ----

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var sql = new StringBuilder();
            foreach (var schema in Tables(storeItemCollection).Select(t => t.EntitySet.Schema).Where(s => SqlGenerator.SchemaOf(s) != null).Distinct())
                sql.Append("CREATE SCHEMA IF NOT EXISTS ").Append(SqlGenerator.Quote(schema)).Append(";\n");
            foreach (var (set, name) in Tables(storeItemCollection))
            {
                var columns = set.ElementType.Properties.Select(p => "  " + SqlGenerator.Quote(p.Name) + " " + ColumnType(p)
                    + (p.Nullable ? " NULL" : " NOT NULL")).ToList();
                columns.Add("  PRIMARY KEY (" + string.Join(", ", set.ElementType.KeyMembers.Select(k => SqlGenerator.Quote(k.Name))) + ")");
                sql.Append("CREATE TABLE IF NOT EXISTS ").Append(name).Append(" (\n").Append(string.Join(",\n", columns)).Append("\n);\n");
            }
            return sql.ToString();
        }

        private static IEnumerable<(EntitySet EntitySet, string Name)> Tables(StoreItemCollection items) =>
            items.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>())
                .Where(s => s.DefiningQuery == null).Select(s => (s, SqlGenerator.TableName(s)));

        private static string ColumnType(EdmProperty p)
        {
            var type = p.TypeUsage;
            var name = type.EdmType.Name;
            if (p.StoreGeneratedPattern == StoreGeneratedPattern.Identity)
            {
                if (name == "int2" || name == "int4" || name == "int8") return name + " GENERATED BY DEFAULT AS IDENTITY";
                if (name == "uuid") return "uuid DEFAULT gen_random_uuid()";
            }
            var length = NpgsqlProviderManifest.MaxLength(type);
            if ((name == "varchar" || name == "bpchar") && length != null) return name + "(" + length + ")";
            var precision = NpgsqlProviderManifest.ByteFacet(type, "Precision");
            if (name == "numeric" && precision != null)
                return "numeric(" + precision + "," + (NpgsqlProviderManifest.ByteFacet(type, "Scale") ?? 0) + ")";
            return name;
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            if (!CanOpen(connection))
                using (var admin = AdminConnection(connection))
                    Execute(admin, "CREATE DATABASE " + SqlGenerator.Quote(DatabaseName(connection)), commandTimeout);
            var script = DbCreateDatabaseScript(NpgsqlProviderManifest.Token, storeItemCollection);
            if (script.Length > 0) Execute(connection, script, commandTimeout);
        }

        /// <summary>True when the database exists and so do all the model's tables (false makes EF create them).</summary>
        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            if (!CanOpen(connection)) return false;
            var names = Tables(storeItemCollection).Select(t => t.Name).ToArray();
            if (names.Length == 0) return true;
            var missing = WithOpen(connection, () =>
            {
                using (var command = (NpgsqlCommand)connection.CreateCommand())
                {
                    command.CommandText = "SELECT count(*) FROM unnest(@names) AS n WHERE to_regclass(n) IS NULL";
                    command.Parameters.Add(new NpgsqlParameter("names", NpgsqlDbType.Array | NpgsqlDbType.Text) { Value = names });
                    if (commandTimeout != null) command.CommandTimeout = commandTimeout.Value;
                    return Convert.ToInt64(command.ExecuteScalar());
                }
            });
            return missing == 0;
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            NpgsqlConnection.ClearPool((NpgsqlConnection)connection);
            using (var admin = AdminConnection(connection))
                Execute(admin, "DROP DATABASE IF EXISTS " + SqlGenerator.Quote(DatabaseName(connection)), commandTimeout);
        }

        private static string DatabaseName(DbConnection connection) =>
            new NpgsqlConnectionStringBuilder(connection.ConnectionString).Database;

        /// <summary>A connection to the "postgres" database with the same credentials, to create or drop the database.</summary>
        private static NpgsqlConnection AdminConnection(DbConnection connection)
        {
            var builder = new NpgsqlConnectionStringBuilder(connection.ConnectionString) { Database = "postgres", Pooling = false };
            return ((NpgsqlConnection)connection).CloneWith(builder.ToString());
        }

        /// <summary>False when the connection's database does not exist (SQLSTATE 3D000).</summary>
        private static bool CanOpen(DbConnection connection)
        {
            try
            {
                return WithOpen(connection, () => true);
            }
            catch (PostgresException e) when (e.SqlState == "3D000")
            {
                return false;
            }
        }

        private static T WithOpen<T>(DbConnection connection, Func<T> action)
        {
            var wasOpen = connection.State == ConnectionState.Open;
            if (!wasOpen) connection.Open();
            try
            {
                return action();
            }
            finally
            {
                if (!wasOpen) connection.Close();
            }
        }

        private static void Execute(DbConnection connection, string sql, int? commandTimeout) => WithOpen(connection, () =>
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                if (commandTimeout != null) command.CommandTimeout = commandTimeout.Value;
                return command.ExecuteNonQuery();
            }
        });
    }
}
