// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: carries the
// SQL CE dialect the product's SQL uses over to SQLite at run time (TOP n, @@IDENTITY, GETDATE(),
// N'..', 'true'/'false' on bit columns, dates written as text, IDENTITY(1,1), ALTER TABLE forms,
// INFORMATION_SCHEMA views, SET IDENTITY_INSERT). The product's SQL text itself is left as it is.

using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace System.Data.SqlServerCe
{
    /// <summary>One statement ready to run on SQLite.</summary>
    internal sealed class SqlStep
    {
        public string Sql;

        /// <summary>Parameter names the statement uses, as written (with @).</summary>
        public List<string> Parameters = new List<string>();

        /// <summary>The table an INSERT writes to, for @@IDENTITY.</summary>
        public string InsertTable;

        /// <summary>INFORMATION_SCHEMA views the statement reads.</summary>
        public List<string> InformationSchema = new List<string>();

        /// <summary>Work done in code instead of one SQL statement (ALTER TABLE and the like); returns rows affected.</summary>
        public Func<SqlCeConnection, int> Action;

        public bool ChangesSchema;
    }

    internal static class SqlCeDialect
    {
        private static readonly HashSet<string> ComparisonOperators = new HashSet<string> { "=", "<>", "!=", "<", ">", "<=", ">=", "==" };

        /// <summary>Splits and translates command text; native text (from the EF provider) is only split.</summary>
        public static List<SqlStep> Translate(string commandText, SqlCeConnection connection, bool native)
        {
            var steps = new List<SqlStep>();
            foreach (var statement in SqlLexer.SplitStatements(SqlLexer.Tokenize(commandText ?? string.Empty)))
            {
                var step = native ? NativeStep(statement) : TranslateStatement(statement, connection);
                if (step != null)
                    steps.Add(step);
            }
            return steps;
        }

        private static SqlStep NativeStep(List<SqlToken> tokens)
        {
            var step = new SqlStep { Sql = SqlLexer.Join(tokens) };
            CollectParameters(tokens, step);
            step.InsertTable = InsertTarget(SqlLexer.Significant(tokens));
            return step;
        }

        private static SqlStep TranslateStatement(List<SqlToken> tokens, SqlCeConnection connection)
        {
            var sig = SqlLexer.Significant(tokens);
            var first = sig[0];
            if (first.Is("CREATE"))
            {
                int k = 1;
                if (sig.Count > k && sig[k].Is("TABLE"))
                    return CreateTable(tokens);
                while (k < sig.Count && (sig[k].Is("UNIQUE") || sig[k].Is("CLUSTERED") || sig[k].Is("NONCLUSTERED")))
                    k++;
                if (k < sig.Count && sig[k].Is("INDEX"))
                    return CreateIndex(sig);
            }
            if (first.Is("ALTER") && sig.Count > 1 && sig[1].Is("TABLE"))
                return new SqlStep { Action = c => SqlCeSchemaEditor.Alter(c, sig), ChangesSchema = true };
            if (first.Is("DROP") && sig.Count > 1 && sig[1].Is("INDEX"))
                return DropIndex(sig);
            if (first.Is("DROP") && sig.Count > 2 && sig[1].Is("TABLE"))
            {
                int k = 2;
                string table = TableDefParser.ReadQualifiedName(sig, ref k);
                return new SqlStep { Sql = "DROP TABLE " + SqlToken.QuoteName(table), ChangesSchema = true };
            }
            if (first.Is("SET"))
            {
                // SET IDENTITY_INSERT t ON/OFF: SQLite always takes explicit values for an
                // INTEGER PRIMARY KEY; other SET options have no SQLite counterpart.
                return new SqlStep { Action = c => -1 };
            }

            var step = new SqlStep();
            var schema = connection.Schema;
            RewriteGeneral(tokens, connection, schema, step);
            CollectParameters(tokens, step);
            step.InsertTable = InsertTarget(SqlLexer.Significant(tokens));
            step.Sql = SqlLexer.Join(tokens);
            return step;
        }

        private static void CollectParameters(List<SqlToken> tokens, SqlStep step)
        {
            foreach (var t in tokens)
                if (t.Kind == SqlTokenKind.Parameter && !step.Parameters.Contains(t.Text, StringComparer.OrdinalIgnoreCase))
                    step.Parameters.Add(t.Text);
        }

        private static string InsertTarget(List<SqlToken> sig)
        {
            if (sig.Count < 3 || !sig[0].Is("INSERT"))
                return null;
            int k = 1;
            if (sig[k].Is("OR")) k += 2;
            if (sig[k].Is("INTO")) k++;
            return k < sig.Count && sig[k].IsName ? TableDefParser.ReadQualifiedName(sig, ref k) : null;
        }

        // ----- DDL -----

        private static SqlStep CreateTable(List<SqlToken> tokens)
        {
            var def = TableDefParser.ParseCreateTable(tokens, RewriteExpression);
            foreach (var c in def.Columns)
                c.Default = CoerceDefault(c.Default, c.Type);
            string sql = def.ToSqlite();
            var identity = def.IdentityColumn;
            if (identity == null || identity.Seed == 1)
                return new SqlStep { Sql = sql, ChangesSchema = true };
            long start = identity.Seed - 1;
            string name = def.Name;
            return new SqlStep
            {
                ChangesSchema = true,
                Action = c =>
                {
                    c.ExecuteInner(sql);
                    c.ExecuteInner("INSERT INTO sqlite_sequence (name, seq) VALUES (" + SqlToken.Quote(name) + ", " + start.ToString(CultureInfo.InvariantCulture) + ")");
                    return 0;
                }
            };
        }

        internal static List<SqlToken> CoerceDefault(List<SqlToken> value, string type)
        {
            if (value == null || value.Count != 1 || value[0].Kind != SqlTokenKind.String)
                return value;
            var coerced = CoerceLiteral(value[0], type);
            return coerced == null ? value : new List<SqlToken> { coerced };
        }

        private static SqlStep CreateIndex(List<SqlToken> sig)
        {
            bool unique = false;
            int i = 1;
            while (sig[i].Is("UNIQUE") || sig[i].Is("CLUSTERED") || sig[i].Is("NONCLUSTERED"))
            {
                if (sig[i].Is("UNIQUE")) unique = true;
                i++;
            }
            i++; // INDEX
            string index = TableDefParser.ReadQualifiedName(sig, ref i);
            TableDefParser.Expect(sig, ref i, "ON");
            string table = TableDefParser.ReadQualifiedName(sig, ref i);
            int close = SqlLexer.MatchParen(sig, i);
            var columns = SqlLexer.SplitTopLevel(sig, i + 1, close)
                .Select(part => SqlToken.QuoteName(part[0].Name) + (part.Count > 1 && part[1].Is("DESC") ? " DESC" : ""));
            string body = " ON " + SqlToken.QuoteName(table) + " (" + string.Join(", ", columns) + ")";
            string head = unique ? "CREATE UNIQUE INDEX " : "CREATE INDEX ";
            return new SqlStep
            {
                ChangesSchema = true,
                Action = c =>
                {
                    // SQL CE names indexes per table, SQLite per database: a name another table
                    // already uses gets the table name in front.
                    if (c.IndexTable(index) != null)
                        c.ExecuteInner(head + SqlToken.QuoteName(table + "_" + index) + body);
                    else
                        c.ExecuteInner(head + SqlToken.QuoteName(index) + body);
                    return 0;
                }
            };
        }

        private static SqlStep DropIndex(List<SqlToken> sig)
        {
            // SQL CE: DROP INDEX table.index
            var names = sig.Skip(2).Where(t => t.IsName).Select(t => t.Name).ToList();
            string index = names.Last();
            string table = names.Count > 1 ? names[names.Count - 2] : null;
            return new SqlStep
            {
                ChangesSchema = true,
                Action = c =>
                {
                    string owner = c.IndexTable(index);
                    string name = index;
                    if (table != null && owner != null && !string.Equals(owner, table, StringComparison.OrdinalIgnoreCase) && c.IndexTable(table + "_" + index) != null)
                        name = table + "_" + index;
                    else if (owner == null && table != null && c.IndexTable(table + "_" + index) != null)
                        name = table + "_" + index;
                    c.ExecuteInner("DROP INDEX " + SqlToken.QuoteName(name));
                    return 0;
                }
            };
        }

        // ----- expressions and queries -----

        /// <summary>Function and literal rewrites that need no table knowledge (used for DEFAULT and CHECK too).</summary>
        public static List<SqlToken> RewriteExpression(List<SqlToken> tokens)
        {
            var list = new List<SqlToken>(tokens);
            RewriteFunctions(list);
            RewriteConcatenation(list);
            return list;
        }

        private static void RewriteGeneral(List<SqlToken> tokens, SqlCeConnection connection, SqlCeSchema schema, SqlStep step)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                var t = tokens[i];
                if (t.Kind == SqlTokenKind.Variable && t.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
                {
                    object id = connection.LastIdentity;
                    tokens[i] = id == null ? new SqlToken(SqlTokenKind.Word, "NULL") : new SqlToken(SqlTokenKind.Number, Convert.ToString(id, CultureInfo.InvariantCulture));
                }
                else if (t.Is("INFORMATION_SCHEMA"))
                {
                    int dot = NextSignificant(tokens, i);
                    int view = dot < 0 ? -1 : NextSignificant(tokens, dot);
                    if (view > 0 && tokens[dot].IsSymbol(".") && tokens[view].IsName)
                    {
                        string name = tokens[view].Name.ToUpperInvariant();
                        step.InformationSchema.Add(name);
                        tokens[i] = new SqlToken(SqlTokenKind.Word, "temp.[INFORMATION_SCHEMA_" + name + "]");
                        for (int k = i + 1; k <= view; k++)
                            tokens[k] = new SqlToken(SqlTokenKind.Space, string.Empty);
                    }
                }
            }
            RewriteFunctions(tokens);
            RewriteConcatenation(tokens);
            RewriteTop(tokens);
            CoerceLiterals(tokens, schema);
        }

        private static int NextSignificant(List<SqlToken> tokens, int i)
        {
            for (int k = i + 1; k < tokens.Count; k++)
                if (!tokens[k].IsTrivia)
                    return k;
            return -1;
        }

        private static int PreviousSignificant(List<SqlToken> tokens, int i)
        {
            for (int k = i - 1; k >= 0; k--)
                if (!tokens[k].IsTrivia)
                    return k;
            return -1;
        }

        private static void RewriteFunctions(List<SqlToken> tokens)
        {
            // Right to left, so a call nested in CAST/CONVERT is rewritten before its outer call.
            for (int i = tokens.Count - 1; i >= 0; i--)
            {
                var t = tokens[i];
                if (t.Kind != SqlTokenKind.Word)
                    continue;
                int open = NextSignificant(tokens, i);
                bool call = open > 0 && tokens[open].IsSymbol("(");
                int dotBefore = PreviousSignificant(tokens, i);
                if (dotBefore >= 0 && tokens[dotBefore].IsSymbol("."))
                    continue;
                if (!call)
                {
                    if (t.Is("CURRENT_TIMESTAMP"))
                        t.Text = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
                    continue;
                }
                int close = SqlLexer.MatchParen(tokens, open);
                if (close < 0)
                    continue;
                string name = t.Text.ToUpperInvariant();
                switch (name)
                {
                    // GETDATE, SYSDATETIME and CURRENT_TIMESTAMP give local time as text with
                    // milliseconds, and the UTC forms do the same in UTC. In SQL CE they return
                    // datetime values.
                    case "GETDATE":
                    case "SYSDATETIME":
                        Replace(tokens, i, close, "strftime('%Y-%m-%d %H:%M:%f','now','localtime')");
                        break;
                    case "GETUTCDATE":
                    case "SYSUTCDATETIME":
                        Replace(tokens, i, close, "strftime('%Y-%m-%d %H:%M:%f','now')");
                        break;
                    case "NEWID":
                        // NEWID gives lower-case text laid out as a random version 4 GUID, not a
                        // uniqueidentifier value as in SQL CE.
                        Replace(tokens, i, close,
                            "(lower(hex(randomblob(4))) || '-' || lower(hex(randomblob(2))) || '-4' || substr(lower(hex(randomblob(2))), 2) || '-' || " +
                            "substr('89ab', 1 + (abs(random()) % 4), 1) || substr(lower(hex(randomblob(2))), 2) || '-' || lower(hex(randomblob(6))))");
                        break;
                    case "ISNULL":
                        t.Text = "IFNULL";
                        break;
                    case "LEN":
                        // In SQL CE, LEN leaves out trailing blanks and DATALENGTH counts bytes,
                        // which is two per nchar. Both become SQLite's LENGTH, which for text
                        // counts characters, trailing blanks included.
                        t.Text = "LENGTH";
                        break;
                    case "DATALENGTH":
                        t.Text = "LENGTH";
                        break;
                    case "SUBSTRING":
                        t.Text = "SUBSTR";
                        break;
                    case "CHARINDEX":
                    {
                        var args = SqlLexer.SplitTopLevel(tokens, open + 1, close);
                        if (args.Count == 2)
                            Replace(tokens, i, close, "INSTR(" + SqlLexer.Join(args[1]) + ", " + SqlLexer.Join(args[0]) + ")");
                        break;
                    }
                    case "CONVERT":
                    {
                        var args = SqlLexer.SplitTopLevel(tokens, open + 1, close);
                        // Only the type and the expression are used. A third style argument, which
                        // SQL CE uses to choose a date or number format, is dropped.
                        if (args.Count >= 2)
                            Replace(tokens, i, close, CastText(SqlLexer.Join(args[1]), SqlLexer.Join(args[0])));
                        break;
                    }
                    case "CAST":
                    {
                        // CAST(x AS type): find the top-level AS.
                        int depth = 0;
                        for (int k = open + 1; k < close; k++)
                        {
                            if (tokens[k].IsSymbol("(")) depth++;
                            else if (tokens[k].IsSymbol(")")) depth--;
                            else if (depth == 0 && tokens[k].Is("AS"))
                            {
                                string expr = SqlLexer.Join(tokens.GetRange(open + 1, k - open - 1));
                                string type = SqlLexer.Join(tokens.GetRange(k + 1, close - k - 1));
                                Replace(tokens, i, close, CastText(expr, type));
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>CAST for SQLite: dates and GUIDs are text already; a numeric cast of them would break them.</summary>
        private static string CastText(string expression, string type)
        {
            var clr = SqlCeTypes.ClrType(type.Trim());
            // A cast to datetime or uniqueidentifier leaves the expression as it is. A string
            // therefore stays unchecked text, where SQL CE would convert it or fail on a value it
            // can't parse.
            if (clr == typeof(DateTime) || clr == typeof(Guid))
                return "(" + expression + ")";
            if (clr == typeof(string))
                return "CAST(" + expression + " AS TEXT)";
            if (clr == typeof(int) || clr == typeof(long) || clr == typeof(short) || clr == typeof(byte) || clr == typeof(bool))
                return "CAST(" + expression + " AS INTEGER)";
            if (clr == typeof(double) || clr == typeof(float))
                return "CAST(" + expression + " AS REAL)";
            if (clr == typeof(decimal))
                return "CAST(" + expression + " AS NUMERIC)";
            return "CAST(" + expression + " AS " + type + ")";
        }

        private static void Replace(List<SqlToken> tokens, int from, int to, string text)
        {
            tokens[from] = new SqlToken(SqlTokenKind.Word, text);
            for (int k = from + 1; k <= to; k++)
                tokens[k] = new SqlToken(SqlTokenKind.Space, string.Empty);
        }

        /// <summary>'a' + x joins strings in SQL CE; SQLite uses ||.</summary>
        private static void RewriteConcatenation(List<SqlToken> tokens)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                if (!tokens[i].IsSymbol("+"))
                    continue;
                int before = PreviousSignificant(tokens, i);
                int after = NextSignificant(tokens, i);
                // Only a + that stands next to a string literal becomes ||. Two text columns
                // joined with + stay numeric addition in SQLite, where SQL CE would concatenate
                // them.
                if ((before >= 0 && tokens[before].Kind == SqlTokenKind.String) || (after >= 0 && tokens[after].Kind == SqlTokenKind.String))
                    tokens[i].Text = "||";
            }
        }

        /// <summary>SELECT [DISTINCT] TOP n / TOP (n) becomes LIMIT n at the end of that SELECT.</summary>
        private static void RewriteTop(List<SqlToken> tokens)
        {
            for (int s = tokens.Count - 1; s >= 0; s--)
            {
                if (!tokens[s].Is("SELECT"))
                    continue;
                int k = NextSignificant(tokens, s);
                if (k > 0 && (tokens[k].Is("DISTINCT") || tokens[k].Is("ALL")))
                    k = NextSignificant(tokens, k);
                if (k < 0 || !tokens[k].Is("TOP"))
                    continue;
                int countStart = NextSignificant(tokens, k);
                int countEnd = countStart;
                if (tokens[countStart].IsSymbol("("))
                    countEnd = SqlLexer.MatchParen(tokens, countStart);
                string count = SqlLexer.Join(tokens.GetRange(countStart, countEnd - countStart + 1));
                for (int r = k; r <= countEnd; r++)
                    tokens[r] = new SqlToken(SqlTokenKind.Space, r == k ? " " : string.Empty);
                int next = NextSignificant(tokens, countEnd);
                if (next > 0 && tokens[next].Is("PERCENT"))
                    tokens[next] = new SqlToken(SqlTokenKind.Space, string.Empty);

                int depth = 0;
                int end = tokens.Count;
                for (int p = countEnd + 1; p < tokens.Count; p++)
                {
                    var t = tokens[p];
                    if (t.IsSymbol("(")) depth++;
                    else if (t.IsSymbol(")"))
                    {
                        if (depth == 0) { end = p; break; }
                        depth--;
                    }
                    else if (depth == 0 && (t.IsSymbol(";") || t.Is("UNION") || t.Is("EXCEPT") || t.Is("INTERSECT")))
                    {
                        end = p;
                        break;
                    }
                }
                tokens.Insert(end, new SqlToken(SqlTokenKind.Word, " LIMIT " + count + " "));
            }
        }

        // ----- literals written to bit and datetime columns -----

        private static void CoerceLiterals(List<SqlToken> tokens, SqlCeSchema schema)
        {
            var sig = SqlLexer.Significant(tokens);
            if (!sig.Any(t => t.Kind == SqlTokenKind.String))
                return;
            var tables = sig.Where(t => t.IsName && schema.Table(t.Name) != null).Select(t => t.Name).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (tables.Count == 0)
                return;
            Func<string, string> typeOf = column => schema.ColumnType(tables, column);

            if (sig[0].Is("INSERT"))
                CoerceInsertValues(sig, schema, typeOf);

            for (int i = 0; i < sig.Count; i++)
            {
                if (sig[i].Kind != SqlTokenKind.String)
                    continue;
                string column = ComparedColumn(sig, i);
                if (column == null)
                    continue;
                var coerced = CoerceLiteral(sig[i], typeOf(column));
                if (coerced != null)
                {
                    sig[i].Kind = coerced.Kind;
                    sig[i].Text = coerced.Text;
                }
            }
        }

        /// <summary>The column a literal is compared with or assigned to, if it stands next to one.</summary>
        private static string ComparedColumn(List<SqlToken> sig, int i)
        {
            if (i >= 2 && sig[i - 1].Kind == SqlTokenKind.Symbol && ComparisonOperators.Contains(sig[i - 1].Text) && sig[i - 2].IsName)
                return sig[i - 2].Name;
            if (i + 2 < sig.Count && sig[i + 1].Kind == SqlTokenKind.Symbol && ComparisonOperators.Contains(sig[i + 1].Text) && sig[i + 2].IsName
                && !(i + 3 < sig.Count && sig[i + 3].IsSymbol("(")))
                return sig[i + 2].Name;
            if (i >= 2 && sig[i - 1].Is("BETWEEN") && sig[i - 2].IsName)
                return sig[i - 2].Name;
            if (i >= 4 && sig[i - 1].Is("AND") && sig[i - 3].Is("BETWEEN") && sig[i - 4].IsName)
                return sig[i - 4].Name;
            // col IN ('a', 'b')
            int k = i - 1;
            while (k >= 0 && (sig[k].IsSymbol(",") || sig[k].Kind == SqlTokenKind.String || sig[k].Kind == SqlTokenKind.Number))
                k--;
            if (k >= 2 && sig[k].IsSymbol("(") && sig[k - 1].Is("IN"))
            {
                int c = k - 2;
                if (c >= 0 && sig[c].Is("NOT")) c--;
                if (c >= 0 && sig[c].IsName)
                    return sig[c].Name;
            }
            return null;
        }

        private static void CoerceInsertValues(List<SqlToken> sig, SqlCeSchema schema, Func<string, string> typeOf)
        {
            int k = 1;
            if (sig[k].Is("INTO")) k++;
            string table = TableDefParser.ReadQualifiedName(sig, ref k);
            var def = schema.Table(table);
            if (def == null)
                return;
            List<string> columns;
            if (k < sig.Count && sig[k].IsSymbol("("))
                columns = TableDefParser.ReadColumnList(sig, ref k);
            else
                columns = def.Columns.Select(c => c.Name).ToList();
            if (k >= sig.Count || !sig[k].Is("VALUES"))
                return;
            k++;
            while (k < sig.Count && sig[k].IsSymbol("("))
            {
                int close = SqlLexer.MatchParen(sig, k);
                var values = SqlLexer.SplitTopLevel(sig, k + 1, close);
                for (int v = 0; v < values.Count && v < columns.Count; v++)
                {
                    if (values[v].Count != 1 || values[v][0].Kind != SqlTokenKind.String)
                        continue;
                    var coerced = CoerceLiteral(values[v][0], def.Column(columns[v])?.Type);
                    if (coerced != null)
                    {
                        values[v][0].Kind = coerced.Kind;
                        values[v][0].Text = coerced.Text;
                    }
                }
                k = close + 1;
                if (k < sig.Count && sig[k].IsSymbol(",")) k++;
            }
        }

        /// <summary>'true'/'false' for a bit column become 1/0; a date for a datetime column becomes sortable text.</summary>
        private static SqlToken CoerceLiteral(SqlToken literal, string columnType)
        {
            if (columnType == null)
                return null;
            string value = literal.StringValue.Trim();
            if (SqlCeTypes.IsBitType(columnType))
            {
                if (value.Equals("true", StringComparison.OrdinalIgnoreCase)) return new SqlToken(SqlTokenKind.Number, "1");
                if (value.Equals("false", StringComparison.OrdinalIgnoreCase)) return new SqlToken(SqlTokenKind.Number, "0");
                if (value == "1" || value == "0") return new SqlToken(SqlTokenKind.Number, value);
                return null;
            }
            // A date literal for a datetime column is rewritten to the text that FormatDate gives,
            // and SQLite then compares it as text. SQL CE converts such a literal into a datetime
            // value. A literal that TryParseDate rejects is left unchanged.
            if (SqlCeTypes.IsDateType(columnType) && value.Length > 0 && SqlCeTypes.TryParseDate(value, out var date))
                return SqlToken.Literal(SqlCeTypes.FormatDate(date));
            return null;
        }
    }
}
