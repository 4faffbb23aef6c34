using System.ComponentModel;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CredentialsSyncServices;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.QuotaSyncServices;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync
{
    /// <summary>
    /// Maps each CacheSyncType to its sync service; a fresh service instance is created for every
    /// call.
    /// </summary>
    public class CacheSynchronizationManager : ICacheSynchronizationManager
    {
        /// <summary>
        /// Runs synchronously on the caller's thread and lets cancellation and errors from the
        /// service propagate.
        /// </summary>
        public void ExecuteSync(CacheSyncType syncType, CancellationToken token)
        {
            switch (syncType)
            {

                case CacheSyncType.SyncUsers:
                    new CacheUsersV2SyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.SyncDomains:
                    new CacheDomainsSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.SyncAccCodes:
                    new CacheCostAccountSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.SyncDomainGroups:
                    new CacheDomainGroupSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.SyncPrinters:
                    new CachePrinterDeviceSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.SyncQueues:
                    new CachePrinterQueueSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.SyncMachines:
                    new CacheMachineSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.SyncPrinterGroups:
                    new CachePrinterDeviceGroupSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncBillingRules:
                    new CachePrinterDeviceBillingRuleSyncService()
                        .ExecuteSync(token);
                    break;


                case CacheSyncType.SyncPrintApplication:
                    new CachePrintApplicationSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncPrintQualities:
                    new CachePrintQualitiesSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncPolicies:
                    new CachePolicySyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncPolicyFeatureParameter:
                    new CachePolicyFeatureParameterSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncPolicyMember:
                    new CachePolicyMemberSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncPolicyMessage:
                    new CachePolicyMessageSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncPolicyBehaviorParameter:
                    new CachePolicyBehaviorParameterSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncPolicyParameter:
                    new CachePolicyParameterSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncUserAlias:
                    new CacheUserAliasSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncConsolidationReasons:
                    new CachePrinterDeviceConsolidationSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.SyncDriversQualities:
                    new CacheDriversQualitiesSyncService()
                        .ExecuteSync(token);
                    break;

                // Credentials, quota info and balance services each record their own status
                // through CacheSyncExecutionInfoService.
                case CacheSyncType.SyncCredentialsV5_2_0:
                    new CredentialsV520SyncService().ExecuteSync(token);
                    break;
                case CacheSyncType.SyncQuotaInfo:
                    new QuotaInfoSyncService().ExecuteSync(token);
                    break;
                case CacheSyncType.SyncBalance:
                    new QuotasBalanceSyncService().ExecuteSync(token);
                    break;
                // Any enum value without a case here throws, so every new CacheSyncType needs a
                // case added here.
                default:
                    throw new InvalidEnumArgumentException();
            }
        }
    }
}
