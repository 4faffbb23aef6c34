/*
 * Translates between the data center's printer APIs and the host's business models. Three read
 * methods each call one API and reshape its result: supply monitoring rows become
 * manufacturer/model interval rules, the brand list becomes a filter configuration, and a printer
 * sync payload becomes added and removed discard rules and monitored addresses.
 * SendMonitoredPrinters works the other way. It filters local devices through
 * ParseToPrinterCommand and pushes them inside a start, synchronize and end sequence on the
 * printers API. The class holds no state beyond the three API clients given to its constructor.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper
{
    public class PrintersDataCenterService : IPrintersDataCenterService
    {
        /// <summary>
        /// Model value written into a rule whose source row has a null, empty or whitespace model
        /// name.
        /// </summary>
        const string CUSTON_RULES_ALL_MODELS = "TODOS";

        readonly PrintersApi _printersApi;
        readonly MonitoringBrandsApi _monitoringBrandsApi;
        readonly BrandsSuppliesMonitoringApi _brandsSuppliesMonitoringApi;

        public PrintersDataCenterService(PrintersApi printersApi, MonitoringBrandsApi monitoringBrandsApi, BrandsSuppliesMonitoringApi brandsSuppliesMonitoringApi)
        {
            _printersApi = printersApi;
            _monitoringBrandsApi = monitoringBrandsApi;
            _brandsSuppliesMonitoringApi = brandsSuppliesMonitoringApi;
        }

        /// <summary>
        /// Builds rules from the supply monitoring rows, upper-casing brand and model and copying
        /// the monitoring interval into Time; an empty source list yields a rules object with no
        /// device rules.
        /// </summary>
        public CustonMonitorationRules GetCustomMonitorationRules()
        {
            var brandsSuppliesMonitoringModels = _brandsSuppliesMonitoringApi.GetBrandsSuppliesMonitoring();
            var customMonitorationRules = new CustonMonitorationRules();

            foreach (var brandsSuppliesMonitoring in brandsSuppliesMonitoringModels)
            {
                // When ContainsRule reports a match the row is skipped, so an earlier row's
                // interval is kept over a later one.
                if (!customMonitorationRules.ContainsRule(brandsSuppliesMonitoring.BrandName, brandsSuppliesMonitoring.ModelName))
                {
                    customMonitorationRules.DeviceRules.Add(new MonitorationDeviceRule
                    {
                        Manufacturer = brandsSuppliesMonitoring.BrandName.ToUpper(),
                        Model = string.IsNullOrWhiteSpace(brandsSuppliesMonitoring.ModelName) ? CUSTON_RULES_ALL_MODELS : brandsSuppliesMonitoring.ModelName.ToUpper(),
                        Time = brandsSuppliesMonitoring.MonitoringInterval
                    });
                }
            }

            return customMonitorationRules;                                
        }

        /// <summary>
        /// Copies the enabled flag as is and de-duplicates the brand names before returning them.
        /// </summary>
        public ManufacturerFilterConfiguration GetManufacturerFilterConfiguration()
        {
            var brandMonitoringModel = _monitoringBrandsApi.GetMonitoringBrands();

            // Names differing only in case collapse to the first spelling seen, so ["ABC", "abc",
            // "XYZ"] becomes ["ABC", "XYZ"].
            return new ManufacturerFilterConfiguration()
            {
                ManufacturersFilterEnabled = brandMonitoringModel.EnabledMonitoringSpecificBrands,
                ManufacturersToMonitor = brandMonitoringModel.Brands.Distinct(System.StringComparer.InvariantCultureIgnoreCase).ToList()
            };
        }

        /// <summary>
        /// Returns a change set only when the server reports a synchronization ID higher than the
        /// caller's, otherwise null. Example: passing 7 with the server answering 9 yields a
        /// configuration tagged 9, while an answer of 7 yields null.
        /// </summary>
        public PrintersMonitoringConfiguration GetPrintersMonitoringConfiguration(int printersMonitoringConfigurationSynchronizationID)
        {
            var printerMonitorationModel = _printersApi.GetPrinters(printersMonitoringConfigurationSynchronizationID);

            if (printerMonitorationModel.SynchronizationID > printersMonitoringConfigurationSynchronizationID)
            {
                var printersMonitoringConfiguration = new PrintersMonitoringConfiguration()
                {
                    SynchronizationID = printerMonitorationModel.SynchronizationID
                };

                // Entries not flagged Removed become added discard rules, serial numbers first and
                // then network addresses; the AddRange below needs the list this ToList creates.
                printersMonitoringConfiguration.DiscardRulesAdded = printerMonitorationModel.SerialNumbersToIgnore.Where(s => !s.Removed).Select(s => new Host.Business.DiscardRule()
                {
                    DiscardRuleValue = s.SerialNumber,
                    DiscardRuleType = Host.Business.DiscardRuleType.SerialNumber
                }).ToList();

                printersMonitoringConfiguration.DiscardRulesAdded.AddRange(printerMonitorationModel.AddressesToIgnore.Where(a => !a.Removed).Select(a => new Host.Business.DiscardRule()
                {
                    DiscardRuleValue = a.Address,
                    DiscardRuleType = Host.Business.DiscardRuleType.NetworkAddress
                }));

                // Entries flagged Removed fill the removed list the same way, so each entry lands
                // in exactly one of the two lists.
                printersMonitoringConfiguration.DiscardRulesRemoved = printerMonitorationModel.SerialNumbersToIgnore.Where(s => s.Removed).Select(s => new Host.Business.DiscardRule()
                {
                    DiscardRuleValue = s.SerialNumber,
                    DiscardRuleType = Host.Business.DiscardRuleType.SerialNumber
                }).ToList();

                printersMonitoringConfiguration.DiscardRulesRemoved.AddRange(printerMonitorationModel.AddressesToIgnore.Where(a => a.Removed).Select(a => new Host.Business.DiscardRule()
                {
                    DiscardRuleValue = a.Address,
                    DiscardRuleType = Host.Business.DiscardRuleType.NetworkAddress
                }));

                // Monitored addresses split on the same Removed flag into printers to add and
                // printers to remove, each carrying only its address.
                printersMonitoringConfiguration.PrintersToMonitorAdded = printerMonitorationModel.AddressesToMonitor.Where(a => !a.Removed).Select(a => new Host.Business.PrinterDevice()
                {
                    AddressName = a.Address
                }).ToList();

                printersMonitoringConfiguration.PrintersToMonitorRemoved = printerMonitorationModel.AddressesToMonitor.Where(a => a.Removed).Select(a => new Host.Business.PrinterDevice()
                {
                    AddressName = a.Address
                }).ToList();

                return printersMonitoringConfiguration;
            }

            return null;
        }

        /// <summary>
        /// Only devices not marked IsRemoved and accepted by ParseToPrinterCommand are sent. The
        /// flag feeds that method's MAC filter, so passing true drops devices that have no MAC
        /// address.
        /// </summary>
        public void SendMonitoredPrinters(List<Host.Business.PrinterDevice> monitoredPrinterDevices, bool sendPrintersWithoutMacAddress)
        {           
            var updatePrintersCommand = new UpdatePrintersCommand();
            foreach (var printerDevice in monitoredPrinterDevices)
            {
                if (!printerDevice.IsRemoved)
                {
                    var printer = ParseToPrinterCommand(printerDevice, sendPrintersWithoutMacAddress);
                    if (printer != null)
                        updatePrintersCommand.Printers.Add(printer);
                }
            }

            // The start, synchronize and end calls run in this order even when the command holds
            // no printers.
            _printersApi.StartPrintersSynchronization();
            _printersApi.SynchronizePrinters(updatePrintersCommand);
            _printersApi.EndPrintersSynchronization();
        }

        /// <summary>
        /// Returns null, which excludes the device, when manufacturer or model is blank, or when
        /// filtering is on and the MAC address is blank. Otherwise it copies address, MAC, brand,
        /// model and serial number.
        /// </summary>
        PrinterCommand ParseToPrinterCommand(Host.Business.PrinterDevice printerDevice, bool filterPrintersWithoutMacAddress)
        {
            if (string.IsNullOrWhiteSpace(printerDevice.Manufacturer) ||
                string.IsNullOrWhiteSpace(printerDevice.Model) ||
                (filterPrintersWithoutMacAddress && string.IsNullOrWhiteSpace(printerDevice.MacAddress)))
                return null;

            return new PrinterCommand()
            {
                AddressName = printerDevice.AddressName,
                AddressMac = printerDevice.MacAddress,
                BrandName = printerDevice.Manufacturer,
                ModelName = printerDevice.Model,
                SerialNumber = printerDevice.SerialNumber
            };
        }        
    }
}
