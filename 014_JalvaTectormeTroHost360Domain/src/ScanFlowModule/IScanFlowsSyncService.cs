/*
 * Syncs scan flows, flow members, license devices, FTP settings and SharePoint settings, each
 * through a pair of overloads that take an ApiVersion, one of them also taking a
 * _360SyncExecutionInfo; RemoveAll stands apart as the only member with no parameters and no
 * ApiVersion.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowsSyncService
    {
        void RemoveAll();
        void SynchronizeFlows(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion);
        void SynchronizeFlows(ApiVersion apiVersion);
        void SynchronizeFlowMembers(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion);
        void SynchronizeFlowMembers(ApiVersion apiVersion);
        void SynchronizeLicenseDevices(ApiVersion apiVersion);
        void SynchronizeLicenseDevices(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion);
        void SynchronizeScanFlowFtpSettings(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion);
        void SynchronizeScanFlowFtpSettings(ApiVersion apiVersion);
        void SynchronizeScanFlowSharePointSettings(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion);
        void SynchronizeScanFlowSharePointSettings(ApiVersion apiVersion);
    }
}
