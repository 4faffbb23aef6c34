// Stand-in for Nancy 2.x (Nancy.Responses.Negotiation): Negotiator and NegotiationContext, a route
// result whose body is chosen from the request's Accept header (JSON through the registered
// serializer, or a view), with the status, headers and reason phrase set on it.
using System;
using System.Collections.Generic;

namespace Nancy.Responses.Negotiation
{
    public class NegotiationContext
    {
        public NegotiationContext()
        {
            Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            MediaRangeModelMappings = new List<KeyValuePair<MediaRange, Func<dynamic>>>();
            PermissableMediaRanges = new List<MediaRange> { "*/*" };
        }

        public dynamic DefaultModel { get; set; }

        public IDictionary<string, string> Headers { get; set; }

        public IList<KeyValuePair<MediaRange, Func<dynamic>>> MediaRangeModelMappings { get; set; }

        public IList<MediaRange> PermissableMediaRanges { get; set; }

        public HttpStatusCode? StatusCode { get; set; }

        public string ReasonPhrase { get; set; }

        public string ViewName { get; set; }

        public string ModuleName { get; set; }

        public string ModulePath { get; set; }

        /// <summary>
        /// The model for a media range: the one set for that range, or the default model.
        /// </summary>
        public dynamic GetModelForMediaRange(MediaRange mediaRange)
        {
            foreach (var mapping in MediaRangeModelMappings)
            {
                if (mapping.Key.Matches(mediaRange))
                    return mapping.Value.Invoke();
            }
            return DefaultModel;
        }
    }

    public class Negotiator
    {
        public Negotiator(NancyContext context)
        {
            if (context.NegotiationContext == null)
                context.NegotiationContext = new NegotiationContext();
            NegotiationContext = context.NegotiationContext;
        }

        public NegotiationContext NegotiationContext { get; private set; }
    }
}
