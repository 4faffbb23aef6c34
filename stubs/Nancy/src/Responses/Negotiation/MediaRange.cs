// Stand-in for Nancy 2.x (Nancy.Responses.Negotiation): MediaRange and MediaType, content types
// with wildcards and parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nancy.Responses.Negotiation
{
    /// <summary>
    /// One half of a media range ("application", "json", or "*").
    /// </summary>
    public class MediaType
    {
        private readonly string _type;

        public MediaType(string type)
        {
            _type = string.IsNullOrWhiteSpace(type) ? "*" : type.Trim();
        }

        public bool IsWildcard
        {
            get { return _type == "*"; }
        }

        public bool Matches(MediaType other)
        {
            return IsWildcard || other.IsWildcard || _type.Equals(other._type, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return _type;
        }

        public static implicit operator MediaType(string value)
        {
            return new MediaType(value);
        }

        public static implicit operator string(MediaType mediaType)
        {
            return mediaType == null ? null : mediaType._type;
        }
    }

    /// <summary>
    /// A content type or Accept entry: type/subtype plus parameters (charset, boundary...).
    /// </summary>
    public class MediaRange
    {
        public MediaRange(string contentType)
        {
            if (string.IsNullOrWhiteSpace(contentType))
                contentType = "*/*";

            var parts = contentType.Split(';');
            var range = parts[0].Trim();
            var slash = range.IndexOf('/');
            Type = new MediaType(slash < 0 ? range : range.Substring(0, slash));
            Subtype = new MediaType(slash < 0 ? "*" : range.Substring(slash + 1));

            Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var parameter in parts.Skip(1))
            {
                var separator = parameter.IndexOf('=');
                if (separator <= 0)
                    continue;
                Parameters[parameter.Substring(0, separator).Trim()] = parameter.Substring(separator + 1).Trim();
            }
        }

        public MediaType Type { get; private set; }

        public MediaType Subtype { get; private set; }

        public IDictionary<string, string> Parameters { get; private set; }

        public bool IsWildcard
        {
            get { return Type.IsWildcard && Subtype.IsWildcard; }
        }

        /// <summary>
        /// True when both ranges can name the same content type (wildcards match anything); for
        /// structured subtypes "vnd.x+json" also matches "json".
        /// </summary>
        public bool Matches(MediaRange other)
        {
            if (other == null)
                return false;
            if (!Type.Matches(other.Type))
                return false;
            // Nancy's MediaRange.Matches compares only type and subtype, so it has no suffix rule.
            // Here "vnd.x+json" against "json" compares suffix "json" with "json" and matches.
            if (Subtype.Matches(other.Subtype))
                return true;
            return Suffix(Subtype).Equals(Suffix(other.Subtype), StringComparison.OrdinalIgnoreCase) &&
                   (Suffix(Subtype).Length > 0);
        }

        private static string Suffix(MediaType subtype)
        {
            string text = subtype;
            var plus = text.LastIndexOf('+');
            return plus < 0 ? text : text.Substring(plus + 1);
        }

        public static MediaRange FromString(string contentType)
        {
            return new MediaRange(contentType);
        }

        public override string ToString()
        {
            var text = Type + "/" + Subtype;
            return Parameters.Count == 0 ? text : text + ";" + string.Join(";", Parameters.Select(p => p.Key + "=" + p.Value));
        }

        public static implicit operator MediaRange(string contentType)
        {
            return new MediaRange(contentType);
        }

        public static implicit operator string(MediaRange mediaRange)
        {
            return mediaRange == null ? null : mediaRange.ToString();
        }
    }
}
