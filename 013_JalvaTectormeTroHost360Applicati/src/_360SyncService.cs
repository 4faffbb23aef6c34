/*
 * Coordinates a full sync with the 360 portal and keeps the state used to schedule it.
 * Sync360Objects fetches the API version, syncs server settings first and reads them back, then
 * runs each module sync in a fixed order, passing syncInfo to all of them and the API version to
 * the user-domain, domain-rule and scan-flow syncs. Flags in those settings decide whether
 * selectable accounts, policies, scan flows and save-toner rules are synced; for selectable
 * accounts and policies a disabled flag clears the local data instead. The other methods read and
 * save the last execution record, read and write the SyncIntervalMinutes parameter, decide whether
 * a scheduled run is due, reset the local database, probe the sync-host API, and switch off toner
 * saving in stored settings.
 */
using System;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;

namespace JalvaTec.tormeTro.Host._360.Application.Sync {
    public class _360SyncService : I360SyncService
    {
        /// <summary>
        /// Uses the Tray log type; most messages are also sent in English to the agent SDK manager.
        /// </summary>
        private readonly Logger _logger;
        private readonly string _enterpriseKey;
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IServerSettingsSyncService _serverSettingsSyncService;
        private readonly IServerSettingsService _serverSettingsService;
        private readonly IServerParametersSyncService _serverParametersSyncService;
        private readonly IAccountsSyncService _accountsSyncService;
        private readonly IUsersSyncService _usersSyncService;
        private readonly IMergedUsersSyncService _mergedUsersSyncService;
        private readonly IUserGroupsSyncService _userGroupsSyncService;
        private readonly IUserDomainsSyncService _userDomainsSyncService;
        private readonly IUserSelectableAccountsSyncService _selectableAccountsSyncService;
        private readonly IPrintersSyncService _printersSyncService;
        private readonly IPrinterCostGroupsSyncService _printerCostGroupsSyncService;
        private readonly IDisablePrinterAccountingRulesSyncService _disablePrinterAccountingRulesSyncService;
        private readonly IPrintApplicationsSyncService _printApplicationsSyncService;
        private readonly IPoliciesSyncService _policiesSyncService;
        private readonly IScanFlowsSyncService _scanFlowsSyncService;
        private readonly ISaveTonerRulesSyncService _saveTonerRulesSyncService;
        private readonly ISaveTonerRulePrinterMembersSyncService _saveTonerRulePrinterMembersSyncService;
        private readonly ISaveTonerRuleManufacturerFilterMembersSyncService _saveTonerRuleManufacturerFilterMembersSyncService;
        private readonly IUserDomainRulesSyncService _userDomainRulesSyncService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;
        public _360SyncService(string enterpriseKey,
            IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
            IServerSettingsSyncService serverSettingsSyncService,
            IServerSettingsService serverSettingsService,
            IServerParametersSyncService serverParametersSyncService,
            IAccountsSyncService accountsSyncService,
            IUserDomainsSyncService userDomainsSyncService,
            IUsersSyncService usersSyncService,
            IMergedUsersSyncService mergedUsersSyncService,
            IUserGroupsSyncService userGroupsSyncService,
            IUserSelectableAccountsSyncService selectableAccountsSyncService,
            IPrintersSyncService printersSyncService,
            IPrinterCostGroupsSyncService printerCostGroupsSyncService,
            IDisablePrinterAccountingRulesSyncService disablePrinterAccountingRulesSyncService,
            IPrintApplicationsSyncService printApplicationsSyncService,
            IPoliciesSyncService policiesSyncService,
            IScanFlowsSyncService scanFlowsSyncService,
            ISaveTonerRulesSyncService saveTonerRulesSyncService,
            ISaveTonerRulePrinterMembersSyncService saveTonerRulePrinterMembersSyncService,
            ISaveTonerRuleManufacturerFilterMembersSyncService saveTonerRuleManufacturerFilterMembersSyncService,
            IUserDomainRulesSyncService userDomainRulesSyncService,
            IIdentityService identityService,
            IAgentsSdkManager agentSdkManager)
        {
            _enterpriseKey = enterpriseKey;
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _serverSettingsSyncService = serverSettingsSyncService;
            _serverSettingsService = serverSettingsService;
            _serverParametersSyncService = serverParametersSyncService;
            _accountsSyncService = accountsSyncService;
            _usersSyncService = usersSyncService;
            _mergedUsersSyncService = mergedUsersSyncService;
            _userGroupsSyncService = userGroupsSyncService;
            _userDomainsSyncService = userDomainsSyncService;
            _selectableAccountsSyncService = selectableAccountsSyncService;
            _printersSyncService = printersSyncService;
            _printerCostGroupsSyncService = printerCostGroupsSyncService;
            _disablePrinterAccountingRulesSyncService = disablePrinterAccountingRulesSyncService;
            _printApplicationsSyncService = printApplicationsSyncService;
            _policiesSyncService = policiesSyncService;
            _scanFlowsSyncService = scanFlowsSyncService;
            _saveTonerRulesSyncService = saveTonerRulesSyncService;
            _saveTonerRulePrinterMembersSyncService = saveTonerRulePrinterMembersSyncService;
            _saveTonerRuleManufacturerFilterMembersSyncService = saveTonerRuleManufacturerFilterMembersSyncService;
            _userDomainRulesSyncService = userDomainRulesSyncService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;

            _logger = Logger.GetLogger(LogType.Tray);
        }

        /// <summary>
        /// Returns the settings snapshot taken right after the settings sync, so the caller gets
        /// the same flags that decided which optional modules ran.
        /// </summary>
        public ServerSettings Sync360Objects(_360SyncExecutionInfo syncInfo)
        {
            _agentSdkManager.LogInformation("Synchronizing objects from 360.");
            _logger.Info("Buscando versões da api do sync-host no portal360");

            // Fetched once per run and handed to the syncs that take a version argument, so they
            // all see the same value.
            var _360ApiVersion = _identityService.GetApiVersion();

            _logger.Info($"Versões da api do sync-host no portal360: {_360ApiVersion}");

            _logger.Info("Sincronizando objetos do 360.");

            // Settings are synced before they are retrieved, and every flag checked below comes
            // from this single retrieval; they are not re-read between steps.
            _serverSettingsSyncService.SynchronizeSettings(syncInfo);
            var serverSettings = _serverSettingsService.RetrieveServerSettings();
            _serverParametersSyncService.SynchronizeServerParameters(syncInfo);
            // There is no try/catch here, so an exception from any module sync stops the run and
            // no later module in this order is synced.
            _accountsSyncService.SynchronizeAccounts(syncInfo);
            _userDomainsSyncService.SynchronizeUserDomains(syncInfo, _360ApiVersion);
            _userDomainRulesSyncService.SynchronizeUserDomainRules(syncInfo, _360ApiVersion);
            _usersSyncService.SynchronizeUsers(syncInfo);
            _mergedUsersSyncService.SynchronizeMergedUsers(syncInfo);
            _userGroupsSyncService.SynchronizeUserGroups(syncInfo);
            // When selectable accounts are disabled, RemoveAll clears the local data instead of
            // leaving copies from an earlier sync.
            if (serverSettings.SelectableAccountsSettings.Enabled)
            {
                _selectableAccountsSyncService.SynchronizeUserSelectableAccounts(syncInfo);
            }
            else
            {
                _logger.Debug("Sincronia de contas selecionáveis desabilitada.");
                _selectableAccountsSyncService.RemoveAll();
            }
            _printerCostGroupsSyncService.SynchronizePrinterCostGroups(syncInfo);
            _printersSyncService.DownloadPrinters(syncInfo);
            _disablePrinterAccountingRulesSyncService.SynchronizeDisablePrinterAccountingRules(syncInfo);
            _printApplicationsSyncService.SynchronizePrintApplications(syncInfo);
            // Policies and their members are synced in that order. As with selectable accounts, a
            // disabled flag removes all local policies.
            if (serverSettings.PoliciesEnabled)
            {
                _policiesSyncService.SynchronizePolicies(syncInfo);
                _policiesSyncService.SynchronizePolicyMembers(syncInfo);
            }
            else
            {
                _logger.Debug("Sincronia de políticas desabilitada.");
                _policiesSyncService.RemoveAll();
            }
            // Scan flows and save-toner rules have no else branch, so turning them off leaves
            // whatever was synced earlier untouched.
            if (serverSettings.ScanToFlowEnabled)
            {
                _scanFlowsSyncService.SynchronizeScanFlowFtpSettings(syncInfo, _360ApiVersion);
                _scanFlowsSyncService.SynchronizeScanFlowSharePointSettings(syncInfo, _360ApiVersion);
                // These five calls run in a fixed order (FTP settings, SharePoint settings,
                // license devices, flows, flow members), each with the same API version.
                _scanFlowsSyncService.SynchronizeLicenseDevices(syncInfo, _360ApiVersion);
                _scanFlowsSyncService.SynchronizeFlows(syncInfo, _360ApiVersion);
                _scanFlowsSyncService.SynchronizeFlowMembers(syncInfo, _360ApiVersion);
            }
            if (serverSettings.SaveTonerSettings.Enabled)
            {
                // Rules are synced before both kinds of rule member.
                _saveTonerRulesSyncService.SyncRules(syncInfo);
                _saveTonerRulePrinterMembersSyncService.SyncMembers(syncInfo);
                _saveTonerRuleManufacturerFilterMembersSyncService.SyncMembers(syncInfo);
            }

            _agentSdkManager.LogInformation("Synchronization  of objects from 360 completed.");
            _logger.Info("Sincronia dos objetos do 360 finalizada.");

            return serverSettings;
        }

        public _360SyncExecutionInfo GetLastSyncExecutionInfo()
        {
            _logger.Info("Buscando informações da última execução de sincronia.");
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                // The unit of work is disposed when the method returns, after the record has been
                // read.
                return uow._360SyncExecutionsInfo.GetLastSyncExecutionInfo();
            }
        }

        public void SaveSyncExecutionInfo(_360SyncExecutionInfo syncInfo)
        {
            _logger.Info("Salvando informações da última execução de sincronia. Status: " + syncInfo.Status);
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                // Commit is called explicitly after the save, inside the same unit of work.
                uow._360SyncExecutionsInfo.SaveSyncExecutionInfo(syncInfo);
                uow.Commit();
            }
        }

        /// <summary>
        /// Returns true when no execution has been recorded yet, or when the last run's end time
        /// plus the interval has passed. For example, a run that ended at 10:00 with a 30-minute
        /// interval is due at 10:30 or later.
        /// </summary>
        public bool IsItTimeToSync()
        {
            _logger.Debug("Verificando se é hora de executar sincronia agendada.");
            int syncInterval = 0;
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                // The interval is parsed before the last run is checked, so a bad stored value
                // throws even on the first run.
                syncInterval = int.Parse(uow.Parameters.Retrieve(ParameterType.SyncIntervalMinutes).ParameterValue);
            }

            // Opens a second unit of work through GetLastSyncExecutionInfo; the first has already
            // been disposed.
            var lastSyncInfo = GetLastSyncExecutionInfo();
            if (lastSyncInfo == null)
            {
                return true;
            }

            // Compared against DateTime.Now, local time. An interval of 0 makes any run whose end
            // time is not in the future count as due.
            return lastSyncInfo.FinalDateTime.AddMinutes(syncInterval) <= DateTime.Now;
        }

        public int GetSyncInterval()
        {
            _logger.Debug("Buscando intervalo de sincronia com 360 no banco de dados.");
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                // Same parameter as IsItTimeToSync reads; int.Parse throws on a non-numeric value.
                return int.Parse(uow.Parameters.Retrieve(ParameterType.SyncIntervalMinutes).ParameterValue);
            }
        }

        /// <summary>
        /// The value is stored without any range check, so zero or negative minutes are saved as
        /// given and read back by IsItTimeToSync.
        /// </summary>
        public void SetSyncInterval(int intervalMinutes)
        {
            _logger.Debug("Salvando configuração de novo intervalo de sincronia com 360 no banco de dados.");
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                var intervalParameter = uow.Parameters.Retrieve(ParameterType.SyncIntervalMinutes);
                intervalParameter.ParameterValue = intervalMinutes.ToString();
                uow.Parameters.Save(intervalParameter);
                uow.Commit();
            }
        }

        public void ResetCache(bool restoration = false)
        {
            // Both log entries are written before CleanDb runs, so the reset attempt is recorded
            // even if it throws.
            _logger.Info("Restaurando banco de dados ao seu estado inicial.");
            _agentSdkManager.LogInformation("Restoring database to its initial state.");
            // The restoration flag is passed through to CleanDb as given.
            using (var uow = _host360UnitOfWorkFactory.Create())
                uow.CleanDb(restoration);
        }

        /// <summary>
        /// Any exception from IsWorking is turned into false after logging. The local log gets the
        /// full exception, the SDK log only its message, and a fixed error event is raised; a plain
        /// false from IsWorking is returned without logging.
        /// </summary>
        public bool VerifySyncHostApiStatus()
        {
            try
            {
                _logger.Debug("Verificando se a SyncHostApi está funcionando.");
                return _identityService.IsWorking();
            }
            catch (Exception ex)
            {
                _logger.Info("SyncHostApi não está respondendo. Exceção: " + ex);
                _agentSdkManager.LogError("SyncHostApi is not responding. Exception: " + ex.Message);
                _agentSdkManager.EventError("SyncHost", "SyncHostApi is not responding.");
                return false;
            }
        }

        public void DisableSaveTonerModule()
        {
            var settings = _serverSettingsService.RetrieveServerSettings();
            // Saves and logs only when toner saving is currently on, so calling this again when it
            // is already off writes nothing.
            if (settings.SaveTonerSettings.Enabled)
            {
                settings.SaveTonerSettings.Enabled = false;
                _serverSettingsService.SaveServerSettings(settings);
                _agentSdkManager.LogInformation("Toner saving disabled.");
                _logger.Info("Desabilitado a economia de toner.");
            }
        }
    }
}
