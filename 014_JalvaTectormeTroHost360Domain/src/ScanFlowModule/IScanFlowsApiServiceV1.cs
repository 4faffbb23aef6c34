/*
 * The V1 scan flow API: a full flow list, and flow member change reports since a last sync date,
 * paged by syncPageSize, for an identity token.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowsApiServiceV1
    {
        List<ScanFlow> GetScanFlows(String identityToken);
        ServerChangesReport<ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, String identityToken);
    }
}
