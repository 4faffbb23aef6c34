/*
 * One network address to ignore, as sent in the migration payload.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class AddressesToIgnoreCommand
    {
        public string Address { get; set; }
    }
}
