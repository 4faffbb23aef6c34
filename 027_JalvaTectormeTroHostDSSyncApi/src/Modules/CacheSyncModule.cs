/*
 * Nancy routes that read a cache sync type name from the plain-text body and pass it to the shared
 * CacheSyncManager, either to queue it or to run it now.
 */
using System;
using Nancy;
using Nancy.Extensions;
using tormeTro.Host.CacheSyncManager.Contracts;
using JalvaTec.tormeTro.Host.Application.SyncManager;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Ninject;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class CacheSyncModule : NancyModule
    {
        public CacheSyncModule(CacheSyncManager syncManager) : 
            base("/JalvaTec/tormeTro/Host/CacheSync/")
        {
            Post("TaskQueue/", parameters =>
            {
                var bodyString = Context.Request.Body.AsString();

                // Parse ignores case. A body that names no member throws, and the request then
                // ends in Nancy's error handling, which the OnError hook logs.
                var syncType = (CacheSyncType)Enum.Parse(typeof(CacheSyncType), bodyString, true);

                syncManager.QueueSync(syncType);

                return HttpStatusCode.OK;
            });

            Post("ForceSyncNow/{forceSync:bool}", parameters =>
            {
                var bodyString = Context.Request.Body.AsString();

                var syncType = (CacheSyncType)Enum.Parse(typeof(CacheSyncType), bodyString, true);

                // forceSync comes from the route, which only matches a bool segment, for example
                // ForceSyncNow/true.
                syncManager.SyncNow(parameters.forceSync, syncType);

                return HttpStatusCode.OK;
            });
        }
    }
}
