/*
 * Packs the host's local monitoring settings into one MigrateToCloudCommand and sends it through
 * PrintHostsApi.MigrateToCloud, returning that call's result. ExecuteMigration stamps the command
 * with the print host key given at construction, then calls one private converter per section;
 * each converter maps domain objects to their API command types field by field. The converters
 * treat null input differently. The HTTP, generic-event, event-rule and brand-supply converters
 * return null, ConvertUsbMonitoringModels returns an empty list, and the rest iterate directly, so
 * a null list there throws NullReferenceException before anything is sent.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Events;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands;
using System.Collections.Generic;
using MonitoringDevicesCommand = JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands.MonitoringDevicesCommand;
using UsbMonitoringModelDcApi = JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models.UsbMonitoringModel;
using UsbMonitoringModelParsed = JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels.UsbMonitoringModel;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper
{
    public class MigrateToCloudDataCenterService : IMigrateToCloudDataCenterService
    {
        private readonly PrintHostsApi _printHostsApi;
        /// <summary>
        /// Identifies this print host in the migration payload. It is set once in the constructor
        /// and never changed.
        /// </summary>
        private readonly string _printHostKey;

        public MigrateToCloudDataCenterService(PrintHostsApi printHostsApi, string printHostKey)
        { 
            _printHostsApi = printHostsApi;
            _printHostKey = printHostKey;
        }

        /// <summary>
        /// Nothing is sent until every section has been converted, so an exception in any converter
        /// stops the whole migration before MigrateToCloud is called.
        /// </summary>
        public bool ExecuteMigration(CustonMonitorationRules custonMonitorationRules, List<IPBroadcast> ipsBroadcastList, List<EventRule> eventDiscartRules, Dictionary<string, int> genericsPrinterAlerts, List<HttpCredential> httpCredentials,
            List<string> manufacturerFilterConfiguration, List<SnmpEntry> snmpCredentials, List<IPRange> iPsRangesList, List<Parameter> parameterList, List<PrinterDevice> printersDevicesList,
            List<string> serialNumberDiscardRuleValues, List<string> addressDiscardRuleValues, List<UsbMonitoringModelParsed> usbMonitoringModels)
        {
            var migrateToCloudModel = new MigrateToCloudCommand();
            migrateToCloudModel.PrintHostKey = _printHostKey;
            migrateToCloudModel.BrandSupplyMonitorings = ConvertCustonMonitorationRules(custonMonitorationRules);
            migrateToCloudModel.BroadcastAddresses = ConvertBroadcastSearchConfiguration(ipsBroadcastList);
            migrateToCloudModel.EventDiscartRules = ConvertEventDiscartRules(eventDiscartRules);
            migrateToCloudModel.GenericEvents = ConvertGenericsPrinterAlerts(genericsPrinterAlerts);
            migrateToCloudModel.HttpAuthentications = ConvertHttpCredentials(httpCredentials);
            migrateToCloudModel.MonitoringBrands = ConvertManufacturerFilterConfiguration(manufacturerFilterConfiguration);
            migrateToCloudModel.SnmpCommunities = ConvertSnmpCredentials(snmpCredentials);
            migrateToCloudModel.UnicastAddresses = ConvertUnicastSearchConfiguration(iPsRangesList);
            // Configurations pass through a parameter translation step that can drop entries, so
            // this section may hold fewer items than parameterList.
            migrateToCloudModel.Configurations = ConvertParamentersList(parameterList);
            // The registered devices and both discard-rule lists are combined into a single
            // MonitoringDevicesCommand instead of separate top-level sections.
            migrateToCloudModel.MonitoringDevices = ConvertRegisteredPrintersDevices(printersDevicesList, serialNumberDiscardRuleValues, addressDiscardRuleValues);
            migrateToCloudModel.UsbMonitoringModels = ConvertUsbMonitoringModels(usbMonitoringModels);

            return _printHostsApi.MigrateToCloud(migrateToCloudModel);
        }

        /// <summary>
        /// A null input gives an empty list rather than null, and only the brand and model names
        /// are carried over.
        /// </summary>
        private List<UsbMonitoringModelDcApi> ConvertUsbMonitoringModels(List<UsbMonitoringModelParsed> usbMonitoringModels)
        {
            var result = new List<UsbMonitoringModelDcApi>();

            if (usbMonitoringModels == null)
            {
                return result;
            }

            foreach (var usbMonitoringDevice in usbMonitoringModels)
            {
                result.Add(new UsbMonitoringModelDcApi
                {
                    BrandName = usbMonitoringDevice.BrandName,
                    ModelName = usbMonitoringDevice.ModelName,
                });
            }

            return result;
        }

        private MonitoringDevicesCommand ConvertRegisteredPrintersDevices(List<PrinterDevice> printersDevices, List<string> serialNumberDiscardRuleValues, List<string> addressDiscardRuleValues)
        {

            var monitoringDevices = new MonitoringDevicesCommand();

            // Each of the three lists is created here, so the command always holds non-null lists,
            // which may be empty.
            monitoringDevices.AddressesToMonitor = new List<AddressesToMonitorCommand>();
            foreach (var printersDevice in printersDevices)
            {
                var monitoringDevicesModel = new AddressesToMonitorCommand();
                monitoringDevicesModel.Address = printersDevice.AddressName;
                // Removed devices are included with their IsRemoved flag rather than filtered out.
                monitoringDevicesModel.Removed = printersDevice.IsRemoved;
                monitoringDevices.AddressesToMonitor.Add(monitoringDevicesModel);
            }

            monitoringDevices.AddressesToIgnore = new List<AddressesToIgnoreCommand>();
            // Each raw address string becomes one ignore entry, with no format check or
            // deduplication. A null addressDiscardRuleValues throws here.
            foreach (var deviceRule in addressDiscardRuleValues)
            {
                var deviceRuleModel = new AddressesToIgnoreCommand();
                deviceRuleModel.Address = deviceRule;
                monitoringDevices.AddressesToIgnore.Add(deviceRuleModel);
            }

            monitoringDevices.SerialNumbersToIgnore = new List<SerialNumbersToIgnoreCommand>();
            // Serial numbers follow the same one-string-per-entry mapping. A null
            // serialNumberDiscardRuleValues throws here.
            foreach (var deviceRule in serialNumberDiscardRuleValues)
            {
                var deviceRuleModel = new SerialNumbersToIgnoreCommand();
                deviceRuleModel.SerialNumber = deviceRule;
                monitoringDevices.SerialNumbersToIgnore.Add(deviceRuleModel);
            }

            return monitoringDevices;
        }

        private List<ConfigurationsCommand> ConvertParamentersList(List<Parameter> parametersList)
        {
            var configurationList = new List<ConfigurationsCommand>();

            foreach (var parameter in parametersList)
            {
                // Entries whose translated Value is null are left out. The key sent is the
                // translated Name, not the original parameter.Name.
                Parameter sqliteTranslatedParameter = MPSParameterManager.GetMPSEquivalentParameter(parameter.Name, parameter.Value);

                if (sqliteTranslatedParameter.Value != null)
                {
                    configurationList.Add(new ConfigurationsCommand
                    {
                        PrintHostConfigurationKey = sqliteTranslatedParameter.Name,
                        PrintHostConfigurationValue = sqliteTranslatedParameter.Value
                    });
                }
            }

            return configurationList;
        }

        private List<UnicastAddressesCommand> ConvertUnicastSearchConfiguration(List<IPRange> iPsRangesList)
        {
            var unicastSearch = new List<UnicastAddressesCommand>();
            foreach (var iPRange in iPsRangesList)
            {
                var unicastSearchModel = new UnicastAddressesCommand();
                // The fields are copied unchanged. This is the reverse of the unicast mapping used
                // when reading settings from the data center.
                unicastSearchModel.AddressMask = iPRange.Mask;
                unicastSearchModel.FinalAddress = iPRange.FinalIP;
                unicastSearchModel.InitialAddress = iPRange.InitialIP;
                unicastSearch.Add(unicastSearchModel);
            }
            return unicastSearch;
        }

        private SnmpCommunitiesCommand ConvertSnmpCredentials(List<SnmpEntry> snmpCredentials)
        {
            var snmpcommunities = new SnmpCommunitiesCommand();
            snmpcommunities.SnmpCommunitiesV1AndV2 = new List<SnmpCommunitiesV1AndV2Command>();
            snmpcommunities.SnmpCommunitiesV3 = new List<SnmpCommunitiesV3Command>();
            foreach (var snmpEntry in snmpCredentials)
            {
                // Every entry other than Version3 goes to the V1/V2 list, matching the import
                // side, where every non-version-3 community is given Version2.
                if (snmpEntry.Version == SnmpVersion.Version3)
                {
                    var v3Snmp = new SnmpCommunitiesV3Command();
                    // Enum names are sent as text: for example, AuthenticationDigests.SHA1 becomes
                    // "SHA1", which matches a string the import switch accepts. An entry with None
                    // is sent as "None".
                    v3Snmp.Authentication = snmpEntry.AuthenticationHashV3.ToString();
                    v3Snmp.Encryption = snmpEntry.AuthenticationLevelV3.ToString();
                    v3Snmp.RetriesNumber = snmpEntry.Retries;
                    v3Snmp.SnmpContext = snmpEntry.ContextNameV3;
                    v3Snmp.SnmpName = snmpEntry.Name;
                    // Only the read user and password are sent and the write values are dropped.
                    // For entries imported through CredentialsDataCenterService nothing is lost,
                    // because both slots were filled from one field.
                    v3Snmp.SnmpPass = snmpEntry.PassUserReadV3;
                    v3Snmp.SnmpUser = snmpEntry.UserReadV3;
                    v3Snmp.TimeoutValue = snmpEntry.Timeout;
                    v3Snmp.SnmpEncryptionPass = snmpEntry.PrivacyPassword;
                    snmpcommunities.SnmpCommunitiesV3.Add(v3Snmp);
                }
                else
                {
                    var v1v2Snmp = new SnmpCommunitiesV1AndV2Command();
                    v1v2Snmp.ReadingCommunity = snmpEntry.CommunityRead;
                    v1v2Snmp.RetriesNumber = snmpEntry.Retries;
                    v1v2Snmp.SnmpName = snmpEntry.Name;
                    v1v2Snmp.TimeoutValue = snmpEntry.Timeout;
                    v1v2Snmp.WritingCommunity = snmpEntry.CommunityWrite;
                    snmpcommunities.SnmpCommunitiesV1AndV2.Add(v1v2Snmp);
                }
            }

            return snmpcommunities;
        }

        private List<MonitoringBrandsCommand> ConvertManufacturerFilterConfiguration(List<string> manufacturerFilterConfiguration)
        {
            var monitoringBrands = new List<MonitoringBrandsCommand>();
            foreach (var manufacturer in manufacturerFilterConfiguration)
            {
                var monitoringBrand = new MonitoringBrandsCommand();
                monitoringBrand.BrandName = manufacturer;
                monitoringBrands.Add(monitoringBrand);
            }
            return monitoringBrands;
        }

        private List<HttpAuthenticationsCommand> ConvertHttpCredentials(List<HttpCredential> httpCredentials)
        {
            // Returns null, not an empty list, when the list itself is null. An empty input still
            // gives an empty list.
            if (httpCredentials == null)
            {
                return null;
            }

            var httpAuthentications = new List<HttpAuthenticationsCommand>();
            foreach (var httpCredential in httpCredentials)
            {
                var httpAuthentication = new HttpAuthenticationsCommand();
                httpAuthentication.HttpName = httpCredential.Name;
                httpAuthentication.HttpPass = httpCredential.Password;
                httpAuthentication.HttpPort = httpCredential.Port;
                httpAuthentication.HttpUser = httpCredential.UserName;
                httpAuthentications.Add(httpAuthentication);
            }
            return httpAuthentications;
        }

        private List<GenericEventsCommand> ConvertGenericsPrinterAlerts(Dictionary<string, int> genericsPrinterAlerts)
        {
            if (genericsPrinterAlerts == null)
            {
                return null;
            }

            var genericEvents = new List<GenericEventsCommand>();
            // The order of a Dictionary's enumeration is not guaranteed, so the events may not
            // arrive in any set order. Each key/value pair becomes one description/ID entry.
            foreach (var item in genericsPrinterAlerts)
            {
                var genericEvent = new GenericEventsCommand();
                genericEvent.GenericEventDescription = item.Key;
                genericEvent.GenericEventID = item.Value;
                genericEvents.Add(genericEvent);
            }

            return genericEvents;
        }

        private List<EventDiscartRulesCommand> ConvertEventDiscartRules(List<EventRule> eventDiscartRules)
        {
            if (eventDiscartRules == null)
            {
                return null;
            }

            var eventRules = new List<EventDiscartRulesCommand>();
            foreach (var rule in eventDiscartRules)
            {
                var eventRule = new EventDiscartRulesCommand();
                // Only the rule text is sent, so the RFCType given on import is not carried over.
                eventRule.DiscartRule = rule.RuleText;
                eventRules.Add(eventRule);
            }

            return eventRules;
        }

        private List<BroadcastAddressesCommand> ConvertBroadcastSearchConfiguration(List<IPBroadcast> ipsBroadcastList)
        {
            var broadcastAddresses = new List<BroadcastAddressesCommand>();

            // This converter has no null check, so a null broadcast list throws here.
            foreach (var ips in ipsBroadcastList)
            {
                var broadcastAddress = new BroadcastAddressesCommand();
                broadcastAddress.AddressMask = ips.Mask;
                broadcastAddress.AddressName = ips.IPAddress;
                broadcastAddresses.Add(broadcastAddress);
            }

            return broadcastAddresses;
        }

        private List<BrandSupplyMonitoringsCommand> ConvertCustonMonitorationRules(CustonMonitorationRules custonMonitorationRules)
        {
            if (custonMonitorationRules == null)
            {
                return null;
            }

            var brandSupplyMonitorings = new List<BrandSupplyMonitoringsCommand>();
            // Each device rule becomes one brand/model entry, with its Time sent as
            // MonitoringInterval. A null DeviceRules collection still throws, even though the
            // rules object itself was checked for null.
            foreach (var item in custonMonitorationRules.DeviceRules)
            {
                BrandSupplyMonitoringsCommand supplyMonitoring = new BrandSupplyMonitoringsCommand();
                supplyMonitoring.BrandName = item.Manufacturer;
                supplyMonitoring.ModelName = item.Model;
                supplyMonitoring.MonitoringInterval = item.Time;
                brandSupplyMonitorings.Add(supplyMonitoring);
            }
            return brandSupplyMonitorings;
        }
    }
}
