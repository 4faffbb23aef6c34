/*
 * Mirrors scan-flow data from the 360 portal into the local database and sends locally recorded
 * license devices back to it. Each public Synchronize method comes in two overloads: one records
 * the current step on a _360SyncExecutionInfo and then calls the other, which does the work. Flows
 * and their FTP and SharePoint settings are synced as full lists (add, update or delete until the
 * local set matches the server), while flow members are synced incrementally from a saved
 * last-sync date. Flows look up their settings among rows already stored locally, so the settings
 * syncs need to run before the flow sync for those links to be filled. Every step logs to a local
 * logger and to the agent SDK, and most steps open their own unit of work from the shared factory.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    /// <summary>
    /// Stateless between calls apart from the injected services: no data is cached across sync
    /// runs, so each call reads fresh state from the server and the database.
    /// </summary>
    public class ScanFlowsSyncService : IScanFlowsSyncService
    {
        private readonly IScanFlowsApiController _scanFlowApiController;
        /// <summary>
        /// Used to open a new unit of work per operation; several methods, including the member
        /// helpers, each create their own instead of sharing one.
        /// </summary>
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly ILastSyncService _lastSyncService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;
        /// <summary>
        /// Local logger that receives the Portuguese messages, while the English messages go to the
        /// agent SDK, so most steps are logged twice.
        /// </summary>
        private readonly Logger _logger;

        /// <summary>
        /// Stores the injected services; the logger is not injected but obtained from the static
        /// Logger for the Service360 log type.
        /// </summary>
        public ScanFlowsSyncService(IScanFlowsApiController scanFlowApiController,
                                    ILastSyncService lastSyncService,
                                    IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
                                    IIdentityService identityService,
                                    IAgentsSdkManager agentSdkManager)
        {
            _scanFlowApiController = scanFlowApiController;
            _lastSyncService = lastSyncService;
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Service360);
        }

        /// <summary>
        /// Marks the ScanFlowLicenseDevices step on syncInfo before the work starts, so a failure
        /// inside the sync is reported under that step.
        /// </summary>
        public void SynchronizeLicenseDevices(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.ScanFlowLicenseDevices);
            SynchronizeLicenseDevices(apiVersion);
        }

        /// <summary>
        /// Pushes locally stored license devices to the portal and then deletes those same rows, so
        /// each device record is sent once.
        /// </summary>
        public void SynchronizeLicenseDevices(ApiVersion apiVersion)
        {
            _agentSdkManager.LogInformation(@"Starting sync of ScanFlowsLicenseDevices with portal 360.");
            _logger.Info(@"Iniciando sincronia de ScanFlowsLicenseDevices com o portal 360.");

            _logger.Info(@"Buscando ScanFlowDevices no banco de dados.");
            // Builds today's date with the time of day stripped, e.g. a call at 14:35 yields that
            // same day at 00:00:00, and passes it as the retrieval filter.
            var today = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
            var scanFlowDevices = _host360UnitOfWorkFactory.Create().ScanFlowDevices.RetrieveAll(today);
            _logger.Info($@"Quantidade de ScanFlowDevices encontradas banco de dados: {scanFlowDevices.Count}.");

            // With no devices found, the token request, the send and the delete are all skipped,
            // and only the completion messages are logged.
            if (scanFlowDevices.Count > 0)
            {
                _logger.Info(@"Enviando ScanFlowDevices para o Portal360.");
                var token = _identityService.GetToken();
                _scanFlowApiController.SendLicenseDevices(token, apiVersion, scanFlowDevices);
                _agentSdkManager.LogInformation($@"Number of ScanFlowDevices sent to server: {scanFlowDevices.Count}.");
                _logger.Info(@"Envio ScanFlowDevices realizado com sucesso.");

                _logger.Info(@"Removendo ScanFlowDevices enviados para o Portal360 do banco de dados.");
                // Deletion comes after the send, so if SendLicenseDevices throws, the rows stay in
                // the database and are picked up again on the next run. Only the list that was
                // sent is deleted, not whatever else may have been stored in the meantime.
                _host360UnitOfWorkFactory.Create().ScanFlowDevices.DeleteBulk(scanFlowDevices);
            }

            _logger.Info(@"Envio de ScanFlowDevices para o portal 360 concluída com sucesso.");
            _agentSdkManager.LogInformation(@"Sync of ScanFlowDevices to portal 360 completed successfully.");
        }

        /// <summary>
        /// Marks the ScanFlows step on syncInfo, then delegates to the overload that does the work.
        /// </summary>
        public void SynchronizeFlows(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.ScanFlows);
            SynchronizeFlows(apiVersion);
        }

        /// <summary>
        /// Makes the local ScanFlows table match the full list returned by the server: server flows
        /// missing locally are added, differing ones are updated, and local flows the server no
        /// longer returns are deleted, all committed together.
        /// </summary>
        public void SynchronizeFlows(ApiVersion apiVersion)
        {
            _agentSdkManager.LogInformation(@"Starting sync of ScanFlows with portal 360.");
            _logger.Info(@"Iniciando sincronia de ScanFlows com o portal 360.");

            _logger.Info(@"Buscando ScanFlows no servidor.");
            var token = _identityService.GetToken();
            // The server returns every flow, not just changes since the last run, which is what
            // lets the leftover local rows be treated as deleted.
            var scanFlowsOnServer = _scanFlowApiController.GetScanFlows(token, apiVersion);
            _logger.Info($@"Quantidade de ScanFlows encontrados no servidor: {scanFlowsOnServer.Count}.");
            _agentSdkManager.LogInformation($@"Number of ScanFlows found on the server: {scanFlowsOnServer.Count}.");

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info(@"Buscando ScanFlows no banco de dados.");
                var scanFlowsOnDB = unitOfWork.ScanFlows.RetrieveAll();
                _logger.Info($@"Quantidade de ScanFlows encontradas banco de dados: {scanFlowsOnDB.Count}.");

                // Both settings tables are loaded once and materialized with ToList, so each flow
                // below is matched in memory instead of by one query per flow.
                var ftpsFromDB = unitOfWork.ScanFlowFtpSettings.RetrieveAll().ToList();
                var sharepointsFromDB = unitOfWork.ScanFlowSharePointSettings.RetrieveAll().ToList();

                foreach (var scanFlowOnServer in scanFlowsOnServer)
                {
                    // Replaces the server's settings object with the locally stored row that has
                    // the same PrimaryKeyDC. Find returns null when no such row exists, so a flow
                    // whose FTP settings are not yet stored locally ends up with none.
                    if (scanFlowOnServer.ScanFlowFtpSettings != null)
                    {
                        _logger.Debug($@"Buscando ScanFlowFtpSettings {scanFlowOnServer.ScanFlowFtpSettings.PrimaryKeyDC} no banco de dados.");
                        scanFlowOnServer.ScanFlowFtpSettings = ftpsFromDB.Find(sf => sf.PrimaryKeyDC == scanFlowOnServer.ScanFlowFtpSettings.PrimaryKeyDC);
                    }
                    // Same remapping for SharePoint settings, with the same null result when the
                    // referenced row is not stored locally.
                    if (scanFlowOnServer.ScanFlowSharePointSettings != null)
                    {
                        _logger.Debug($@"Buscando ScanFlowSharePointSettings {scanFlowOnServer.ScanFlowSharePointSettings.PrimaryKeyDC} no banco de dados.");
                        scanFlowOnServer.ScanFlowSharePointSettings = sharepointsFromDB.Find(ss => ss.PrimaryKeyDC == scanFlowOnServer.ScanFlowSharePointSettings.PrimaryKeyDC);
                    }

                    _logger.Debug($@"Buscando ScanFlow {scanFlowOnServer.PrimaryKeyDC} no banco de dados.");
                    // Matching is by PrimaryKeyDC, the server-side key, not by any local
                    // identifier.
                    var scanFlowOnDB = scanFlowsOnDB.Find(p => p.PrimaryKeyDC == scanFlowOnServer.PrimaryKeyDC);

                    // A new flow is added as the server object itself, already carrying the
                    // remapped local settings from above.
                    if (scanFlowOnDB == null)
                    {
                        _logger.Debug(@"ScanFlow não encontrado, adicionando no banco de dados.");
                        unitOfWork.ScanFlows.Add(scanFlowOnServer);
                    }
                    else if (!scanFlowOnDB.IsEqual(scanFlowOnServer))
                    {
                        _logger.Debug(@"ScanFlow encontrado, atualizando propriedades no banco de dados.");
                        // CopyTo moves the server values onto the tracked local entity. The
                        // settings references are then assigned separately, and steps and XML tags
                        // are handed to Update as separate arguments.
                        scanFlowOnServer.CopyTo(scanFlowOnDB);
                        scanFlowOnDB.ScanFlowFtpSettings = scanFlowOnServer.ScanFlowFtpSettings;
                        scanFlowOnDB.ScanFlowSharePointSettings = scanFlowOnServer.ScanFlowSharePointSettings;

                        unitOfWork.ScanFlows.Update(scanFlowOnDB, scanFlowOnServer.Steps, scanFlowOnServer.Destination.IntegrationBehavior.XMLTags);
                    }

                    // Each matched local flow is taken out of scanFlowsOnDB, so after the loop the
                    // list holds only flows the server no longer has. For a new flow this is
                    // Remove(null), which leaves the list unchanged as long as it holds no null
                    // entries. Example: local keys {1,2,3}, server keys {2,3,4}: 4 is added, 2 and
                    // 3 are compared, and {1} remains to be deleted.
                    scanFlowsOnDB.Remove(scanFlowOnDB);
                }

                _logger.Info($@"Removendo {scanFlowsOnDB.Count} ScanFlows do banco de dados.");
                // The deletes join the adds and updates in the same unit of work, so the single
                // Commit below applies all of them together.
                unitOfWork.ScanFlows.DeleteRange(scanFlowsOnDB);

                unitOfWork.Commit();
            }
            _logger.Info(@"Sincronia de ScanFlows com o portal 360 concluída com sucesso.");
            _agentSdkManager.LogInformation(@"Sync of ScanFlows with portal 360 completed successfully.");
        }

        /// <summary>
        /// Marks the ScanFlowMembers step on syncInfo, then delegates to the overload that does the
        /// work.
        /// </summary>
        public void SynchronizeFlowMembers(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.ScanFlowMembers);
            SynchronizeFlowMembers(apiVersion);
        }

        /// <summary>
        /// Fetches only the member changes made since the stored last-sync date, applies additions
        /// and removals locally, and then advances the stored date to the server's report date.
        /// </summary>
        public void SynchronizeFlowMembers(ApiVersion apiVersion)
        {
            _agentSdkManager.LogInformation(@"Starting synchronization of ScanFlows members with portal 360.");
            _logger.Info(@"Iniciando sincronia de membros de ScanFlows com o portal 360.");

            _logger.Info(@"Buscando parâmetros de configurações de sincronia no banco de dados.");
            // The page size comes from a stored parameter and is read before any server call, so a
            // bad value stops the sync early.
            var scanFlowMembersSyncPageSize = GetScanFlowMembersSyncPageSize();
            var token = _identityService.GetToken();
            var lastSyncDate = _lastSyncService.GetLastSyncDate(ParameterType.ScanFlowMembersLastSyncDate);

            _logger.Info(@"Buscando membros de ScanFlows no servidor.");
            // The report holds full member objects for changed items but only integer keys for
            // removed ones.
            var serverChangesReport = _scanFlowApiController.GetScanFlowMembers(lastSyncDate, scanFlowMembersSyncPageSize, token, apiVersion);
            _logger.Info($@"Quantidade de membros de ScanFlows alterados no servidor: {serverChangesReport.ChangedItems.Count}.");
            _agentSdkManager.LogInformation($@"Number of ScanFlows members changed on the server: {serverChangesReport.ChangedItems.Count}.");
            _logger.Info($@"Quantidade de membros de ScanFlows removidos no servidor: {serverChangesReport.RemovedItems.Count}.");
            _agentSdkManager.LogInformation($@"Number of ScanFlows members removed on the server: {serverChangesReport.RemovedItems.Count}.");
            _logger.Debug(@"ServerChanges ReportDate: " + serverChangesReport.ReportDate.ToString(@"yyyy/MM/dd HH:mm:ss") + @".");

            // The lookups below are loaded up front so that saving and deleting only search
            // in-memory lists. Members and users are narrowed to the keys in the report; flows are
            // loaded in full.
            var scanFlowMembersFromDb = GetScanFlowMembersFromDatabase(serverChangesReport);
            _logger.Info($@"Quantidade de membros de ScanFlows encontrados no banco de dados: {scanFlowMembersFromDb.Count}.");
            var scanFlowsFromDb = GetScanFlowsFromDatabase();
            var usersFromDb = GetUsersFromDatabase(serverChangesReport);
            var userGroupsFromDb = GetUserGroupsFromDatabase(serverChangesReport);

            _logger.Info(@"Persistindo membros de ScanFlows no banco de dados.");
            // Saving runs before deleting. Both search the same scanFlowMembersFromDb list, which
            // was loaded before either step ran.
            SaveScanFlowMembers(serverChangesReport.ChangedItems, scanFlowMembersFromDb, scanFlowsFromDb, usersFromDb, userGroupsFromDb);
            DeleteScanFlowMembers(serverChangesReport.RemovedItems, scanFlowMembersFromDb);
            // The date is stored last, so if any earlier step throws, the date is not advanced and
            // the next run asks the server for the same changes again.
            _lastSyncService.SaveLastSyncDate(ParameterType.ScanFlowMembersLastSyncDate, serverChangesReport.ReportDate);

            _agentSdkManager.LogInformation(@"Sync of ScanFlows members with portal 360 completed successfully.");
            _logger.Info(@"Sincronia de membros de ScanFlows do portal 360 concluída com sucesso.");
        }

        /// <summary>
        /// Marks the ScanFlowFtpSettings step on syncInfo, then delegates to the overload that does
        /// the work.
        /// </summary>
        public void SynchronizeScanFlowFtpSettings(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.ScanFlowFtpSettings);
            SynchronizeScanFlowFtpSettings(apiVersion);
        }

        /// <summary>
        /// Makes the local FTP settings match the server's full list, with the same add, update and
        /// delete-leftovers pattern used for flows, and detaches flows from any settings before
        /// those settings are deleted.
        /// </summary>
        public void SynchronizeScanFlowFtpSettings(ApiVersion apiVersion)
        {
            _agentSdkManager.LogInformation(@"Starting sync of ScanFlowFtpSettings with portal 360.");
            _logger.Info(@"Iniciando sincronia de ScanFlowFtpSettings com o portal 360.");

            var token = _identityService.GetToken();
            _logger.Info(@"Buscando ScanFlowFtpSettings no servidor.");
            var scanFlowFtpSettingsOnServer = _scanFlowApiController.GetScanFlowFtpSettings(token, apiVersion).ToList();
            _logger.Info($@"Quantidade de ScanFlowFtpSettings encontrados no servidor: {scanFlowFtpSettingsOnServer.Count}.");
            _agentSdkManager.LogInformation($@"Number of ScanFlowFtpSettings found on the server: {scanFlowFtpSettingsOnServer.Count}.");

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info(@"Buscando ScanFlowFtpSettings no banco de dados.");
                var scanFlowFtpSettingsOnDB = unitOfWork.ScanFlowFtpSettings.RetrieveAll().ToList();
                _logger.Info($@"Quantidade de ScanFlowFtpSettings encontradas banco de dados: {scanFlowFtpSettingsOnDB.Count}.");

                foreach (var scanFlowFtpSettingOnServer in scanFlowFtpSettingsOnServer)
                {
                    _logger.Debug($@"Buscando ScanFlowFtpSetting {scanFlowFtpSettingOnServer.PrimaryKeyDC} no banco de dados.");
                    var scanFlowFtpSettingOnDB = scanFlowFtpSettingsOnDB.Find(p => p.PrimaryKeyDC == scanFlowFtpSettingOnServer.PrimaryKeyDC);

                    if (scanFlowFtpSettingOnDB == null)
                    {
                        _logger.Debug(@"ScanFlowFtpSetting não encontrado, adicionando no banco de dados.");
                        unitOfWork.ScanFlowFtpSettings.Add(scanFlowFtpSettingOnServer);
                    }
                    else if (!scanFlowFtpSettingOnDB.IsEqual(scanFlowFtpSettingOnServer))
                    {
                        _logger.Debug(@"ScanFlowFtpSetting encontrado, atualizando propriedades no banco de dados.");
                        scanFlowFtpSettingOnServer.CopyTo(scanFlowFtpSettingOnDB);

                        unitOfWork.ScanFlowFtpSettings.Update(scanFlowFtpSettingOnDB);
                    }

                    // Matched rows are removed from the local list, so only settings missing on
                    // the server remain. When nothing matched, Remove(null) leaves the list
                    // unchanged.
                    scanFlowFtpSettingsOnDB.Remove(scanFlowFtpSettingOnDB);
                }

                _logger.Info($@"Removendo {scanFlowFtpSettingsOnDB.Count} ScanFlowFtpSettings do banco de dados.");
                // When nothing is left to delete, the query for flows that reference the leftover
                // settings is skipped entirely.
                if (scanFlowFtpSettingsOnDB.Any())
                {
                    // Flows pointing at settings about to be deleted have their reference cleared
                    // first, so no flow is left pointing at a deleted row. Update receives null
                    // for both steps and XML tags in this path.
                    foreach(var scanFlowsToUpdate in unitOfWork.ScanFlows.RetrieveByFtpSettingsIds(scanFlowFtpSettingsOnDB.Select(ftp => ftp.ScanFlowFtpSettingsID).ToList()))
                    {
                        scanFlowsToUpdate.ScanFlowFtpSettings = null;
                        unitOfWork.ScanFlows.Update(scanFlowsToUpdate, null, null);
                    }

                    unitOfWork.ScanFlowFtpSettings.DeleteRange(scanFlowFtpSettingsOnDB);
                }

                // The detach updates, adds, updates and deletes all go through one unit of work
                // and are committed together.
                unitOfWork.Commit();
            }
            _logger.Info(@"Sincronia de ScanFlowFtpSetting com o portal 360 concluída com sucesso.");
            _agentSdkManager.LogInformation(@"Sync of ScanFlowFtpSetting with portal 360 completed successfully.");
        }

        /// <summary>
        /// Marks the ScanFlowSharePointSettings step on syncInfo, then delegates to the overload
        /// that does the work.
        /// </summary>
        public void SynchronizeScanFlowSharePointSettings(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.ScanFlowSharePointSettings);
            SynchronizeScanFlowSharePointSettings(apiVersion);
        }

        /// <summary>
        /// Same full-list reconciliation as the FTP settings sync, applied to SharePoint settings,
        /// including clearing flow references before deleting leftovers.
        /// </summary>
        public void SynchronizeScanFlowSharePointSettings(ApiVersion apiVersion)
        {
            _agentSdkManager.LogInformation(@"Starting sync of ScanFlowSharePointSettings with portal 360.");
            _logger.Info(@"Iniciando sincronia de ScanFlowSharePointSettings com o portal 360.");

            var token = _identityService.GetToken();
            _logger.Info(@"Buscando ScanFlowSharePointSettings no servidor.");
            var scanFlowSharePointSettingsOnServer = _scanFlowApiController.GetScanFlowSharePointSettings(token, apiVersion).ToList();
            _logger.Info($@"Quantidade de ScanFlowSharePointSettings encontrados no servidor: {scanFlowSharePointSettingsOnServer.Count}.");
            _agentSdkManager.LogInformation($@"Number of ScanFlowSharePointSettings found on the server: {scanFlowSharePointSettingsOnServer.Count}.");

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info(@"Buscando ScanFlowSharePointSettings no banco de dados.");
                var scanFlowSharePointSettingsOnDB = unitOfWork.ScanFlowSharePointSettings.RetrieveAll().ToList();
                _logger.Info($@"Quantidade de ScanFlowSharePointSettings encontradas banco de dados: {scanFlowSharePointSettingsOnDB.Count}.");

                foreach (var scanFlowSharePointSettingOnServer in scanFlowSharePointSettingsOnServer)
                {
                    _logger.Debug($@"Buscando ScanFlowSharePointSetting {scanFlowSharePointSettingOnServer.PrimaryKeyDC} no banco de dados.");
                    var scanFlowSharePointSettingOnDB = scanFlowSharePointSettingsOnDB.Find(p => p.PrimaryKeyDC == scanFlowSharePointSettingOnServer.PrimaryKeyDC);

                    if (scanFlowSharePointSettingOnDB == null)
                    {
                        _logger.Debug(@"ScanFlowSharePointSetting não encontrado, adicionando no banco de dados.");
                        unitOfWork.ScanFlowSharePointSettings.Add(scanFlowSharePointSettingOnServer);
                    }
                    else if (!scanFlowSharePointSettingOnDB.IsEqual(scanFlowSharePointSettingOnServer))
                    {
                        _logger.Debug(@"ScanFlowSharePointSetting encontrado, atualizando propriedades no banco de dados.");
                        scanFlowSharePointSettingOnServer.CopyTo(scanFlowSharePointSettingOnDB);

                        unitOfWork.ScanFlowSharePointSettings.Update(scanFlowSharePointSettingOnDB);
                    }

                    // Leaves in the local list only SharePoint settings that the server did not
                    // return.
                    scanFlowSharePointSettingsOnDB.Remove(scanFlowSharePointSettingOnDB);
                }

                _logger.Info($@"Removendo {scanFlowSharePointSettingsOnDB.Count} ScanFlowSharePointSettings do banco de dados.");
                if (scanFlowSharePointSettingsOnDB.Any())
                {
                    // Flows linked to a SharePoint setting that is about to be deleted lose that
                    // link first, again with null steps and tags passed to Update.
                    foreach (var scanFlowsToUpdate in unitOfWork.ScanFlows.RetrieveBySharePointSettingsIds(scanFlowSharePointSettingsOnDB.Select(sp => sp.ScanFlowSharePointSettingsID).ToList()))
                    {
                        scanFlowsToUpdate.ScanFlowSharePointSettings = null;
                        unitOfWork.ScanFlows.Update(scanFlowsToUpdate, null, null);
                    }

                    unitOfWork.ScanFlowSharePointSettings.DeleteRange(scanFlowSharePointSettingsOnDB);
                }

                unitOfWork.Commit();
            }
            _logger.Info(@"Sincronia de ScanFlowSharePointSettings com o portal 360 concluída com sucesso.");
            _agentSdkManager.LogInformation(@"Sync of ScanFlowSharePointSettings with portal 360 completed successfully.");
        }

        /// <summary>
        /// Clears every scan-flow table.
        /// </summary>
        public void RemoveAll()
        {
            _logger.Info(@"Removendo todos os ScanFlows e entidades derivadas do banco de dados.");
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                // The order is members, then flows, then settings: members reference flows and
                // flows reference settings, so dependents are removed before the rows they point
                // to.
                unitOfWork.ScanFlowMembers.DeleteAll();
                unitOfWork.ScanFlows.DeleteAll();
                unitOfWork.ScanFlowFtpSettings.DeleteAll();
                unitOfWork.ScanFlowSharePointSettings.DeleteAll();
            }
            _logger.Info(@"Remoção concluída com sucesso.");
        }

        /// <summary>
        /// Reads the stored members page size. A stored value that is not an integer makes
        /// int.Parse throw, which aborts the members sync before any server call.
        /// </summary>
        private int GetScanFlowMembersSyncPageSize()
        {
            _logger.Debug(@"Buscando tamanho da página da chamada de sincronia de membros de ScanFlows no banco de dados.");
            var retryingScenarioPageSize = 0;
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug(@"Conexão com o banco de dados instanciada com sucesso.");
                retryingScenarioPageSize = int.Parse(unitOfWork.Parameters.Retrieve(ParameterType.ScanFlowMembersSyncPageSize).ParameterValue);
                _logger.DebugFormat(@"Tamanho da página: {0}.", retryingScenarioPageSize);
            }

            return retryingScenarioPageSize;
        }

        /// <summary>
        /// Loads only the local members whose keys appear in the report, either as changed or as
        /// removed. Example: changed keys [5,7] and removed keys [7,9] give the query [5,7,9] after
        /// Distinct.
        /// </summary>
        private List<ScanFlowMember> GetScanFlowMembersFromDatabase(ServerChangesReport<ScanFlowMember, int> serverChangesReport)
        {
            _logger.Info(@"Buscando membros de ScanFlows no banco de dados.");
            var scanFlowMemberPrimaryKeys = new List<int>();
            scanFlowMemberPrimaryKeys.AddRange(serverChangesReport.ChangedItems.Select(pm => pm.PrimaryKeyDC));
            scanFlowMemberPrimaryKeys.AddRange(serverChangesReport.RemovedItems);

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                // ToList runs inside the using block, so the query is fully read before the unit
                // of work is disposed.
                return unitOfWork.ScanFlowMembers.RetrieveManyByPrimaryKeyDC(scanFlowMemberPrimaryKeys.Distinct().ToList()).ToList();
            }
        }   

        /// <summary>
        /// Loads every local flow, because any changed member may point at any flow.
        /// </summary>
        private List<ScanFlow> GetScanFlowsFromDatabase()
        {
            _logger.Info(@"Buscando ScanFlows no banco de dados.");
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return unitOfWork.ScanFlows.RetrieveAll();
            }
        }

        /// <summary>
        /// Collects the user keys of changed members that are UserScanFlowMember and loads only
        /// those users, without physical identifiers or selectable accounts.
        /// </summary>
        private List<Domain.UsersModule.User> GetUsersFromDatabase(ServerChangesReport<ScanFlowMember, int> serverChangesReport)
        {
            _logger.Info(@"Buscando usuários no banco de dados.");
            var userPrimarykeys = new List<int>();
            userPrimarykeys.AddRange(serverChangesReport.ChangedItems.Where(u => u is UserScanFlowMember).Cast<UserScanFlowMember>().Select(u => u.User.PrimaryKeyDC));
            userPrimarykeys.AddRange(serverChangesReport.RemovedItems.Where(u => false).Cast<UserScanFlowMember>().Select(u => u.User.PrimaryKeyDC));

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return unitOfWork.Users.RetrieveManyByPrimaryKeyDC(userPrimarykeys.Distinct().ToList(), includePhysicalIdentifiers: false, includeSelectableAccounts: false).ToList();
            }
        }

        /// <summary>
        /// Collects the user-group keys of changed members that are UserGroupScanFlowMember and
        /// loads only those groups.
        /// </summary>
        private List<UserGroup> GetUserGroupsFromDatabase(ServerChangesReport<ScanFlowMember, int> serverChangesReport)
        {
            _logger.Info(@"Buscando grupos de usuário no banco de dados.");
            var userGroupPrimarykeys = new List<int>();
            userGroupPrimarykeys.AddRange(serverChangesReport.ChangedItems.Where(ug => ug is UserGroupScanFlowMember).Cast<UserGroupScanFlowMember>().Select(ug => ug.UserGroup.PrimaryKeyDC));
            userGroupPrimarykeys.AddRange(serverChangesReport.RemovedItems.Where(ug => false).Cast<UserGroupScanFlowMember>().Select(ug => ug.UserGroup.PrimaryKeyDC));

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return unitOfWork.UserGroups.RetrieveManyByPrimaryKeyDC(userGroupPrimarykeys.Distinct().ToList()).ToList();
            }
        }

        /// <summary>
        /// Adds only changed members whose PrimaryKeyDC is not already stored locally; a member
        /// that already exists is left as it is. New members are collected first and written in one
        /// bulk call.
        /// </summary>
        private void SaveScanFlowMembers(List<ScanFlowMember> changedItems, List<ScanFlowMember> scanFlowMembersFromDb, List<ScanFlow> scanFlowsFromDb, List<Domain.UsersModule.User> usersFromDb, List<UserGroup> userGroupsFromDb)
        {
            _logger.Info($@"Persistindo {changedItems.Count} membros de ScanFlows no banco de dados.");
            var scanFlowMembersToAdd = new List<ScanFlowMember>();

            foreach (var scanFlowMember in changedItems)
            {
                if (scanFlowMembersFromDb.Find(pm => pm.PrimaryKeyDC.Equals(scanFlowMember.PrimaryKeyDC)) == null)
                {
                    _logger.Debug($@"Adicionando membro: {scanFlowMember.PrimaryKeyDC}.");
                    // Before a new member is stored, its flow and its user or user group are
                    // swapped for the locally loaded entities.
                    var scanFlowMemberWithDependencies = GetScanFlowMemberWithDependencies(scanFlowMember, scanFlowsFromDb, usersFromDb, userGroupsFromDb);
                    scanFlowMembersToAdd.Add(scanFlowMemberWithDependencies);
                }
            }

            _logger.Info($@"Membros de ScanFlows para adicionar: {scanFlowMembersToAdd.Count}.");
            // With nothing new to add, no unit of work is opened.
            if (scanFlowMembersToAdd.Any())
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    // The bulk add runs in its own unit of work, separate from the ones used to
                    // load the lookups.
                    unitOfWork.ScanFlowMembers.AddBulk(scanFlowMembersToAdd);
                }
            }
        }
        
        /// <summary>
        /// Replaces a member's references with local entities matched by PrimaryKeyDC and returns
        /// the same object, now changed in place. Any reference not found in the lists becomes
        /// null.
        /// </summary>
        private ScanFlowMember GetScanFlowMemberWithDependencies(ScanFlowMember scanFlowMember, List<ScanFlow> scanFlowsFromDb, List<Domain.UsersModule.User> usersFromDb, List<UserGroup> userGroupsFromDb)
        {
            // The flow is matched through the member's ScanFlowPrimarykeyDC, not through a
            // ScanFlow object sent by the server.
            scanFlowMember.ScanFlow = scanFlowsFromDb.Find(p => p.PrimaryKeyDC.Equals(scanFlowMember.ScanFlowPrimarykeyDC));
            if (scanFlowMember is UserScanFlowMember)
            {
                var userScanFlowMember = scanFlowMember as UserScanFlowMember;
                // The incoming User object supplies the key used to find the local user, and is
                // then replaced by that local user.
                userScanFlowMember.User = usersFromDb.Find(u => u.PrimaryKeyDC.Equals(userScanFlowMember.User.PrimaryKeyDC));
            }
            else if (scanFlowMember is UserGroupScanFlowMember)
            {
                var userGroupScanFlowMember = scanFlowMember as UserGroupScanFlowMember;
                // Same replacement for user-group members, keyed on the incoming UserGroup's
                // PrimaryKeyDC.
                userGroupScanFlowMember.UserGroup = userGroupsFromDb.Find(ug => ug.PrimaryKeyDC.Equals(userGroupScanFlowMember.UserGroup.PrimaryKeyDC));
            }

            return scanFlowMember;
        }

        /// <summary>
        /// Turns the removed keys into locally stored members and deletes them in one bulk call.
        /// Keys with no local member are skipped silently.
        /// </summary>
        private void DeleteScanFlowMembers(List<int> removedItems, List<ScanFlowMember> scanFlowMembersFromDb)
        {
            _logger.Info($@"Removendo {removedItems.Count} membros de ScanFlows do banco de dados.");
            var scanFlowMembersToRemove = new List<ScanFlowMember>();

            foreach (var scanFlowMemberPrimaryKeyDCToRemove in removedItems)
            {
                // A removed key can match only members loaded earlier into scanFlowMembersFromDb,
                // which covered every key in the report.
                var scanFlowMemberToRemove = scanFlowMembersFromDb.Find(pm => pm.PrimaryKeyDC.Equals(scanFlowMemberPrimaryKeyDCToRemove));
                if (scanFlowMemberToRemove != null)
                {
                    _logger.Debug($@"Removendo membro: {scanFlowMemberToRemove.PrimaryKeyDC}.");
                    scanFlowMembersToRemove.Add(scanFlowMemberToRemove);
                }
            }

            _logger.Info($@"Membros de ScanFlow para remover: {scanFlowMembersToRemove.Count}.");
            // With nothing to remove, no unit of work is opened.
            if (scanFlowMembersToRemove.Any())
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    unitOfWork.ScanFlowMembers.DeleteBulk(scanFlowMembersToRemove);
                }
            }
        }
    }
}
