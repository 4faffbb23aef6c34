/*
 * Serves one GET at the status base path that returns all sync execution infos from the service as
 * JSON, serialized with the invariant culture rather than the server's current one.
 */
using System.Globalization;
using Nancy;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class SyncStatusModule : NancyModule
    {
        public SyncStatusModule(ISyncExecutionInfoService executionService) : base("/JalvaTec/tormeTro/Host/Sync/Status/")
        {
            Get("", parameters => JsonHelper.Serialize(executionService.RetrieveAllSyncExecutionInfos(), CultureInfo.InvariantCulture, true, true));
        }
    }
}
