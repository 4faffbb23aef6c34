/*
 * The V3 scan flow API: on top of the flow and member calls of V1, it retrieves FTP settings and
 * sends license devices, with every call keyed by identity token.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowsApiServiceV3
    {
        List<ScanFlow> GetScanFlows(String identityToken);
        ServerChangesReport<ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, String identityToken);
        IEnumerable<ScanFlowFtpSettings> GetScanFlowFtpSettings(string identityToken);

        /// <summary>
        /// The only call in this interface that sends data rather than reading it; it returns
        /// nothing.
        /// </summary>
        void SendLicenseDevices(string identityToken, List<ScanFlowDevice> devicesToSend);
    }
}
