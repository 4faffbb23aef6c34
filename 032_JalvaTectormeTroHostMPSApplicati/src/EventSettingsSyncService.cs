/*
 * Copies event-related settings from the data center into MonitorationSettings. Generic printer
 * alerts are assigned wholesale. Event discard rules go through a read-modify-write: the current
 * rules manager is read, only its EventsRules is replaced, and the whole manager is written back,
 * so its other members keep their local values. Both methods log start and end outside the try, so
 * the end line appears even after a logged failure. Exceptions are swallowed.
 */
using System;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;

namespace JalvaTec.tormeTro.Host.MPS.Application.Sync
{
    public class EventSettingsSyncService : IEventSettingsSyncService
    {
        private readonly TraceHelper _logger;
        private readonly IEventSettingsDataCenterService _eventDataCenterService;

        public EventSettingsSyncService(IEventSettingsDataCenterService eventsDataCenterService)
        {
            _eventDataCenterService = eventsDataCenterService;
            _logger = new TraceHelper("MPSEventSettingsSyncService");
        }

        public void SynchronizeGenericPrinterAlerts()
        {
            _logger.Write("Inicio da sincronia de alertas genéricos");

            try
            {
                _logger.Write("Buscando alertas genéricos no servidor");
                var alertsRules = _eventDataCenterService.GetGenericPrinterAlerts();

                // Count on a null result throws here, before the assignment, so the stored alerts
                // stay as they were.
                _logger.Write("Alertas genéricos obtidos no servidor: " + alertsRules.Count);
                _logger.Write("Atualizando arquivo de alertas genéricos");
                // Whatever list arrives replaces the stored one, including an empty list.
                MonitorationSettings.GenericsPrinterAlerts = alertsRules;
            }
            catch (Exception e)
            {
                var trace = "Erro ao sincronizar alertas genéricos: " + e;
                
                _logger.Write(trace);
                TraceHelper.WriteInEventVwr(trace, EventLogEntryType.Error);
            }

            // This runs after the catch, so it is logged on both success and failure.
            _logger.Write("Fim da sincronia de alertas genéricos");
        }

        public void SynchronizeEventDiscartRules()
        {
            _logger.Write("Inicio da sincronia de regras de descarte de eventos");

            try
            {
                _logger.Write("Buscando regras de descarte de eventos no servidor");
                var eventDiscartRules = _eventDataCenterService.GetEventDiscartRules();
                
                _logger.Write("Regras de descarte de eventos obtidos no servidor: " + eventDiscartRules.Count);
                _logger.Write("Buscando regras de descarte de eventos no banco de dados");
                // The existing manager is loaded so the write below changes only its rules.
                var discartManager = MonitorationSettings.EventDiscartRules;

                // If the stored manager or its EventsRules is null, this line throws and the
                // received rules are never stored.
                _logger.Write("Regras de descarte de eventos obtidos no banco de dados: " + discartManager.EventsRules.Count);
                _logger.Write("Atualizando regras de descarte de eventos no banco de dados");
                discartManager.EventsRules = eventDiscartRules;
                // Assigning back is needed for the change to reach the settings. Changing the
                // local object alone only updates the in-memory manager.
                MonitorationSettings.EventDiscartRules = discartManager;
            }
            catch (Exception e)
            {
                var trace = "Erro ao sincronizar regras de descarte de eventos: " + e;

                _logger.Write(trace);
                TraceHelper.WriteInEventVwr(trace, EventLogEntryType.Error);
            }

            _logger.Write("Fim da sincronia de regras de descarte de eventos");
        }
    }
}
