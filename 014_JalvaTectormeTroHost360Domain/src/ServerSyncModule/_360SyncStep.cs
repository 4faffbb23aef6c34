/*
 * Sync steps in their listed order. No values are given, so Starting is 0, Finished is 1 and
 * Quotas is 27. Inserting a member renumbers every member after it, which matters anywhere these
 * numbers are stored.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule
{
    public enum _360SyncStep
    {
        Starting,
        Finished,
        ResettingDB,

        ServerSettings,
        ServerParameters,

        Accounts,
        UserDomains,
        UserDomainRules,
        Users,
        MergedUsers,
        UserGroups,
        UserSelectableAccounts,

        PrinterCostGroups,
        Printers,
        DisablePrinterAccountingRules,

        PrintApplications,

        Policies,
        PolicyMembers,

        ScanFlowLicenseDevices,
        ScanFlows,
        ScanFlowMembers,
        ScanFlowFtpSettings,
        ScanFlowSharePointSettings,

        SaveTonerRules,
        SaveTonerRuleMembers,

        SendPhysicalIdentifiers,
        QuotaInfo,
        Quotas
    }
}
