/*
 * Holds a printer's serial number, name, MAC address, network address and port, manufacturer and
 * model; every field is a string, null by default.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.Models
{
    public class PrinterModel
    {
        public string SerialNumber { get; set; }
        public string PrinterName { get; set; }
        public string MacAddress { get; set; }
        public string AddressName { get; set; }
        public string AddressPort { get; set; }
        public string Manufacturer { get; set; }
        public string ModelName { get; set; } 
    }
}
