// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: the table
// definitions of a database, read from SQL CE's CREATE/ALTER text and from the SQLite file, and
// written back as SQLite DDL. An IDENTITY column becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT;
// its SQL CE type and constraint name are kept in a /*ce:...*/ note inside the stored definition.

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal sealed class ColumnDef
    {
        public string Name;
        public string Type = string.Empty;
        public bool Identity;
        public long Seed = 1;
        public long Increment = 1;
        public bool NotNull;
        public bool PrimaryKey;
        public string PkName;
        public bool Unique;
        public List<SqlToken> Default;
        public string Collate;

        public ColumnDef Clone()
        {
            var c = (ColumnDef)MemberwiseClone();
            c.Default = Default == null ? null : new List<SqlToken>(Default);
            return c;
        }

        public string DefaultText => Default == null ? null : string.Join(" ", Default.Select(t => t.Text));
    }

    internal sealed class ConstraintDef
    {
        public string Name;
        public string Kind; // PRIMARY KEY, UNIQUE, FOREIGN KEY, CHECK
        public List<string> Columns = new List<string>();
        public string RefTable;
        public List<string> RefColumns = new List<string>();
        public string OnDelete;
        public string OnUpdate;
        public List<SqlToken> Check;

        public ConstraintDef Clone()
        {
            var c = (ConstraintDef)MemberwiseClone();
            c.Columns = new List<string>(Columns);
            c.RefColumns = new List<string>(RefColumns);
            return c;
        }

        public bool Mentions(string column) => Columns.Any(c => string.Equals(c, column, StringComparison.OrdinalIgnoreCase));
    }

    internal sealed class TableDef
    {
        public string Name;
        public List<ColumnDef> Columns = new List<ColumnDef>();
        public List<ConstraintDef> Constraints = new List<ConstraintDef>();

        public ColumnDef Column(string name) =>
            Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

        public ColumnDef IdentityColumn => Columns.FirstOrDefault(c => c.Identity);

        public TableDef Clone() => new TableDef
        {
            Name = Name,
            Columns = Columns.Select(c => c.Clone()).ToList(),
            Constraints = Constraints.Select(c => c.Clone()).ToList()
        };

        /// <summary>The SQLite CREATE TABLE text for this definition.</summary>
        public string ToSqlite(string tableName = null)
        {
            var items = new List<string>();
            bool otherPk = Constraints.Any(c => c.Kind == "PRIMARY KEY") || Columns.Any(c => c.PrimaryKey && !c.Identity);
            foreach (var c in Columns)
                items.Add(RenderColumn(c, otherPk));
            foreach (var k in Constraints)
                items.Add(RenderConstraint(k));
            return "CREATE TABLE " + SqlToken.QuoteName(tableName ?? Name) + " (\r\n    " + string.Join(",\r\n    ", items) + "\r\n)";
        }

        internal static string RenderColumn(ColumnDef c, bool otherPk)
        {
            var sb = new StringBuilder(SqlToken.QuoteName(c.Name));
            if (c.Identity && !otherPk)
            {
                sb.Append(" INTEGER /*ce:type=").Append(c.Type.Length == 0 ? "int" : c.Type)
                  .Append(";identity=").Append(c.Seed.ToString(CultureInfo.InvariantCulture)).Append(',').Append(c.Increment.ToString(CultureInfo.InvariantCulture))
                  .Append(";haspk=").Append(c.PrimaryKey ? "1" : "0");
                if (!string.IsNullOrEmpty(c.PkName))
                    sb.Append(";pk=").Append(c.PkName.Replace("*/", ""));
                sb.Append("*/ PRIMARY KEY AUTOINCREMENT NOT NULL");
                return sb.ToString();
            }
            if (c.Type.Length > 0)
                sb.Append(' ').Append(c.Type);
            if (c.Identity)
                sb.Append(" /*ce:identity=").Append(c.Seed.ToString(CultureInfo.InvariantCulture)).Append(',').Append(c.Increment.ToString(CultureInfo.InvariantCulture)).Append("*/");
            if (c.NotNull || c.PrimaryKey)
                sb.Append(" NOT NULL");
            if (c.PrimaryKey)
                sb.Append(" PRIMARY KEY");
            if (c.Unique)
                sb.Append(" UNIQUE");
            if (c.Default != null)
            {
                string text = c.DefaultText;
                bool simple = c.Default.Count == 1 && (c.Default[0].Kind == SqlTokenKind.String || c.Default[0].Kind == SqlTokenKind.Number || c.Default[0].Is("NULL") || c.Default[0].Kind == SqlTokenKind.Blob);
                bool signed = c.Default.Count == 2 && (c.Default[0].IsSymbol("-") || c.Default[0].IsSymbol("+")) && c.Default[1].Kind == SqlTokenKind.Number;
                bool wrapped = c.Default.Count > 1 && c.Default[0].IsSymbol("(") && SqlLexer.MatchParen(c.Default, 0) == c.Default.Count - 1;
                sb.Append(" DEFAULT ").Append(simple || wrapped ? text : signed ? c.Default[0].Text + c.Default[1].Text : "(" + text + ")");
            }
            if (!string.IsNullOrEmpty(c.Collate))
                sb.Append(" COLLATE ").Append(c.Collate);
            else if (SqlCeTypes.IsTextType(c.Type))
                sb.Append(" COLLATE NOCASE");
            return sb.ToString();
        }

        private static string RenderConstraint(ConstraintDef k)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(k.Name))
                sb.Append("CONSTRAINT ").Append(SqlToken.QuoteName(k.Name)).Append(' ');
            sb.Append(k.Kind);
            if (k.Kind == "CHECK")
            {
                sb.Append(" (").Append(string.Join(" ", k.Check.Select(t => t.Text))).Append(')');
                return sb.ToString();
            }
            sb.Append(" (").Append(string.Join(", ", k.Columns.Select(SqlToken.QuoteName))).Append(')');
            if (k.Kind == "FOREIGN KEY")
            {
                sb.Append(" REFERENCES ").Append(SqlToken.QuoteName(k.RefTable));
                if (k.RefColumns.Count > 0)
                    sb.Append(" (").Append(string.Join(", ", k.RefColumns.Select(SqlToken.QuoteName))).Append(')');
                if (!string.IsNullOrEmpty(k.OnDelete))
                    sb.Append(" ON DELETE ").Append(k.OnDelete);
                if (!string.IsNullOrEmpty(k.OnUpdate))
                    sb.Append(" ON UPDATE ").Append(k.OnUpdate);
            }
            return sb.ToString();
        }
    }

    /// <summary>Reads CREATE TABLE text, in SQL CE's form or as stored by this stand-in.</summary>
    internal static class TableDefParser
    {
        private static readonly HashSet<string> ColumnConstraintWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOT", "NULL", "PRIMARY", "UNIQUE", "DEFAULT", "IDENTITY", "CONSTRAINT", "REFERENCES", "CHECK",
            "COLLATE", "ROWGUIDCOL", "AUTOINCREMENT", "GENERATED", "AS", "FOREIGN"
        };

        private static readonly HashSet<string> ConstraintStartWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK"
        };

        /// <summary>Parses "CREATE TABLE name ( ... )"; tokens include trivia.</summary>
        public static TableDef ParseCreateTable(List<SqlToken> tokens, Func<List<SqlToken>, List<SqlToken>> rewriteExpression)
        {
            var sig = SqlLexer.Significant(tokens);
            int i = 0;
            Expect(sig, ref i, "CREATE");
            if (i < sig.Count && (sig[i].Is("TEMP") || sig[i].Is("TEMPORARY"))) i++;
            Expect(sig, ref i, "TABLE");
            if (i + 2 < sig.Count && sig[i].Is("IF") && sig[i + 1].Is("NOT") && sig[i + 2].Is("EXISTS")) i += 3;
            var def = new TableDef { Name = ReadQualifiedName(sig, ref i) };
            // Items are split on the full token list so the /*ce:*/ notes stay with their column.
            int openFull = -1;
            int seen = 0;
            for (int k = 0; k < tokens.Count; k++)
            {
                if (tokens[k].IsTrivia) continue;
                if (seen == i)
                {
                    openFull = k;
                    break;
                }
                seen++;
            }
            if (openFull < 0 || !tokens[openFull].IsSymbol("("))
                throw new SqlCeException("There was an error parsing the query. [ Token in error = CREATE TABLE ]", 25501);
            int closeFull = SqlLexer.MatchParen(tokens, openFull);
            if (closeFull < 0)
                throw new SqlCeException("There was an error parsing the query. [ Token in error = ( ]", 25501);
            foreach (var item in SqlLexer.SplitTopLevel(tokens, openFull + 1, closeFull))
                AddItem(def, item, rewriteExpression);
            Normalize(def);
            return def;
        }

        /// <summary>Adds one column definition or table constraint (tokens with trivia).</summary>
        public static void AddItem(TableDef def, List<SqlToken> item, Func<List<SqlToken>, List<SqlToken>> rewriteExpression)
        {
            var sig = SqlLexer.Significant(item);
            if (sig.Count == 0)
                return;
            if (sig[0].Kind == SqlTokenKind.Word && ConstraintStartWords.Contains(sig[0].Text))
            {
                int j = 0;
                def.Constraints.Add(ParseTableConstraint(sig, ref j, rewriteExpression));
                return;
            }
            var hint = ReadHint(item);
            def.Columns.Add(ParseColumn(def, sig, hint, rewriteExpression));
        }

        /// <summary>Merges a one-column primary key on an IDENTITY column into the column.</summary>
        public static void Normalize(TableDef def)
        {
            foreach (var k in def.Constraints.ToList())
            {
                if (k.Kind != "PRIMARY KEY" || k.Columns.Count != 1)
                    continue;
                var col = def.Column(k.Columns[0]);
                if (col != null && col.Identity && !col.PrimaryKey)
                {
                    col.PrimaryKey = true;
                    col.PkName = k.Name;
                    def.Constraints.Remove(k);
                }
            }
            foreach (var c in def.Columns)
                if (c.PrimaryKey)
                    c.NotNull = true;
            foreach (var k in def.Constraints.Where(k => k.Kind == "PRIMARY KEY"))
                foreach (var name in k.Columns)
                {
                    var col = def.Column(name);
                    if (col != null) col.NotNull = true;
                }
        }

        private static Dictionary<string, string> ReadHint(List<SqlToken> item)
        {
            var hint = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var t in item)
            {
                if (t.Kind != SqlTokenKind.Comment || !t.Text.StartsWith("/*ce:", StringComparison.Ordinal))
                    continue;
                string body = t.Text.Substring(5, t.Text.Length - 7);
                foreach (var part in body.Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0)
                        hint[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
                }
            }
            return hint;
        }

        private static ColumnDef ParseColumn(TableDef def, List<SqlToken> sig, Dictionary<string, string> hint, Func<List<SqlToken>, List<SqlToken>> rewriteExpression)
        {
            int i = 0;
            var col = new ColumnDef { Name = sig[i++].Name };
            var typeWords = new List<string>();
            while (i < sig.Count && sig[i].IsName && !(sig[i].Kind == SqlTokenKind.Word && ColumnConstraintWords.Contains(sig[i].Text)))
                typeWords.Add(sig[i++].Name);
            string args = string.Empty;
            if (typeWords.Count > 0 && i < sig.Count && sig[i].IsSymbol("("))
            {
                int close = SqlLexer.MatchParen(sig, i);
                args = "(" + string.Join("", sig.Skip(i + 1).Take(close - i - 1).Select(t => t.Text)).Replace(" ", "") + ")";
                i = close + 1;
            }
            if (typeWords.Count > 0)
            {
                string baseName = string.Join(" ", typeWords).ToLowerInvariant();
                if (baseName == "nvarchar" && args.Equals("(max)", StringComparison.OrdinalIgnoreCase))
                {
                    baseName = "ntext";
                    args = string.Empty;
                }
                col.Type = baseName + args;
            }

            string pendingName = null;
            while (i < sig.Count)
            {
                var t = sig[i];
                if (t.Is("CONSTRAINT"))
                {
                    pendingName = sig[i + 1].Name;
                    i += 2;
                    continue;
                }
                if (t.Is("NOT") && i + 1 < sig.Count && sig[i + 1].Is("NULL"))
                {
                    col.NotNull = true;
                    i += 2;
                }
                else if (t.Is("NULL"))
                {
                    i++;
                }
                else if (t.Is("PRIMARY"))
                {
                    i += 2; // PRIMARY KEY
                    SkipWords(sig, ref i, "ASC", "DESC", "CLUSTERED", "NONCLUSTERED");
                    if (pendingName != null && !col.Identity && !hint.ContainsKey("identity"))
                        def.Constraints.Add(new ConstraintDef { Name = pendingName, Kind = "PRIMARY KEY", Columns = { col.Name } });
                    else
                    {
                        col.PrimaryKey = true;
                        col.PkName = pendingName;
                    }
                    pendingName = null;
                }
                else if (t.Is("UNIQUE"))
                {
                    i++;
                    SkipWords(sig, ref i, "CLUSTERED", "NONCLUSTERED");
                    if (pendingName != null)
                        def.Constraints.Add(new ConstraintDef { Name = pendingName, Kind = "UNIQUE", Columns = { col.Name } });
                    else
                        col.Unique = true;
                    pendingName = null;
                }
                else if (t.Is("IDENTITY"))
                {
                    col.Identity = true;
                    i++;
                    if (i < sig.Count && sig[i].IsSymbol("("))
                    {
                        int close = SqlLexer.MatchParen(sig, i);
                        var nums = SqlLexer.SplitTopLevel(sig, i + 1, close);
                        if (nums.Count == 2)
                        {
                            col.Seed = ParseLong(nums[0]);
                            col.Increment = ParseLong(nums[1]);
                        }
                        i = close + 1;
                    }
                }
                else if (t.Is("AUTOINCREMENT"))
                {
                    col.Identity = true;
                    i++;
                }
                else if (t.Is("DEFAULT"))
                {
                    i++;
                    int start = i;
                    if (sig[i].IsSymbol("("))
                        i = SqlLexer.MatchParen(sig, i) + 1;
                    else if (sig[i].IsSymbol("-") || sig[i].IsSymbol("+"))
                        i += 2;
                    else if (sig[i].Kind == SqlTokenKind.Word && i + 1 < sig.Count && sig[i + 1].IsSymbol("("))
                        i = SqlLexer.MatchParen(sig, i + 1) + 1;
                    else
                        i++;
                    col.Default = rewriteExpression(sig.GetRange(start, i - start));
                    pendingName = null;
                }
                else if (t.Is("COLLATE"))
                {
                    col.Collate = sig[i + 1].Text;
                    i += 2;
                }
                else if (t.Is("REFERENCES"))
                {
                    var fk = new ConstraintDef { Name = pendingName, Kind = "FOREIGN KEY", Columns = { col.Name } };
                    i++;
                    ReadReferences(sig, ref i, fk);
                    def.Constraints.Add(fk);
                    pendingName = null;
                }
                else if (t.Is("CHECK"))
                {
                    int close = SqlLexer.MatchParen(sig, i + 1);
                    def.Constraints.Add(new ConstraintDef { Name = pendingName, Kind = "CHECK", Check = rewriteExpression(sig.GetRange(i + 2, close - i - 2)) });
                    i = close + 1;
                    pendingName = null;
                }
                else
                {
                    i++; // ROWGUIDCOL and other words SQLite has no use for
                }
            }

            if (hint.TryGetValue("type", out var ceType))
                col.Type = ceType;
            if (hint.TryGetValue("identity", out var identity))
            {
                col.Identity = true;
                var parts = identity.Split(',');
                col.Seed = long.Parse(parts[0], CultureInfo.InvariantCulture);
                col.Increment = parts.Length > 1 ? long.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
            }
            if (hint.TryGetValue("haspk", out var hasPk))
                col.PrimaryKey = hasPk == "1";
            if (hint.TryGetValue("pk", out var pkName))
                col.PkName = pkName;
            if (col.Identity && col.Type.Equals("integer", StringComparison.OrdinalIgnoreCase) && !hint.ContainsKey("type"))
                col.Type = "int";
            return col;
        }

        public static ConstraintDef ParseTableConstraint(List<SqlToken> sig, ref int i, Func<List<SqlToken>, List<SqlToken>> rewriteExpression)
        {
            var k = new ConstraintDef();
            if (sig[i].Is("CONSTRAINT"))
            {
                k.Name = sig[i + 1].Name;
                i += 2;
            }
            var t = sig[i];
            if (t.Is("PRIMARY") || t.Is("UNIQUE"))
            {
                k.Kind = t.Is("PRIMARY") ? "PRIMARY KEY" : "UNIQUE";
                i += t.Is("PRIMARY") ? 2 : 1;
                SkipWords(sig, ref i, "CLUSTERED", "NONCLUSTERED");
                k.Columns = ReadColumnList(sig, ref i);
            }
            else if (t.Is("FOREIGN"))
            {
                k.Kind = "FOREIGN KEY";
                i += 2;
                k.Columns = ReadColumnList(sig, ref i);
                Expect(sig, ref i, "REFERENCES");
                ReadReferences(sig, ref i, k);
            }
            else if (t.Is("CHECK"))
            {
                k.Kind = "CHECK";
                int close = SqlLexer.MatchParen(sig, i + 1);
                k.Check = rewriteExpression(sig.GetRange(i + 2, close - i - 2));
                i = close + 1;
            }
            else
            {
                throw new SqlCeException("There was an error parsing the query. [ Token in error = " + t.Text + " ]", 25501);
            }
            // WITH (options), ON [PRIMARY] and similar tails mean nothing here.
            while (i < sig.Count && !sig[i].IsSymbol(","))
            {
                if (sig[i].IsSymbol("("))
                    i = SqlLexer.MatchParen(sig, i) + 1;
                else
                    i++;
            }
            return k;
        }

        private static void ReadReferences(List<SqlToken> sig, ref int i, ConstraintDef fk)
        {
            fk.RefTable = ReadQualifiedName(sig, ref i);
            if (i < sig.Count && sig[i].IsSymbol("("))
                fk.RefColumns = ReadColumnList(sig, ref i);
            while (i + 1 < sig.Count && sig[i].Is("ON"))
            {
                bool delete = sig[i + 1].Is("DELETE");
                i += 2;
                string action;
                if (sig[i].Is("NO") || sig[i].Is("SET"))
                {
                    action = sig[i].Text.ToUpperInvariant() + " " + sig[i + 1].Text.ToUpperInvariant();
                    i += 2;
                }
                else
                {
                    action = sig[i].Text.ToUpperInvariant();
                    i++;
                }
                if (delete) fk.OnDelete = action;
                else fk.OnUpdate = action;
            }
            while (i < sig.Count && (sig[i].Is("NOT") || sig[i].Is("FOR") || sig[i].Is("REPLICATION") || sig[i].Is("DEFERRABLE") || sig[i].Is("INITIALLY") || sig[i].Is("DEFERRED") || sig[i].Is("IMMEDIATE")))
                i++;
        }

        public static List<string> ReadColumnList(List<SqlToken> sig, ref int i)
        {
            var cols = new List<string>();
            if (i >= sig.Count || !sig[i].IsSymbol("("))
                return cols;
            int close = SqlLexer.MatchParen(sig, i);
            foreach (var part in SqlLexer.SplitTopLevel(sig, i + 1, close))
                if (part.Count > 0)
                    cols.Add(part[0].Name);
            i = close + 1;
            return cols;
        }

        /// <summary>Reads a name that may carry owner prefixes (dbo.X, [dbo].[X]) and keeps the last part.</summary>
        public static string ReadQualifiedName(List<SqlToken> sig, ref int i)
        {
            string name = sig[i++].Name;
            while (i + 1 < sig.Count && sig[i].IsSymbol(".") && sig[i + 1].IsName)
            {
                name = sig[i + 1].Name;
                i += 2;
            }
            return name;
        }

        private static void SkipWords(List<SqlToken> sig, ref int i, params string[] words)
        {
            while (i < sig.Count && IsAny(sig[i], words))
                i++;
        }

        private static bool IsAny(SqlToken token, string[] words)
        {
            foreach (var w in words)
                if (token.Is(w))
                    return true;
            return false;
        }

        private static long ParseLong(List<SqlToken> tokens)
        {
            string text = string.Join("", SqlLexer.Significant(tokens).Select(t => t.Text));
            return long.Parse(text, CultureInfo.InvariantCulture);
        }

        public static void Expect(List<SqlToken> sig, ref int i, string word)
        {
            if (i >= sig.Count || !sig[i].Is(word))
                throw new SqlCeException("There was an error parsing the query. [ Token in error = " + (i < sig.Count ? sig[i].Text : "<end>") + " ]", 25501);
            i++;
        }
    }

    /// <summary>The tables of one database file, read from sqlite_master and kept while its schema_version holds.</summary>
    internal sealed class SqlCeSchema
    {
        public const string InternalPrefix = "__SqlCe";

        private readonly Dictionary<string, TableDef> _tables = new Dictionary<string, TableDef>(StringComparer.OrdinalIgnoreCase);

        public IEnumerable<TableDef> Tables => _tables.Values;

        public TableDef Table(string name) => name != null && _tables.TryGetValue(name, out var t) ? t : null;

        /// <summary>Parsed schemas by file, reused while the stored definitions are the same text.</summary>
        private static readonly Dictionary<string, KeyValuePair<string, SqlCeSchema>> Cache = new Dictionary<string, KeyValuePair<string, SqlCeSchema>>(StringComparer.Ordinal);

        public static SqlCeSchema Load(SqliteConnection connection, string path)
        {
            var definitions = new List<KeyValuePair<string, string>>();
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "SELECT name, sql FROM sqlite_master WHERE type = 'table' AND sql IS NOT NULL ORDER BY name";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        definitions.Add(new KeyValuePair<string, string>(r.GetString(0), r.GetString(1)));
            }
            string text = string.Join("\n;", definitions.Select(d => d.Value));
            lock (Cache)
            {
                if (path != null && Cache.TryGetValue(path, out var cached) && cached.Key == text)
                    return cached.Value;
            }

            var schema = new SqlCeSchema();
            foreach (var d in definitions)
            {
                string name = d.Key;
                if (name.StartsWith("sqlite_", StringComparison.OrdinalIgnoreCase) || name.StartsWith(InternalPrefix, StringComparison.OrdinalIgnoreCase))
                    continue;
                try
                {
                    var def = TableDefParser.ParseCreateTable(SqlLexer.Tokenize(d.Value), e => e);
                    def.Name = name;
                    schema._tables[name] = def;
                }
                catch (Exception)
                {
                    // A table this stand-in cannot read stays usable through SQL, only without
                    // type information.
                }
            }
            if (path != null)
                lock (Cache)
                    Cache[path] = new KeyValuePair<string, SqlCeSchema>(text, schema);
            return schema;
        }

        /// <summary>The declared SQL CE type of a column among the given tables (first match).</summary>
        public string ColumnType(IEnumerable<string> tables, string column)
        {
            foreach (var table in tables)
            {
                var col = Table(table)?.Column(column);
                if (col != null)
                    return col.Type;
            }
            return null;
        }

        /// <summary>True when a column of that name is a bigint IDENTITY (stored as SQLite INTEGER) somewhere.</summary>
        public bool IsBigIdentity(string column) =>
            _tables.Values.Any(t => t.Columns.Any(c => c.Identity && string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase) && SqlCeTypes.BaseName(c.Type) == "bigint"));
    }
}
