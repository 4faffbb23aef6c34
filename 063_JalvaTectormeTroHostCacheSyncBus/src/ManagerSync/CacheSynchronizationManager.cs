/*
 * Sends a sync request to the service for its CacheSyncType and runs it synchronously on the
 * calling thread with the given cancellation token. Each call builds a new service instance, so
 * runs share nothing beyond what the services store themselves. No exception is caught here:
 * anything a service throws, including OperationCanceledException, reaches the caller. When a
 * status record exists, the quota services first write Processing and then FinishedSuccessfully,
 * Canceled or Failed for their type before returning or rethrowing.
 */
using System.ComponentModel;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CredentialsSyncServices;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.QuotaSyncServices;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync
{
    public class CacheSynchronizationManager : ICacheSynchronizationManager
    {
        public void ExecuteSync(CacheSyncType syncType, CancellationToken token)
        {
            // Exactly one case runs per call. A new CacheSyncType value needs a matching case
            // here, or it falls to the default and throws.
            switch (syncType)
            {

                // Accounts are handled by the V2 users service; the service is chosen only by this
                // case label.
                case CacheSyncType.CacheAccounts:
                    new CacheUsersV2SyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.CacheDomains:
                    new CacheDomainsSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.CacheCostAccounts:
                    new CacheCostAccountSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.CacheAccountsGroups:
                    new CacheDomainGroupSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.CachePrintersDevices:
                    new CachePrinterDeviceSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.CachePrintersQueues:
                    new CachePrinterQueueSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.CacheMachines:
                    new CacheMachineSyncService()
                        .ExecuteSync(token);
                    break;
                case CacheSyncType.CachePrintersDevicesGroups:
                    new CachePrinterDeviceGroupSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CachePrintersDevicesBillingRules:
                    new CachePrinterDeviceBillingRuleSyncService()
                        .ExecuteSync(token);
                    break;


                case CacheSyncType.CachePrintApplications:
                    new CachePrintApplicationSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CachePrintQualities:
                    new CachePrintQualitiesSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CachePolicies:
                    new CachePolicySyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CachePoliciesFeaturesParameters:
                    new CachePolicyFeatureParameterSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CachePoliciesMembers:
                    new CachePolicyMemberSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CachePoliciesMessages:
                    new CachePolicyMessageSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CachePoliciesBehaviorsParameters:
                    new CachePolicyBehaviorParameterSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CachePoliciesParameters:
                    new CachePolicyParameterSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CacheAccountsAliases:
                    new CacheUserAliasSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CachePrintersDevicesConsolidation:
                    new CachePrinterDeviceConsolidationSyncService()
                        .ExecuteSync(token);
                    break;

                case CacheSyncType.CacheDriversQualities:
                    new CacheDriversQualitiesSyncService()
                        .ExecuteSync(token);
                    break;

                // Credentials and the two quota types use services from their own namespaces but
                // are called the same way, with the same token.
                case CacheSyncType.CacheCredentials:
                    new CredentialsV520SyncService().ExecuteSync(token);
                    break;
                // QuotasBalanceSyncService reads the quota info this service stores. Running
                // CacheQuotaInfo before CacheQuotabalance lets the balance run find a stored row;
                // without one, the balance run is recorded as Failed.
                case CacheSyncType.CacheQuotaInfo:
                    new QuotaInfoSyncService().ExecuteSync(token);
                    break;
                case CacheSyncType.CacheQuotabalance:
                    new QuotasBalanceSyncService().ExecuteSync(token);
                    break;
                // Any value without a case, including an integer cast outside the enum, throws
                // InvalidEnumArgumentException before any service is created.
                default:
                    throw new InvalidEnumArgumentException();
            }
        }
    }
}
