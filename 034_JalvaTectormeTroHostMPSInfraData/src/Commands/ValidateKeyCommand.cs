/*
 * Request data for validating a key: the print-host key, the strong name and the enterprise key.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands
{
    public class ValidateKeyCommand
    {
        public string PrintHostKey { get; set; }
        public string StrongName { get; set; }
        public string EnterpriseKey { get; set; }
    }
}
