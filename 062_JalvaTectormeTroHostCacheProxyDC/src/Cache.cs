/*
 * Clears the access service's WCF cache and then its business cache, each over a separate
 * WcfChannel.
 */
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class Cache
    {
        [DCSServiceMethod()]
        public static void CleanCache()
        {
            // If this throws, the business cache stays uncleared and the exception reaches the
            // caller.
            CleanWcfCache();
            CleanBusinessCache();
        }

        private static void CleanWcfCache()
        {
            using WcfChannel channel = new WcfChannel();
            channel.CleanWcfCache();
        }

        private static void CleanBusinessCache()
        {
            using WcfChannel channel = new WcfChannel();
            channel.CleanBusinessCache();
        }
    }
}
