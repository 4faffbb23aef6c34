/*
 * Serves the root path by rendering the view named index, with no model.
 */
using Nancy;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class IndexModule : NancyModule
    {
        public IndexModule()
        {
            Get("/", parameters =>
            {
                return View["index"];
            });
        }
    }
}
