/*
 * Fixes the capability flags for this model and reads the firmware over SNMP, hex-decoding it and
 * dropping its first two characters. Counters come from two helper models run in sequence on the
 * same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetProM201n : HPStatistics
    {
        public HPLaserJetProM201n(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override string GetFirmwareVersion()
        {
            // There is no try/catch here. An SNMP failure, or a decoded text shorter than two
            // characters, throws to the caller.
            return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2);
        }

        public override void LoadCountersList()
        {
            // `HPDefaultModel` loads first and `HPDuplexEngine` second, both writing to the same
            // `_printerDevice`.
            new HPDefaultModel(_printerDevice).LoadCountersList();
            new HPDuplexEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
