/*
 * Exposes a GET endpoint that always returns the text "1", so callers can check that the service
 * is reachable.
 */
using Nancy;
using Nancy.Extensions;
using Nancy.ModelBinding;
using Linq2Rest;


namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class ConnectionModule : NancyModule
    {
        public ConnectionModule()
        {
            Get("/JalvaTec/tormeTro/Host/Cache/Connection/TestConnection/", parameters =>
            {
                return "1";
            });
        }
    }
}
