/*
 * One address to monitor, with a flag marking it as removed.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class AddressesToMonitorCommand
    {
        public string Address { get; set; }
        public bool Removed { get; set; }
    }
}
