/*
 * Groups one host's local monitoring settings under its print-host key for migration to the cloud.
 * Most sections are lists of the flat command types in MigrateToCloudCommands. SNMP communities
 * and monitoring devices are single objects that hold their own lists. USB monitoring entries
 * reuse the DcApi.Models type rather than a command type.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using UsbMonitoringModel = JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models.UsbMonitoringModel;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands
{
    public class MigrateToCloudCommand
    {
        public string PrintHostKey { get; set; }
        public List<BrandSupplyMonitoringsCommand> BrandSupplyMonitorings { get; set; }
        public List<BroadcastAddressesCommand> BroadcastAddresses { get; set; }
        public List<EventDiscartRulesCommand> EventDiscartRules { get; set; }
        public List<GenericEventsCommand> GenericEvents { get; set; }
        public List<HttpAuthenticationsCommand> HttpAuthentications { get; set; }
        public List<MonitoringBrandsCommand> MonitoringBrands { get; set; }
        /// <summary>
        /// A single object rather than a list, because it splits communities into version 1/2 and
        /// version 3 lists.
        /// </summary>
        public SnmpCommunitiesCommand SnmpCommunities { get; set; }
        public List<UnicastAddressesCommand> UnicastAddresses { get; set; }
        public List<ConfigurationsCommand> Configurations { get; set; }
        /// <summary>
        /// A single object that groups the monitor, ignore and serial-number lists of
        /// MonitoringDevicesCommand.
        /// </summary>
        public MonitoringDevicesCommand MonitoringDevices { get; set; }
        public List<UsbMonitoringModel> UsbMonitoringModels { get; set; }
    }
}
