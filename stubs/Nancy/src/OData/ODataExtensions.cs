// Stand-in for Nancy.OData's Response.AsOData: answers a collection as JSON after applying the
// request's OData query options ($filter with eq/ne/gt/ge/lt/le, and/or/not and parentheses;
// $orderby; $skip; $top). Over an IQueryable the options become part of the query. Like the
// original, only JSON is written (Accept: application/json or $format=json).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Nancy
{
    public static class ODataExtensions
    {
        public static Response AsOData<T>(this IResponseFormatter formatter, IEnumerable<T> modelItems, HttpStatusCode code = HttpStatusCode.OK)
        {
            var request = formatter.Context.Request;
            var options = HttpUtility.ParseQueryString((request.Url.Query ?? string.Empty).TrimStart('?'));

            var isJson = request.Headers.Accept.Any(a => a.Item1.StartsWith("application/json", StringComparison.OrdinalIgnoreCase)) ||
                         "json".Equals(options.Get("$format"), StringComparison.OrdinalIgnoreCase);
            if (!isJson)
                throw new NotImplementedException("Atom feeds not implemented");

            return formatter.AsJson(ApplyOptions(modelItems.AsQueryable(), options).ToList(), code);
        }

        /// <summary>
        /// Only $filter, $orderby, $skip and $top change the result here, and other OData query
        /// options such as $select, $expand and $inlinecount are ignored.
        /// </summary>
        private static IQueryable<T> ApplyOptions<T>(IQueryable<T> items, NameValueCollection options)
        {
            var filter = options.Get("$filter");
            if (!string.IsNullOrWhiteSpace(filter))
            {
                var parameter = Expression.Parameter(typeof(T), "x");
                var body = new FilterParser(filter, parameter).Parse();
                items = items.Where(Expression.Lambda<Func<T, bool>>(body, parameter));
            }

            var orderBy = options.Get("$orderby");
            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                var first = true;
                foreach (var clause in orderBy.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0))
                {
                    var parts = clause.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    var descending = parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                    var parameter = Expression.Parameter(typeof(T), "x");
                    var member = FilterParser.Member(parameter, parts[0]);
                    var method = (first ? (descending ? "OrderByDescending" : "OrderBy") : (descending ? "ThenByDescending" : "ThenBy"));
                    var call = Expression.Call(typeof(Queryable), method, new[] { typeof(T), member.Type }, items.Expression,
                        Expression.Quote(Expression.Lambda(member, parameter)));
                    items = items.Provider.CreateQuery<T>(call);
                    first = false;
                }
            }

            int count;
            if (int.TryParse(options.Get("$skip"), NumberStyles.Integer, CultureInfo.InvariantCulture, out count))
                items = items.Skip(count);
            if (int.TryParse(options.Get("$top"), NumberStyles.Integer, CultureInfo.InvariantCulture, out count))
                items = items.Take(count);
            return items;
        }

        /// <summary>
        /// Recursive-descent parser of the $filter grammar subset into a LINQ predicate body.
        /// </summary>
        private sealed class FilterParser
        {
            private readonly List<string> _tokens;
            private readonly ParameterExpression _parameter;
            private int _position;

            public FilterParser(string text, ParameterExpression parameter)
            {
                _tokens = Tokenize(text);
                _parameter = parameter;
            }

            public Expression Parse()
            {
                var expression = ParseOr();
                if (_position != _tokens.Count)
                    throw new FormatException("Unexpected '" + _tokens[_position] + "' in $filter.");
                return expression;
            }

            private Expression ParseOr()
            {
                var left = ParseAnd();
                while (Accept("or"))
                    left = Expression.OrElse(left, ParseAnd());
                return left;
            }

            private Expression ParseAnd()
            {
                var left = ParseUnary();
                while (Accept("and"))
                    left = Expression.AndAlso(left, ParseUnary());
                return left;
            }

            private Expression ParseUnary()
            {
                if (Accept("not"))
                    return Expression.Not(ParseUnary());
                if (Accept("("))
                {
                    var inner = ParseOr();
                    Expect(")");
                    return inner;
                }
                return ParseComparison();
            }

            /// <summary>
            /// Only member, operator and literal comparisons are read, so OData $filter functions
            /// such as startswith and arithmetic operators such as add are rejected with a
            /// FormatException. For example, "startswith(Name,'a') eq true" fails because no
            /// property is named startswith, and "Price add 5 gt 10" fails on the unknown operator
            /// add.
            /// </summary>
            private Expression ParseComparison()
            {
                var member = Member(_parameter, Next());
                var op = Next().ToLowerInvariant();
                var literal = Literal(Next(), member.Type);
                switch (op)
                {
                    case "eq":
                        return Expression.Equal(member, literal);
                    case "ne":
                        return Expression.NotEqual(member, literal);
                    case "gt":
                        return Compare(member, literal, Expression.GreaterThan);
                    case "ge":
                        return Compare(member, literal, Expression.GreaterThanOrEqual);
                    case "lt":
                        return Compare(member, literal, Expression.LessThan);
                    case "le":
                        return Compare(member, literal, Expression.LessThanOrEqual);
                    default:
                        throw new FormatException("Unknown operator '" + op + "' in $filter.");
                }
            }

            private static Expression Compare(Expression member, Expression literal, Func<Expression, Expression, BinaryExpression> comparison)
            {
                if (member.Type != typeof(string))
                    return comparison(member, literal);
                var compare = Expression.Call(typeof(string).GetMethod("Compare", new[] { typeof(string), typeof(string) }), member, literal);
                return comparison(compare, Expression.Constant(0));
            }

            public static Expression Member(Expression instance, string path)
            {
                foreach (var name in path.Split('/'))
                {
                    var property = instance.Type.GetProperties()
                        .FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                    if (property == null)
                        throw new FormatException("No property '" + name + "' on " + instance.Type.Name + ".");
                    instance = Expression.Property(instance, property);
                }
                return instance;
            }

            private static Expression Literal(string token, Type type)
            {
                if (token == "null")
                    return Expression.Constant(null, type);

                var target = Nullable.GetUnderlyingType(type) ?? type;
                var text = token;
                var quote = text.IndexOf('\'');
                if (quote >= 0)
                    text = text.Substring(quote + 1, text.Length - quote - 2).Replace("''", "'");

                object value;
                if (target == typeof(string))
                    value = text;
                else if (target == typeof(Guid))
                    value = Guid.Parse(text);
                else if (target == typeof(DateTime))
                    value = DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                else if (target == typeof(DateTimeOffset))
                    value = DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
                else if (target.IsEnum)
                    value = Enum.Parse(target, text, true);
                else
                    value = Convert.ChangeType(text.TrimEnd('m', 'M', 'd', 'D', 'f', 'F', 'L', 'l'), target, CultureInfo.InvariantCulture);
                return Expression.Constant(value, type);
            }

            private bool Accept(string token)
            {
                if (_position < _tokens.Count && _tokens[_position].Equals(token, StringComparison.OrdinalIgnoreCase))
                {
                    _position++;
                    return true;
                }
                return false;
            }

            private void Expect(string token)
            {
                if (!Accept(token))
                    throw new FormatException("Expected '" + token + "' in $filter.");
            }

            private string Next()
            {
                if (_position >= _tokens.Count)
                    throw new FormatException("Unexpected end of $filter.");
                return _tokens[_position++];
            }

            private static List<string> Tokenize(string text)
            {
                var tokens = new List<string>();
                var i = 0;
                while (i < text.Length)
                {
                    var c = text[i];
                    if (char.IsWhiteSpace(c))
                    {
                        i++;
                    }
                    else if (c == '(' || c == ')')
                    {
                        tokens.Add(c.ToString());
                        i++;
                    }
                    else
                    {
                        var start = i;
                        var inQuote = false;
                        while (i < text.Length && (inQuote || (!char.IsWhiteSpace(text[i]) && text[i] != '(' && text[i] != ')')))
                        {
                            if (text[i] == '\'')
                            {
                                if (inQuote && i + 1 < text.Length && text[i + 1] == '\'')
                                    i++;
                                else
                                    inQuote = !inQuote;
                            }
                            i++;
                        }
                        tokens.Add(text.Substring(start, i - start));
                    }
                }
                return tokens;
            }
        }
    }
}
