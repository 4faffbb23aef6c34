/*
 * Carries the description of a local printer as plain string properties; LocalPrinterManager reads
 * serialNumber, macAddress, address, addressPort and model from it to find a stored printer
 * device.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AccessPrinterInfo
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string server { get; set; }
        public string sharedName { get; set; }
        public string model { get; set; }
        public string queueDriver { get; set; }
        public string address { get; set; }
        public string addressPort { get; set; }
        public string serialNumber { get; set; }
        public string macAddress { get; set; }
    }
}
