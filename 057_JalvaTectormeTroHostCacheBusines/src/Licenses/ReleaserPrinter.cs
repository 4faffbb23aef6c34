/*
 * Plain data holder describing one printer: manufacturer, model, serial number, color and duplex
 * flags, name, MAC and IP address.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.Licenses
{
    public class ReleaserPrinter
    {
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string SerialNumber { get; set; }
        public bool IsColor { get; set; }
        public bool IsDuplex { get; set; }
        public string Name { get; set; }
        public string MacAddress { get; set; }
        public string IPAddress { get; set; }
    }
}
