/*
 * Scan flow API calls that each take an ApiVersion alongside the identity token, covering flows,
 * flow member change reports since a last sync date, FTP and SharePoint settings, and the sending
 * of license devices.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowsApiController
    {
        List<ScanFlow> GetScanFlows(String identityToken, ApiVersion apiVersion);
        ServerChangesReport<ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, string identityToken, ApiVersion apiVersion);
        /// <summary>
        /// The version defaults to v3 here, but to v4 for the SharePoint settings call below.
        /// </summary>
        IEnumerable<ScanFlowFtpSettings> GetScanFlowFtpSettings(string identityToken, ApiVersion apiVersion = ApiVersion.v3);
        IEnumerable<ScanFlowSharePointSettings> GetScanFlowSharePointSettings(string identityToken, ApiVersion apiVersion = ApiVersion.v4);
        /// <summary>
        /// Unlike the getters, apiVersion has no default here and sits between the token and the
        /// device list.
        /// </summary>
        void SendLicenseDevices(string identityToken, ApiVersion apiVersion, List<ScanFlowDevice> devicesToSend);
    }
}
