/*
 * Declares a single call that hands the host's gathered configuration to the data center for a
 * move to the cloud. Its parameter types match what the other data center interfaces here return,
 * such as custom monitoring rules, broadcast and range addresses, credentials, event rules,
 * parameters and USB models. A caller can therefore fetch from those services and pass the results
 * on in one step.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
    using JalvaTec.tormeTro.Host.Business.Events;
    using JalvaTec.tormeTro.Host.MPS.Domain.ParametersModule;
    using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
    using System.Collections.Generic;

    #endregion Using Directives

    public interface IMigrateToCloudDataCenterService
    {
        #region Public Methods

        /// <summary>
        /// The bool result reports how the migration went. Three parameters share the type
        /// List&lt;string&gt; (manufacturer filter, serial number rules and network address rules),
        /// so swapping them still compiles and must be avoided.
        /// </summary>
        bool ExecuteMigration(CustonMonitorationRules custonMonitorationRules,
                              List<IPBroadcast> ipsBroadcastList,
                              List<EventRule> eventDiscartRules,
                              Dictionary<string, int> genericsPrinterAlerts,
                              List<HttpCredential> httpCredentials,
                              List<string> manufacturerFilterConfiguration,
                              List<SnmpEntry> snmpCredentials,
                              List<IPRange> iPsRangesList,
                              List<Parameter> parametersList,
                              List<PrinterDevice> PrintersDevicesList,
                              List<string> SerialNumberDiscartRuleValues,
                              List<string> NetworkAddressDiscardRuleValues,
                              List<UsbMonitoringModel> usbMonitoringModels);

        #endregion
    }
}
