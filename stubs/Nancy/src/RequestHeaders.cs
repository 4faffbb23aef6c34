// Stand-in for Nancy 2.x: RequestHeaders, the request's headers by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Nancy.Responses.Negotiation;

namespace Nancy
{
    /// <summary>
    /// Has no typed getters beyond Accept, ContentType, ContentLength, Host, UserAgent and
    /// Authorization, whereas Nancy's RequestHeaders also has ones such as AcceptLanguage, Cookie
    /// and IfModifiedSince.
    /// </summary>
    public class RequestHeaders : IEnumerable<KeyValuePair<string, IEnumerable<string>>>
    {
        private readonly IDictionary<string, IEnumerable<string>> _headers;

        public RequestHeaders(IDictionary<string, IEnumerable<string>> headers)
        {
            _headers = new Dictionary<string, IEnumerable<string>>(StringComparer.OrdinalIgnoreCase);
            if (headers != null)
            {
                foreach (var header in headers)
                    _headers[header.Key] = header.Value.ToArray();
            }
        }

        /// <summary>
        /// The values sent under the name; empty when the header is not there.
        /// </summary>
        public IEnumerable<string> this[string name]
        {
            get
            {
                IEnumerable<string> values;
                return _headers.TryGetValue(name, out values) ? values : Enumerable.Empty<string>();
            }
        }

        public IEnumerable<string> Keys
        {
            get { return _headers.Keys; }
        }

        public IEnumerable<IEnumerable<string>> Values
        {
            get { return _headers.Values; }
        }

        /// <summary>
        /// The Accept header as media ranges with their quality, best first.
        /// </summary>
        public IEnumerable<Tuple<string, decimal>> Accept
        {
            get
            {
                var ranges = this["Accept"]
                    .SelectMany(v => v.Split(','))
                    .Select(v => v.Trim())
                    .Where(v => v.Length > 0)
                    .Select((v, index) => new { Range = ParseQuality(v), Index = index })
                    .OrderByDescending(r => r.Range.Item2)
                    .ThenBy(r => r.Index)
                    .Select(r => r.Range)
                    .ToList();
                return ranges;
            }
        }

        public MediaRange ContentType
        {
            get
            {
                var value = this["Content-Type"].FirstOrDefault();
                return string.IsNullOrWhiteSpace(value) ? null : new MediaRange(value);
            }
        }

        public long ContentLength
        {
            get
            {
                long length;
                return long.TryParse(this["Content-Length"].FirstOrDefault(), NumberStyles.Integer, CultureInfo.InvariantCulture, out length) ? length : 0;
            }
        }

        public string Host
        {
            get { return this["Host"].FirstOrDefault() ?? string.Empty; }
        }

        public string UserAgent
        {
            get { return this["User-Agent"].FirstOrDefault() ?? string.Empty; }
        }

        public string Authorization
        {
            get { return this["Authorization"].FirstOrDefault() ?? string.Empty; }
        }

        private static Tuple<string, decimal> ParseQuality(string value)
        {
            var parts = value.Split(';');
            var quality = 1m;
            var range = new List<string> { parts[0].Trim() };
            foreach (var parameter in parts.Skip(1).Select(p => p.Trim()))
            {
                if (parameter.StartsWith("q=", StringComparison.OrdinalIgnoreCase))
                {
                    decimal parsed;
                    if (decimal.TryParse(parameter.Substring(2), NumberStyles.Number, CultureInfo.InvariantCulture, out parsed))
                        quality = parsed;
                }
                else
                {
                    range.Add(parameter);
                }
            }
            return Tuple.Create(string.Join(";", range), quality);
        }

        public IEnumerator<KeyValuePair<string, IEnumerable<string>>> GetEnumerator()
        {
            return _headers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
