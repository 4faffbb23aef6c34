/*
 * Model profile that overrides supplies, serial and counters. Supplies come from the base loader
 * with MaxCapacity forced to -2, the serial is read over SNMP and passed through
 * ClearSerialNumber, and counters come from CanonDefaultEngine.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;

    public class IPRC1Q2 : CanonStatistics
    {
        public IPRC1Q2(PrinterDevice printerDevice) { _printerDevice = printerDevice; }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }

        public override string GetSerialNumber()
        {
            // The read is unguarded, so an SNMP failure propagates to the caller.
            string strSerial = SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.4.0", _printerDevice).ToString();
            strSerial = ClearSerialNumber(strSerial);
            return strSerial;
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine(_printerDevice).LoadCountersList();
        }
    }
}
