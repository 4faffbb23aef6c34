// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: the
// SQL CE dialect is read into tokens here so that SqlCeDialect can carry it over to SQLite.

using System.Collections.Generic;
using System.Text;

namespace System.Data.SqlServerCe
{
    internal enum SqlTokenKind
    {
        Space,
        Comment,
        String,
        Word,
        QuotedName,
        Number,
        Blob,
        Parameter,
        Variable,
        Symbol
    }

    /// <summary>One token of SQL text; N'..' literals lose their N, 0x.. literals become X'..'.</summary>
    internal sealed class SqlToken
    {
        public SqlToken(SqlTokenKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        public SqlTokenKind Kind { get; set; }

        public string Text { get; set; }

        public bool IsTrivia => Kind == SqlTokenKind.Space || Kind == SqlTokenKind.Comment;

        public bool IsName => Kind == SqlTokenKind.Word || Kind == SqlTokenKind.QuotedName;

        public bool Is(string word) =>
            Kind == SqlTokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);

        public bool IsSymbol(string symbol) => Kind == SqlTokenKind.Symbol && Text == symbol;

        /// <summary>The identifier without its brackets or quotes.</summary>
        public string Name
        {
            get
            {
                if (Kind != SqlTokenKind.QuotedName)
                    return Text;
                char open = Text[0];
                string inner = Text.Substring(1, Text.Length - 2);
                return open == '[' ? inner.Replace("]]", "]") : inner.Replace(new string(open, 2), new string(open, 1));
            }
        }

        /// <summary>The value of a string literal.</summary>
        public string StringValue => Text.Substring(1, Text.Length - 2).Replace("''", "'");

        public override string ToString() => Text;

        public static SqlToken Literal(string value) => new SqlToken(SqlTokenKind.String, Quote(value));

        public static string Quote(string value) => "'" + value.Replace("'", "''") + "'";

        public static string QuoteName(string name) => "[" + name.Replace("]", "]]") + "]";
    }

    internal static class SqlLexer
    {
        public static List<SqlToken> Tokenize(string sql)
        {
            var tokens = new List<SqlToken>();
            int i = 0;
            int n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < n && char.IsWhiteSpace(sql[i])) i++;
                    tokens.Add(new SqlToken(SqlTokenKind.Space, sql.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    tokens.Add(new SqlToken(SqlTokenKind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                    tokens.Add(new SqlToken(SqlTokenKind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    int quoteStart = i;
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < n && sql[i + 1] == '\'') { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                    string text = sql.Substring(quoteStart, i - quoteStart);
                    if (!text.EndsWith("'") || text.Length < 2)
                        throw new SqlCeException("There was an error parsing the query. [ Token in error = " + text + " ]", 25501);
                    tokens.Add(new SqlToken(SqlTokenKind.String, text));
                }
                else if (c == '[')
                {
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == ']')
                        {
                            if (i + 1 < n && sql[i + 1] == ']') { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                    tokens.Add(new SqlToken(SqlTokenKind.QuotedName, sql.Substring(start, i - start)));
                }
                else if (c == '"' || c == '`')
                {
                    // Backtick-quoted names are read as names here too, which T-SQL's own syntax
                    // for SQL CE does not have.
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == c)
                        {
                            if (i + 1 < n && sql[i + 1] == c) { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                    tokens.Add(new SqlToken(SqlTokenKind.QuotedName, sql.Substring(start, i - start)));
                }
                else if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    i += 2;
                    while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    string hex = sql.Substring(start + 2, i - start - 2);
                    if (hex.Length % 2 == 1) hex = "0" + hex;
                    tokens.Add(new SqlToken(SqlTokenKind.Blob, "X'" + hex + "'"));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n &&
                        (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '+' || sql[i + 1] == '-') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                    tokens.Add(new SqlToken(SqlTokenKind.Number, sql.Substring(start, i - start)));
                }
                else if (c == '@' && i + 1 < n && sql[i + 1] == '@')
                {
                    i += 2;
                    while (i < n && IsWordChar(sql[i])) i++;
                    tokens.Add(new SqlToken(SqlTokenKind.Variable, sql.Substring(start, i - start)));
                }
                else if (c == '@' && i + 1 < n && IsWordStart(sql[i + 1]))
                {
                    i++;
                    while (i < n && IsWordChar(sql[i])) i++;
                    tokens.Add(new SqlToken(SqlTokenKind.Parameter, sql.Substring(start, i - start)));
                }
                else if (IsWordStart(c))
                {
                    while (i < n && IsWordChar(sql[i])) i++;
                    tokens.Add(new SqlToken(SqlTokenKind.Word, sql.Substring(start, i - start)));
                }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : null;
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == "==" || two == "!<" || two == "!>")
                    {
                        i += 2;
                        tokens.Add(new SqlToken(SqlTokenKind.Symbol, two));
                    }
                    else
                    {
                        i++;
                        tokens.Add(new SqlToken(SqlTokenKind.Symbol, c.ToString()));
                    }
                }
            }
            return tokens;
        }

        private static bool IsWordStart(char c) => char.IsLetter(c) || c == '_' || c == '#';

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

        public static string Join(IEnumerable<SqlToken> tokens)
        {
            var sb = new StringBuilder();
            foreach (var t in tokens)
                sb.Append(t.Text);
            return sb.ToString();
        }

        /// <summary>Splits at top-level semicolons; statements holding only trivia are dropped.</summary>
        public static List<List<SqlToken>> SplitStatements(List<SqlToken> tokens)
        {
            var result = new List<List<SqlToken>>();
            var current = new List<SqlToken>();
            int depth = 0;
            foreach (var t in tokens)
            {
                if (t.IsSymbol("(")) depth++;
                else if (t.IsSymbol(")")) depth--;
                if (t.IsSymbol(";") && depth <= 0)
                {
                    AddStatement(result, current);
                    current = new List<SqlToken>();
                    depth = 0;
                    continue;
                }
                current.Add(t);
            }
            AddStatement(result, current);
            return result;
        }

        private static void AddStatement(List<List<SqlToken>> result, List<SqlToken> statement)
        {
            foreach (var t in statement)
            {
                if (!t.IsTrivia)
                {
                    result.Add(statement);
                    return;
                }
            }
        }

        /// <summary>Drops spaces and comments.</summary>
        public static List<SqlToken> Significant(IEnumerable<SqlToken> tokens)
        {
            var list = new List<SqlToken>();
            foreach (var t in tokens)
                if (!t.IsTrivia)
                    list.Add(t);
            return list;
        }

        /// <summary>Splits tokens[start, end) at commas outside parentheses.</summary>
        public static List<List<SqlToken>> SplitTopLevel(List<SqlToken> tokens, int start, int end)
        {
            var parts = new List<List<SqlToken>>();
            var current = new List<SqlToken>();
            int depth = 0;
            for (int i = start; i < end; i++)
            {
                var t = tokens[i];
                if (t.IsSymbol("(")) depth++;
                else if (t.IsSymbol(")")) depth--;
                if (depth == 0 && t.IsSymbol(","))
                {
                    parts.Add(current);
                    current = new List<SqlToken>();
                    continue;
                }
                current.Add(t);
            }
            parts.Add(current);
            return parts;
        }

        /// <summary>Index of the parenthesis closing the one at open, or -1.</summary>
        public static int MatchParen(List<SqlToken> tokens, int open)
        {
            int depth = 0;
            for (int i = open; i < tokens.Count; i++)
            {
                if (tokens[i].IsSymbol("(")) depth++;
                else if (tokens[i].IsSymbol(")"))
                {
                    depth--;
                    if (depth == 0) return i;
                }
            }
            return -1;
        }
    }
}
