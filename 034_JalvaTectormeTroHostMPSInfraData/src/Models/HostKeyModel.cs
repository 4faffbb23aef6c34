/*
 * Holds a single print-host key string.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class HostKeyModel
    {
        public string PrintHostKey { get; set; }
    }
}
