/*
 * A printer model with fixed capability flags: mono, duplex, and no fax, scan or copy. It reads
 * firmware and serial number from vendor OIDs and returns an empty string whenever a read fails.
 * Counters and supplies come from the base class unchanged.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonLBP6650 : CanonStatistics
    {
        public CanonLBP6650(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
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

        public override void GetIsFax()
        {
           _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
           _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
           _printerDevice.IsCopier = false;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // If the response were null, ToString would throw, and the catch would still
                // return an empty string.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override string GetSerialNumber()
        {
            try
            {
                // The serial number uses a different vendor OID from the firmware. A failure
                // likewise yields an empty string instead of an exception.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.4.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

    }

}
