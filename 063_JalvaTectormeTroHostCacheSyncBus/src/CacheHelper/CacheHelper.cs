/*
 * Asks a DCS service to clear the cache. CleanCache opens a socket channel to the local machine
 * and calls the named CleanCache service. It discards the result and disposes the client when
 * done.
 */
using DCSClientNET;
using JalvaTec.tormeTro.Host.Cache.Common.Log;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.CacheHelper
{
    public class CacheHelper
    {
        public void CleanCache()
        {
            Logger.Debug("CleanCache Incio");
            using (var dcsClient = new DCSClient())
            {
                dcsClient.Channel("127.0.0.1", "sockets", "port=5656");
                object returnObject;
                dcsClient.CallService<object>("NET:JalvaTec.tormeTro.Host.Cache.ProxyDCS.Cache.CleanCache", out returnObject);
                Logger.Debug("CleanCache Final");
            }
        }
    }
}
