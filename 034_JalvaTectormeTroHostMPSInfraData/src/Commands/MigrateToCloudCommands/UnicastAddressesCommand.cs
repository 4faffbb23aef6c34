/*
 * One unicast address range, given as a first address, a last address and a mask.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class UnicastAddressesCommand
    {
        public string InitialAddress { get; set; }
        public string FinalAddress { get; set; }
        public string AddressMask { get; set; }
    }
}
