// Stand-in for the SQL Server Compact EF6 provider (System.Data.Entity.SqlServerCompact), written for
// this project: turns EF's store command trees (queries and inserts/updates/deletes) into SQLite SQL
// for the SQLite-backed SqlCeConnection. Every relational step becomes one SELECT over the previous
// one; ordering travels up through hidden columns so it survives the wrapping.

using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Text;

namespace System.Data.Entity.SqlServerCompact
{
    internal sealed class SqlCeSqlGenerator
    {
        public const char LikeEscape = '~';

        private readonly List<KeyValuePair<string, Node>> _scopes = new List<KeyValuePair<string, Node>>();
        private readonly bool _parameterizeConstants;
        private int _aliasCount;
        private int _hiddenCount;

        private SqlCeSqlGenerator(bool parameterizeConstants)
        {
            _parameterizeConstants = parameterizeConstants;
        }

        /// <summary>Parameters made from the constants of an insert/update/delete.</summary>
        public List<SqlCeParameter> Parameters { get; } = new List<SqlCeParameter>();

        /// <summary>The CLR types of the result columns, in order.</summary>
        public Type[] ColumnTypes { get; private set; }

        public static string EscapeLike(string text) =>
            text.Replace(LikeEscape.ToString(), new string(LikeEscape, 2)).Replace("%", LikeEscape + "%").Replace("_", LikeEscape + "_");

        public static SqlCeSqlGenerator Generate(DbCommandTree tree, out string sql)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                {
                    var g = new SqlCeSqlGenerator(false);
                    sql = g.Query(query);
                    return g;
                }
                case DbInsertCommandTree insert:
                {
                    var g = new SqlCeSqlGenerator(true);
                    sql = g.Insert(insert);
                    return g;
                }
                case DbUpdateCommandTree update:
                {
                    var g = new SqlCeSqlGenerator(true);
                    sql = g.Update(update);
                    return g;
                }
                case DbDeleteCommandTree delete:
                {
                    var g = new SqlCeSqlGenerator(true);
                    sql = g.Delete(delete);
                    return g;
                }
                default:
                    throw new NotSupportedException("SQL Server Compact does not support stored procedures or functions (" + tree.GetType().Name + ").");
            }
        }

        // ----- values: a leaf is one SQL expression, a record a row or entity of them -----

        private abstract class Node
        {
        }

        private sealed class Leaf : Node
        {
            public Leaf(string sql, TypeUsage type)
            {
                Sql = sql;
                Type = type;
            }

            public readonly string Sql;
            public readonly TypeUsage Type;
        }

        private sealed class Record : Node
        {
            public readonly List<KeyValuePair<string, Node>> Members = new List<KeyValuePair<string, Node>>();

            public Node Member(string name)
            {
                foreach (var m in Members)
                    if (m.Key == name)
                        return m.Value;
                foreach (var m in Members)
                    if (string.Equals(m.Key, name, StringComparison.OrdinalIgnoreCase))
                        return m.Value;
                throw new InvalidOperationException("The row has no member " + name + ".");
            }
        }

        /// <summary>One SELECT (or a base table) whose columns are the leaves of Shape.</summary>
        private sealed class Fragment
        {
            public string Sql;
            public string Table;
            public Node Shape;
            public List<KeyValuePair<string, bool>> Order = new List<KeyValuePair<string, bool>>();

            public string From(string alias) => (Table != null ? Q(Table) : "(" + Sql + ")") + " AS " + Q(alias);
        }

        /// <summary>Column names of one SELECT list, kept unique.</summary>
        private sealed class Names
        {
            private readonly HashSet<string> _used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            public string Take(string preferred)
            {
                string name = string.IsNullOrEmpty(preferred) ? "C1" : preferred;
                int n = 1;
                while (!_used.Add(name))
                    name = (string.IsNullOrEmpty(preferred) ? "C" : preferred) + (++n).ToString(CultureInfo.InvariantCulture);
                return name;
            }
        }

        private static string Q(string name) => "[" + name.Replace("]", "]]") + "]";

        private string NewAlias() => "t" + (++_aliasCount).ToString(CultureInfo.InvariantCulture);

        private string NewHidden() => "__o" + (++_hiddenCount).ToString(CultureInfo.InvariantCulture);

        private static IEnumerable<Leaf> Leaves(Node node)
        {
            if (node is Leaf leaf)
            {
                yield return leaf;
                yield break;
            }
            foreach (var m in ((Record)node).Members)
                foreach (var l in Leaves(m.Value))
                    yield return l;
        }

        private static Node Bind(Node shape, string alias)
        {
            if (shape is Leaf leaf)
                return new Leaf(Q(alias) + "." + Q(leaf.Sql), leaf.Type);
            var record = new Record();
            foreach (var m in ((Record)shape).Members)
                record.Members.Add(new KeyValuePair<string, Node>(m.Key, Bind(m.Value, alias)));
            return record;
        }

        /// <summary>Adds "expr AS name" for each leaf of value and returns the shape of the result.</summary>
        private static Node Name(Node value, Names names, List<string> items, string preferred)
        {
            if (value is Leaf leaf)
            {
                string name = names.Take(preferred);
                items.Add(leaf.Sql + " AS " + Q(name));
                return new Leaf(name, leaf.Type);
            }
            var record = new Record();
            foreach (var m in ((Record)value).Members)
                record.Members.Add(new KeyValuePair<string, Node>(m.Key, Name(m.Value, names, items, m.Key)));
            return record;
        }

        private static IEnumerable<EdmProperty> Properties(EdmType type)
        {
            switch (type)
            {
                case EntityType entity: return entity.Properties;
                case RowType row: return row.Properties;
                case ComplexType complex: return complex.Properties;
                default: return Enumerable.Empty<EdmProperty>();
            }
        }

        private static Node NullOf(TypeUsage type)
        {
            if (type.EdmType is PrimitiveType)
                return new Leaf("NULL", type);
            var record = new Record();
            foreach (var p in Properties(type.EdmType))
                record.Members.Add(new KeyValuePair<string, Node>(p.Name, NullOf(p.TypeUsage)));
            return record;
        }

        private static TypeUsage ElementType(DbExpression collection) => ((CollectionType)collection.ResultType.EdmType).TypeUsage;

        private void Push(string variable, Node value) => _scopes.Add(new KeyValuePair<string, Node>(variable, value));

        private void Pop(int count = 1) => _scopes.RemoveRange(_scopes.Count - count, count);

        private Node Lookup(string variable)
        {
            for (int i = _scopes.Count - 1; i >= 0; i--)
                if (_scopes[i].Key == variable)
                    return _scopes[i].Value;
            throw new InvalidOperationException("The variable " + variable + " is not in scope.");
        }

        // ----- statements -----

        private string Query(DbQueryCommandTree tree)
        {
            var f = Relation(tree.Query);
            string alias = NewAlias();
            var leaves = Leaves(Bind(f.Shape, alias)).ToList();
            ColumnTypes = leaves.Select(l => ClrType(l.Type)).ToArray();
            var sb = new StringBuilder("SELECT ");
            sb.Append(leaves.Count == 0 ? "1" : string.Join(", ", leaves.Select(l => l.Sql)));
            sb.Append(" FROM ").Append(f.From(alias));
            AppendOrder(sb, f, alias);
            return sb.ToString();
        }

        private static Type ClrType(TypeUsage type) => (type.EdmType as PrimitiveType)?.ClrEquivalentType;

        private static string TableName(EntitySetBase set)
        {
            if (set.MetadataProperties.TryGetValue("Table", false, out var table) && table.Value is string name && !string.IsNullOrEmpty(name))
                return name;
            return set.Name;
        }

        private static Node TableRow(EntitySetBase set, string qualifier)
        {
            var record = new Record();
            foreach (var p in Properties(set.ElementType))
                record.Members.Add(new KeyValuePair<string, Node>(p.Name, new Leaf(qualifier + "." + Q(p.Name), p.TypeUsage)));
            return record;
        }

        private string Insert(DbInsertCommandTree tree)
        {
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            string table = Q(TableName(set));
            Push(tree.Target.VariableName, TableRow(set, table));
            var columns = new List<string>();
            var values = new List<string>();
            foreach (DbSetClause clause in tree.SetClauses)
            {
                columns.Add(Q(((DbPropertyExpression)clause.Property).Property.Name));
                values.Add(Scalar(clause.Value));
            }
            var sb = new StringBuilder("INSERT INTO ").Append(table);
            if (columns.Count == 0)
                sb.Append(" DEFAULT VALUES");
            else
                sb.Append(" (").Append(string.Join(", ", columns)).Append(") VALUES (").Append(string.Join(", ", values)).Append(')');
            if (tree.Returning != null)
            {
                // The row just written is SQLite's last rowid on this connection.
                var leaves = Leaves(Value(tree.Returning)).ToList();
                ColumnTypes = leaves.Select(l => ClrType(l.Type)).ToArray();
                // The generated values are read back by a second SELECT in the same command text,
                // which runs only when the insert changed a row. The SQL Server Compact provider
                // finds the new row through @@IDENTITY instead.
                sb.Append(";\r\nSELECT ").Append(string.Join(", ", leaves.Select(l => l.Sql))).Append(" FROM ").Append(table)
                  .Append(" WHERE changes() > 0 AND ").Append(table).Append("._rowid_ = last_insert_rowid()");
            }
            Pop();
            return sb.ToString();
        }

        private string Update(DbUpdateCommandTree tree)
        {
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            string table = Q(TableName(set));
            Push(tree.Target.VariableName, TableRow(set, table));
            var assignments = new List<string>();
            foreach (DbSetClause clause in tree.SetClauses)
                assignments.Add(Q(((DbPropertyExpression)clause.Property).Property.Name) + " = " + Scalar(clause.Value));
            if (assignments.Count == 0)
            {
                // Nothing to write (a concurrency check or computed values only): touch a key so
                // the row count still tells whether the row is there.
                string key = Q(((EntityType)set.ElementType).KeyMembers.First().Name);
                assignments.Add(key + " = " + key);
            }
            string predicate = Scalar(tree.Predicate);
            var sb = new StringBuilder("UPDATE ").Append(table).Append(" SET ").Append(string.Join(", ", assignments)).Append(" WHERE ").Append(predicate);
            if (tree.Returning != null)
            {
                var leaves = Leaves(Value(tree.Returning)).ToList();
                ColumnTypes = leaves.Select(l => ClrType(l.Type)).ToArray();
                sb.Append(";\r\nSELECT ").Append(string.Join(", ", leaves.Select(l => l.Sql))).Append(" FROM ").Append(table)
                  .Append(" WHERE changes() > 0 AND ").Append(predicate);
            }
            Pop();
            return sb.ToString();
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            string table = Q(TableName(set));
            Push(tree.Target.VariableName, TableRow(set, table));
            string sql = "DELETE FROM " + table + " WHERE " + Scalar(tree.Predicate);
            Pop();
            return sql;
        }

        // ----- relational expressions -----

        private Fragment Relation(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                {
                    var set = ((DbScanExpression)e).Target;
                    string definingQuery = set.MetadataProperties.TryGetValue("DefiningQuery", false, out var dq) ? dq.Value as string : null;
                    var shape = new Record();
                    foreach (var p in Properties(set.ElementType))
                        shape.Members.Add(new KeyValuePair<string, Node>(p.Name, new Leaf(p.Name, p.TypeUsage)));
                    return string.IsNullOrEmpty(definingQuery)
                        ? new Fragment { Table = TableName(set), Shape = shape }
                        : new Fragment { Sql = definingQuery, Shape = shape };
                }
                case DbExpressionKind.Filter:
                {
                    var f = (DbFilterExpression)e;
                    return Wrap(f.Input, (input, alias, bound) => "WHERE " + Scalar(f.Predicate));
                }
                case DbExpressionKind.Project:
                    return Project((DbProjectExpression)e);
                case DbExpressionKind.Sort:
                {
                    var s = (DbSortExpression)e;
                    return Sorted(s.Input, s.SortOrder, null);
                }
                case DbExpressionKind.Skip:
                {
                    var s = (DbSkipExpression)e;
                    return Sorted(s.Input, s.SortOrder, s.Count);
                }
                case DbExpressionKind.Limit:
                    return Limit((DbLimitExpression)e);
                case DbExpressionKind.Distinct:
                {
                    var input = Relation(((DbDistinctExpression)e).Argument);
                    string alias = NewAlias();
                    var items = new List<string>();
                    var shape = Name(Bind(input.Shape, alias), new Names(), items, "C1");
                    return new Fragment { Sql = "SELECT DISTINCT " + string.Join(", ", items) + " FROM " + input.From(alias), Shape = shape };
                }
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                    return Join((DbJoinExpression)e);
                case DbExpressionKind.CrossJoin:
                    return CrossJoin((DbCrossJoinExpression)e);
                case DbExpressionKind.GroupBy:
                    return GroupBy((DbGroupByExpression)e);
                case DbExpressionKind.UnionAll:
                    return SetOperation((DbBinaryExpression)e, "UNION ALL");
                case DbExpressionKind.Intersect:
                    return SetOperation((DbBinaryExpression)e, "INTERSECT");
                case DbExpressionKind.Except:
                    return SetOperation((DbBinaryExpression)e, "EXCEPT");
                case DbExpressionKind.NewInstance:
                    return Rows((DbNewInstanceExpression)e);
                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                    throw new NotSupportedException("SQL Server Compact does not support APPLY; the query needs a form without it.");
                default:
                    throw new NotSupportedException("The SQL Server Compact stand-in cannot translate the relational expression " + e.ExpressionKind + ".");
            }
        }

        /// <summary>SELECT every column of the input (and its ordering) with extra clauses.</summary>
        private Fragment Wrap(DbExpressionBinding binding, Func<Fragment, string, Node, string> clauses)
        {
            var input = Relation(binding.Expression);
            string alias = NewAlias();
            var bound = Bind(input.Shape, alias);
            Push(binding.VariableName, bound);
            string extra = clauses(input, alias, bound);
            Pop();
            var items = new List<string>();
            var names = new Names();
            var shape = Name(bound, names, items, "C1");
            var result = new Fragment { Shape = shape };
            PassOrder(input, alias, names, items, result);
            var sb = new StringBuilder("SELECT ").Append(string.Join(", ", items)).Append(" FROM ").Append(input.From(alias));
            if (!string.IsNullOrEmpty(extra))
                sb.Append(' ').Append(extra);
            AppendOrder(sb, input, alias);
            result.Sql = sb.ToString();
            return result;
        }

        private static void PassOrder(Fragment input, string alias, Names names, List<string> items, Fragment result)
        {
            foreach (var o in input.Order)
            {
                names.Take(o.Key);
                items.Add(Q(alias) + "." + Q(o.Key) + " AS " + Q(o.Key));
                result.Order.Add(o);
            }
        }

        private static void AppendOrder(StringBuilder sb, Fragment input, string alias)
        {
            if (input.Order.Count > 0)
                sb.Append(" ORDER BY ").Append(string.Join(", ", input.Order.Select(o => Q(alias) + "." + Q(o.Key) + (o.Value ? " DESC" : ""))));
        }

        private Fragment Project(DbProjectExpression p)
        {
            var input = Relation(p.Input.Expression);
            string alias = NewAlias();
            Push(p.Input.VariableName, Bind(input.Shape, alias));
            var value = Value(p.Projection);
            Pop();
            var items = new List<string>();
            var names = new Names();
            var result = new Fragment { Shape = Name(value, names, items, "C1") };
            PassOrder(input, alias, names, items, result);
            var sb = new StringBuilder("SELECT ").Append(items.Count == 0 ? "1 AS [C1]" : string.Join(", ", items)).Append(" FROM ").Append(input.From(alias));
            AppendOrder(sb, input, alias);
            result.Sql = sb.ToString();
            return result;
        }

        private Fragment Sorted(DbExpressionBinding binding, IList<DbSortClause> keys, DbExpression skip)
        {
            var input = Relation(binding.Expression);
            string alias = NewAlias();
            var bound = Bind(input.Shape, alias);
            Push(binding.VariableName, bound);
            var items = new List<string>();
            var names = new Names();
            var result = new Fragment { Shape = Name(bound, names, items, "C1") };
            var order = new List<string>();
            foreach (var key in keys)
            {
                string hidden = names.Take(NewHidden());
                string expression = Scalar(key.Expression);
                if (!string.IsNullOrEmpty(key.Collation))
                    expression += " COLLATE " + key.Collation;
                items.Add(expression + " AS " + Q(hidden));
                result.Order.Add(new KeyValuePair<string, bool>(hidden, !key.Ascending));
                order.Add(Q(hidden) + (key.Ascending ? "" : " DESC"));
            }
            string offset = skip != null ? Scalar(skip) : null;
            Pop();
            var sb = new StringBuilder("SELECT ").Append(string.Join(", ", items)).Append(" FROM ").Append(input.From(alias));
            if (order.Count > 0)
                sb.Append(" ORDER BY ").Append(string.Join(", ", order));
            if (offset != null)
                sb.Append(" LIMIT -1 OFFSET ").Append(offset);
            result.Sql = sb.ToString();
            return result;
        }

        private Fragment Limit(DbLimitExpression l)
        {
            var input = Relation(l.Argument);
            string alias = NewAlias();
            var items = new List<string>();
            var names = new Names();
            var result = new Fragment { Shape = Name(Bind(input.Shape, alias), names, items, "C1") };
            PassOrder(input, alias, names, items, result);
            var sb = new StringBuilder("SELECT ").Append(string.Join(", ", items)).Append(" FROM ").Append(input.From(alias));
            AppendOrder(sb, input, alias);
            // The row cap is SQLite's trailing LIMIT clause, placed after any ORDER BY carried up
            // from the input, where SQL Server Compact would put TOP in the select list.
            sb.Append(" LIMIT ").Append(Scalar(l.Limit));
            result.Sql = sb.ToString();
            return result;
        }

        private Fragment Join(DbJoinExpression j)
        {
            var left = Relation(j.Left.Expression);
            var right = Relation(j.Right.Expression);
            string la = NewAlias();
            string ra = NewAlias();
            var lb = Bind(left.Shape, la);
            var rb = Bind(right.Shape, ra);
            Push(j.Left.VariableName, lb);
            Push(j.Right.VariableName, rb);
            string condition = Scalar(j.JoinCondition);
            Pop(2);
            var row = new Record();
            row.Members.Add(new KeyValuePair<string, Node>(j.Left.VariableName, lb));
            row.Members.Add(new KeyValuePair<string, Node>(j.Right.VariableName, rb));
            var items = new List<string>();
            var shape = Name(row, new Names(), items, "C1");
            string kind = j.ExpressionKind == DbExpressionKind.InnerJoin ? "INNER JOIN" : j.ExpressionKind == DbExpressionKind.LeftOuterJoin ? "LEFT OUTER JOIN" : "FULL OUTER JOIN";
            return new Fragment
            {
                Shape = shape,
                Sql = "SELECT " + string.Join(", ", items) + " FROM " + left.From(la) + " " + kind + " " + right.From(ra) + " ON " + condition
            };
        }

        private Fragment CrossJoin(DbCrossJoinExpression j)
        {
            var row = new Record();
            var from = new List<string>();
            foreach (var input in j.Inputs)
            {
                var f = Relation(input.Expression);
                string alias = NewAlias();
                row.Members.Add(new KeyValuePair<string, Node>(input.VariableName, Bind(f.Shape, alias)));
                from.Add(f.From(alias));
            }
            var items = new List<string>();
            var shape = Name(row, new Names(), items, "C1");
            return new Fragment { Shape = shape, Sql = "SELECT " + string.Join(", ", items) + " FROM " + string.Join(" CROSS JOIN ", from) };
        }

        private Fragment GroupBy(DbGroupByExpression g)
        {
            var input = Relation(g.Input.Expression);
            string alias = NewAlias();
            var bound = Bind(input.Shape, alias);
            Push(g.Input.VariableName, bound);
            Push(g.Input.GroupVariableName, bound);
            var rowType = (RowType)ElementType(g).EdmType;
            var members = rowType.Properties.ToList();
            var row = new Record();
            var groupBy = new List<string>();
            int index = 0;
            foreach (var key in g.Keys)
            {
                var value = Value(key);
                groupBy.AddRange(Leaves(value).Select(l => l.Sql));
                row.Members.Add(new KeyValuePair<string, Node>(members[index++].Name, value));
            }
            foreach (var aggregate in g.Aggregates)
            {
                var property = members[index++];
                row.Members.Add(new KeyValuePair<string, Node>(property.Name, new Leaf(Aggregate(aggregate), property.TypeUsage)));
            }
            Pop(2);
            var items = new List<string>();
            var shape = Name(row, new Names(), items, "C1");
            var sb = new StringBuilder("SELECT ").Append(items.Count == 0 ? "1 AS [C1]" : string.Join(", ", items)).Append(" FROM ").Append(input.From(alias));
            if (groupBy.Count > 0)
                sb.Append(" GROUP BY ").Append(string.Join(", ", groupBy));
            return new Fragment { Shape = shape, Sql = sb.ToString() };
        }

        private string Aggregate(DbAggregate aggregate)
        {
            if (!(aggregate is DbFunctionAggregate function))
                throw new NotSupportedException("The SQL Server Compact stand-in cannot translate nested group aggregates.");
            string argument = function.Arguments.Count > 0 ? Scalar(function.Arguments[0]) : "1";
            string distinct = function.Distinct ? "DISTINCT " : "";
            switch (function.Function.Name.ToUpperInvariant())
            {
                case "COUNT":
                case "BIGCOUNT":
                    return "COUNT(" + distinct + argument + ")";
                case "SUM":
                    return "SUM(" + distinct + argument + ")";
                case "MIN":
                    return "MIN(" + distinct + argument + ")";
                case "MAX":
                    return "MAX(" + distinct + argument + ")";
                case "AVG":
                    return "AVG(" + distinct + argument + ")";
                default:
                    throw new NotSupportedException("SQL Server Compact does not support the aggregate " + function.Function.Name + ".");
            }
        }

        private Fragment SetOperation(DbBinaryExpression e, string op)
        {
            var left = Relation(e.Left);
            var right = Relation(e.Right);
            string la = NewAlias();
            string ra = NewAlias();
            var names = Leaves(left.Shape).Select(l => l.Sql).ToList();
            var lv = Leaves(Bind(left.Shape, la)).ToList();
            var rv = Leaves(Bind(right.Shape, ra)).ToList();
            string sql = "SELECT " + string.Join(", ", lv.Select((l, i) => l.Sql + " AS " + Q(names[i]))) + " FROM " + left.From(la) +
                         " " + op + " SELECT " + string.Join(", ", rv.Select((r, i) => r.Sql + " AS " + Q(names[i]))) + " FROM " + right.From(ra);
            return new Fragment { Shape = left.Shape, Sql = sql };
        }

        private Fragment Rows(DbNewInstanceExpression e)
        {
            var element = ElementType(e);
            if (e.Arguments.Count == 0)
            {
                var items = new List<string>();
                var shape = Name(NullOf(element), new Names(), items, "C1");
                return new Fragment { Shape = shape, Sql = "SELECT " + string.Join(", ", items) + " WHERE 0" };
            }
            Node first = null;
            var selects = new List<string>();
            foreach (var argument in e.Arguments)
            {
                var items = new List<string>();
                var shape = Name(Value(argument), new Names(), items, "C1");
                if (first == null)
                    first = shape;
                selects.Add("SELECT " + string.Join(", ", items));
            }
            return new Fragment { Shape = first, Sql = string.Join(" UNION ALL ", selects) };
        }

        // ----- scalar and structural values -----

        private string Scalar(DbExpression e)
        {
            var value = Value(e);
            if (value is Leaf leaf)
                return leaf.Sql;
            var leaves = Leaves(value).ToList();
            if (leaves.Count == 1)
                return leaves[0].Sql;
            throw new NotSupportedException("A row value cannot be used where the SQL Server Compact stand-in needs one value.");
        }

        private Node Value(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                    return Lookup(((DbVariableReferenceExpression)e).VariableName);
                case DbExpressionKind.Property:
                {
                    var p = (DbPropertyExpression)e;
                    var instance = Value(p.Instance);
                    if (instance is Record record)
                        return record.Member(p.Property.Name);
                    throw new NotSupportedException("Property " + p.Property.Name + " of a single value.");
                }
                case DbExpressionKind.NewInstance:
                {
                    var n = (DbNewInstanceExpression)e;
                    if (n.ResultType.EdmType is CollectionType)
                        throw new NotSupportedException("The SQL Server Compact stand-in cannot place a collection inside a row.");
                    var record = new Record();
                    var properties = Properties(n.ResultType.EdmType).ToList();
                    for (int i = 0; i < n.Arguments.Count; i++)
                        record.Members.Add(new KeyValuePair<string, Node>(properties[i].Name, Value(n.Arguments[i])));
                    return record;
                }
                case DbExpressionKind.Null:
                    return NullOf(e.ResultType);
                case DbExpressionKind.Constant:
                    return new Leaf(Constant((DbConstantExpression)e), e.ResultType);
                case DbExpressionKind.ParameterReference:
                    return new Leaf("@" + ((DbParameterReferenceExpression)e).ParameterName, e.ResultType);
                case DbExpressionKind.Case:
                    return Case((DbCaseExpression)e);
                case DbExpressionKind.IsNull:
                {
                    var argument = Value(((DbIsNullExpression)e).Argument);
                    string first = Leaves(argument).First().Sql;
                    return new Leaf("(" + first + " IS NULL)", e.ResultType);
                }
                case DbExpressionKind.Element:
                {
                    var input = Relation(((DbElementExpression)e).Argument);
                    string alias = NewAlias();
                    var leaves = Leaves(Bind(input.Shape, alias)).ToList();
                    if (leaves.Count != 1)
                        throw new NotSupportedException("The SQL Server Compact stand-in reads only single-column elements.");
                    var sb = new StringBuilder("(SELECT ").Append(leaves[0].Sql).Append(" FROM ").Append(input.From(alias));
                    AppendOrder(sb, input, alias);
                    sb.Append(" LIMIT 1)");
                    return new Leaf(sb.ToString(), e.ResultType);
                }
                case DbExpressionKind.IsEmpty:
                {
                    var input = Relation(((DbIsEmptyExpression)e).Argument);
                    return new Leaf("(NOT EXISTS (SELECT 1 FROM " + input.From(NewAlias()) + "))", e.ResultType);
                }
                case DbExpressionKind.Cast:
                    return new Leaf(Cast(Scalar(((DbCastExpression)e).Argument), e.ResultType), e.ResultType);
                case DbExpressionKind.Function:
                    return new Leaf(Function((DbFunctionExpression)e), e.ResultType);
                case DbExpressionKind.Like:
                {
                    var like = (DbLikeExpression)e;
                    string sql = "(" + Scalar(like.Argument) + " LIKE " + Scalar(like.Pattern);
                    if (like.Escape.ExpressionKind != DbExpressionKind.Null)
                        sql += " ESCAPE " + Scalar(like.Escape);
                    return new Leaf(sql + ")", e.ResultType);
                }
                case DbExpressionKind.In:
                {
                    var @in = (DbInExpression)e;
                    if (@in.List.Count == 0)
                        return new Leaf("(0)", e.ResultType);
                    return new Leaf("(" + Scalar(@in.Item) + " IN (" + string.Join(", ", @in.List.Select(Scalar)) + "))", e.ResultType);
                }
                case DbExpressionKind.Not:
                    return new Leaf("(NOT " + Scalar(((DbNotExpression)e).Argument) + ")", e.ResultType);
                case DbExpressionKind.And:
                    return Binary((DbBinaryExpression)e, "AND");
                case DbExpressionKind.Or:
                    return Binary((DbBinaryExpression)e, "OR");
                case DbExpressionKind.Equals:
                    return Binary((DbBinaryExpression)e, "=");
                case DbExpressionKind.NotEquals:
                    return Binary((DbBinaryExpression)e, "<>");
                case DbExpressionKind.LessThan:
                    return Binary((DbBinaryExpression)e, "<");
                case DbExpressionKind.LessThanOrEquals:
                    return Binary((DbBinaryExpression)e, "<=");
                case DbExpressionKind.GreaterThan:
                    return Binary((DbBinaryExpression)e, ">");
                case DbExpressionKind.GreaterThanOrEquals:
                    return Binary((DbBinaryExpression)e, ">=");
                case DbExpressionKind.Plus:
                    return Arithmetic((DbArithmeticExpression)e, "+");
                case DbExpressionKind.Minus:
                    return Arithmetic((DbArithmeticExpression)e, "-");
                case DbExpressionKind.Multiply:
                    return Arithmetic((DbArithmeticExpression)e, "*");
                case DbExpressionKind.Divide:
                    return Arithmetic((DbArithmeticExpression)e, "/");
                case DbExpressionKind.Modulo:
                    return Arithmetic((DbArithmeticExpression)e, "%");
                case DbExpressionKind.UnaryMinus:
                    return new Leaf("(-" + Scalar(((DbArithmeticExpression)e).Arguments[0]) + ")", e.ResultType);
                default:
                    throw new NotSupportedException("The SQL Server Compact stand-in cannot translate the expression " + e.ExpressionKind + ".");
            }
        }

        private Node Binary(DbBinaryExpression e, string op)
        {
            if (e is DbComparisonExpression && !(e.Left.ResultType.EdmType is PrimitiveType))
            {
                // Rows compare member by member.
                var l = Leaves(Value(e.Left)).ToList();
                var r = Leaves(Value(e.Right)).ToList();
                string joined = string.Join(op == "=" ? " AND " : " OR ", l.Select((x, i) => "(" + x.Sql + " " + op + " " + r[i].Sql + ")"));
                return new Leaf("(" + joined + ")", e.ResultType);
            }
            return new Leaf("(" + Scalar(e.Left) + " " + op + " " + Scalar(e.Right) + ")", e.ResultType);
        }

        private Node Arithmetic(DbArithmeticExpression e, string op) =>
            new Leaf("(" + Scalar(e.Arguments[0]) + " " + op + " " + Scalar(e.Arguments[1]) + ")", e.ResultType);

        private Node Case(DbCaseExpression e)
        {
            var whens = e.When.Select(Scalar).ToList();
            var thens = e.Then.Select(Value).ToList();
            var otherwise = Value(e.Else);
            return CaseOf(whens, thens, otherwise, e.ResultType);
        }

        private static Node CaseOf(List<string> whens, List<Node> thens, Node otherwise, TypeUsage type)
        {
            if (otherwise is Record elseRecord)
            {
                var record = new Record();
                foreach (var m in elseRecord.Members)
                    record.Members.Add(new KeyValuePair<string, Node>(m.Key,
                        CaseOf(whens, thens.Select(t => ((Record)t).Member(m.Key)).ToList(), m.Value, (m.Value as Leaf)?.Type ?? type)));
                return record;
            }
            var sb = new StringBuilder("CASE");
            for (int i = 0; i < whens.Count; i++)
                sb.Append(" WHEN ").Append(whens[i]).Append(" THEN ").Append(((Leaf)thens[i]).Sql);
            sb.Append(" ELSE ").Append(((Leaf)otherwise).Sql).Append(" END");
            return new Leaf(sb.ToString(), type);
        }

        private static string Cast(string argument, TypeUsage type)
        {
            var primitive = type.EdmType as PrimitiveType;
            switch (primitive?.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean:
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64:
                    return "CAST(" + argument + " AS INTEGER)";
                case PrimitiveTypeKind.Double:
                case PrimitiveTypeKind.Single:
                case PrimitiveTypeKind.Decimal:
                    // Decimal casts go to REAL, which is SQLite's floating-point storage class,
                    // where SQL Server Compact casts to an exact numeric type.
                    return "CAST(" + argument + " AS REAL)";
                case PrimitiveTypeKind.String:
                    return "CAST(" + argument + " AS TEXT)";
                case PrimitiveTypeKind.Binary:
                    return "CAST(" + argument + " AS BLOB)";
                default:
                    // Dates and GUIDs are stored as text already.
                    return argument;
            }
        }

        private string Constant(DbConstantExpression e)
        {
            object value = e.Value;
            if (_parameterizeConstants)
            {
                var parameter = new SqlCeParameter("@p" + Parameters.Count.ToString(CultureInfo.InvariantCulture), value ?? DBNull.Value);
                if (e.ResultType.EdmType is PrimitiveType pt)
                    parameter.DbType = SqlCeProviderServices.DbTypeOf(pt.PrimitiveTypeKind);
                Parameters.Add(parameter);
                return parameter.ParameterName;
            }
            return Literal(value);
        }

        internal static string Literal(object value)
        {
            var inv = CultureInfo.InvariantCulture;
            switch (value)
            {
                case null:
                    return "NULL";
                case bool b:
                    return b ? "1" : "0";
                case string s:
                    return SqlToken.Quote(s);
                case DateTime d:
                    return SqlToken.Quote(SqlCeTypes.FormatDate(d));
                case DateTimeOffset dto:
                    return SqlToken.Quote(dto.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", inv));
                case TimeSpan ts:
                    return SqlToken.Quote(ts.ToString("c", inv));
                case Guid g:
                    return SqlToken.Quote(g.ToString("D"));
                case byte[] bytes:
                    return "X'" + string.Concat(bytes.Select(x => x.ToString("X2", inv))) + "'";
                case double dbl:
                    return RealText(dbl.ToString("R", inv));
                case float flt:
                    return RealText(flt.ToString("R", inv));
                case decimal dec:
                    return RealText(dec.ToString(inv));
                default:
                    return Convert.ToString(value, inv);
            }
        }

        private static string RealText(string text) =>
            text.IndexOf('.') >= 0 || text.IndexOf('E') >= 0 || text.IndexOf('e') >= 0 ? text : text + ".0";

        // ----- canonical functions -----

        private const string Now = "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')";

        /// <summary>Date text as the stand-in stores it: no trailing zero fraction.</summary>
        private static string DateText(string expression) => "rtrim(rtrim(" + expression + ", '0'), '.')";

        private static string DateModify(string date, string amount, string unit) =>
            DateText("strftime('%Y-%m-%d %H:%M:%f', " + date + ", (" + amount + ") || ' " + unit + "')");

        private static string DatePart(string format, string date) => "CAST(strftime('" + format + "', " + date + ") AS INTEGER)";

        private static string LikeArgument(string expression) =>
            "replace(replace(replace(" + expression + ", '~', '~~'), '%', '~%'), '_', '~_')";

        private string Function(DbFunctionExpression e)
        {
            var f = e.Function;
            var a = e.Arguments.Select(Scalar).ToList();
            if (f.NamespaceName != "Edm")
            {
                // A built-in store function is written under its own name with its arguments
                // unchanged, so it runs only if SQLite has a function of that name that takes
                // those arguments.
                if (f.BuiltInAttribute)
                    return f.Name + "(" + string.Join(", ", a) + ")";
                throw new NotSupportedException("The SQL Server Compact stand-in cannot call the function " + f.FullName + ".");
            }
            switch (f.Name)
            {
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Contains": return "(" + a[0] + " LIKE '%' || " + LikeArgument(a[1]) + " || '%' ESCAPE '~')";
                case "StartsWith": return "(" + a[0] + " LIKE " + LikeArgument(a[1]) + " || '%' ESCAPE '~')";
                case "EndsWith": return "(" + a[0] + " LIKE '%' || " + LikeArgument(a[1]) + " ESCAPE '~')";
                case "IndexOf": return "instr(" + a[1] + ", " + a[0] + ")";
                case "Length": return "length(" + a[0] + ")";
                case "Substring": return "substr(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Left": return "substr(" + a[0] + ", 1, " + a[1] + ")";
                case "Right": return "substr(" + a[0] + ", max(length(" + a[0] + ") - (" + a[1] + ") + 1, 1))";
                case "ToLower": return "lower(" + a[0] + ")";
                case "ToUpper": return "upper(" + a[0] + ")";
                case "Trim": return "trim(" + a[0] + ")";
                case "LTrim": return "ltrim(" + a[0] + ")";
                case "RTrim": return "rtrim(" + a[0] + ")";
                case "Replace": return "replace(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Year": return DatePart("%Y", a[0]);
                case "Month": return DatePart("%m", a[0]);
                case "Day": return DatePart("%d", a[0]);
                case "Hour": return DatePart("%H", a[0]);
                case "Minute": return DatePart("%M", a[0]);
                case "Second": return DatePart("%S", a[0]);
                case "Millisecond": return "(CAST(round(strftime('%f', " + a[0] + ") * 1000) AS INTEGER) % 1000)";
                case "DayOfYear": return DatePart("%j", a[0]);
                case "CurrentDateTime": return DateText(Now);
                case "CurrentUtcDateTime": return DateText("strftime('%Y-%m-%d %H:%M:%f', 'now')");
                case "TruncateTime": return "strftime('%Y-%m-%d 00:00:00', " + a[0] + ")";
                case "AddYears": return DateModify(a[0], a[1], "years");
                case "AddMonths": return DateModify(a[0], a[1], "months");
                case "AddDays": return DateModify(a[0], a[1], "days");
                case "AddHours": return DateModify(a[0], a[1], "hours");
                case "AddMinutes": return DateModify(a[0], a[1], "minutes");
                case "AddSeconds": return DateModify(a[0], a[1], "seconds");
                case "AddMilliseconds": return DateModify(a[0], "(" + a[1] + ") / 1000.0", "seconds");
                case "DiffDays": return "CAST(julianday(strftime('%Y-%m-%d', " + a[1] + ")) - julianday(strftime('%Y-%m-%d', " + a[0] + ")) AS INTEGER)";
                case "DiffHours": return "CAST(round((julianday(" + a[1] + ") - julianday(" + a[0] + ")) * 24) AS INTEGER)";
                case "DiffMinutes": return "CAST(round((julianday(" + a[1] + ") - julianday(" + a[0] + ")) * 1440) AS INTEGER)";
                case "DiffSeconds": return "CAST(round((julianday(" + a[1] + ") - julianday(" + a[0] + ")) * 86400) AS INTEGER)";
                case "DiffMilliseconds": return "CAST(round((julianday(" + a[1] + ") - julianday(" + a[0] + ")) * 86400000) AS INTEGER)";
                case "DiffYears": return "(" + DatePart("%Y", a[1]) + " - " + DatePart("%Y", a[0]) + ")";
                case "DiffMonths": return "((" + DatePart("%Y", a[1]) + " - " + DatePart("%Y", a[0]) + ") * 12 + " + DatePart("%m", a[1]) + " - " + DatePart("%m", a[0]) + ")";
                case "CreateDateTime":
                    return "printf('%04d-%02d-%02d %02d:%02d:%02d', " + a[0] + ", " + a[1] + ", " + a[2] + ", " + a[3] + ", " + a[4] + ", CAST(" + a[5] + " AS INTEGER))";
                case "Abs": return "abs(" + a[0] + ")";
                case "Round": return a.Count == 1 ? "round(" + a[0] + ")" : "round(" + a[0] + ", " + a[1] + ")";
                case "Truncate": return "(CAST((" + a[0] + ") * " + Pow10(a[1]) + " AS INTEGER) / " + Pow10(a[1]) + ")";
                case "Floor": return "(CASE WHEN " + a[0] + " = CAST(" + a[0] + " AS INTEGER) OR " + a[0] + " >= 0 THEN CAST(" + a[0] + " AS INTEGER) ELSE CAST(" + a[0] + " AS INTEGER) - 1 END)";
                case "Ceiling": return "(CASE WHEN " + a[0] + " = CAST(" + a[0] + " AS INTEGER) OR " + a[0] + " < 0 THEN CAST(" + a[0] + " AS INTEGER) ELSE CAST(" + a[0] + " AS INTEGER) + 1 END)";
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "((" + a[0] + " | " + a[1] + ") - (" + a[0] + " & " + a[1] + "))";
                case "BitwiseNot": return "(~" + a[0] + ")";
                case "NewGuid":
                    // A new GUID is assembled as version-4 text from SQLite's randomblob and
                    // random, where SQL Server Compact has NEWID() for this.
                    return "(lower(hex(randomblob(4))) || '-' || lower(hex(randomblob(2))) || '-4' || substr(lower(hex(randomblob(2))), 2) || '-' || " +
                           "substr('89ab', 1 + (abs(random()) % 4), 1) || substr(lower(hex(randomblob(2))), 2) || '-' || lower(hex(randomblob(6))))";
                case "Count":
                case "BigCount":
                case "Sum":
                case "Min":
                case "Max":
                case "Avg":
                    throw new NotSupportedException("Aggregate " + f.Name + " outside GROUP BY.");
                default:
                    throw new NotSupportedException("SQL Server Compact does not support the canonical function " + f.Name + ".");
            }
        }

        private static string Pow10(string digits) => "(CASE " + digits + " WHEN 0 THEN 1 WHEN 1 THEN 10 WHEN 2 THEN 100 WHEN 3 THEN 1000 WHEN 4 THEN 10000 ELSE 1000000 END)";
    }
}
