/*
 * Brings the locally stored server settings in line with the settings published by portal 360. It
 * fetches the server copy with a token from the identity service and reads the local copy through
 * IServerSettingsService. It writes the server copy only when IsEqual reports a difference, so an
 * unchanged portal causes no write. Start and finish are logged both to the Sync logger in
 * Portuguese and to the agent SDK in English.
 */
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class ServerSettingsSyncService : IServerSettingsSyncService
    {
        private readonly IServerSettingsService _serverSettingsService;
        private readonly IServerSettingsApiService _serverSettingsApiService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;

        private readonly Logger _logger;

        public ServerSettingsSyncService(IServerSettingsService serverSettingsService,
                                         IServerSettingsApiService serverSettingsApiService,
                                         IIdentityService identityService,
                                         IAgentsSdkManager agentSdkManager)
        {
            _serverSettingsService = serverSettingsService;
            _serverSettingsApiService = serverSettingsApiService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Sync);
        }

        /// <summary>
        /// Marks ServerSettings as the current step on syncInfo, then delegates to the
        /// parameterless overload.
        /// </summary>
        public void SynchronizeSettings(_360SyncExecutionInfo syncInfo)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.ServerSettings);
            SynchronizeSettings();
        }

        public void SynchronizeSettings()
        {
            _agentSdkManager.LogInformation("Starting synchronization of portal 360 settings.");
            _logger.Info("Iniciando sincronia de configurações do portal 360.");

            _logger.Info("Buscando configurações no servidor.");
            // The token is requested on every run and passed straight to the API call below.
            var token = _identityService.GetToken();
            var serverSettingsOnServer = _serverSettingsApiService.GetServerSettings(token);

            _logger.Info("Buscando configurações no banco de dados.");
            var serverSettingsOnDb = _serverSettingsService.RetrieveServerSettings();

            // True when the two copies differ according to IsEqual. The flag is logged either way,
            // so a run that writes nothing is still visible in the log.
            var shouldUpdateSettingsOnDb = !serverSettingsOnServer.IsEqual(serverSettingsOnDb);

            _logger.InfoFormat("shouldUpdateSettingsOnDb: {0}", shouldUpdateSettingsOnDb);

            if (shouldUpdateSettingsOnDb)
            {
                _logger.Info("Atualizando configurações no banco de dados.");
                // The whole server object is saved in one call; nothing is merged field by field
                // here.
                _serverSettingsService.SaveServerSettings(serverSettingsOnServer);
            }

            _agentSdkManager.LogInformation("Sync of portal 360 settings successfully performed.");
            _logger.Info("Sincronia de configurações do portal 360 realizado com sucesso.");
        }
    }
}
