/*
 * Pulls the list of USB monitoring models from the server and stores it in the UsbMonitorModelList
 * parameter as one string. This happens only when the UsbOverrideHostLocalSettings parameter is
 * true. A server without this operation is only traced, while other failures are also written to
 * the event log.
 */
using System;
using System.Text;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;

namespace JalvaTec.tormeTro.Host.MPS.Application.Sync
{
    public class UsbMonitoringCountersSyncService : IUsbMonitoringCountersSyncService
    {
        #region Const

        /// <summary>
        /// Name of the parameter that receives the formatted model list built below.
        /// </summary>
        private const string USB_MONITOR_MODEL_LIST_PARAMETER_NAME = "UsbMonitorModelList";

        #endregion 

        #region Fields

        private readonly TraceHelper _logger;
        private readonly IUsbMonitoringCountersDataCenterService _usbMonitoringCountersDataCenterService;

        #endregion

        #region Constructors

        public UsbMonitoringCountersSyncService(IUsbMonitoringCountersDataCenterService usbMonitoringCountersDataCenterService)
        {
            this._usbMonitoringCountersDataCenterService = usbMonitoringCountersDataCenterService;
            this._logger = new TraceHelper("UsbMonitoringCountersSyncService");
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Leaves the stored model list untouched when the override flag is false or when any
        /// exception occurs.
        /// </summary>
        public void SynchronizeUsbMonitoringModels()
        {
            _logger.Write("Inicio do processo de sincronia de modelos de monitoração USB.");
            try
            {
                // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                // whitespace. A missing or other value throws, and the general catch logs it as an
                // error, so nothing is synced.
                var usbOverrideHostLocalSettingsParameter = bool.Parse(Parameters.Get("UsbOverrideHostLocalSettings"));

                if (!usbOverrideHostLocalSettingsParameter)
                {
                    _logger.Write("O servidor mps está configurado para não sobreescrever as configurações do Host.");
                    return;
                }

                _logger.Write("Buscando modelos no servidor MPS.");
                var usbMonitoringModelsList = this._usbMonitoringCountersDataCenterService.GetUsbMonitoringModels();
                _logger.Write(string.Format("{0} modelos encontrados no servidor MPS.", usbMonitoringModelsList.Count));

                var formattedMonitoringModels = new StringBuilder();

                foreach (var monitoringModel in usbMonitoringModelsList)
                {
                    // Each model becomes "Brand Model;". With brands A and B and models X and Y,
                    // the result is "A X;B Y;". An empty server list produces an empty string,
                    // which then replaces the stored value.
                    formattedMonitoringModels.AppendFormat("{0} {1};", monitoringModel.BrandName, monitoringModel.ModelName);
                }

                _logger.Write("Inserindo parametro no banco de dados.");
                // The previous value is overwritten whole, not merged with it.
                Parameters.Set(USB_MONITOR_MODEL_LIST_PARAMETER_NAME, formattedMonitoringModels.ToString());

            }
            catch (MpsServerOperationNotSupportedException)
            {
                // This case is logged only to the trace, not to the event log, because it marks an
                // older server rather than a failure.
                _logger.Write("A sincronia de modelos de monitoração USB não está disponivel na versão atual do servidor MPS.");
            }
            catch (Exception ex)
            {
                string message = "Erro ao sincronizar modelos de monitoração USB: " + ex;
                _logger.Write(message);
                TraceHelper.WriteInEventVwr(message, EventLogEntryType.Error);
            }
        }

        #endregion
    }
}
