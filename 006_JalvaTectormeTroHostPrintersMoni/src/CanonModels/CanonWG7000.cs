/*
 * Model profile for a colour duplex copier with scan and no fax. Firmware is read over SNMP and
 * counters are delegated to CanonDefaultEngine2.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;

    public class CanonWG7000 : CanonStatistics
    {
        public CanonWG7000(PrinterDevice printerDevice) 
        { 
            _printerDevice = printerDevice; 
        }

        public override string GetFirmwareVersion()
        {
            // Any exception during the SNMP read yields an empty firmware string.
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            // Fax is the only capability this model reports as absent.
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadCountersList()
        {
            // Counters come entirely from the engine with no adjustment.
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // This adds nothing to the base loader, so supplies load exactly as in the base class.
            base.LoadSuppliesList();
        }
    }
}
