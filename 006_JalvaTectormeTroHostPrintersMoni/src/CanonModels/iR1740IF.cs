/*
 * Capability flags are hard-set rather than queried: color off; copier, duplex, fax and scan on. A
 * fresh CanonDefaultEngine2 loads the counters. The serial comes from a model-specific SNMP OID
 * and passes through ClearSerialNumber, while the firmware version is returned raw. The base
 * supply lookup is used as is.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class iR1740IF : CanonStatistics
    {
        public iR1740IF(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override void GetIsColor()
        {
            // A fixed value, so a device that reports color is still recorded as not color.
            _printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }

        public override string GetSerialNumber()
        {
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.4.0", _printerDevice).ToString();
            serialNumber = ClearSerialNumber(serialNumber);
            return serialNumber;
        }

        public override string GetFirmwareVersion()
        {
            // No ClearSerialNumber-style step is applied; the response text is returned as is.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
