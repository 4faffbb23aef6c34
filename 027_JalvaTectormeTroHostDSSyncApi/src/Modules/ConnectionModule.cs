/*
 * A GET route that always answers "1", so a caller can check that the API responds.
 */
using Nancy;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class ConnectionModule : NancyModule
    {
        public ConnectionModule() : 
            base("/JalvaTec/tormeTro/Host/Cache/Connection/")
        {
            Get("TestConnection/", 
                parameters => "1");
        }
    }
}
