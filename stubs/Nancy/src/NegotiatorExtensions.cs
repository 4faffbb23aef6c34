// Stand-in for Nancy 2.x: the fluent Negotiator extensions (WithModel, WithStatusCode,
// WithContentType, WithMediaRangeModel, WithReasonPhrase, WithHeader, WithView).
using System.Linq;
using Nancy.Responses.Negotiation;

namespace Nancy
{
    public static class NegotiatorExtensions
    {
        public static Negotiator WithModel(this Negotiator negotiator, dynamic model)
        {
            negotiator.NegotiationContext.DefaultModel = model;
            return negotiator;
        }

        public static Negotiator WithMediaRangeModel(this Negotiator negotiator, MediaRange range, object model)
        {
            negotiator.NegotiationContext.MediaRangeModelMappings.Add(
                new System.Collections.Generic.KeyValuePair<MediaRange, System.Func<dynamic>>(range, () => model));
            return negotiator;
        }

        public static Negotiator WithStatusCode(this Negotiator negotiator, HttpStatusCode statusCode)
        {
            negotiator.NegotiationContext.StatusCode = statusCode;
            return negotiator;
        }

        public static Negotiator WithStatusCode(this Negotiator negotiator, int statusCode)
        {
            negotiator.NegotiationContext.StatusCode = (HttpStatusCode)statusCode;
            return negotiator;
        }

        public static Negotiator WithReasonPhrase(this Negotiator negotiator, string reasonPhrase)
        {
            negotiator.NegotiationContext.ReasonPhrase = reasonPhrase;
            return negotiator;
        }

        public static Negotiator WithHeader(this Negotiator negotiator, string header, string value)
        {
            negotiator.NegotiationContext.Headers[header] = value;
            return negotiator;
        }

        /// <summary>
        /// Sets the Content-Type header of the negotiated response.
        /// </summary>
        public static Negotiator WithContentType(this Negotiator negotiator, string contentType)
        {
            return negotiator.WithHeader("Content-Type", contentType);
        }

        public static Negotiator WithView(this Negotiator negotiator, string viewName)
        {
            negotiator.NegotiationContext.ViewName = viewName;
            return negotiator;
        }

        /// <summary>
        /// Restricts the response to the media range (replacing the default "anything").
        /// </summary>
        public static Negotiator WithAllowedMediaRange(this Negotiator negotiator, MediaRange mediaRange)
        {
            var permissable = negotiator.NegotiationContext.PermissableMediaRanges;
            // When any permissible range is a wildcard, this stub clears the whole list, which
            // also drops specific ranges added earlier; Nancy removes only the wildcard entries
            // and keeps the rest.
            if (permissable.Any(m => m.IsWildcard))
                permissable.Clear();
            permissable.Add(mediaRange);
            return negotiator;
        }
    }
}
