/*
 * Identifies one printer by address, brand, model, serial number and MAC address.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands
{
    public class PrinterCommand
    {
        public string AddressName { get; set; }
        public string BrandName { get; set; }
        public string ModelName { get; set; }
        public string SerialNumber { get; set; }
        public string AddressMac { get; set; }
    }
}
