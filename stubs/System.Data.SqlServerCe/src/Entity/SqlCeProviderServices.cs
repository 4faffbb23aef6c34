// Stand-in for the SQL Server Compact EF6 provider (System.Data.Entity.SqlServerCompact), written for
// this project: the DbProviderServices EF6 uses for SqlCeConnection (invariant name
// System.Data.SqlServerCe.4.0), with its manifest, command definitions in SQLite SQL, and database
// create/exists/delete on the .sdf file.

using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace System.Data.Entity.SqlServerCompact
{
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public const string ProviderInvariantName = "System.Data.SqlServerCe.4.0";

        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        private SqlCeProviderServices()
        {
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var generator = SqlCeSqlGenerator.Generate(commandTree, out string sql);
            var command = new SqlCeCommand(sql)
            {
                IsNativeSql = true,
                ExpectedColumnTypes = generator.ColumnTypes
            };
            foreach (var parameter in commandTree.Parameters)
            {
                var p = new SqlCeParameter { ParameterName = parameter.Key };
                if (parameter.Value.EdmType is PrimitiveType primitive)
                    p.DbType = DbTypeOf(primitive.PrimitiveTypeKind);
                command.Parameters.Add(p);
            }
            foreach (var p in generator.Parameters)
                command.Parameters.Add(p);
            return CreateCommandDefinition(command);
        }

        internal static DbType DbTypeOf(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Binary: return DbType.Binary;
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.Byte: return DbType.Byte;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.DateTimeOffset: return DbType.DateTimeOffset;
                case PrimitiveTypeKind.Decimal: return DbType.Decimal;
                case PrimitiveTypeKind.Double: return DbType.Double;
                case PrimitiveTypeKind.Guid: return DbType.Guid;
                case PrimitiveTypeKind.Int16: return DbType.Int16;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                case PrimitiveTypeKind.SByte: return DbType.SByte;
                case PrimitiveTypeKind.Single: return DbType.Single;
                case PrimitiveTypeKind.Time: return DbType.Time;
                default: return DbType.String;
            }
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            if (!(connection is SqlCeConnection))
                throw new ArgumentException("The SQL Server Compact provider works only with SqlCeConnection.");
            return SqlCeProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new SqlCeProviderManifest();

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            File.Exists(((SqlCeConnection)connection).Options.Path ?? string.Empty);

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            string path = ((SqlCeConnection)connection).Options.Path;
            if (connection.State != ConnectionState.Closed)
                connection.Close();
            // Besides the database file itself, this stub also deletes the -wal and -shm files
            // that SQLite can keep beside a database. SQL Server Compact keeps each database in
            // its single .sdf file, so it has no such companion files.
            foreach (var file in new[] { path, path + "-wal", path + "-shm" })
                if (File.Exists(file))
                    File.Delete(file);
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var ce = (SqlCeConnection)connection;
            using (var engine = new SqlCeEngine(ce.ConnectionString))
                engine.CreateDatabase();
            bool wasClosed = ce.State == ConnectionState.Closed;
            if (wasClosed)
                ce.Open();
            try
            {
                foreach (var statement in CreateScript(storeItemCollection))
                    using (var command = new SqlCeCommand(statement, ce))
                        command.ExecuteNonQuery();
            }
            finally
            {
                if (wasClosed)
                    ce.Close();
            }
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection) =>
            string.Join(";\r\n", CreateScript(storeItemCollection)) + ";";

        /// <summary>SQL CE DDL for the model's tables and foreign keys.</summary>
        private static List<string> CreateScript(StoreItemCollection store)
        {
            var statements = new List<string>();
            var container = store.GetItems<EntityContainer>().Single();
            foreach (var set in container.BaseEntitySets.OfType<EntitySet>())
            {
                var type = set.ElementType;
                var columns = new List<string>();
                foreach (var p in type.Properties)
                {
                    var sb = new StringBuilder("[" + p.Name + "] " + StoreTypeName(p.TypeUsage));
                    if (p.TypeUsage.Facets.TryGetValue("StoreGeneratedPattern", false, out var generated) && generated.Value is StoreGeneratedPattern pattern && pattern == StoreGeneratedPattern.Identity)
                        sb.Append(" IDENTITY(1,1)");
                    sb.Append(p.Nullable ? " NULL" : " NOT NULL");
                    columns.Add(sb.ToString());
                }
                columns.Add("CONSTRAINT [PK_" + TableName(set) + "] PRIMARY KEY (" + string.Join(", ", type.KeyMembers.Select(k => "[" + k.Name + "]")) + ")");
                statements.Add("CREATE TABLE [" + TableName(set) + "] (" + string.Join(", ", columns) + ")");
            }
            foreach (var association in container.BaseEntitySets.OfType<AssociationSet>())
            {
                var constraint = association.ElementType.ReferentialConstraints.SingleOrDefault();
                if (constraint == null)
                    continue;
                var principal = association.AssociationSetEnds[constraint.FromRole.Name].EntitySet;
                var dependent = association.AssociationSetEnds[constraint.ToRole.Name].EntitySet;
                bool cascade = constraint.FromRole.DeleteBehavior == OperationAction.Cascade;
                statements.Add("ALTER TABLE [" + TableName(dependent) + "] ADD CONSTRAINT [" + association.Name + "] FOREIGN KEY (" +
                               string.Join(", ", constraint.ToProperties.Select(p => "[" + p.Name + "]")) + ") REFERENCES [" + TableName(principal) + "] (" +
                               string.Join(", ", constraint.FromProperties.Select(p => "[" + p.Name + "]")) + ")" + (cascade ? " ON DELETE CASCADE" : ""));
            }
            return statements;
        }

        private static string TableName(EntitySetBase set) =>
            set.MetadataProperties.TryGetValue("Table", false, out var table) && table.Value is string name && !string.IsNullOrEmpty(name) ? name : set.Name;

        private static string StoreTypeName(TypeUsage usage)
        {
            string name = usage.EdmType.Name;
            switch (name)
            {
                case "nvarchar":
                case "nchar":
                case "varbinary":
                case "binary":
                    return usage.Facets.TryGetValue("MaxLength", false, out var length) && length.Value != null && !length.IsUnbounded
                        ? name + "(" + Convert.ToString(length.Value, CultureInfo.InvariantCulture) + ")"
                        : name + (name.StartsWith("n") ? "(4000)" : "(8000)");
                case "numeric":
                case "decimal":
                    byte precision = usage.Facets.TryGetValue("Precision", false, out var p) && p.Value != null ? (byte)p.Value : (byte)18;
                    byte scale = usage.Facets.TryGetValue("Scale", false, out var s) && s.Value != null ? (byte)s.Value : (byte)0;
                    return name + "(" + precision.ToString(CultureInfo.InvariantCulture) + "," + scale.ToString(CultureInfo.InvariantCulture) + ")";
                default:
                    return name;
            }
        }
    }

    /// <summary>
    /// Registers the provider with EF6 from code, so a DbContext built on a SqlCeConnection finds it
    /// without entries in the program's config file (an entityFramework/providers entry still wins).
    /// </summary>
    public static class SqlCeProviderRegistration
    {
        private static readonly object Sync = new object();
        private static bool _registered;

        public static void Register()
        {
            lock (Sync)
            {
                if (_registered)
                    return;
                _registered = true;
            }
            try
            {
                DbConfiguration.Loaded += (sender, args) => args.AddDependencyResolver(new Resolver(), false);
            }
            catch (InvalidOperationException)
            {
                // EF's configuration is already in use: join its default resolvers instead.
                var managerType = typeof(DbConfiguration).Assembly.GetType("System.Data.Entity.Infrastructure.DependencyResolution.DbConfigurationManager", true);
                var manager = managerType.GetProperty("Instance").GetValue(null, null);
                var configuration = managerType.GetMethod("GetConfiguration").Invoke(manager, null);
                configuration.GetType().GetMethod("AddDefaultResolver").Invoke(configuration, new object[] { new Resolver() });
            }
        }

        private sealed class InvariantName : IProviderInvariantName
        {
            public string Name => SqlCeProviderServices.ProviderInvariantName;
        }

        private sealed class Resolver : IDbDependencyResolver
        {
            public object GetService(Type type, object key)
            {
                if (type == typeof(DbProviderServices) && key as string == SqlCeProviderServices.ProviderInvariantName)
                    return SqlCeProviderServices.Instance;
                if (type == typeof(DbProviderFactory) && key as string == SqlCeProviderServices.ProviderInvariantName)
                    return SqlCeProviderFactory.Instance;
                if (type == typeof(IProviderInvariantName) && key is SqlCeProviderFactory)
                    return new InvariantName();
                return null;
            }

            public IEnumerable<object> GetServices(Type type, object key)
            {
                var service = GetService(type, key);
                return service == null ? Enumerable.Empty<object>() : new[] { service };
            }
        }
    }
}
