/*
 * A printer as the server has it registered: its ID and the same identifying and address fields
 * that CreatePrinterCommand sends, with Manufacturer in place of BrandName, plus consolidated and
 * enabled flags.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    public class RegisteredPrinterModel
    {
        public int PrinterId { get; set; }

        public string PrinterName { get; set; }

        public string SerialNumber { get; set; }

        public string AddressMac { get; set; }

        public string AddressName { get; set; }

        public string AddressPort { get; set; }

        public string ModelName { get; set; }

        public string Manufacturer { get; set; }

        public bool IsLocal { get; set; }

        public bool IsUsbPort { get; set; }

        public bool IsConsolidated { get; set; }

        public bool IsEnabled { get; set; }
    }
}
