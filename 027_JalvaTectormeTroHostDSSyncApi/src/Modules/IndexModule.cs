/*
 * Serves the view named index at the root path.
 */
using Nancy;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class IndexModule : NancyModule
    {
        public IndexModule()
        {
            Get("/", parameters => View["index"]);
        }
    }
}
