/*
 * Groups the Host 360 repositories with one database context scope so callers can work across many
 * tables and then save once. A unit is built with its scope and repositories already made, as
 * Host360UnitOfWorkFactory.Create does. Callers reach data through the properties, call Commit to
 * push pending changes through the scope's SaveChanges, and call Dispose to release the scope.
 * CleanDb empties the repositories one by one in a fixed sequence, and keeps
 * _360SyncExecutionsInfo when the wipe is part of a restoration. The scope is the only state this
 * class owns; the repositories are handed in and exposed unchanged.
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
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common
{
    public class Host360UnitOfWork : IHost360UnitOfWork
    {
        /// <summary>
        /// This scope backs both Commit and Dispose. It is set once in the constructor and never
        /// replaced.
        /// </summary>
        private IDbContextScope _dbContextScope;
        /// <summary>
        /// Repositories are exposed exactly as they were passed in, and the private setters are
        /// used only by the constructor, so the set stays fixed for the unit's lifetime. Nothing
        /// here ties a repository to _dbContextScope, so which context a repository writes through
        /// is decided outside this class.
        /// </summary>
        public IPrintersRepository Printers { get; private set; }
        public IPrinterSharedNamesRepository PrinterSharedNames { get; private set; }
        public IQuotasRepository Quotas { get; private set; }
        public IParametersRepository Parameters { get; private set; }
        public IDebitsRepository Debits { get; private set; }
        public IUserDomainsRepository UserDomains { get; private set; }
        public IAccountsRepository Accounts { get; private set; }
        public IUsersRepository Users { get; private set; }
        public IPhysicalIdentifiersRepository PhysicalIdentifiers { get; private set; }
        public IUserGroupsRepository UserGroups { get; private set; }
        public IPrinterCostGroupsRepository PrinterCostGroups { get; private set; }
        public IPrintApplicationsRepository PrintApplications { get; private set; }
        public IDisablePrinterAccountingRulesRepository DisablePrinterAccountingRules { get; private set; }
        public IPoliciesRepository Policies { get; private set; }
        public IPolicyMembersRepository PolicyMembers { get; private set; }
        public IUserSelectableAccountsRepository UserSelectableAccounts { get; private set; }
        public IMergedUsersRepository MergedUsers { get; private set; }
        public IScanFlowsRepository ScanFlows { get; private set; }
        public IScanFlowMembersRepository ScanFlowMembers { get; private set; }
        public IServerParametersRepository ServerParameters { get; private set; }
        public I360SyncExecutionsInfoRepository _360SyncExecutionsInfo { get; private set; }
        public IScanFlowBatchesRepository ScanFlowBatches { get; private set; }
        public IScanFlowFilesRepository ScanFlowFiles { get; private set; }
        public ISaveTonerRulesRepository SaveTonerRules { get; private set; }
        public ISaveTonerRulePrinterMembersRepository SaveTonerRulePrinterMembers { get; private set; }
        public ISaveTonerRuleManufacturerFilterMembersRepository SaveTonerRuleManufacturerFilterMembers { get; private set; }
        public IUserDomainRulesRepository UserDomainRules { get; private set; }
        public IScanFlowDevicesRepository ScanFlowDevices { get; private set; }
        public IScanFlowFtpSettingsRepository ScanFlowFtpSettings { get; private set; }
        public IScanFlowSharePointSettingsRepository ScanFlowSharePointSettings { get; private set; }

        /// <summary>
        /// Parameters are positional and their order differs from the property order:
        /// debitsRepository comes before printerSharedNamesRepository, and
        /// scanFlowDevicesRepository sits near the end. Host360UnitOfWorkFactory.Create must
        /// therefore pass arguments in exactly this sequence. No argument is checked for null, so a
        /// null repository fails only when CleanDb or a caller uses it.
        /// </summary>
        public Host360UnitOfWork(
            IDbContextScope dbContextScope,
            IPrintersRepository printersRepository,
            IQuotasRepository quotasRepository,
            IParametersRepository parametersRepository,
            IDebitsRepository debitsRepository,
            IPrinterSharedNamesRepository printerSharedNamesRepository,
            IUserDomainsRepository userDomainsRepository,
            IAccountsRepository accountsRepository,
            IUsersRepository usersRepository,
            IPhysicalIdentifiersRepository physicalIdentifiersRepository,
            IUserGroupsRepository userGroupsRepository,
            IPrinterCostGroupsRepository printerCostGroupsRepository,
            IPrintApplicationsRepository printApplicationsRepository,
            IDisablePrinterAccountingRulesRepository disablePrinterAccountingRulesRepository,
            IPoliciesRepository policiesRepository,
            IPolicyMembersRepository policyMembersRepository,
            IUserSelectableAccountsRepository userSelectableAccountsRepository,
            IMergedUsersRepository mergedUsersRepository,
            IScanFlowsRepository scanFlowsRepository,
            IScanFlowMembersRepository scanFlowMembersRepository,
            IServerParametersRepository serverParametersRepository,
            I360SyncExecutionsInfoRepository _360SyncExecutionsInfoRepository,
            IScanFlowBatchesRepository scanFlowBatches,
            IScanFlowFilesRepository scanFlowFiles,
            ISaveTonerRulesRepository saveTonerRules,
            ISaveTonerRulePrinterMembersRepository saveTonerRulePrinterMembers,
            ISaveTonerRuleManufacturerFilterMembersRepository saveTonerRuleManufacturerFilterMembers,
            IUserDomainRulesRepository userDomainRulesRepository,
            IScanFlowDevicesRepository scanFlowDevicesRepository,
            IScanFlowFtpSettingsRepository scanFlowFtpSettingsRepository,
            IScanFlowSharePointSettingsRepository scanFlowSharePointSettingsRepository
            )
        {
            _dbContextScope = dbContextScope;
            Printers = printersRepository;
            Quotas = quotasRepository;
            Parameters = parametersRepository;
            Debits = debitsRepository;
            PrinterSharedNames = printerSharedNamesRepository;
            Accounts = accountsRepository;
            UserDomains = userDomainsRepository;
            Users = usersRepository;
            PhysicalIdentifiers = physicalIdentifiersRepository;
            UserGroups = userGroupsRepository;
            PrinterCostGroups = printerCostGroupsRepository;
            PrintApplications = printApplicationsRepository;
            DisablePrinterAccountingRules = disablePrinterAccountingRulesRepository;
            Policies = policiesRepository;
            PolicyMembers = policyMembersRepository;
            UserSelectableAccounts = userSelectableAccountsRepository;
            MergedUsers = mergedUsersRepository;
            ScanFlows = scanFlowsRepository;
            ScanFlowMembers = scanFlowMembersRepository;
            ServerParameters = serverParametersRepository;
            _360SyncExecutionsInfo = _360SyncExecutionsInfoRepository;
            ScanFlowBatches = scanFlowBatches;
            ScanFlowFiles = scanFlowFiles;
            SaveTonerRules = saveTonerRules;
            SaveTonerRulePrinterMembers = saveTonerRulePrinterMembers;
            SaveTonerRuleManufacturerFilterMembers = saveTonerRuleManufacturerFilterMembers;
            UserDomainRules = userDomainRulesRepository;
            ScanFlowDevices = scanFlowDevicesRepository;
            ScanFlowFtpSettings = scanFlowFtpSettingsRepository;
            ScanFlowSharePointSettings = scanFlowSharePointSettingsRepository;
        }

        /// <summary>
        /// Saves the shared scope's pending changes with one SaveChanges call. It must run before
        /// Dispose, which releases that same scope, and calling Commit twice simply runs
        /// SaveChanges again.
        /// </summary>
        public void Commit()
        {
            _dbContextScope.SaveChanges();
        }

        /// <summary>
        /// Disposes the scope this unit was given. The unit never saves on its own, so without an
        /// earlier Commit any pending changes are left to whatever the scope does when it is
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            _dbContextScope.Dispose();
        }

        /// <summary>
        /// Calls DeleteAll on the repositories in turn and never calls Commit, so a caller that
        /// needs the deletions saved through this unit's scope should call Commit afterwards. For
        /// example, CleanDb(true) before restoring data leaves _360SyncExecutionsInfo untouched,
        /// while CleanDb(false) also clears it as the final step.
        /// </summary>
        public void CleanDb(bool restoration)
        {
            // The sequence is fixed: Debits before Quotas, PolicyMembers before Policies,
            // ScanFlowMembers, ScanFlowFiles and ScanFlowBatches before ScanFlows, and Users
            // before Accounts and UserDomains. If these tables reference one another, moving a
            // call above the rows that depend on it could make a delete fail, so slot new
            // repositories in following the same pattern.
            Debits.DeleteAll();
            Quotas.DeleteAll();
            PrinterSharedNames.DeleteAll();
            Parameters.DeleteAll();
            ServerParameters.DeleteAll();
            MergedUsers.DeleteAll();
            PolicyMembers.DeleteAll();
            Policies.DeleteAll();
            Printers.DeleteAll();
            DisablePrinterAccountingRules.DeleteAll();
            UserSelectableAccounts.DeleteAll();
            PrintApplications.DeleteAll();
            PrinterCostGroups.DeleteAll();
            ScanFlowMembers.DeleteAll();
            ScanFlowFiles.DeleteAll();
            ScanFlowBatches.DeleteAll();
            ScanFlows.DeleteAll();
            ScanFlowFtpSettings.DeleteAll();
            ScanFlowSharePointSettings.DeleteAll();
            SaveTonerRules.DeleteAll();
            UserGroups.DeleteAll();
            PhysicalIdentifiers.DeleteAll();
            Users.DeleteAll();
            Accounts.DeleteAll();
            UserDomains.DeleteAll();
            UserDomainRules.DeleteAll();

            // Sync execution records are deleted only on a full clean and kept when restoration is
            // true.
            if (!restoration)
                _360SyncExecutionsInfo.DeleteAll();
        }
    }
}
