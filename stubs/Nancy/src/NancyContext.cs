// Stand-in for Nancy 2.x: NancyContext, what one request carries through the pipelines and the
// route (request, response, items, trace, negotiation state).
using System;
using System.Collections.Generic;
using Nancy.Diagnostics;
using Nancy.Responses.Negotiation;

namespace Nancy
{
    /// <summary>
    /// This is only part of Nancy's NancyContext, which also carries members such as CurrentUser,
    /// ViewBag, Culture and ResolvedRoute.
    /// </summary>
    public sealed class NancyContext : IDisposable
    {
        private Request _request;

        public NancyContext()
        {
            Items = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            Trace = new DefaultRequestTrace();
            NegotiationContext = new NegotiationContext();
            Parameters = new DynamicDictionary();
        }

        public Request Request
        {
            get { return _request; }
            set
            {
                _request = value;
                if (value != null)
                {
                    Trace.Method = value.Method;
                    Trace.RequestUrl = value.Url;
                }
            }
        }

        public Response Response { get; set; }

        public IDictionary<string, object> Items { get; private set; }

        public IRequestTrace Trace { get; set; }

        /// <summary>
        /// The captures of the matched route.
        /// </summary>
        public dynamic Parameters { get; set; }

        public NegotiationContext NegotiationContext { get; set; }

        public void Dispose()
        {
            foreach (var disposable in Items.Values)
            {
                var item = disposable as IDisposable;
                if (item != null)
                    item.Dispose();
            }
            Items.Clear();
            if (_request != null)
                _request.Dispose();
            if (Response != null)
                Response.Dispose();
        }
    }
}
