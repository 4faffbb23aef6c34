/*
 * Exposes HTTP endpoints under a fixed base path that report and drive synchronization through the
 * injected sync manager. The POST routes parse the request body as JSON domain connection
 * settings, pass them to the manager and reply 200 without returning any sync result.
 */
using Nancy;
using Nancy.Extensions;
using JalvaTec.tormeTro.Host.Application.SyncManager;
using JalvaTec.tormeTro.Host.Domain;
using JalvaTec.tormeTro.Host._360.LdapSync.Application;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class SyncExecutionModule : NancyModule
    {
        public SyncExecutionModule(ILdapSynchronizationManager ldapSynchronizationManager, 
                                   ISyncExecutionInfoService syncExecutionInfoService,
                                   LdapSyncManager syncManager) : base("/JalvaTec/tormeTro/Host/Sync/")
        {
            Get("IsProcessing", parameters =>
            {
                return syncManager.IsProcessing;
            });

            Post("TaskQueue/", parameters =>
            {
                var domainConnection = JsonHelper.Deserialize<Domain.DomainConnectionSettingsModule.DomainConnectionSettings>(Request.Body.AsString());

                syncManager.QueueSync(domainConnection);

                return HttpStatusCode.OK;
            });

            // The :bool constraint means this route matches only when the segment parses as a
            // boolean, and that value reaches SyncNow through the dynamic parameters object.
            Post("ForceSyncNow/{forceSync:bool}", parameters =>
            {
                var domainConnection = JsonHelper.Deserialize<Domain.DomainConnectionSettingsModule.DomainConnectionSettings>(Request.Body.AsString());

                syncManager.SyncNow(parameters.forceSync, domainConnection);

                return HttpStatusCode.OK;
            });
        }
    }
}
