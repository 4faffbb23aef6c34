// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: SQL CE's
// INFORMATION_SCHEMA views (TABLES, COLUMNS, TABLE_CONSTRAINTS, REFERENTIAL_CONSTRAINTS,
// KEY_COLUMN_USAGE, INDEXES), filled as temporary SQLite tables from the schema when a query reads them.

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeInformationSchema
    {
        /// <summary>
        /// Only these six views exist here, each with just the listed columns, so a query naming
        /// SQL CE's PROVIDER_TYPES view throws 25046 in this stub.
        /// </summary>
        private static readonly Dictionary<string, string[]> Views = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["TABLES"] = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE", "DESCRIPTION" },
            ["COLUMNS"] = new[]
            {
                "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME", "ORDINAL_POSITION", "COLUMN_HASDEFAULT", "COLUMN_DEFAULT",
                "IS_NULLABLE", "DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "CHARACTER_OCTET_LENGTH", "NUMERIC_PRECISION", "NUMERIC_SCALE",
                "AUTOINC_SEED", "AUTOINC_INCREMENT", "AUTOINC_NEXT"
            },
            ["TABLE_CONSTRAINTS"] = new[] { "CONSTRAINT_CATALOG", "CONSTRAINT_SCHEMA", "CONSTRAINT_NAME", "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "CONSTRAINT_TYPE" },
            ["REFERENTIAL_CONSTRAINTS"] = new[]
            {
                "CONSTRAINT_CATALOG", "CONSTRAINT_SCHEMA", "CONSTRAINT_NAME", "CONSTRAINT_TABLE_NAME", "UNIQUE_CONSTRAINT_CATALOG",
                "UNIQUE_CONSTRAINT_SCHEMA", "UNIQUE_CONSTRAINT_NAME", "UNIQUE_CONSTRAINT_TABLE_NAME", "MATCH_OPTION", "UPDATE_RULE", "DELETE_RULE"
            },
            ["KEY_COLUMN_USAGE"] = new[] { "CONSTRAINT_CATALOG", "CONSTRAINT_SCHEMA", "CONSTRAINT_NAME", "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME", "ORDINAL_POSITION" },
            ["INDEXES"] = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "INDEX_NAME", "PRIMARY_KEY", "UNIQUE", "CLUSTERED", "ORDINAL_POSITION", "COLUMN_NAME", "COLLATION", "NULLS" }
        };

        public static void Materialize(SqlCeConnection connection, IEnumerable<string> views)
        {
            var schema = connection.Schema;
            foreach (var view in views.Distinct(StringComparer.OrdinalIgnoreCase))
            {
                if (!Views.TryGetValue(view, out var columns))
                    throw new SqlCeException("The specified table does not exist. [ INFORMATION_SCHEMA." + view + " ]", 25046);
                // Each read drops and rebuilds a temporary table from the current schema, so the
                // rows are a snapshot taken when the query runs rather than a live view.
                string table = "temp." + SqlToken.QuoteName("INFORMATION_SCHEMA_" + view.ToUpperInvariant());
                connection.ExecuteInner("DROP TABLE IF EXISTS " + table);
                connection.ExecuteInner("CREATE TEMP TABLE " + SqlToken.QuoteName("INFORMATION_SCHEMA_" + view.ToUpperInvariant()) + " (" +
                                        string.Join(", ", columns.Select(c => SqlToken.QuoteName(c) + " COLLATE NOCASE")) + ")");
                foreach (var row in Rows(view.ToUpperInvariant(), schema, connection))
                {
                    using (var cmd = connection.Inner.CreateCommand())
                    {
                        cmd.CommandText = "INSERT INTO " + table + " VALUES (" + string.Join(", ", columns.Select((c, i) => "@v" + i)) + ")";
                        for (int i = 0; i < columns.Length; i++)
                        {
                            object value = i < row.Length && row[i] != null ? row[i] : DBNull.Value;
                            var p = new SqliteParameter("@v" + i, SqlCeTypes.DbTypeOfValue(value)) { Value = value };
                            cmd.Parameters.Add(p);
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        private static IEnumerable<object[]> Rows(string view, SqlCeSchema schema, SqlCeConnection connection)
        {
            var tables = schema.Tables.OrderBy(t => t.Name, StringComparer.OrdinalIgnoreCase).ToList();
            switch (view)
            {
                case "TABLES":
                    foreach (var t in tables)
                        yield return new object[] { null, null, t.Name, "TABLE", null };
                    break;
                case "COLUMNS":
                    foreach (var t in tables)
                    {
                        int ordinal = 1;
                        foreach (var c in t.Columns)
                        {
                            ParseSize(c.Type, out long? size, out long? precision, out long? scale);
                            string baseName = SqlCeTypes.BaseName(c.Type);
                            bool text = SqlCeTypes.ClrType(c.Type) == typeof(string);
                            yield return new object[]
                            {
                                null, null, t.Name, c.Name, (long)ordinal++, c.Default != null ? 1L : 0L, c.DefaultText,
                                c.NotNull || c.PrimaryKey ? "NO" : "YES", baseName,
                                text ? (object)(baseName == "ntext" ? 536870911L : size ?? 1L) : null,
                                text ? (object)((baseName == "ntext" ? 536870911L : size ?? 1L) * 2) : null,
                                precision, scale,
                                c.Identity ? (object)c.Seed : null, c.Identity ? (object)c.Increment : null,
                                c.Identity ? (object)NextIdentity(connection, t, c) : null
                            };
                        }
                    }
                    break;
                case "TABLE_CONSTRAINTS":
                    foreach (var t in tables)
                    {
                        foreach (var c in t.Columns.Where(c => c.PrimaryKey && !string.IsNullOrEmpty(c.PkName)))
                            yield return new object[] { null, null, c.PkName, null, null, t.Name, "PRIMARY KEY" };
                        foreach (var k in t.Constraints.Where(k => !string.IsNullOrEmpty(k.Name) && k.Kind != "CHECK"))
                            yield return new object[] { null, null, k.Name, null, null, t.Name, k.Kind };
                    }
                    break;
                case "REFERENTIAL_CONSTRAINTS":
                    foreach (var t in tables)
                        foreach (var k in t.Constraints.Where(k => k.Kind == "FOREIGN KEY" && !string.IsNullOrEmpty(k.Name)))
                            yield return new object[]
                            {
                                null, null, k.Name, t.Name, null, null, UniqueConstraintName(schema, k), k.RefTable, "NONE",
                                k.OnUpdate ?? "NO ACTION", k.OnDelete ?? "NO ACTION"
                            };
                    break;
                case "KEY_COLUMN_USAGE":
                    foreach (var t in tables)
                    {
                        foreach (var c in t.Columns.Where(c => c.PrimaryKey && !string.IsNullOrEmpty(c.PkName)))
                            yield return new object[] { null, null, c.PkName, null, null, t.Name, c.Name, 1L };
                        foreach (var k in t.Constraints.Where(k => !string.IsNullOrEmpty(k.Name) && k.Kind != "CHECK"))
                            for (int i = 0; i < k.Columns.Count; i++)
                                yield return new object[] { null, null, k.Name, null, null, t.Name, k.Columns[i], (long)(i + 1) };
                    }
                    break;
                case "INDEXES":
                    foreach (var t in tables)
                    {
                        foreach (var c in t.Columns.Where(c => c.PrimaryKey))
                            yield return new object[] { null, null, t.Name, c.PkName ?? ("PK_" + t.Name), 1L, 1L, 0L, 1L, c.Name, 1L, 1L };
                        foreach (var k in t.Constraints.Where(k => k.Kind == "PRIMARY KEY" || k.Kind == "UNIQUE"))
                            for (int i = 0; i < k.Columns.Count; i++)
                                yield return new object[] { null, null, t.Name, k.Name ?? (k.Kind == "PRIMARY KEY" ? "PK_" : "UQ_") + t.Name, k.Kind == "PRIMARY KEY" ? 1L : 0L, 1L, 0L, (long)(i + 1), k.Columns[i], 1L, 1L };
                        foreach (var index in connection.Indexes(t.Name))
                            for (int i = 0; i < index.Item3.Count; i++)
                                yield return new object[] { null, null, t.Name, index.Item1, 0L, index.Item2 ? 1L : 0L, 0L, (long)(i + 1), index.Item3[i], 1L, 1L };
                    }
                    break;
            }
        }

        private static string UniqueConstraintName(SqlCeSchema schema, ConstraintDef fk)
        {
            var parent = schema.Table(fk.RefTable);
            if (parent == null)
                return null;
            var pkColumn = parent.Columns.FirstOrDefault(c => c.PrimaryKey);
            if (pkColumn != null)
                return pkColumn.PkName;
            return parent.Constraints.FirstOrDefault(k => k.Kind == "PRIMARY KEY" || k.Kind == "UNIQUE")?.Name;
        }

        private static long NextIdentity(SqlCeConnection connection, TableDef table, ColumnDef column)
        {
            object seq = connection.ScalarInner("SELECT seq FROM sqlite_sequence WHERE name = " + SqlToken.Quote(table.Name), true);
            return seq == null || seq is DBNull ? column.Seed : Convert.ToInt64(seq, CultureInfo.InvariantCulture) + column.Increment;
        }

        private static void ParseSize(string type, out long? size, out long? precision, out long? scale)
        {
            size = precision = scale = null;
            var m = Regex.Match(type ?? string.Empty, @"\((\d+)(?:,(\d+))?\)");
            if (!m.Success)
                return;
            long first = long.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            if (SqlCeTypes.ClrType(type) == typeof(decimal))
            {
                precision = first;
                scale = m.Groups[2].Success ? long.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : 0;
            }
            else
            {
                size = first;
            }
        }
    }
}
