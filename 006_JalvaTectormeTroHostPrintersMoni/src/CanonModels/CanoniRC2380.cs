/*
 * Gives one model fixed capability flags and reads serial number and firmware as single SNMP
 * values. It sets every loaded supply's MaxCapacity to -2 and passes counters to
 * CanonDefaultEngine2 for the same device.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class CanoniRC2380 : CanonStatistics
    {
        public CanoniRC2380(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetSerialNumber()
        {
            // There is no try/catch here, so a failed read, or ToString on a null reply, throws to
            // the caller and does not become an empty string.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.4.0", _printerDevice).ToString();
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }
        
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Every entry the base loaded is overwritten, whatever capacity the device reported.
            foreach (var supply in _printerDevice.SuppliesList)
                supply.MaxCapacity = -2;
        }    

        public override void LoadCountersList()
        {
            // A new engine is created for each call, and the base counter logic is not called.
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }
    }
}
