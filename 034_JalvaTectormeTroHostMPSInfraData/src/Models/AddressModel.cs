/*
 * One address with a removal flag.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class AddressModel
    {
        public string Address { get; set; }
        public bool Removed { get; set; }
    }
}
