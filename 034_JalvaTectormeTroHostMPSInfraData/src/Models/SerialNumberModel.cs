/*
 * One serial number with a removal flag.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class SerialNumberModel
    {
        public string SerialNumber { get; set; }
        public bool Removed { get; set; }
    }
}
