/*
 * One broadcast address with its mask, for the migration payload's broadcast list.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class BroadcastAddressesCommand
    {
        public string AddressName { get; set; }
        public string AddressMask { get; set; }
    }
}
