/*
 * The V4 scan flow API: flows, member change reports, FTP settings and SharePoint settings; unlike
 * V3, it has no license device upload.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowsApiServiceV4
    {
        List<ScanFlow> GetScanFlows(String identityToken);
        ServerChangesReport<ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, String identityToken);
        IEnumerable<ScanFlowFtpSettings> GetScanFlowFtpSettings(string identityToken);
        /// <summary>
        /// SharePoint settings retrieval is not part of V1 or V3.
        /// </summary>
        IEnumerable<ScanFlowSharePointSettings> GetScanFlowSharePointSettings(string identityToken);
    }
}
