/*
 * Groups the device-selection lists for migration: addresses to monitor, addresses to ignore and
 * serial numbers to ignore.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class MonitoringDevicesCommand
    {
        public List<AddressesToMonitorCommand> AddressesToMonitor { get; set; }
        public List<AddressesToIgnoreCommand> AddressesToIgnore { get; set; }
        public List<SerialNumbersToIgnoreCommand> SerialNumbersToIgnore { get; set; }
    }
}
