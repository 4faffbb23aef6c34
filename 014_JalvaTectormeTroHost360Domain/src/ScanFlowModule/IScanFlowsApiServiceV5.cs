/*
 * The V5 scan flow API, with the same four calls as V4; its signatures differ only in using string
 * where V4 uses String, and these are the same type.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowsApiServiceV5
    {
        List<ScanFlow> GetScanFlows(string identityToken);
        /// <summary>
        /// Members come back as a change report with int as its second type argument, starting from
        /// lastSyncDate and taken in pages of syncPageSize.
        /// </summary>
        ServerChangesReport<ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, string identityToken);
        IEnumerable<ScanFlowFtpSettings> GetScanFlowFtpSettings(string identityToken);
        IEnumerable<ScanFlowSharePointSettings> GetScanFlowSharePointSettings(string identityToken);
    }
}
