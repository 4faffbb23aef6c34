/*
 * Talks to the parameter data center service in three independent calls. One reads whether
 * migration to the cloud is enabled. One stores the host monitoring configuration mode in
 * Settings. One writes each received name and value into the local parameters. The flag check
 * rethrows failures as a new exception, so callers must handle it. The two sync methods log
 * failures to the trace and event log and return normally.
 */
using System;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;

namespace JalvaTec.tormeTro.Host.MPS.Application.Sync
{
    public class ParametersSyncService : IParametersSyncService
    {
        private readonly TraceHelper _logger;
        private readonly IParametersDataCenterService _parametersDataCenterService;

        public ParametersSyncService(IParametersDataCenterService parametersDataCenterService)
        {
            _parametersDataCenterService = parametersDataCenterService;
            _logger = new TraceHelper("MPSParametersSyncService");
        }

        public bool IsMigrationToCloudEnabled()
        {
            try
            {
                _logger.Write("Verificando se deve ser efetuado migração de dados para nuvem.");
                var resultado = _parametersDataCenterService.GetHostMigrateToCloudConfig();

                _logger.Write("Resultado da verificação de migração para nuvem: " + resultado);

                // The data center's answer is returned unchanged and is not stored locally.
                return resultado;
            }
            catch (Exception e)
            {
                var trace = "Erro ao verificar se deve ser efetuado migração de dados para nuvem: " + e;

                _logger.Write(trace);
                // The new exception carries only the formatted text. The original is not attached
                // as an inner exception, so its type and stack survive only inside the message
                // string.
                throw new Exception(trace);
            }
        }
        
        public void SynchronizeHostMonitoringConfigurationMode()
        {
            _logger.Write("Inicio da sincronia do modo de monitoração do host");

            try
            {
                _logger.Write("Buscando parâmetro no data center");
                var hostMonitoringConfigurationMode = _parametersDataCenterService.GetHostMonitoringConfigurationMode();
                
                _logger.Write("Atualizando banco de dados");
                // The value is stored as received, without validation.
                Settings.HostMonitoringConfigurationMode = hostMonitoringConfigurationMode;
            }
            catch (Exception e)
            {
                var trace = "Erro ao sincronizar modo de monitoração do host: " + e;

                _logger.Write(trace);
                TraceHelper.WriteInEventVwr(trace, EventLogEntryType.Error);
            }

            // Logged after the catch, so it appears on both success and failure.
            _logger.Write("Fim da sincronia do modo de monitoração do host");
        }

        public void SynchronizeParameters()
        {
            _logger.Write("Inicio da sincronia de parâmetros");

            try
            {
                _logger.Write("Buscando parâmetros no data center");
                var parameters = _parametersDataCenterService.GetParameters();

                _logger.Write("Atualizando banco de dados");
                // Only received names are written. Local parameters absent from the result keep
                // their current values and are not removed.
                foreach (var parameter in parameters)
                {
                    // If Set throws partway through, parameters already written stay updated and
                    // the rest keep their old values. A repeated name is set once per occurrence,
                    // in list order.
                    Parameters.Set(parameter.Name, parameter.Value);
                }
            }
            catch (Exception e)
            {
                var trace = "Erro ao sincronizar parâmetros: " + e;
                
                _logger.Write(trace);
                TraceHelper.WriteInEventVwr(trace, EventLogEntryType.Error);
            }

            _logger.Write("Fim da sincronia de parâmetros");
        }
    }
}
