/*
 * Replaces the locally stored server parameters with the list fetched from portal 360, then
 * increments a numeric control ID kept among the general parameters. The fetch uses a token from
 * the identity service and finishes before any unit of work is opened, so a failing request leaves
 * the stored rows untouched. The wipe-and-reload and the control ID increment run one after the
 * other, each in its own unit of work.
 */
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class ServerParametersSyncService : IServerParametersSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IServerParametersApiService _serverParametersApiService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;

        /// <summary>
        /// Logger for the Sync log type. The Portuguese messages go here, while _agentSdkManager
        /// receives the English equivalents.
        /// </summary>
        private readonly Logger _logger;

        public ServerParametersSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
                                           IServerParametersApiService serverParametersApiService,
                                           IIdentityService identityService,
                                           IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _serverParametersApiService = serverParametersApiService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Sync);
        }

        /// <summary>
        /// Marks ServerParameters as the current step on syncInfo, then runs the same sync as the
        /// parameterless overload.
        /// </summary>
        public void SynchronizeServerParameters(_360SyncExecutionInfo syncInfo)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.ServerParameters);
            SynchronizeServerParameters();
        }

        public void SynchronizeServerParameters()
        {
            _agentSdkManager.LogInformation("Starting sync of server parameters with portal 360.");
            _logger.Info("Iniciando sincronia de parâmetros do servidor com o portal 360.");

            _logger.Info("Buscando parâmetros do servidor no portal 360.");
            var token = _identityService.GetToken();
            // The count logged below is taken from this list as returned, before anything is
            // written locally.
            var serverParametersOnServer = _serverParametersApiService.GetServerParameters(token);
            _logger.InfoFormat($"Parâmetros de servidor encontrados {serverParametersOnServer.Count}.");
            _agentSdkManager.LogInformation($"Server parameters found {serverParametersOnServer.Count}.");

            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info("Removendo parâmetros do servidor existentes no banco de dados.");
                // Every existing row is removed first, so parameters dropped on the portal also
                // disappear locally. The fetched list is then inserted as is, with no per-item
                // comparison.
                uow.ServerParameters.DeleteAll();

                _logger.Info("Adicionando parâmetros do servidor ao banco de dados.");
                uow.ServerParameters.AddBulk(serverParametersOnServer);
            }

            _logger.Info("Atualizando ID de controle de parâmetros do servidor no banco de dados.");
            // Runs after the reload block has been disposed, in a separate unit of work, so the
            // new control ID is written after the replaced data.
            UpdateServerParametersControlId();

            _agentSdkManager.LogInformation("Sync process of server parameters successfully performed.");
            _logger.Info("Processo de sincronia de parâmetros do servidor realizado com sucesso.");
        }

        /// <summary>
        /// Reads the CacheServerParametersControlID parameter, adds one to its integer value,
        /// stores the result back as text, and commits in the same unit of work.
        /// </summary>
        private void UpdateServerParametersControlId()
        {
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Buscando ID da sincronia de parâmetros do servidor.");
                var parameterInstanceId = uow.Parameters.Retrieve(ParameterType.CacheServerParametersControlID);
                // Example: a stored value of "41" becomes 42 and is written back as "42". A value
                // that is not an integer makes int.Parse throw before anything is saved. In C#'s
                // default unchecked context, int.MaxValue plus one wraps to int.MinValue.
                var newParameterInstanceId = int.Parse(parameterInstanceId.ParameterValue) + 1;
                parameterInstanceId.ParameterValue = $"{newParameterInstanceId}";
                uow.Parameters.Save(parameterInstanceId);
                uow.Commit();
                _logger.DebugFormat("Novo ID da sincronia de parâmetros do servidor: {0}.",
                                     newParameterInstanceId);
            }
        }
    }
}
