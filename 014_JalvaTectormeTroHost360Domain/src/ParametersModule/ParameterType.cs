/*
 * Keys for the values held by IParametersRepository. They cover host and database data, a last
 * sync date and a sync page size per synced entity, cache control IDs, and scan-flow settings.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ParametersModule
{
    public enum ParameterType
    {
        /// <summary>
        /// Every member has an explicit number, so appending members leaves the existing numbers
        /// intact. Casts between int and this enum depend on these numbers, so renumbering changes
        /// which setting a given number means.
        /// </summary>
        HostID = 0,
        LastQuotaID = 1,
        DataBaseVersion = 2,
        SendDebitsChunkSize = 3,
        ServerSettings = 4,
        IN_SqlOperationBatchSize = 5,
        AccountsLastSyncDate = 6,
        UsersLastSyncDate = 7,
        UserGroupsLastSyncDate = 8,
        UserSelectableAccountsLastSyncDate = 9,
        PrintersLastSyncDate = 10,
        PolicyMembersLastSyncDate = 11,
        UsersSyncPageSize = 12,
        UserGroupsSyncPageSize = 13,
        PrintersSyncPageSize = 14,
        PolicyMembersSyncPageSize = 15,
        AccountsSyncPageSize = 16,
        UserSelectableAccountsSyncPageSize = 17,
        SyncIntervalMinutes = 18,
        CacheAccountsControlID = 19,
        CachePrintersControlID = 20,
        CachePrinterCostGroupsControlID = 21,
        CacheServerParametersControlID = 22,
        DefaultDomain = 23,
        ScanFlowMembersSyncPageSize = 24,
        ScanFlowMembersLastSyncDate = 25,
        KeepScanFlowFilesLimitDays = 26,
        ClearScanFlowFilesIntervalHours = 27,
        SaveTonerRulePrinterMembersSyncPageSize = 28,
        SaveTonerRulePrinterMembersLastSyncDate = 29,
        SaveTonerRuleManufacturerFilterMembersSyncPageSize = 30,
        SaveTonerRuleManufacturerFilterMembersLastSyncDate = 31
    }
}
