/*
 * Collects the host's local configuration and sends it in a single data center call for migration:
 * custom rules, broadcast IPs, event discard rules, generic alerts, HTTP credentials, allowed
 * manufacturers, SNMP entries, IP ranges, a built parameter list, printers, serial-number and
 * network-address discard values, and USB monitoring models. The parameter list and USB models are
 * built first by the two helpers. Unlike the sync services, a failure is logged and then
 * propagated to the caller.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Parameters = JalvaTec.tormeTro.Host.Business.Parameters;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.MPS.Application.Sync
{
    public class MigrateToCloudService: IMigrateToCloudService
    {
        /// <summary>
        /// Key of the stored parameter that holds the semicolon-separated USB model list parsed by
        /// GetUsbMonitoringModels.
        /// </summary>
        private const string USB_MONITOR_MODEL_LIST_PARAMETER_NAME = "UsbMonitorModelList";

        private readonly TraceHelper _logger;
        private IParametersDataCenterService _parameterDataCenterService;
        private IMigrateToCloudDataCenterService _migrateToCloudDataCenterService;

        public MigrateToCloudService(IParametersDataCenterService parameterDataCenterService, IMigrateToCloudDataCenterService migrateToCloudDataCenterService)
        {
            _parameterDataCenterService = parameterDataCenterService;
            _logger = new TraceHelper("MPSMigrateToCloud");
            _migrateToCloudDataCenterService = migrateToCloudDataCenterService;
        }

        public void ExecuteMigration()
        {
            try
            {
                _logger.Write("Iniciando processo de migração dos dados e configurações do Host para a nuvem.");

                // Both helpers run before the data center call. If either throws, no migration
                // request is made and the catch below handles it.
                var parameters = GetParametersList();
                var usbMonitoringModelsList = GetUsbMonitoringModels();
                // Arguments are positional, so their order must match the data center service's
                // parameter list. Every collection is read from local storage at call time.
                var resultMigration = _migrateToCloudDataCenterService.ExecuteMigration(
                    MonitorationSettings.CustonRules, 
                    IPBroadcast.GetIpsBroadcastList(), 
                    MonitorationSettings.EventDiscartRules.EventsRules, 
                    MonitorationSettings.GenericsPrinterAlerts, 
                    HttpCredential.GetAllHttpCredential(), 
                    DiscoverySettings.DiscoveryAllowedManufacturers, 
                    SnmpEntry.GetAllEntries(), 
                    IPRange.GetIpsRangeList(), 
                    parameters,
                    PrinterDevice.GetAllPrintersDevices(true),
                    DiscardRule.GetAllSerialNumberDiscardRuleValues(),
                    DiscardRule.GetAllNetworkAddressDiscardRuleValues(),
                    usbMonitoringModelsList
                    );

                // The result is appended via its string form, so the log shows whatever that
                // conversion yields.
                _logger.Write("Migração dos dados para o data center conlcuída. Status: " + resultMigration);
            }
            catch (Exception ex)
            {
                // Message and StackTrace are logged separately here. The event log is not written,
                // unlike the sync services.
                _logger.Write("Falha ao realizar migração de dados para o Data Center: " + ex.Message + "\r\n" + ex.StackTrace);
                // Rethrown, so the caller must handle a failed migration.
                throw ex;
            }
        }

        private List<UsbMonitoringModel> GetUsbMonitoringModels()
        {
            var modelsString = Parameters.Get(USB_MONITOR_MODEL_LIST_PARAMETER_NAME);

            // A missing, empty or whitespace-only parameter returns null rather than an empty
            // list, so the migration call receives null for USB models.
            if (string.IsNullOrWhiteSpace(modelsString))
                return null;

            var resultList = new List<UsbMonitoringModel>();

            foreach (var item in modelsString.Split(';'))
            {
                // Empty pieces from a trailing ";" or from ";;" are skipped.
                if (string.IsNullOrWhiteSpace(item))
                    continue;

                // An item with no space is sent as a brand name with an empty model name.
                var spaceIndex = item.IndexOf(" ");
                // The split is at the first space only, so the model name may contain spaces.
                // Example: "Brand Model 10;Solo;" gives Brand/"Model 10" and Solo/"", and the
                // trailing empty piece is skipped. Items are not trimmed: " X" gives an empty
                // brand and model "X".
                resultList.Add(new UsbMonitoringModel
                {
                    BrandName = spaceIndex < 0 ? item : item.Substring(0, spaceIndex),
                    ModelName = spaceIndex < 0 ? string.Empty : item.Substring(spaceIndex + 1) 
                });
            }

            return resultList;
        }

        private List<Parameter> GetParametersList()
        {
            // Each Name is the same literal used as the lookup key, so changing a name changes
            // both the key read and the name sent. Values pass through unchanged, including null
            // when a key is absent.
            var resultList = new List<Parameter>();

            resultList.Add(new Parameter { Name = "DiscoveryManufacturerRestrictionEnabled", Value = Parameters.Get("DiscoveryManufacturerRestrictionEnabled") });
            resultList.Add(new Parameter { Name = "BroadcastSearchEnabled", Value = Parameters.Get("BroadcastSearchEnabled") });
            resultList.Add(new Parameter { Name = "UnicastSearchEnabled", Value = Parameters.Get("UnicastSearchEnabled") });
            resultList.Add(new Parameter { Name = "CountersSuppliesMonitorEnabled", Value = Parameters.Get("CountersSuppliesMonitorEnabled") });
            resultList.Add(new Parameter { Name = "EventsMonitorEnabled", Value = Parameters.Get("EventsMonitorEnabled") });
            resultList.Add(new Parameter { Name = "MonitorarionCompleteInterval", Value = Parameters.Get("MonitorarionCompleteInterval") });
            resultList.Add(new Parameter { Name = "MonitorationSupliesInterval", Value = Parameters.Get("MonitorationSupliesInterval") });
            resultList.Add(new Parameter { Name = "MonitorationEventsInterval", Value = Parameters.Get("MonitorationEventsInterval") });
            resultList.Add(new Parameter { Name = "PrinterMonitorationTimeOut", Value = Parameters.Get("PrinterMonitorationTimeOut") });
            resultList.Add(new Parameter { Name = "TimeToEfetivationEvent", Value = Parameters.Get("TimeToEfetivationEvent") });
            resultList.Add(new Parameter { Name = "LimiteForHistoricEvents", Value = Parameters.Get("LimiteForHistoricEvents") });
            resultList.Add(new Parameter { Name = "GenerateNPAHistoricInterval", Value = Parameters.Get("GenerateNPAHistoricInterval") });
            resultList.Add(new Parameter { Name = "AmountPrintersDevicesByNSL", Value = Parameters.Get("AmountPrintersDevicesByNSL") });
            resultList.Add(new Parameter { Name = "SendPrinterLocation", Value = Parameters.Get("SendPrinterLocation") });
            resultList.Add(new Parameter { Name = "AddPrintersByConsolidation", Value = Parameters.Get("AddPrintersByConsolidation") });
            resultList.Add(new Parameter { Name = "TimeToExecuteDiscoveryPrinters", Value = Parameters.Get("TimeToExecuteDiscoveryPrinters") });
            resultList.Add(new Parameter { Name = "MaxRequestSize", Value = Parameters.Get("MaxRequestSize") });
            resultList.Add(new Parameter { Name = "NpaSendInterval", Value = Parameters.Get("NpaSendInterval") });
            resultList.Add(new Parameter { Name = "NplNslSendInterval", Value = Parameters.Get("NplNslSendInterval") });
            resultList.Add(new Parameter { Name = "PrintersMonitorationConcurrency", Value = Parameters.Get("PrintersMonitorationConcurrency") });
            resultList.Add(new Parameter { Name = "MonitorHttpPort", Value = Parameters.Get("MonitorHttpPort") });
            resultList.Add(new Parameter { Name = "IsToForceTimeZoneLocal", Value = Parameters.Get("IsToForceTimeZoneLocal") });
            resultList.Add(new Parameter { Name = "TimeZoneLocal", Value = Parameters.Get("TimeZoneLocal") });
            resultList.Add(new Parameter { Name = "SnmpV3WaitInterval", Value = Parameters.Get("SnmpV3WaitInterval") });
            resultList.Add(new Parameter { Name = "IsUseHTTPSCloud", Value = Parameters.Get("IsUseHTTPSCloud") });
            resultList.Add(new Parameter { Name = "IsUseHTTPS360", Value = Parameters.Get("IsUseHTTPS360") });
            resultList.Add(new Parameter { Name = "IsUseHTTPSMPS", Value = Parameters.Get("IsUseHTTPSMPS") });
            resultList.Add(new Parameter { Name = "DownloadMonitorationConfigurationFromMPSInterval", Value = Parameters.Get("DownloadMonitorationConfigurationFromMPSInterval") });
            resultList.Add(new Parameter { Name = "SendHostMonitorationInfoToMPSInterval", Value = Parameters.Get("SendHostMonitorationInfoToMPSInterval") });
            resultList.Add(new Parameter { Name = "UsbEnableCounter", Value = Parameters.Get("UsbEnableCounter") });
            resultList.Add(new Parameter { Name = "UsbSendTimeInterval", Value = Parameters.Get("UsbSendTimeInterval") });
            resultList.Add(new Parameter { Name = "UsbMonitorAllModels", Value = Parameters.Get("UsbMonitorAllModels") });
            resultList.Add(new Parameter { Name = "UsbOverrideHostLocalSettings", Value = Parameters.Get("UsbOverrideHostLocalSettings") });

            // SendTimeType is sent as a boolean text rather than its stored value. "1" becomes
            // "true" plus SendSpecificHour. Any other value, including null, becomes "false" plus
            // SendInterval.
            var parameterSendTimeType = new Parameter { Name = "SendTimeType", Value = Parameters.Get("SendTimeType") };

            // Verificando se deve ser, de fato, enviado um horário específico
            if (parameterSendTimeType.Value == "1")// horário específico
            {
                // The invariant "HH:mm" format gives a 24-hour, two-digit time, so a 14:05 value
                // is sent as "14:05".
                resultList.Add(new Parameter
                {
                    Name = "SendSpecificHour",
                    Value = AdvancedSettings.SendFileSettings.SendSpecificHour.ToString("HH:mm", CultureInfo.InvariantCulture)
                });
                parameterSendTimeType.Value = "true";
            }
            else
            {
                resultList.Add(new Parameter
                {
                    Name = "SendInterval",
                    Value = AdvancedSettings.SendFileSettings.SendInterval.ToString("HH:mm", CultureInfo.InvariantCulture)
                });
                parameterSendTimeType.Value = "false";
            }

            // SendTimeType is added after its hour or interval parameter, with its value already
            // converted.
            resultList.Add(parameterSendTimeType);

            var parameterMonitorationsIntervals = new Parameter { Name = "MonitorationsIntervals", Value = Parameters.Get("MonitorationsIntervals") };
            // IsNullOrEmpty does not catch whitespace, so a value of spaces is sent as is. Only
            // null or "" becomes the "[NONE]" marker.
            if (String.IsNullOrEmpty(parameterMonitorationsIntervals.Value))
            {
                parameterMonitorationsIntervals.Value = "[NONE]";
            }
            resultList.Add(parameterMonitorationsIntervals);

            var parameterSchedulePrintersSearch = new Parameter { Name = "SchedulePrintersSearch", Value = Parameters.Get("SchedulePrintersSearch") };
            // Same rule as above: only a null or empty schedule becomes "[NONE]".
            if (String.IsNullOrEmpty(parameterSchedulePrintersSearch.Value))
            {
                parameterSchedulePrintersSearch.Value = "[NONE]";
            }
            resultList.Add(parameterSchedulePrintersSearch);

            return resultList;
        }
    }
}
