/*
 * Printer description sent when creating a printer: name, serial number, MAC, address name and
 * port, model and brand, and whether the printer is local and on a USB port.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class CreatePrinterCommand
    {
        #region - Properties -

        public string PrinterName { get; set; }

        public string SerialNumber { get; set; }

        public string AddressMac { get; set; }

        public string AddressName { get; set; }

        public string AddressPort { get; set; }

        public string ModelName { get; set; }

        public string BrandName { get; set; }

        public bool IsLocal { get; set; }

        public bool IsUsbPort { get; set; }

        #endregion
    }
}
