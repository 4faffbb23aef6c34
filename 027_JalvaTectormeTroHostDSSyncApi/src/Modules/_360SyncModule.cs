/*
 * Routes over the shared _360SyncManager. One GET reports whether a sync is running. Two POSTs
 * start a sync or a full sync and return the manager's result model.
 */
using Nancy;
using JalvaTec.tormeTro.Host.Application.SyncManager._360Sync;
using JalvaTec.tormeTro.Host.DS.SyncApi.Utils;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class _360SyncModule : NancyModule
    {
        public _360SyncModule(_360SyncManager _360SyncManager) : 
            base("/JalvaTec/tormeTro/Host/360/Sync/")
        {
            // Returns the manager's flag as the response model.
            Get("IsProcessing/", parameters => _360SyncManager.IsSyncRunning());

            Post("Start/", parameters =>
            {
                var startSyncResultModel = _360SyncManager.StartSync();

                // The status is 200 whatever the result model holds, so callers must read success
                // or failure from the model itself. The model is set both for the JSON media range
                // and as the default.
                return Negotiate
                    .WithStatusCode(HttpStatusCode.OK)
                    .WithContentType("application/json")
                    .WithMediaRangeModel("application/json", startSyncResultModel)
                    .WithModel(startSyncResultModel);
            });

            Post("StartFullSync/", parameters =>
            {
                // Same response shape as Start/, but with StartFullSync's result.
                var startSyncResultModel = _360SyncManager.StartFullSync();

                return Negotiate
                    .WithStatusCode(HttpStatusCode.OK)
                    .WithContentType("application/json")
                    .WithMediaRangeModel("application/json", startSyncResultModel)
                    .WithModel(startSyncResultModel);
            });
        }
    }
}
