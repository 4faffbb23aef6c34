/*
 * Model profile that takes counters from CanonDefaultEngine2 and reads its serial from SNMP,
 * passing it through ClearSerialNumber. Capability flags are left to the base class.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;
    public class IPRC1Plus : CanonStatistics
    {
        public IPRC1Plus(PrinterDevice printerDevice) { _printerDevice = printerDevice; }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }

        public override string GetSerialNumber()
        {

            string strSerial = "";
            strSerial = SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.4.0", _printerDevice).ToString();
            strSerial = ClearSerialNumber(strSerial);
            return strSerial; 
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Each supply from the base loader gets MaxCapacity -2; none are added or removed.
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }
    }
}
