/*
 * One print-host configuration entry, stored as a key and value string pair.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class ConfigurationsCommand
    {
        public string PrintHostConfigurationKey { get; set; }
        public string PrintHostConfigurationValue { get; set; }
    }
}
