/*
 * PrinterDevice repository contract built around single-device lookups that combine network
 * address and port with serial number, MAC address or model, or use serial number and MAC address
 * alone. Each lookup returns one PrinterDevice, and RetrievePrinterDevice(int) sits beside the
 * inherited Retrieve(int).
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPrinterDevice : IRepositorio<PrinterDevice>
    {
        PrinterDevice RetrieveBySerialNumber(string serialNumber);
        /// <summary>
        /// Every address-based lookup takes the port as well, so address and port are always given
        /// together.
        /// </summary>
        PrinterDevice RetrieveByAddress( string address, string addressPort);
        PrinterDevice RetrieveByAddressAndSerialNumber( string address, string addressPort, string serialNumber);
        PrinterDevice RetrieveByAddressAndMacAddress( string address, string addressPort, string macAddress);
        PrinterDevice RetrieveByAddressAndModel( string address, string addressPort, string model);
        PrinterDevice RetrieveByAddressModelAndSerialNumber( string address, string addressPort, string model, string serialNumber);
        PrinterDevice RetrieveByAddressModelAndMacAddress( string address, string addressPort, string model, string macAddress);
        PrinterDevice RetrieveByMacAddress( string macAddress);
        PrinterDevice RetrieveByMacAddressAndSerialNumber( string macAddress, string serialNumber);
        PrinterDevice RetrievePrinterDevice(int id);
    }
}
