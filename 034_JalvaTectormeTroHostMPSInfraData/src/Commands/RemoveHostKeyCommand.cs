/*
 * Request data for removing a host key: the print-host key, the enterprise key and the strong
 * name.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands
{
    public class RemoveHostKeyCommand
    {
        public string PrintHostKey { get; set; }
        public string EnterpriseKey { get; set; }
        public string StrongName { get; set; }
    }
}
