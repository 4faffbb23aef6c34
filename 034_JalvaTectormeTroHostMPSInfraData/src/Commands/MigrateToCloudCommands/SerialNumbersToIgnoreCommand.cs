/*
 * One printer serial number to ignore.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class SerialNumbersToIgnoreCommand
    {
        public string SerialNumber { get; set; }
    }
}
