/*
 * Bundles one repository per kind of local data behind a single object, covering users, domains,
 * printers, policies, scan flows, save-toner rules, quotas and sync records. Callers obtain the
 * object from IHost360UnitOfWorkFactory.Create. Because it extends IDisposable, callers can scope
 * it with a using block, so every repository reached through one instance shares that instance's
 * lifetime. The order of use is: get an instance, work through its repository properties, call
 * Commit, then dispose it.
 */
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using System;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UnitOfWork
{
    public interface IHost360UnitOfWork : IDisposable
    {
        /// <summary>
        /// Each property returns the repository for one data kind. Together they cover the entities
        /// named by _360SyncStep, such as Users, Printers, Policies and ScanFlows, plus others like
        /// Debits.
        /// </summary>
        IDebitsRepository Debits { get; }
        IPrintersRepository Printers { get; }
        IQuotasRepository Quotas { get; }
        IParametersRepository Parameters { get; }
        IPrinterSharedNamesRepository PrinterSharedNames { get; }
        IAccountsRepository Accounts { get; }
        IUserDomainsRepository UserDomains { get; }
        IUsersRepository Users { get; }
        IPhysicalIdentifiersRepository PhysicalIdentifiers { get; }
        IUserGroupsRepository UserGroups { get; }
        IPrinterCostGroupsRepository PrinterCostGroups { get; }
        IPrintApplicationsRepository PrintApplications { get; }
        IDisablePrinterAccountingRulesRepository DisablePrinterAccountingRules { get; }
        IPoliciesRepository Policies { get; }
        IPolicyMembersRepository PolicyMembers { get; }
        IUserSelectableAccountsRepository UserSelectableAccounts { get; }
        IMergedUsersRepository MergedUsers { get; }
        IScanFlowsRepository ScanFlows { get; }
        IScanFlowMembersRepository ScanFlowMembers { get; }
        IScanFlowBatchesRepository ScanFlowBatches { get; }
        IScanFlowFilesRepository ScanFlowFiles { get; }
        ISaveTonerRulesRepository SaveTonerRules { get; }
        ISaveTonerRulePrinterMembersRepository SaveTonerRulePrinterMembers { get; }
        ISaveTonerRuleManufacturerFilterMembersRepository SaveTonerRuleManufacturerFilterMembers { get; }
        IServerParametersRepository ServerParameters { get; }
        IUserDomainRulesRepository UserDomainRules { get; }
        /// <summary>
        /// Sync run records are reached through the same instance as the synced data, so one unit
        /// of work can write both a run record and the data it describes.
        /// </summary>
        I360SyncExecutionsInfoRepository _360SyncExecutionsInfo { get; }
        IScanFlowDevicesRepository ScanFlowDevices { get; }
        IScanFlowFtpSettingsRepository ScanFlowFtpSettings { get; }
        IScanFlowSharePointSettingsRepository ScanFlowSharePointSettings { get; }


        /// <summary>
        /// Call this once the repository work on this instance is done and before the instance is
        /// disposed.
        /// </summary>
        void Commit();
        /// <summary>
        /// Unlike I360SyncService.ResetCache, which defaults restoration to false, this method
        /// requires the caller to pass the flag explicitly.
        /// </summary>
        void CleanDb(bool restoration);
    }
}
