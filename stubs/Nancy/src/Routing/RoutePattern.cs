// Stand-in for Nancy 2.x's route matching: literal segments (case-insensitive), "{name}" captures,
// typed captures "{name:int|long|decimal|guid|bool|alpha|datetime}", optional "{name?}" /
// "{name?default}" and greedy "{name*}". Trailing slashes do not matter. Literal segments score
// above constrained captures, which score above plain captures, so the most specific route wins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Nancy.Routing
{
    internal sealed class RoutePattern
    {
        private enum SegmentKind
        {
            Literal,
            Capture,
            Greedy
        }

        private sealed class Segment
        {
            public SegmentKind Kind;
            public string Text;
            public string Name;
            public string Constraint;
            public bool Optional;
            public string Default;
        }

        private readonly List<Segment> _segments;

        public RoutePattern(string path)
        {
            _segments = Split(path).Select(Parse).ToList();
        }

        public static string[] Split(string path)
        {
            return (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static Segment Parse(string text)
        {
            // A segment that mixes text and captures, such as "{file}.{ext}", or a regex segment
            // such as "(?<id>\d+)", is matched here only as literal text, unlike Nancy, which
            // parses both as captures.
            if (text.Length < 3 || text[0] != '{' || text[text.Length - 1] != '}')
                return new Segment { Kind = SegmentKind.Literal, Text = text };

            var inner = text.Substring(1, text.Length - 2);
            var segment = new Segment { Kind = SegmentKind.Capture };
            if (inner.EndsWith("*"))
            {
                segment.Kind = SegmentKind.Greedy;
                inner = inner.TrimEnd('*');
            }

            var question = inner.IndexOf('?');
            if (question >= 0)
            {
                segment.Optional = true;
                var rest = inner.Substring(question + 1);
                segment.Default = rest.Length == 0 ? null : rest;
                inner = inner.Substring(0, question);
            }

            var colon = inner.IndexOf(':');
            if (colon >= 0)
            {
                segment.Constraint = inner.Substring(colon + 1);
                inner = inner.Substring(0, colon);
            }

            segment.Name = inner;
            return segment;
        }

        /// <summary>
        /// Matches the request path segments; on success gives the captures and a specificity score.
        /// </summary>
        public bool TryMatch(string[] pathSegments, out DynamicDictionary parameters, out int score)
        {
            var captures = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
            score = 0;
            parameters = null;
            if (!Match(0, pathSegments, 0, captures, ref score))
                return false;
            parameters = DynamicDictionary.Create(captures);
            return true;
        }

        private bool Match(int segmentIndex, string[] path, int pathIndex, Dictionary<string, object> captures, ref int score)
        {
            if (segmentIndex == _segments.Count)
                return pathIndex == path.Length;

            var segment = _segments[segmentIndex];
            switch (segment.Kind)
            {
                case SegmentKind.Literal:
                    if (pathIndex < path.Length && string.Equals(segment.Text, path[pathIndex], StringComparison.OrdinalIgnoreCase))
                    {
                        score += 10000;
                        return Match(segmentIndex + 1, path, pathIndex + 1, captures, ref score);
                    }
                    return false;

                case SegmentKind.Greedy:
                    for (var end = path.Length; end >= pathIndex + (segment.Optional ? 0 : 1); end--)
                    {
                        var attempt = score + 10;
                        if (Match(segmentIndex + 1, path, end, captures, ref attempt))
                        {
                            captures[segment.Name] = end > pathIndex ? string.Join("/", path, pathIndex, end - pathIndex) : segment.Default;
                            score = attempt;
                            return true;
                        }
                    }
                    return false;

                default:
                    object value;
                    if (pathIndex < path.Length && TryConstraint(segment.Constraint, path[pathIndex], out value))
                    {
                        var attempt = score + (segment.Constraint == null ? 1000 : 2000);
                        if (Match(segmentIndex + 1, path, pathIndex + 1, captures, ref attempt))
                        {
                            captures[segment.Name] = value;
                            score = attempt;
                            return true;
                        }
                    }

                    if (segment.Optional)
                    {
                        var attempt = score + 100;
                        if (Match(segmentIndex + 1, path, pathIndex, captures, ref attempt))
                        {
                            if (segment.Default != null)
                                captures[segment.Name] = segment.Default;
                            score = attempt;
                            return true;
                        }
                    }
                    return false;
            }
        }

        private static bool TryConstraint(string constraint, string text, out object value)
        {
            value = text;
            if (constraint == null)
                return true;

            var style = NumberStyles.Number;
            var culture = CultureInfo.InvariantCulture;
            switch (constraint.ToLowerInvariant())
            {
                case "int":
                    int i;
                    if (!int.TryParse(text, NumberStyles.Integer, culture, out i))
                        return false;
                    value = i;
                    return true;
                case "long":
                    long l;
                    if (!long.TryParse(text, NumberStyles.Integer, culture, out l))
                        return false;
                    value = l;
                    return true;
                case "decimal":
                    decimal d;
                    if (!decimal.TryParse(text, style, culture, out d))
                        return false;
                    value = d;
                    return true;
                case "guid":
                    Guid g;
                    if (!Guid.TryParse(text, out g))
                        return false;
                    value = g;
                    return true;
                case "bool":
                    bool b;
                    if (!bool.TryParse(text, out b))
                        return false;
                    value = b;
                    return true;
                case "alpha":
                    return text.All(char.IsLetter);
                case "datetime":
                    DateTime date;
                    if (!DateTime.TryParse(text, culture, DateTimeStyles.None, out date))
                        return false;
                    value = date;
                    return true;
                // Parameterised constraints such as min(5), range(1,10), length(3) or
                // datetime(yyyy-MM-dd) land here in this stub and so reject every segment, unlike
                // Nancy, which accepts them.
                default:
                    // A constraint this router does not know never matches.
                    return false;
            }
        }
    }
}
