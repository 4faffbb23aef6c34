/*
 * Names each kind of cached data a sync can target. The members take implicit values counting from
 * 0, so CacheCredentials is 0 and CacheQuotabalance is 22.
 */
namespace tormeTro.Host.CacheSyncManager.Contracts
{
    public enum CacheSyncType
    {
        /// <summary>
        /// Adding a member anywhere but the end renumbers every member after it.
        /// </summary>
        CacheCredentials,
        CacheAccounts,
        CacheDomains,
        CacheCostAccounts,
        CacheAccountsGroups,
        CachePrintersDevices,
        CachePrintersQueues,
        CacheMachines,
        CachePrintersDevicesGroups,
        CachePrintersDevicesBillingRules,
        CachePrintApplications,
        CachePrintQualities,
        CachePolicies,
        CachePoliciesFeaturesParameters,
        CachePoliciesMembers,
        CachePoliciesMessages,
        CachePoliciesBehaviorsParameters,
        CachePoliciesParameters,
        CacheAccountsAliases,
        CachePrintersDevicesConsolidation,
        CacheDriversQualities,
        CacheQuotaInfo,
        CacheQuotabalance
    }
}
