// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: the ALTER
// TABLE forms of SQL CE (ADD column/CONSTRAINT, DROP CONSTRAINT/COLUMN, ALTER COLUMN) on SQLite. What
// SQLite cannot alter in place is done by rebuilding the table: new table, copy, drop, rename.

using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeSchemaEditor
    {
        public static int Alter(SqlCeConnection connection, List<SqlToken> sig)
        {
            int i = 2;
            string table = TableDefParser.ReadQualifiedName(sig, ref i);
            var current = connection.Schema.Table(table)
                ?? throw new SqlCeException("The specified table does not exist. [ " + table + " ]", 25046);
            if (i < sig.Count && sig[i].Is("WITH"))
                i += 2; // WITH CHECK / WITH NOCHECK
            if (i >= sig.Count)
                throw Parse("<end>");

            var op = sig[i];
            if (op.Is("ADD"))
            {
                i++;
                if (i < sig.Count && sig[i].Is("COLUMN")) i++;
                foreach (var item in SqlLexer.SplitTopLevel(sig, i, sig.Count))
                {
                    var def = connection.Schema.Table(table);
                    if (item.Count > 0 && item[0].Kind == SqlTokenKind.Word &&
                        (item[0].Is("CONSTRAINT") || item[0].Is("PRIMARY") || item[0].Is("UNIQUE") || item[0].Is("FOREIGN") || item[0].Is("CHECK")))
                        AddConstraint(connection, def, item);
                    else
                        AddColumn(connection, def, item);
                }
                return 0;
            }
            if (op.Is("DROP"))
            {
                i++;
                bool constraint = i < sig.Count && sig[i].Is("CONSTRAINT");
                if (i < sig.Count && (sig[i].Is("CONSTRAINT") || sig[i].Is("COLUMN"))) i++;
                foreach (var item in SqlLexer.SplitTopLevel(sig, i, sig.Count))
                {
                    if (item.Count == 0) continue;
                    var def = connection.Schema.Table(table);
                    if (constraint)
                        DropConstraint(connection, def, item[0].Name);
                    else
                        DropColumn(connection, def, item[0].Name);
                }
                return 0;
            }
            if (op.Is("ALTER"))
            {
                i++;
                if (i < sig.Count && sig[i].Is("COLUMN")) i++;
                AlterColumn(connection, current, sig.GetRange(i, sig.Count - i));
                return 0;
            }
            throw Parse(op.Text);
        }

        private static SqlCeException Parse(string token) =>
            new SqlCeException("There was an error parsing the query. [ Token in error = " + token + " ]", 25501);

        private static void AddColumn(SqlCeConnection connection, TableDef def, List<SqlToken> item)
        {
            var scratch = def.Clone();
            int constraintsBefore = scratch.Constraints.Count;
            TableDefParser.AddItem(scratch, item, SqlCeDialect.RewriteExpression);
            var column = scratch.Columns.Last();
            if (def.Column(column.Name) != null)
                throw new SqlCeException("The column name is not valid. [ Node name (if any) = ,Column name = " + column.Name + " ]", 25503);
            column.Default = SqlCeDialect.CoerceDefault(column.Default, column.Type);
            var added = scratch.Constraints.Skip(constraintsBefore).ToList();
            TableDefParser.Normalize(scratch);

            bool simple = !column.Identity && !column.PrimaryKey && !column.Unique && !(column.NotNull && column.Default == null)
                          && added.All(k => k.Kind == "FOREIGN KEY") && (added.Count == 0 || column.Default == null || column.Default[0].Is("NULL"));
            if (simple)
            {
                bool otherPk = def.Constraints.Any(k => k.Kind == "PRIMARY KEY") || def.Columns.Any(c => c.PrimaryKey);
                string sql = "ALTER TABLE " + SqlToken.QuoteName(def.Name) + " ADD COLUMN " + TableDef.RenderColumn(column, otherPk);
                foreach (var fk in added)
                    sql += " REFERENCES " + SqlToken.QuoteName(fk.RefTable) + (fk.RefColumns.Count > 0 ? " (" + string.Join(", ", fk.RefColumns.Select(SqlToken.QuoteName)) + ")" : "")
                           + (fk.OnDelete != null ? " ON DELETE " + fk.OnDelete : "") + (fk.OnUpdate != null ? " ON UPDATE " + fk.OnUpdate : "");
                if (added.Count == 0 || added.All(k => string.IsNullOrEmpty(k.Name)))
                {
                    connection.ExecuteInner(sql);
                    return;
                }
            }
            Rebuild(connection, def, scratch);
        }

        private static void AddConstraint(SqlCeConnection connection, TableDef def, List<SqlToken> item)
        {
            int j = 0;
            var constraint = TableDefParser.ParseTableConstraint(item, ref j, SqlCeDialect.RewriteExpression);
            if (!string.IsNullOrEmpty(constraint.Name) && ConstraintOwner(connection, constraint.Name) != null)
                throw new SqlCeException("A duplicate value cannot be inserted into a unique index. [ Table name = __sysObjects,Constraint name = " + constraint.Name + " ]", 25016);
            foreach (var name in constraint.Columns)
                if (def.Column(name) == null)
                    throw new SqlCeException("The column name is not valid. [ Node name (if any) = ,Column name = " + name + " ]", 25503);

            var scratch = def.Clone();
            if (constraint.Kind == "PRIMARY KEY" && (scratch.Constraints.Any(k => k.Kind == "PRIMARY KEY") || scratch.Columns.Any(c => c.PrimaryKey)))
                throw new SqlCeException("The table already has a primary key. [ Table name = " + def.Name + " ]", 25028);
            scratch.Constraints.Add(constraint);
            TableDefParser.Normalize(scratch);
            Rebuild(connection, def, scratch);
        }

        private static void DropConstraint(SqlCeConnection connection, TableDef def, string name)
        {
            var scratch = def.Clone();
            var constraint = scratch.Constraints.FirstOrDefault(k => string.Equals(k.Name, name, StringComparison.OrdinalIgnoreCase));
            if (constraint != null)
            {
                scratch.Constraints.Remove(constraint);
            }
            else
            {
                var column = scratch.Columns.FirstOrDefault(c => string.Equals(c.PkName, name, StringComparison.OrdinalIgnoreCase));
                if (column == null)
                    throw new SqlCeException("The constraint specified does not exist. [ Constraint name = " + name + " ]", 25060);
                // The IDENTITY column stays SQLite's rowid, so only its key name is forgotten.
                column.PrimaryKey = false;
                column.PkName = null;
            }
            Rebuild(connection, def, scratch);
        }

        private static void DropColumn(SqlCeConnection connection, TableDef def, string name)
        {
            if (def.Column(name) == null)
                throw new SqlCeException("The column name is not valid. [ Node name (if any) = ,Column name = " + name + " ]", 25503);
            var referencing = def.Constraints.FirstOrDefault(k => k.Mentions(name));
            if (referencing != null)
                throw new SqlCeException("The column cannot be deleted because a constraint depends on it. [ Column name = " + name + ", Constraint name = " + referencing.Name + " ]", 25090);
            if (def.Columns.Count == 1)
                throw new SqlCeException("A table must have at least one column. [ Table name = " + def.Name + " ]", 25091);
            var scratch = def.Clone();
            scratch.Columns.Remove(scratch.Column(name));
            Rebuild(connection, def, scratch);
        }

        private static void AlterColumn(SqlCeConnection connection, TableDef def, List<SqlToken> rest)
        {
            string name = rest[0].Name;
            var scratch = def.Clone();
            var column = scratch.Column(name)
                ?? throw new SqlCeException("The column name is not valid. [ Node name (if any) = ,Column name = " + name + " ]", 25503);
            if (rest.Count > 2 && rest[1].Is("SET") && rest[2].Is("DEFAULT"))
            {
                column.Default = SqlCeDialect.CoerceDefault(SqlCeDialect.RewriteExpression(rest.GetRange(3, rest.Count - 3)), column.Type);
            }
            else if (rest.Count > 2 && rest[1].Is("DROP") && rest[2].Is("DEFAULT"))
            {
                column.Default = null;
            }
            else if (rest.Count > 1 && rest[1].Is("IDENTITY"))
            {
                // In SQL CE this form resets the identity column's seed and increment; this stub
                // ignores both and leaves the table unchanged, so new rows keep counting from the
                // existing counter.
                return; // reseeding is not needed by SQLite's AUTOINCREMENT
            }
            else
            {
                var parsed = new TableDef { Name = def.Name };
                TableDefParser.AddItem(parsed, rest, SqlCeDialect.RewriteExpression);
                var changed = parsed.Columns[0];
                column.Type = changed.Type;
                if (!column.PrimaryKey && !column.Identity)
                    column.NotNull = changed.NotNull;
                column.Collate = changed.Collate;
            }
            Rebuild(connection, def, scratch);
        }

        private static string ConstraintOwner(SqlCeConnection connection, string name)
        {
            foreach (var t in connection.Schema.Tables)
            {
                if (t.Constraints.Any(k => string.Equals(k.Name, name, StringComparison.OrdinalIgnoreCase)) ||
                    t.Columns.Any(c => string.Equals(c.PkName, name, StringComparison.OrdinalIgnoreCase)))
                    return t.Name;
            }
            return null;
        }

        /// <summary>
        /// Replaces the table by one of the new definition, keeping its rows, indexes, triggers and
        /// identity counter; new foreign keys are checked against the rows before the change stands.
        /// </summary>
        public static void Rebuild(SqlCeConnection connection, TableDef oldDef, TableDef newDef)
        {
            if (connection.InTransaction)
                throw new SqlCeException("The stand-in changes this table definition only outside a transaction. [ Table name = " + oldDef.Name + " ]", 25000);

            string table = oldDef.Name;
            string temp = SqlCeSchema.InternalPrefix + "Rebuild_" + table;
            var common = newDef.Columns.Where(c => oldDef.Column(c.Name) != null).Select(c => SqlToken.QuoteName(c.Name)).ToList();
            var dependents = new List<string>();
            var inner = connection.Inner;
            using (var cmd = inner.CreateCommand())
            {
                cmd.CommandText = "SELECT sql FROM sqlite_master WHERE tbl_name = @t AND type IN ('index', 'trigger') AND sql IS NOT NULL";
                cmd.Parameters.Add(new Mono.Data.Sqlite.SqliteParameter("@t", table));
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        dependents.Add(r.GetString(0));
            }
            object seq = connection.ScalarInner("SELECT seq FROM sqlite_sequence WHERE name = " + SqlToken.Quote(table), true);

            connection.ExecuteInner("PRAGMA foreign_keys = OFF");
            try
            {
                connection.ExecuteInner("SAVEPOINT ce_rebuild");
                try
                {
                    connection.ExecuteInner(newDef.ToSqlite(temp));
                    if (common.Count > 0)
                        connection.ExecuteInner("INSERT INTO " + SqlToken.QuoteName(temp) + " (" + string.Join(", ", common) + ") SELECT " + string.Join(", ", common) + " FROM " + SqlToken.QuoteName(table));
                    connection.ExecuteInner("DROP TABLE " + SqlToken.QuoteName(table));
                    connection.ExecuteInner("ALTER TABLE " + SqlToken.QuoteName(temp) + " RENAME TO " + SqlToken.QuoteName(table));
                    foreach (var sql in dependents)
                    {
                        try
                        {
                            connection.ExecuteInner(sql);
                        }
                        catch (SqlCeException)
                        {
                            // An index on a column that is gone goes with it, as in SQL CE.
                        }
                    }
                    if (seq != null && !(seq is DBNull) && newDef.IdentityColumn != null)
                        connection.ExecuteInner("UPDATE sqlite_sequence SET seq = max(seq, " + Convert.ToInt64(seq, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + ") WHERE name = " + SqlToken.Quote(table));
                    if (connection.ScalarInner("PRAGMA foreign_key_check(" + SqlToken.QuoteName(table) + ")", false) != null)
                        throw new SqlCeException("The constraint cannot be created because existing rows break it. [ Table name = " + table + " ]", 25025);
                    connection.ExecuteInner("RELEASE ce_rebuild");
                }
                catch
                {
                    connection.ExecuteInner("ROLLBACK TO ce_rebuild");
                    connection.ExecuteInner("RELEASE ce_rebuild");
                    throw;
                }
            }
            finally
            {
                connection.ExecuteInner("PRAGMA foreign_keys = ON");
                connection.InvalidateSchema();
            }
        }
    }
}
