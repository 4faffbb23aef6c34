/*
 * Adds printers and finds one either by serial number, MAC and address name, or by shared name.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    public interface IPrintersService
    {
        void AddPrinter(Printer printer);
        Printer GetPrinter(string serialNumber, string macAddress, string addressName);
        Printer GetPrinterBySharedName(string sharedName);
    }
}
