/*
 * Defines the MS826de behaviour for the collector: constant capability flags, firmware from one
 * SNMP object, counters straight from the base class, and a supply fix-up. The constructor also
 * builds a LexmarkDefaultModel over the same PrinterDevice, so anything it writes lands on the
 * object this class reports on.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkMS826de : LexmarkStatistics
    {
        private LexmarkDefaultModel LexmarkDefaultModel;
        
        public LexmarkMS826de(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            LexmarkDefaultModel = new LexmarkDefaultModel(_printerDevice);
        }
                
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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

        /// <summary>
        /// Returns an empty string when the query or ToString throws, so a failed read still gives
        /// a value.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.641.1.1.1.0", _printerDevice).ToString();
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
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Needs the full phrase "maintenance kit"; a description with only "maintenance"
                // keeps the type from the base load.
                if (s.Description.ToLower().Contains("maintenance kit"))
                {
                    s.Type = SupplyType.MaintenanceKit;
                }
            }
        }
    }
}
