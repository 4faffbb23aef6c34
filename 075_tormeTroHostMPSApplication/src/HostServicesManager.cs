/*
 * Keeps a fixed list of host services switched on or off according to whether the data center says
 * the host should be disabled. ValidateHostServices acts only when the server is not Local and the
 * status API reports version 5 or higher. It then reads the host key from Settings and asks the
 * validation service for the host's disabled information. If the host should be disabled, it stops
 * and disables each enabled service. Otherwise it enables and starts each disabled one. Any
 * failure is logged and rethrown as one wrapped exception type.
 */
using tormeTro.Host.Infra.Services.Manager.Interfaces;
using tormeTro.Host.MPS.Application.Interfaces;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using System;

namespace tormeTro.Host.MPS.Application
{
    public class HostServicesManager : IHostServicesManager
    {
        private readonly IValidationDataCenterService _validationDataCenterService;
        private readonly IServicesManager _serviceManager;
        private readonly StatusApi _statusApi;
        private readonly Logger _logger;
        /// <summary>
        /// Both loops walk this array in order, so a name added here is covered by both the enable
        /// path and the disable path.
        /// </summary>
        private readonly string[] hostServices = new string[] {
            "tormeTro.Host.ApiService",
            "tormeTro.Host",
            "tormeTro.Host.AuthenticatorHelper",
            "tormeTro.Host.Cache.Policies",
            "tormeTro.Host.Cache.Sync",
            "tormeTro.Host.Cache.Polices.NancyService",
            "tormeTro.Host.PrintersMonitor",
            "tormeTro.LiveUpdate.Host"
        };

        /// <summary>
        /// The dependencies are stored as given, and the logger for the Host log type is fetched
        /// once here.
        /// </summary>
        public HostServicesManager(IValidationDataCenterService validationDataCenterService, IServicesManager serviceManager, StatusApi statusApi)
        {
            _validationDataCenterService = validationDataCenterService;
            _statusApi = statusApi;
            _serviceManager = serviceManager;
            _logger = Logger.GetLogger(LogType.Host);
        }

        public void ValidateHostServices()
        {
            try
            {
                _logger.Info("Ininiando verificação do Status do Host no MPS");

                // Because && short-circuits, GetVersion is never called on a Local server. If
                // either condition fails, the method returns without touching any service.
                if (Settings.ServerType != JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local &&
                    _statusApi.GetVersion() >= 5)
                {
                    _logger.Info("Versão da API do MPS compatível com a validação");
                    _logger.Info("Buscando a HostKey do tormetro Host");
                    string hostKey = Settings.MPSHostKey;
                    // A null, empty or whitespace key skips the check silently and leaves every
                    // service as it is.
                    if (!string.IsNullOrWhiteSpace(hostKey))
                    {
                        _logger.InfoFormat("HostKey encontrada: {0}", hostKey);
                        _logger.Info("Verificando se o Host foi desabiltiado no MPS");
                        HostDisabledInformation hostDisabledInformation = _validationDataCenterService.GetHostDisabledInformation(hostKey);

                        // The branch follows ShouldDisableHostServices, not IsDisabled. A host
                        // marked disabled can still reach the enable path, which the else branch
                        // logs separately.
                        if (hostDisabledInformation.ShouldDisableHostServices())
                        {
                            _logger.InfoFormat("Host foi desabilitado na data {0}. Iniciando verificação para desativar os serviços.", hostDisabledInformation.DisabledDate.ToShortDateString());
                            DisableHostServices();
                        }
                        else
                        {
                            if (hostDisabledInformation.IsDisabled)
                            {
                                _logger.InfoFormat("Host foi desabilitado na data {0}. Não serão desabilitados os serviços.", hostDisabledInformation.DisabledDate.ToShortDateString());
                            }
                            else
                            {
                                _logger.Info("Host não foi desabilitado. Não serão desabilitados os serviços.");
                            }
                            // Both non-disable cases end up here, so any service found disabled is
                            // re-enabled.
                            _logger.Info("Serviços não devem estar desativados. Iniciando verificação para ativar os serviços.");
                            EnableHostServices();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere, including on one service partway through a loop, leaves the
                // remaining services unprocessed. The full exception text goes into both the log
                // and the new exception.
                string msg = "Falha ao executar verificação do Status do tormeTro Host. " + ex.ToString();
                _logger.ErrorFormat(msg);
                throw new MPSHostFailedToValidateServiceStatusException(msg, ex);
            }
        }

        private void EnableHostServices()
        {
            foreach (string serviceName in hostServices)
            {
                _logger.InfoFormat("Verificando se o serviço {0} está desativado.", serviceName);
                // Only services reported as not enabled are changed; an enabled service that is
                // stopped is not started here.
                if (!_serviceManager.IsEnabled(serviceName))
                {
                    _logger.InfoFormat("Habilitando o serviço {0}", serviceName);
                    _serviceManager.Enable(serviceName);
                    _logger.InfoFormat("Inicializando o serviço {0}", serviceName);
                    // The service is started only after it is enabled, with 30000 passed as the
                    // second argument.
                    _serviceManager.Start(serviceName, 30000);
                }
            }
        }

        private void DisableHostServices()
        {
            foreach (string serviceName in hostServices)
            {
                _logger.InfoFormat("Verificando se o serviço {0} está ativado.", serviceName);
                // Services already disabled are skipped. For the others the steps mirror the
                // enable path in reverse: stop first, then disable.
                if (_serviceManager.IsEnabled(serviceName))
                {
                    _logger.InfoFormat("Parando o serviço {0}", serviceName);
                    _serviceManager.Stop(serviceName, 30000);
                    _logger.InfoFormat("Desabilitando o serviço {0}", serviceName);
                    _serviceManager.Disable(serviceName);
                }
            }
        }
    }
}
