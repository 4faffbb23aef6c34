/*
 * Answers 1 without contacting the access service, showing only that this host responds.
 */
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class Connection
    {
        [DCSServiceMethod()]
        public static int TestConnection()
        {
            return 1;
        }
    }
}
