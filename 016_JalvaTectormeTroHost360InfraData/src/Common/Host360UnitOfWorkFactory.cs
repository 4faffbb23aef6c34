/*
 * Builds Host360UnitOfWork instances on demand from one fixed set of repositories and a context
 * scope factory. The constructor receives and stores every repository once. Each Create call then
 * gets a scope from the scope factory and hands it, together with the stored repositories, to a
 * new unit of work. Because the same repository instances go into every unit, any state they hold
 * is shared by all units this factory makes, while each unit owns and disposes only its own scope.
 * A caller creates, uses, commits and disposes each unit, and may create as many as it needs from
 * one factory.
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
    /// <summary>
    /// Fields are readonly and set only in the constructor, so one factory instance can serve any
    /// number of Create calls without changing.
    /// </summary>
    public class Host360UnitOfWorkFactory : IHost360UnitOfWorkFactory
    {
        /// <summary>
        /// This is the only dependency actually used on each Create call; every other field is just
        /// passed through.
        /// </summary>
        private readonly IDbContextScopeFactory _dbContextScopeFactory;
        /// <summary>
        /// There is one repository field for each Host360UnitOfWork property, passed unchanged into
        /// every unit. Their declaration order doesn't matter here; only the argument order in
        /// Create does.
        /// </summary>
        private readonly IPrintersRepository _printersRepository;
        private readonly IPrinterSharedNamesRepository _printerSharedNamesRepository;
        private readonly IAccountsRepository _accountsRepository;
        private readonly IUsersRepository _usersRepository;
        private readonly IPhysicalIdentifiersRepository _physicalIdentifiersRepository;
        private readonly IUserGroupsRepository _userGroupsRepository;
        private readonly IPrinterCostGroupsRepository _printerCostGroupsRepository;
        private readonly IPrintApplicationsRepository _printApplicationsRepository;
        private readonly IUserDomainsRepository _userDomainsRepository;
        private readonly IQuotasRepository _quotasRepository;
        private readonly IParametersRepository _parametersRepository;
        private readonly IDebitsRepository _debitsRepository;
        private readonly IDisablePrinterAccountingRulesRepository _disablePrinterAccountingRulesRepository;
        private readonly IPoliciesRepository _policiesRepository;
        private readonly IPolicyMembersRepository _policyMembersRepository;
        private readonly IUserSelectableAccountsRepository _userSelectableAccountsRepository;
        private readonly IMergedUsersRepository _mergedUsersRepository;
        private readonly IScanFlowsRepository _scanFlowsRepository;
        private readonly IScanFlowMembersRepository _scanFlowMembersRepository;
        private readonly IServerParametersRepository _serverParametersRepository;
        private readonly IScanFlowBatchesRepository _scanFlowBatchesRepository;
        private readonly IScanFlowFilesRepository _scanFlowFilesRepository;
        private readonly IScanFlowDevicesRepository _scanFlowDevicesRepository;
        private readonly ISaveTonerRulePrinterMembersRepository _saveTonerRulePrinterMembersRepository;
        private readonly ISaveTonerRuleManufacturerFilterMembersRepository _saveTonerRuleManufacturerFilterMembersRepository;
        private readonly ISaveTonerRulesRepository _saveTonerRulesRepository;
        private readonly IUserDomainRulesRepository _userDomainRulesRepository;
        private readonly I360SyncExecutionsInfoRepository _360SyncExecutionsInfoRepository;
        private readonly IScanFlowFtpSettingsRepository _scanFlowFtpSettingsRepository;
        private readonly IScanFlowSharePointSettingsRepository _scanFlowSharePointSettingsRepository;

        /// <summary>
        /// Parameter order here differs from the Host360UnitOfWork constructor. Here
        /// scanFlowDevicesRepository comes before saveTonerRulesRepository, while the unit expects
        /// it after userDomainRulesRepository. Parameters are mapped to fields by name in the
        /// assignments below and to the unit by position in Create. No null checks are made, so a
        /// missing repository shows up only when a unit uses it.
        /// </summary>
        public Host360UnitOfWorkFactory(
            IDbContextScopeFactory dbContextScopeFactory,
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
            IScanFlowBatchesRepository scanFlowBatchesRepository,
            IScanFlowFilesRepository scanFlowFilesRepository,
            IScanFlowDevicesRepository scanFlowDevicesRepository,
            ISaveTonerRulesRepository saveTonerRulesRepository,
            ISaveTonerRulePrinterMembersRepository saveTonerRulePrinterMembersRepository,
            ISaveTonerRuleManufacturerFilterMembersRepository saveTonerRuleManufacturerFilterMembersRepository,
            IUserDomainRulesRepository userDomainRulesRepository,
            IScanFlowFtpSettingsRepository scanFlowFtpSettingsRepository,
            IScanFlowSharePointSettingsRepository scanFlowSharePointSettingsRepository)
        {
            // These assignments follow neither constructor's parameter order exactly. When adding
            // a repository, check that it is declared above, assigned here and passed in the right
            // position in Create.
            _dbContextScopeFactory = dbContextScopeFactory;
            _printersRepository = printersRepository;
            _quotasRepository = quotasRepository;
            _parametersRepository = parametersRepository;
            _debitsRepository = debitsRepository;
            _printerSharedNamesRepository = printerSharedNamesRepository;
            _userDomainsRepository = userDomainsRepository;
            _accountsRepository = accountsRepository;
            _usersRepository = usersRepository;
            _physicalIdentifiersRepository = physicalIdentifiersRepository;
            _userGroupsRepository = userGroupsRepository;
            _printerCostGroupsRepository = printerCostGroupsRepository;
            _printApplicationsRepository = printApplicationsRepository;
            _disablePrinterAccountingRulesRepository = disablePrinterAccountingRulesRepository;
            _policiesRepository = policiesRepository;
            _policyMembersRepository = policyMembersRepository;
            _userSelectableAccountsRepository = userSelectableAccountsRepository;
            _mergedUsersRepository = mergedUsersRepository;
            _scanFlowsRepository = scanFlowsRepository;
            _scanFlowMembersRepository = scanFlowMembersRepository;
            _serverParametersRepository = serverParametersRepository;
            _scanFlowBatchesRepository = scanFlowBatchesRepository;
            _scanFlowFilesRepository = scanFlowFilesRepository;
            _scanFlowDevicesRepository = scanFlowDevicesRepository;
            _saveTonerRulesRepository = saveTonerRulesRepository;
            // The parameter has the same name as the field and hides it inside the constructor, so
            // `this.` is required. Without it the parameter would be assigned to itself and the
            // field would stay null, leaving every unit's _360SyncExecutionsInfo null.
            this._360SyncExecutionsInfoRepository = _360SyncExecutionsInfoRepository;
            _saveTonerRulePrinterMembersRepository = saveTonerRulePrinterMembersRepository;
            _saveTonerRuleManufacturerFilterMembersRepository = saveTonerRuleManufacturerFilterMembersRepository;
            _userDomainRulesRepository = userDomainRulesRepository;
            _scanFlowFtpSettingsRepository = scanFlowFtpSettingsRepository;
            _scanFlowSharePointSettingsRepository = scanFlowSharePointSettingsRepository;
        }

        /// <summary>
        /// Each unit of work joins a Host 360 context scope already open on the caller, so nested
        /// units of work share one context and its pending changes.
        /// </summary>
        public IHost360UnitOfWork Create()
        {
            // Each call gets a new scope object from the scope factory but passes the same
            // repository instances, so two units created one after another share all their
            // repositories. Arguments are positional and must follow the Host360UnitOfWork
            // constructor. After _360SyncExecutionsInfoRepository come batches, files, the three
            // save-toner repositories, user domain rules, scan flow devices, FTP settings and
            // SharePoint settings. The returned unit owns its scope and disposes it in Dispose, so
            // the caller should dispose every unit it creates.
            return new Host360UnitOfWork(
                _dbContextScopeFactory.Create(DbContextScopeOption.JoinExisting),
                _printersRepository,
                _quotasRepository,
                _parametersRepository,
                _debitsRepository,
                _printerSharedNamesRepository,
                _userDomainsRepository,
                _accountsRepository,
                _usersRepository,
                _physicalIdentifiersRepository,
                _userGroupsRepository,
                _printerCostGroupsRepository,
                _printApplicationsRepository,
                _disablePrinterAccountingRulesRepository,
                _policiesRepository,
                _policyMembersRepository,
                _userSelectableAccountsRepository,
                _mergedUsersRepository,
                _scanFlowsRepository,
                _scanFlowMembersRepository,
                _serverParametersRepository,
                _360SyncExecutionsInfoRepository,
                _scanFlowBatchesRepository,
                _scanFlowFilesRepository,
                _saveTonerRulesRepository,
                _saveTonerRulePrinterMembersRepository,
                _saveTonerRuleManufacturerFilterMembersRepository,
                _userDomainRulesRepository,
                _scanFlowDevicesRepository,
                _scanFlowFtpSettingsRepository,
                _scanFlowSharePointSettingsRepository);
        }
    }
}
