/*
 * Adapts the shared Toshiba statistics for one model. Counters are read by ToshibaDefaultEngine2,
 * supplies use the base logic, firmware comes from a single SNMP OID, and the capability checks
 * assign fixed values without querying the device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    class ToshibaeStudio2555c : ToshibaStatistics
    {
        public ToshibaeStudio2555c(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // A new ToshibaDefaultEngine2 is built for this device on each call and does all the
            // counter reading.
            new ToshibaDefaultEngine2(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1129.2.3.50.1.2.4.1.62.1.1", _printerDevice).ToString();
        }

        #region "override LoadCapabilities"
        /// <summary>
        /// Capabilities are hard-coded: copier, fax, colour and scan are set true and duplex false,
        /// whatever the device itself reports.
        /// </summary>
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
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
        #endregion
    }
}
