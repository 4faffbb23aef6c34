/*
 * Model profile that keeps the base supplies and flags and loads counters with CanonDefaultEngine.
 * It reads the serial over SNMP and passes it through ClearSerialNumber.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using JalvaTec.Core.Net.Protocols.SNMP;

    internal class IPRC1T1 : CanonStatistics
    {
        public IPRC1T1(PrinterDevice printerDevice) { _printerDevice = printerDevice; }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine(_printerDevice).LoadCountersList();
        }

        public override string GetSerialNumber()
        {
            // There is no exception handling here, so a failed SNMP read propagates to the caller.
            string strSerial = SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.4.0", _printerDevice).ToString();
            strSerial = ClearSerialNumber(strSerial);
            return strSerial;
        }
    }
}
